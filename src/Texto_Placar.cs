/*
 * Rewrites the coin counters every frame from Financeiro. On the game screen it also rewrites the
 * distance and score from GameControl. Both components are looked up at Start on the object tagged
 * GameController, and tipo_tela picks which set of texts is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Texto_Placar : MonoBehaviour {
	Financeiro Placar;
	GameControl Game_c;

	public GameObject moeda_luke;
	public GameObject moeda_caua;
	public GameObject moeda_joy;
	public GameObject moeda_akemi;

	public GameObject moeda_blackbeard;
	public GameObject moeda_luana;
	public GameObject moeda_flower;
	public GameObject moeda_estrela;

	public GameObject distancia;
	public GameObject pontos;

	// true na tela de jogo (com distância e pontos), false na tela de seleção.
	public bool tipo_tela = false;

	
	// Use this for initialization
	void Start () {
		Placar = GameObject.FindGameObjectWithTag("GameController").GetComponent<Financeiro>();

		Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame, so a change to tipo_tela takes effect on the next frame.
		if (tipo_tela == true) {
			Tela_Game();
		} else {
			Tela_Selecao();
		}
	}
	
	void Tela_Game()
	{
		// Each assigned object must carry a UnityEngine.UI.Text, which is fetched with
		// GetComponent on every refresh.
		moeda_luke.GetComponent<Text>().text = Placar.Informa_Luke();
		moeda_caua.GetComponent<Text>().text = Placar.Informa_Caua();
		moeda_joy.GetComponent<Text>().text = Placar.Informa_Joy();
		moeda_akemi.GetComponent<Text>().text = Placar.Informa_Akemi();		
		
		moeda_flower.GetComponent<Text>().text = Placar.Informa_Flower();
		moeda_blackbeard.GetComponent<Text>().text = Placar.Informa_BlackBeard();		
		moeda_luana.GetComponent<Text>().text = Placar.Informa_Luana();		
		
		moeda_estrela.GetComponent<Text>().text = Placar.Informa_Estrela();
		// Two decimals, with the current culture's separator: 3.14159 shows as 3.14.
		distancia.GetComponent<Text>().text = Game_c.Distancia().ToString("0.00");
		pontos.GetComponent<Text>().text = Game_c.Pontos_Game().ToString();
	}
	
	/// <summary>
	/// distancia and pontos are not touched here, so they need not be assigned on the selection
	/// screen.
	/// </summary>
	void Tela_Selecao()
	{
		moeda_luke.GetComponent<Text>().text = Placar.Informa_Luke();
		moeda_caua.GetComponent<Text>().text = Placar.Informa_Caua();
		moeda_joy.GetComponent<Text>().text = Placar.Informa_Joy();
		moeda_akemi.GetComponent<Text>().text = Placar.Informa_Akemi();		
		
		moeda_flower.GetComponent<Text>().text = Placar.Informa_Flower();
		moeda_blackbeard.GetComponent<Text>().text = Placar.Informa_BlackBeard();		
		moeda_luana.GetComponent<Text>().text = Placar.Informa_Luana();		
		
		moeda_estrela.GetComponent<Text>().text = Placar.Informa_Estrela();
	}
}
