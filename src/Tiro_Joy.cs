/*
 * Fires a pair of diagonal shots for one ship, one from each exit point, with damage and lifetime
 * set by the saved upgrade level. Start loads the prefab, reads the level and runs Dados before
 * any call to Atirar can use the stats.
 */
using UnityEngine;

public class Tiro_Joy : MonoBehaviour
{
	public GameObject Tiro;
	public GameObject LocalSaida1;
	public GameObject LocalSaida2;
	float dano,velocidade, duracao;
	public int level;
	void Start ()
	{
		Tiro = Resources.Load("Prefab/TiroMoto/tiro_joy") as GameObject;
		level = PlayerPrefs.GetInt ("up_amarelo");
		Dados ();
		
	}
	void Update () 
	{	
		
	}
	public void Atirar()
	{
		// The left shot moves at (-0.6, 2) and the right one at (0.6, 2). These are fixed vectors,
		// mirrored about the vertical, so the two shots spread apart as they rise.
		GameObject t_p = Instantiate(Tiro,LocalSaida1.transform.position,Quaternion.identity);
		t_p.GetComponent<Tiro>().velocidade = new Vector2(-0.6f, 2);
		t_p.GetComponent<Tiro>().cor_tiro = 2;
		t_p.GetComponent<Tiro>().tiro_dano = dano;
		// Each shot of the pair gets its own timed Destroy with the same duracao.
		Destroy(t_p,duracao);
		GameObject t_p2 = Instantiate(Tiro,LocalSaida2.transform.position,Quaternion.identity);
		t_p2.GetComponent<Tiro>().velocidade = new Vector2(0.6f, 2);
		t_p2.GetComponent<Tiro>().cor_tiro = 2;
		t_p2.GetComponent<Tiro>().tiro_dano = dano;
		Destroy(t_p2,duracao);
		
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
		dano = 0.4f;
		velocidade = 2f;
		duracao = 4f;
		break;
		case (1) :
		dano = 0.5f;
		velocidade = 2f;
		duracao = 5f;
		break;
		case (2) :
		dano = 0.6f;
		velocidade = 2f;
		duracao = 6f;
		break;
		case (3) :
		dano = 0.7f;
		velocidade = 2f;
		duracao = 6f;
		break;
		case (4) :
		dano = 1.0f;
		velocidade = 2f;
		duracao = 6f;
		break;
		case (5) :
		dano = 1.1f;
		velocidade = 2f;
		duracao = 6.5f;
		break;
		case (6) :
		dano = 1.2f;
		velocidade = 2f;
		duracao = 6.5f;
		break;
		case (7) :
		dano = 1.3f;
		velocidade = 2f;
		duracao = 7f;
		break;
		case (8) :
		dano = 1.4f;
		velocidade = 2f;
		duracao = 8f;
		break;
		case (9) :
		dano = 2f;
		velocidade = 2.5f;
		duracao = 9f;
		break;
		case (10) :
		dano = 3f;
		velocidade = 3f;
		duracao = 10f;
		break;
		// Out-of-range levels use the level 8 values: 1.4 damage and 8 seconds.
		default:
			dano = 1.4f;
			velocidade = 2f;
			duracao = 8f;
			break;
		}
	}
}
