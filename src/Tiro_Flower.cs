/*
 * Fires single straight-up shots for another ship, with stats set from the upgrade level saved
 * under its own key. Start loads the prefab, reads the level and calls Dados, which Atirar depends
 * on. Each shot is spawned at LocalSaida and removed after duracao seconds.
 */
using UnityEngine;

public class Tiro_Flower : MonoBehaviour
{
	public GameObject Tiro;
	public GameObject LocalSaida;
	float dano,velocidade, duracao;
	public int level;
	void Start ()
	{
		Tiro = Resources.Load("Prefab/TiroMoto/tiro_flower") as GameObject;
		// A missing key reads as 0, which gives 0.5 damage, speed 2 and a 2 second lifetime.
		level = PlayerPrefs.GetInt ("up_rosa");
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
		t_p.GetComponent<Tiro>().cor_tiro = 0;
		t_p.GetComponent<Tiro>().tiro_dano = dano;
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
		dano = 0.5f;
		velocidade = 2.0f;
		duracao = 2;
		break;
		case (1) :
		dano = 0.6f;
		velocidade = 2.2f;
		duracao = 3.1f;
		break;
		case (2) :
		dano = 0.6f;
		velocidade = 2.4f;
		duracao = 3.2f;
		break;
		case (3) :
		dano = 0.7f;
		velocidade = 2.6f;
		duracao = 3.3f;
		break;
		case (4) :
		dano = 0.9f;
		velocidade = 2.8f;
		duracao = 3.4f;
		break;
		case (5) :
		dano = 1.1f;
		velocidade = 2.8f;
		duracao = 3.5f;
		break;
		case (6) :
		dano = 1.2f;
		velocidade = 2.8f;
		duracao = 3.6f;
		break;
		case (7) :
		dano = 1.3f;
		velocidade = 2.8f;
		duracao = 3.7f;
		break;
		case (8) :
		dano = 1.5f;
		velocidade = 3.0f;
		duracao = 3.8f;
		break;
		case (9) :
		dano = 2f;
		velocidade = 3.3f;
		duracao = 4;
		break;
		case (10) :
		dano = 2.5f;
		velocidade = 3.6f;
		duracao = 4.2f;
		break;
		// Levels below 0 or above 10 reuse the level 8 values: 1.5 damage, speed 3 and 3.8
		// seconds.
		default:
			dano = 1.5f;
			velocidade = 3.0f;
			duracao = 3.8f;
			break;
		}
	}
}
