/*
 * Moves a shot at velocidade while the game runs and holds it still otherwise. The velocity is
 * reapplied every frame, so a spawner can change velocidade after Instantiate.
 */
using UnityEngine;

public class Tiro : MonoBehaviour {

	public int tipo_tiro = -1;
	public int cor_tiro = -1;
	public Vector2 velocidade;					
	public float tiro_dano;
	GameControl Game_c;
	Rigidbody2D corpo;
	
	void Start () {
		Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
		corpo = GetComponent<Rigidbody2D>();
	}
	
	void Update () {
		corpo.linearVelocity = Game_c.Estado_Game() ? velocidade : Vector2.zero;
	}

	public void AutoExplode()
	{
		Destroy(this.gameObject);
	}
}
