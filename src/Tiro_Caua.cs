/*
 * Fires single straight-up shots for one ship, with stats taken from an upgrade level saved on the
 * device. Start loads the shot prefab, reads the level and fills the stats through Dados, so
 * Atirar relies on Start having run. Each call spawns one shot at LocalSaida and schedules its
 * removal.
 */
using UnityEngine;

public class Tiro_Caua : MonoBehaviour
{
	public GameObject Tiro;
	public GameObject LocalSaida;
	private float dano,velocidade, duracao;
	public int level;
	void Start ()
	{
		Tiro = Resources.Load("Prefab/TiroMoto/tiro_caua") as GameObject;
		// PlayerPrefs.GetInt returns 0 when the key was never saved, so a fresh install uses the
		// level 0 stats.
		level = PlayerPrefs.GetInt ("up_verde");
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
		// The shot is destroyed duracao seconds after spawning, for example 2 seconds at level 0.
		Destroy(t_p,duracao);
		
		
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
		dano = 0.75f;
		velocidade = 2.0f;
		duracao = 2f;
		break;
		case (1) :
		dano = 0.9f;
		velocidade = 2.0f;
		duracao = 2;
		break;
		case (2) :
		dano = 1.0f;
		velocidade = 2.0f;
		duracao = 3;
		break;
		case (3) :
		dano = 1.1f;
		velocidade = 2.5f;
		duracao = 3;
		break;
		case (4) :
		dano = 1.2f;
		velocidade = 2.5f;
		duracao = 4;
		break;
		case (5) :
		dano = 1.3f;
		velocidade = 2.5f;
		duracao = 4;
		break;
		case (6) :
		dano = 1.4f;
		velocidade = 3.0f;
		duracao = 5;
		break;
		case (7) :
		dano = 1.5f;
		velocidade = 3.0f;
		duracao = 6;
		break;
		case (8) :
		dano = 1.75f;
		velocidade = 3.0f;
		duracao = 6;
		break;
		case (9) :
		dano = 3f;
		velocidade = 4f;
		duracao = 7;
		break;
		case (10) :
		dano = 4f;
		velocidade = 5f;
		duracao = 8;
		break;
		// Any level outside 0 to 10 falls back to the level 8 stats.
		default:
			dano = 1.75f;
			velocidade = 3.0f;
			duracao = 6;
			break;
		}
	}
}
