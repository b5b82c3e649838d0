/*
 * The level starts at the saved up_arco value plus one and loses 0.25 per Desativar. Below zero
 * the object hides, so with up_arco 0 it hides on the fifth call.
 */
using UnityEngine;

public class Arco_PowerUP : MonoBehaviour {

	float level;

	void Start () {
		
	}
	
	void Update() {
		
	}
	
	public void Ativar() {
		level = PlayerPrefs.GetInt("up_arco");
		level = level + 1;
		
	}
	
	public void Desativar() {
		
		level = level - 0.25f;
		
		if (level < 0) {
			this.gameObject.SetActive(false);
		}
	}
	
	public void DesativarImediato () {
		this.gameObject.SetActive(false);
	}
}
