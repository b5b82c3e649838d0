/*
 * The level is the saved up_ima value, and each Desativar takes one off it. With up_ima 2, the
 * object hides on the third call.
 */
using UnityEngine;

public class Ima : MonoBehaviour {
	
	public float level;
	
	void Start () {
		level = PlayerPrefs.GetInt("up_ima");
	}
	
	public void Ativar() {
		level = PlayerPrefs.GetInt("up_ima");
		
	}
	
	public void Desativar() {
		
		level = level - 1;
		
		if (level < 0) {
			this.gameObject.SetActive(false);
		}
	}
}
