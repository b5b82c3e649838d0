/*
 * Fires single straight-up shots for one ship, with damage and speed read from a stats table by
 * the upgrade level saved on the device. Start loads the prefab, reads the level and fills the
 * stats through Dados, so Atirar must only run after Start.
 */
using UnityEngine;

public class Tiro_Luana : MonoBehaviour
{
	public GameObject Tiro;
	public GameObject LocalSaida;
	float dano,velocidade, duracao;
	public int level;
	void Start ()
	{
		Tiro = Resources.Load("Prefab/TiroMoto/tiro_luana") as GameObject;
		// A missing key reads as 0, which selects the first row of the table: damage 2, speed 2.
		level = PlayerPrefs.GetInt ("up_prata");
		Dados ();
		
	}
	void Update () 
	{	
		
	}
	public void Atirar()
	{
		GameObject t_p = Instantiate(Tiro,LocalSaida.transform.position,Quaternion.identity);
		t_p.GetComponent<Tiro>().velocidade = new Vector2(0, velocidade);
		t_p.GetComponent<Tiro>().tipo_tiro = 3;
		t_p.GetComponent<Tiro>().cor_tiro = 5;
		t_p.GetComponent<Tiro>().tiro_dano = dano;
		
		
	}
	public void TocarMusica()
	{
		GetComponent<AudioSource>().Play();
	}
	void Dados()
	{
		switch (level) 
		{
		case (0) :
		dano = 2f;
		velocidade = 2.0f;
		duracao = 3;
		break;
		case (1) :
		dano = 2.2f;
		velocidade = 2.4f;
		duracao = 3f;
		break;
		case (2) :
		dano = 2.4f;
		velocidade = 2.8f;
		duracao = 3f;
		break;
		case (3) :
		dano = 2.6f;
		velocidade = 3f;
		duracao = 3f;
		break;
		case (4) :
		dano = 2.8f;
		velocidade = 3.2f;
		duracao = 3f;
		break;
		case (5) :
		dano = 3.4f;
		velocidade = 3.4f;
		duracao = 3f;
		break;
		case (6) :
		dano = 3.6f;
		velocidade = 3.6f;
		duracao = 3f;
		break;
		case (7) :
		dano = 3.8f;
		velocidade = 3.8f;
		duracao = 3f;
		break;
		case (8) :
		dano = 4f;
		velocidade = 4f;
		duracao = 3f;
		break;
		case (9) :
		dano = 5f;
		velocidade = 4.8f;
		duracao = 3.5f;
		break;
		case (10) :
		dano = 6f;
		velocidade = 5f;
		duracao = 4f;
		break;
		// Levels outside 0 to 10 take a separate fallback row rather than repeating any numbered
		// level.
		default:
			dano = 2.1f;
			velocidade = 4f;
			duracao = 3;
			break;
		}
	}
}
