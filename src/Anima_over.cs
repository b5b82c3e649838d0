/*
 * Hides its own game object when Desativar is called.
 */
using UnityEngine;

public class Anima_over : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Desativar()
	{
		this.gameObject.SetActive(false);
	}
}
