/*
 * Shows exactly one of seven ship panels and lets the player cycle through them. Start picks a
 * random index, and the step methods move it by one with wraparound before calling Girar, which
 * switches the selected panel on and the other six off.
 */
using UnityEngine;

public class Escolha_Naves : MonoBehaviour
{
	/// <summary>
	/// Index of the shown panel, kept in the range 1 to 7 by the step methods.
	/// </summary>
	int gira = 1;
	public GameObject Controla_Azul, Controla_Verde, Controla_Amarelo, Controla_Vermelho, Controla_Laranja, Controla_Roxo, Controla_Branco;

	void Start ()
	{
		RandomizarGirar ();
		Girar ();
	}
	
	void Update () 
	{
		
	}

	public void RandomizarGirar()
	{
		// The upper bound of the integer Random.Range is exclusive, so this yields a value from 1
		// to 7.
		gira = Random.Range(1,8);
	}
	public void Diminui_Giro ()
	{
		// Stepping back from 1 gives 0, which wraps to 7.
		gira --;
		if (gira<1) 
		{
			gira=7;
		}
		Girar ();
	}
	public void Aumenta_Giro ()
	{
		// Stepping forward from 7 gives 8, which wraps to 1.
		gira ++;
		if (gira>7) 
		{
			gira=1;
		}
		Girar ();
	}
	public void Girar ()
	{
		// An index outside 0 to 8 matches no case and leaves the panels as they are.
		switch (gira) 
		{
		// 0 and 8 are also remapped here, to 7 and 1, and redrawn by a recursive call, so Girar
		// accepts an index one step out of range.
		case 0:
			gira = 7;
			Girar ();
			break;

		case 1:
			
				Controla_Azul.SetActive (true);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (false);
				break;
		case 2:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (true);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (false);
				break;
		case 3:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (true);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (false);
				break;
		case 4:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (true);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (false);
				break;
		case 5:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (true);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (false);
				break;
		case 6:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (true);
				Controla_Branco.SetActive (false);
				break;
		case 7:
				Controla_Azul.SetActive (false);
				Controla_Verde.SetActive (false);
				Controla_Vermelho.SetActive (false);
				Controla_Amarelo.SetActive (false);
				Controla_Laranja.SetActive (false);
				Controla_Roxo.SetActive (false);
				Controla_Branco.SetActive (true);
				break;
		case 8:
			gira = 1;
			Girar ();
			break;
		}
	}
}
