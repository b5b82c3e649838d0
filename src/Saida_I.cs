/*
 * Destroys any object tagged Inimigos that enters this object's trigger.
 */
using UnityEngine;

public class Saida_I : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Inimigos")
		{
			Destroy(col.gameObject);
		}
	}
}
