/*
 * Shows one power-up panel at a time and lets the player cycle through them. The index gira is set
 * randomly at Start and moved one step at a time by the two step methods, each of which calls
 * Girar. Girar turns on the panel for the current value and turns off all the others. It also
 * resets values that have no panel back to 1 or 10 and redraws.
 */
using UnityEngine;


public class Escolha_PowerUps : MonoBehaviour
{
	/// <summary>
	/// Index of the shown panel. After Girar returns it is always in the range 1 to 10, because
	/// Girar turns 0, 11 and any unlisted value into 10 or 1.
	/// </summary>
	int gira = 1;
	public GameObject Controla_Luke, Controla_Verde, Controla_Amarelo, Controla_Vermelho, Controla_Laranja, Controla_Roxo, Controla_Branco, Controla_Bomba, Controla_Gelo, Controla_Escudo, Controla_Arco, Controla_Ima;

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
		// Random.Range with integers excludes the upper bound, so this draws 1 to 11. Girar turns
		// a draw of 11 into 1, which makes 1 twice as likely as each other value.
		gira = Random.Range(1,12);
	}
	public void Diminui_Giro ()
	{
		// Stepping back from 1 jumps straight to 10, the last value with its own reachable panel.
		gira --;
		if (gira<1) 
		{
			gira=10;
		}
		Girar ();
	}
	public void Aumenta_Giro ()
	{
		// Stepping forward from 10 gives 11, which passes this check. Girar then turns 11 into 1,
		// so the forward cycle also closes after 10.
		gira ++;
		if (gira>11) 
		{
			gira=1;
		}
		Girar ();
	}
	public void Girar ()
	{
		switch (gira) 
		{
		// 0 is remapped to 10 and redrawn by a recursive call. Case 10 does not recurse, so the
		// recursion goes only one level deep.
		case 0:
			gira = 10;
			Girar ();
			break;

		// Every case sets all twelve panels, so whatever was shown before is hidden without
		// tracking the previous index.
		case 1:
			Controla_Luke.SetActive (true);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false); 
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false); 
			Controla_Bomba.SetActive (false); 
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		case 2:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (true);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false); 
			Controla_Escudo.SetActive (false); 
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		case 3:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (true); 
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		case 4:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (true);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		case 5:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (true); 
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		case 6:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (true);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		// Value 7 shows Controla_Branco. The calls come in a different order here, but the
		// resulting set of active panels follows the same one-on, rest-off pattern.
		case 7:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false); 
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Branco.SetActive (true);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			break;
		// Value 8 shows Controla_Ima and value 9 shows Controla_Escudo, not the panels declared
		// next in the field list.
		case 8:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (true);
			Controla_Branco.SetActive (false);
			break;
		case 9:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false); 
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Branco.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (true);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			break;
		case 10:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (true);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break; 
		// Value 21 shows the same panel as 10, Controla_Arco.
		case 21:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (false);
			Controla_Arco.SetActive (true);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;
		// Value 20 is the only case that shows Controla_Gelo.
		case 20:
			Controla_Luke.SetActive (false);
			Controla_Verde.SetActive (false);
			Controla_Vermelho.SetActive (false);
			Controla_Amarelo.SetActive (false);
			Controla_Laranja.SetActive (false);
			Controla_Roxo.SetActive (false);
			Controla_Bomba.SetActive (false);
			Controla_Escudo.SetActive (false);
			Controla_Gelo.SetActive (true);
			Controla_Arco.SetActive (false);
			Controla_Ima.SetActive (false);
			Controla_Branco.SetActive (false);
			break;


		// 11 is the wrap point for the forward step: it becomes 1 and is redrawn.
		case 11:
			gira = 1;
			Girar ();
			break;
			// Any other unlisted value, such as 12 and up or a negative number, also falls back to
			// 1.
			default:
			gira = 1;
			Girar ();
			break;
		}
	}
}
