/*
 * Plays sound effects from sources set in the Inspector. Explosions rotate over three sources and
 * item pickups over two, so several can overlap. When all of a group's sources are busy, the call
 * is dropped.
 */
using UnityEngine;

public class Controle_Som_efeitos : MonoBehaviour {

	public AudioSource Explosao1;
	public AudioSource Explosao2;
	public AudioSource Explosao3;

	public AudioSource Moto_Explodiu;
	public AudioSource Pegou_Moto;

	public AudioSource Pegou_Item;
	public AudioSource Pegou_Item2;


	public void Tocar_Explosao(){

		if (!Explosao1.isPlaying) {
			Explosao1.Play();
		} else if(!Explosao2.isPlaying) {
			Explosao2.Play();
		} else if(!Explosao3.isPlaying) {
			Explosao3.Play();
		}
	}

	public void Tocar_Moto_Explodiu(){
		Moto_Explodiu.Play();
	}

	public void Tocar_Pegou_Moto(){
		Pegou_Moto.Play();
	}
	public void Tocar_Pegou_Item(){

		if (!Pegou_Item.isPlaying) {
			Pegou_Item.Play();
		} else if(!Pegou_Item2.isPlaying) {
			Pegou_Item2.Play();
		}
	}
}
