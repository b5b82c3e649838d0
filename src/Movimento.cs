/*
 * Moves one bike of the formation toward its slot beside the touch_referencia guide, fires on a
 * per-type timer through the weapon animator, and handles pickups and hits. Its references are
 * found by tag in Start, so the GameController, Sons_Game and guide objects must exist when a bike
 * spawns. A hit ends in PerdeuMoto and Destroy. SairDaTela switches the bike to a climbing exit
 * that runs even when the game is not in play.
 */
using UnityEngine;

public class Movimento : MonoBehaviour
{
    public GameObject Escudo;
    public GameObject tiro;
    /// <summary>
    /// Out-of-range slots are clamped in Transitar, so a value of 9 uses slot 6.
    /// </summary>
    public int pos_nave;
    public GameObject Efeito_Ima;
    public Animator Arma_Animator;

    // Tipo da moto (indice em recuo). Fora da tabela a moto nao atira.
    public int tipo_nave = -1;

    // Posicao de cada moto relativa a guia (x, y) e velocidade por passo (z).
    static readonly Vector3[] formacao = {
        new Vector3(0f, -5.7f, 0.5f),
        new Vector3(-1f, -6.3f, 0.45f), new Vector3(1f, -6.3f, 0.45f),
        new Vector3(-0.5f, -7.8f, 0.4f), new Vector3(0.5f, -7.8f, 0.4f),
        new Vector3(-1.5f, -7.8f, 0.4f), new Vector3(1.5f, -7.8f, 0.4f) };
    // Intervalo entre tiros de cada tipo de moto.
    static readonly float[] recuo = {1.5f, 2f, 2f, 2f, 0.25f, 1f, 2f};
    // Segundos de invencibilidade de uma moto nova.
    const float TempoProtecao = 0.33333334f;

    private GameControl Game_c;
    private Financeiro Banco;
    private Controle_Som_efeitos SFX_game;
    private Transform guia;
    private float tempo_disparo;
    private float protecao;
    private bool destruida;
    private bool saindo;
    private float velocidadeSaida;

    void Start()
    {
        var gc = GameObject.FindGameObjectWithTag("GameController");
        Game_c = gc.GetComponent<GameControl>();
        Banco = gc.GetComponent<Financeiro>();
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();
        guia = GameObject.FindGameObjectWithTag("touch_referencia").transform;
        Som.Aplicar(gameObject);
        Game_c.Nave_Organiza();
    }

    void Update()
    {
        // Saindo da tela: sobe cada vez mais rapido.
        if (saindo) {
            // Speed grows by 18 units per second every second, so after half a second the bike
            // climbs at 9 units per second.
            velocidadeSaida += 18f * Time.deltaTime;
            transform.position += Vector3.up * velocidadeSaida * Time.deltaTime;
            return;
        }

        if (!Game_c.Estado_Game())
            return;

        Transitar();
        Atirar();
        // While protecao lasts, a second Transitar runs, so a new bike covers twice the distance
        // per frame on its way to its slot.
        if (protecao > 0f) {
            Transitar();
            protecao -= Time.deltaTime;
        }
    }

    public void Atualizar_Nova_Nave()
    {
        protecao = TempoProtecao;
    }

    public void SairDaTela()
    {
        saindo = true;
    }

    void Transitar()
    {
        var alvo = formacao[Mathf.Clamp(pos_nave, 0, formacao.Length - 1)];
        // y comes straight from the table, so slot 0 always sits at height -5.7 wherever the guide
        // is.
        var destino = new Vector2(guia.position.x + alvo.x, alvo.y); // Segue a guia na horizontal.
        transform.position = Vector2.MoveTowards(transform.position, destino, Ritmo.Passo(alvo.z));
    }

    void Atirar()
    {
        tempo_disparo -= Time.deltaTime;
        if (tempo_disparo > 0f || tipo_nave < 0 || tipo_nave >= recuo.Length)
            return;

        Arma_Animator.SetTrigger("Ataque");
        float delay = recuo[tipo_nave];
        if (Game_c.Status_Arco())
            delay /= 10f;
        // Adding the delay to the leftover keeps the rate steady: -0.02 left plus 1.5 gives 1.48.
        // Max(0, ...) drops a deficit larger than one delay instead of carrying it into later
        // intervals. With Arco on, a type 0 bike waits 0.15 s.
        tempo_disparo = Mathf.Max(0f, tempo_disparo + delay);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (destruida)
            return;
        switch (other.tag) {
        case "N_Hero":
            Game_c.Mais_Personagem(other.GetComponent<Nave_Perdida>().tipo_nave, transform.position);
            SFX_game.Tocar_Pegou_Moto();
            Destroy(other.gameObject);
            break;
        case "Ima":
            Destroy(other.gameObject);
            Efeito_Ima.SetActive(true);
            Efeito_Ima.GetComponent<Ima>().Ativar();
            break;
        case "Escudo_Ativador":
            Escudo.SetActive(true);
            Escudo.GetComponent<Escudo_PowerUP>().Ativar();
            Destroy(other.gameObject);
            break;
        case "Bomba_Ativador":
            Destroy(other.gameObject);
            // The bomb spawns at the world origin, not at the bike, and is removed after one
            // second.
            Destroy(Instantiate(Recursos.Prefab("Prefab/TiroMoto/Bomba"), Vector3.zero, Quaternion.identity), 1f);
            break;
        case "Arco_Ativador":
            Destroy(other.gameObject);
            Game_c.Ativa_Arco();
            break;
        case "moeda_moto":
            SFX_game.Tocar_Pegou_Item();
            PegarChave(other.GetComponent<Moedas>().cor_moeda);
            Destroy(other.gameObject);
            break;
        case "Inimigos":
        case "AtkBoss":
            LevarDano(other);
            break;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Inimigos"))
            LevarDano(col.collider);
    }

    void LevarDano(Collider2D inimigo)
    {
        // destruida keeps a trigger and a collision in the same frame from costing two bikes.
        if (destruida || protecao > 0f || Game_c.Invencivel || !Game_c.Estado_Game())
            return;
        destruida = true;
        Destroy(Instantiate(Recursos.Prefab("Prefab/Feedback/Colisao_inimigo"), transform.position, Quaternion.identity), 1f);
        SFX_game.Tocar_Moto_Explodiu();
        // Plain enemies die with the bike, but colliders under a Chefe and all AtkBoss colliders
        // survive.
        if (inimigo.CompareTag("Inimigos") && inimigo.GetComponentInParent<Chefe>() == null)
            Destroy(inimigo.gameObject);
        // Unity's Destroy takes effect only after the current Update loop, so this bike is still
        // intact while GameControl handles the loss.
        Game_c.PerdeuMoto(this);
        Destroy(gameObject);
    }

    void PegarChave(int cor)
    {
        // Colour 7 is a star worth 100 points. Any other colour adds one key of that colour and 10
        // points.
        if (cor == 7) {
            Banco.AdicionaEstrela(1);
            Game_c.Pontuar(100);
        } else {
            Banco.AdicionaChave(cor, 1);
            Game_c.Pontuar(10);
        }
    }
}
