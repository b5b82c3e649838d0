/*
 * Handles an enemy's movement, hits and death. Update replays the stored velocity each frame, or
 * zero while paused, and trigger contacts route shield, bullet and blast hits into damage.
 * Ordinary enemies lose life and die at zero or below, which spawns a random key, adds points by
 * type and counts an achievement. Enemies with a Chefe component pass all damage to it instead.
 * Death sets Morto first, which blocks further hits and tells DroneInvestida to stop. An
 * IInimigoExplosivel sibling gets to play its own explosion.
 */
using UnityEngine;

public class Inimigo : MonoBehaviour
{
    private const string FaiscaEscudo = "Prefab/Feedback/Colisao_inimigo";

    /// <summary>
    /// One of these seven key prefabs is picked at random on every death. Random.Range with int
    /// bounds excludes the upper one, so the indices run 0 to 6.
    /// </summary>
    private static readonly string[] chaves = { "Prefab/MoedasMoto/chave_blackbeard", "Prefab/MoedasMoto/chave_flower", "Prefab/MoedasMoto/chave_joy",
                                   "Prefab/MoedasMoto/chave_akemi", "Prefab/MoedasMoto/chave_luke", "Prefab/MoedasMoto/chave_caua", "Prefab/MoedasMoto/chave_luana" };

    // Roxo, rosa, amarelo, vermelho, azul, verde e laranja, na ordem do menu.
    // Sem cor o tiro só desaparece.
    private static readonly string[] faiscas = { "Prefab/Feedback/Faisca_roxa2","Prefab/Feedback/Faisca_rosa2", "Prefab/Feedback/Faisca_amarela2", "Prefab/Feedback/Faisca_vermelho2", "Prefab/Feedback/Faisca_azul2", "Prefab/Feedback/Faisca_verde2", "Prefab/Feedback/Faisca_laranja2" };

    public int tipo_inimigo;
    /// <summary>
    /// Starts at 1 unless Life_Inimigo overrides it. Only enemies without a Chefe ever lose it.
    /// </summary>
    public float life = 1;

    private GameControl Game_c; //variável que recebe quem os dados do gamecontrol
    private Rigidbody2D corpo;
    private Chefe chefe;

    /// <summary>
    /// Copied from the body in Start, so a velocity given to the body before then becomes the
    /// stored one.
    /// </summary>
    private Vector2 Velocidade_antiga;
    private bool morto;

    // O drone investida olha isto para desfazer o aviso.
    public bool Morto => morto;

    // Start is called before the first frame update
    void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        corpo = GetComponent<Rigidbody2D>();
        chefe = GetComponent<Chefe>();
        Velocidade_antiga = corpo.linearVelocity;
    }

    public void Define_Inimigo(int tipo)
    {
        tipo_inimigo = tipo;
    }

    public void Life_Inimigo(float vida)
    {
        life = vida;
    }

    // Fica salva aqui: o Update reescreve a física a cada frame.
    public void MudarVelocidade(Vector2 nova)
    {
        Velocidade_antiga = nova;
    }

    // Update is called once per frame
    void Update()
    {
        if(Game_c.Estado_Game() == true)
        {
            // Written every frame, so any velocity set directly on the body is replaced; change it
            // through MudarVelocidade instead. Pausing zeroes the body while this value survives
            // for when play resumes.
            corpo.linearVelocity = Velocidade_antiga;
        }
        else
        {
            corpo.linearVelocity = Vector2.zero;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Keeps a dying explosive enemy, which lingers for its animation, from being hit, scoring
        // or dropping keys a second time.
        if (morto)
        {
            return;
        }

        if (col.CompareTag("Escudo"))
        {
            // A shield contact spends the shield and removes an ordinary enemy outright, without
            // Morrer, so there is no key, no points and no achievement. A boss only makes the
            // spark and stays.
            col.GetComponent<Escudo_PowerUP>().DesativarImediato();

            Faisca(FaiscaEscudo);

            if(chefe == null)
            {
                Destroy(gameObject);
            }            
        }

        else if (col.CompareTag("Bala"))
        {
            Tiro tiro = col.GetComponent<Tiro>();

            // The bullet is removed on contact, so one bullet damages one enemy. Its damage and
            // colour were read first.
            Destroy(col.gameObject);

            // Um tiro a mais no chefe é dano, não ponto.
            if (chefe == null)
            {
                Game_c.Pontuar(1);
            }

            LevarTiro(tiro.tiro_dano, tiro.cor_tiro);
        }

        else if (col.CompareTag("explosao_luana"))
        {                
            // Only a boss consumes the blast object, so against ordinary enemies one blast can hit
            // several.
            if(chefe != null)
            {
                Destroy(col.gameObject);
            }

            // Fixed damage of 1 with colour index 6, the last spark in the list.
            LevarTiro(1, 6);
        }
    }

    // A faísca sai na cor do tiro.
    private void LevarTiro(float dano, int cor)
    {
        // Any colour outside 0 to 6, such as -1, gives no spark but still deals damage.
        if (cor >= 0 && cor < faiscas.Length)
        {
            Faisca(faiscas[cor]);
        }

        if (chefe != null)
        {
            chefe.Dano(dano);
            return;
        }

        // Example: life 2 and two hits of 1 bring it to 0, which kills. Fractional damage also
        // works because life is a float.
        life -= dano;

        if (life <= 0)
        {
            Morrer();
        }
    }

    // Os inimigos explosivos explodem em vez de sumir.
    private void Morrer()
    {
        // Set before anything else, so triggers that arrive during the explosion are ignored.
        morto = true;

        IInimigoExplosivel explosivo = GetComponent<IInimigoExplosivel>();

        if (explosivo != null)
        {
            // A explosão e o sumiço são da própria animação, com dois segundos de reserva.
            explosivo.Explodir();
            Destroy(gameObject, 2f);
        }
        else
        {
            Destroy(gameObject);
        }

        // Destroy takes effect at the end of the frame, so the position is still valid here in
        // both branches.
        Instantiate(Recursos.Prefab(chaves[Random.Range(0, chaves.Length)]), transform.position, Quaternion.identity);

        // Kill points come on top of the 1 point already given for each bullet. A type missing
        // from Pontos, such as 12, adds 0.
        Game_c.Pontuar(Pontos());
        ContarConquista();
    }

    private int Pontos()
    {
        switch (tipo_inimigo)
        {
            case 1:
                return 10;
            case 2:
                return 20;
            case 10:
                return 100;
            case 11:
                return 50;
            case 15:
                return 100;
            case 16:
                return 500;
            case 220:
                return 200;
            case 221:
                return 100;
            case 222:
                return 300;
            case 223:
                return 250;
            case 224:
                return 400;
        }

        return 0;
    }

    // Abatido, não atropelado: o jogador passando por cima do carro ou da moto
    // não conta. Os tipos 12, 13 e 14 são da boolodeira; seguem sem conquista.
    private void ContarConquista()
    {
        string chave;

        switch (tipo_inimigo)
        {
            case 1:
                chave = "conDroneMini";
                break;
            case 2:
                chave = "conDroneMedio";
                break;
            case 10:
                chave = "conCarro";
                break;
            case 11:
                chave = "conMoto";
                break;
            case 15:
                chave = "conRobo";
                break;
            case 16:
                chave = "conTank";
                break;
            default:
                return;
        }

        // GetInt gives 0 for a missing key, so the first kill stores 1. Writing to disk happens
        // through PlayerPrefs.Save, as in BotaoSair.
        PlayerPrefs.SetInt(chave, PlayerPrefs.GetInt(chave) + 1);
    }

    private void Faisca(string caminho)
    {
        // The spark clone is removed after one second.
        Destroy(Instantiate(Recursos.Prefab(caminho), transform.position, Quaternion.identity), 1f);
    }
}
