/*
 * A projectile that bursts once it rises above y = 1 while the game is running. It spawns the
 * Explosao prefab at its position, sends that shot downward at 4 units per second with 0.5 damage,
 * and destroys itself.
 */
using UnityEngine;

public class Tiro_Luana_Explosivo : MonoBehaviour {
	
	public int tipo_tiro = -1;
	public int cor_tiro = -1;	
	Vector3 pos_inicial;
	public Vector2 velocidade;					
	public float tiro_dano;
	GameControl Game_c;
	
	public GameObject Explosao;

	int timer = 0;
	float tempo_atualizar = 0.0f;
	
	// Use this for initialization
	void Start () {
		Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Game_c.Estado_Game ()) {
			Distancia ();
		} 
	}

	void Distancia() {
		
		
		if (this.transform.position.y > 1) {
			GameObject Explodiu = Instantiate (Explosao, this.transform.position, Quaternion.identity);				
			// Explosao must carry a Tiro component; the Vector3 converts to Tiro's Vector2
			// velocity, dropping z.
			Explodiu.GetComponent<Tiro> ().velocidade = new Vector3 (0, -4, 0);
			Explodiu.GetComponent<Tiro> ().tiro_dano = 0.5f;
			
			Destroy (this.gameObject);
		}
	}
}
