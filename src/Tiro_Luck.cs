/*
 * Fires single straight-up shots for one ship, with damage, speed and lifetime chosen by the
 * upgrade level saved on the device. Start loads the prefab, reads the level and runs Dados before
 * Atirar, which spawns one shot at LocalSaida and destroys it after duracao seconds.
 */
using UnityEngine;

public class Tiro_Luck : MonoBehaviour
{
	public GameObject Tiro;
	public GameObject LocalSaida;
	private float dano,velocidade, duracao;
	public int level;
	void Start ()
	{
		Tiro = Resources.Load("Prefab/TiroMoto/tiro_luck") as GameObject;
		level = PlayerPrefs.GetInt ("up_azul");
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
		t_p.GetComponent<Tiro>().cor_tiro = 4;
		t_p.GetComponent<Tiro>().tiro_dano = dano;
		Destroy(t_p,duracao);
		
		
	}
	public void TocarMusica()
	{
		GetComponent<AudioSource>().Play();
	}
	void Dados()
	{
		// Damage climbs in small steps from 0.1 at level 0 to 1 at level 10. The lifetime stays at
		// 3 seconds until level 10 raises it to 3.5.
		switch (level) 
		{
		case (0) :
		dano = 0.1f;
		velocidade = 2f;
		duracao = 3;
		break;
		case (1) :
		dano = 0.2f;
		velocidade = 2f;
		duracao = 3f;
		break;
		case (2) :
		dano = 0.2f;
		velocidade = 2.2f;
		duracao = 3f;
		break;
		case (3) :
		dano = 0.3f;
		velocidade = 2.4f;
		duracao = 3f;
		break;
		case (4) :
		dano = 0.4f;
		velocidade = 2.4f;
		duracao = 3f;
		break;
		case (5) :
		dano = 0.5f;
		velocidade = 2.6f;
		duracao = 3f;
		break;
		case (6) :
		dano = 0.6f;
		velocidade = 2.8f;
		duracao = 3;
		break;
		case (7) :
		dano = 0.7f;
		velocidade = 3f;
		duracao = 3;
		break;
		case (8) :
		dano = 0.8f;
		velocidade = 3f;
		duracao = 3f;
		break;
		case (9) :
		dano = 0.9f;
		velocidade = 3f;
		duracao = 3;
		break;
		case (10) :
		dano = 1f;
		velocidade = 3.5f;
		duracao = 3.5f;
		break;
		// Other levels reuse the level 8 row.
		default:
			dano = 0.8f;
			velocidade = 3.0f;
			duracao = 3;
			break;
		}
	}
}
