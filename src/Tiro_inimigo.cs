/*
 * An enemy shot that reacts to contacts by the other object's tag. Bala destroys both objects, and
 * Escudo destroys only the shot. Bomba, on triggers only, leaves a spark effect at the shot's
 * position for one second and removes the shot.
 */
using UnityEngine;

public class Tiro_inimigo : MonoBehaviour {
	GameControl Game_c;
	GameObject Bomba;

	// Use this for initialization
	void Start () {
		Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();

		Bomba = Resources.Load("Prefab/Feedback/Faisca_explosao" , typeof(GameObject)) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Altera_Velocidade () {
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.tag == "Bala")
		{		    Destroy(this.gameObject);
		    Destroy(col.gameObject);
		}
		
		if (col.gameObject.tag == "Escudo") {
						Destroy (this.gameObject);
				}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Bala")
		{		    Destroy(this.gameObject);
		    Destroy(col.gameObject);
		}
		
		if(col.gameObject.tag == "Bomba")
		{		    
			
			// The spark prefab is loaded once in Start; it appears 0.002 above the shot and is
			// destroyed after 1 s.
			Destroy(Instantiate(Bomba, new Vector3(this.transform.position.x, this.transform.position.y + 0.002f, this.transform.position.z), Quaternion.identity), 1f);
			Destroy(this.gameObject);			
		}
		
		if (col.gameObject.tag == "Escudo") {
			Destroy(this.gameObject);
		}
		
	}
}
