/*
 * Every two seconds of running play, advances two counters that drop a power-up on every sixth
 * tick and a rival motorcycle three ticks after each power-up. Spawned items appear at the top in
 * a random column, move at a set vertical speed and are destroyed after a fixed lifetime. Power-up
 * kinds come from a weighted draw that never repeats the previous number. Motorcycles are skipped
 * while a boss is active or when none is inactive.
 */
using UnityEngine;

public class PowerupController : MonoBehaviour {
		
	float tempo = Intervalo;
	public float vel_power = 0.0f;
	private int anterior = -1;

	GameControl Game_c;
	ControladorFase fase;

	const float Intervalo = 2.0f;
	const int EsperaPowerup = 5;
	const int EsperaMoto = 12;

	int contaMoto;
	int contaPowerup;

	static readonly string[] motos =
	{
		"Prefab/NovasMotos/BlackBeard",
		"Prefab/NovasMotos/Flower",
		"Prefab/NovasMotos/Joy",
		"Prefab/NovasMotos/Akemi",
		"Prefab/NovasMotos/Luke",
		"Prefab/NovasMotos/Caua",
		"Prefab/NovasMotos/Luana"
	};

	// Use this for initialization
	void Start () {
		Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
		fase = GameObject.FindGameObjectWithTag("ControlaInimigos").GetComponent<ControladorFase>();
	}

	// Update is called once per frame
	void Update () {

		if (!Game_c.Estado_Game()) {
			return;
		}

		// The timer advances only while Estado_Game is true, so pausing the game also pauses
		// spawning.
		tempo -= Time.deltaTime;

		if (tempo <= 0) {
			// Adding the interval keeps the overshoot: at -0.03, the next tick comes 1.97 s later.
			tempo = tempo + Intervalo; 
			contaMoto = contaMoto + 1;
			contaPowerup = contaPowerup + 1;

			if (contaPowerup > EsperaPowerup) {
				SortearPowerup();
				contaPowerup = 0;
				// Power-ups fall on ticks 6, 12 and 18. Resetting contaMoto to 10 makes it pass 12
				// three ticks later, so motorcycles spawn on ticks 9, 15 and 21, which is every 12
				// s.
				contaMoto = 10;
			}
			
			if (contaMoto > EsperaMoto) {
				contaMoto = 0;
				CriarMoto();
			}
		}
	}

	void SortearPowerup() {
		// Of the 16 values, 5 give Escudo, 2 give Arco, 2 give Bomba and the other 7 give Ima.
		int bola = Random.Range(0, 16);

		// Não repete o número sorteado da vez anterior
		if (bola == anterior) {
			bola = (bola + 1) % 16;
		}
		anterior = bola;

		switch (bola) {
			case 1:
			case 3:
			case 5:
			case 10:
			case 12:
				Criar("Prefab/MoedasMoto/Escudo_Ativador", -4.0f, 32.0f);
				break;

			case 6:
			case 8:
				Criar("Prefab/MoedasMoto/Arco_Ativador", vel_power, 16.0f);
				break;

			case 13:
			case 15:
				Criar("Prefab/MoedasMoto/Bomba_Ativador", vel_power, 16.0f);
				break;

			default:
				Criar("Prefab/MoedasMoto/Ima_Ativador", -4.0f, 32.0f);
				break;
		}
	}

	void CriarMoto() {
		if (fase.ChefeAtivo || Game_c.TotalMotosInativas() == 0) {
			return;
		}

		// RetornaMoto must return a value from 0 to 6, because its result indexes motos.
		int qual = Game_c.RetornaMoto(Random.Range(0, Game_c.TotalMotosInativas()));
		Criar(motos[qual], vel_power, 16.0f);
	}

	void Criar(string caminho, float velocidade, float duracao) {
		// The int overload of Random.Range excludes its maximum, so x is a whole number from -3 to
		// 2.
		Vector3 posicao = new Vector3(Random.Range(-3, 3), 15.15f, 0.0f);

		GameObject item = Instantiate(Recursos.Prefab(caminho), posicao,
			Quaternion.identity);
			
		item.GetComponent<Rigidbody2D>().linearVelocity = new Vector2(0.0f, velocidade);
		Destroy(item, duracao);
	}
}
