/*
 * Base for every boss: it holds life, brings the boss down to its fighting height, fires
 * IniciarAtaque every IntervaloAtaque seconds and sways sideways by attack count. Dano lowers life
 * and lets the subclass react through AoLevarDano. On death it informs the phase, disables
 * colliders and calls Explodir, whose path ends in Finalizar, which tells the phase once and
 * destroys the boss. A phase may call Preparar after Awake to turn it into a smaller mini boss.
 */
using System.Collections;
using UnityEngine;

// Base dos chefes: vida, descida até a posição de combate, ataques e morte

public abstract class Chefe : MonoBehaviour
{
    // Vida cheia do chefe completo; o mini chefe recebe só uma fração dela
    protected abstract float VidaCheia { get; }

    // Até onde o chefe desce antes de começar o combate
    protected abstract float AlturaParada { get; }

    // Pausa entre ataques
    protected abstract float IntervaloAtaque { get; }

    protected GameControl Game_c;
    protected bool morto;

    ControladorFase fase;
    /// <summary>
    /// vidaMaxima is the real pool; for a mini boss it is only a fraction of VidaCheia.
    /// </summary>
    float vidaMaxima, vidaAtual;

    float centroX;
    bool posicionado;
    float tempoAtaque;
    int ataques;

    protected float Vida
    {
        // Scales real life back to the VidaCheia range so damage thresholds also work for mini
        // bosses: with VidaCheia 100 and fraction 0.5, 25 damage leaves 25 of 50 and Vida reports
        // 50.
        get { return vidaAtual / vidaMaxima * VidaCheia; }
    }

    // Cada chefe escolhe o seu ataque

    protected abstract void IniciarAtaque();

    // O mini chefe é convocado pela fase: vida proporcional e posição central própria
    public void Preparar(bool miniChefe, float fracaoVida, float centro)
    {
        vidaMaxima = VidaCheia * (miniChefe ? fracaoVida : 1f);
        vidaAtual = vidaMaxima;
        centroX = centro;
    }

    // Chefe criado à mão na cena (não veio da fase): completo e no centro
    protected virtual void Awake()
    {
        // Awake runs during Instantiate, so a later Preparar from the phase replaces these
        // defaults.
        Preparar(false, 1f, 0f);
    }

    protected virtual void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        fase = GameObject.FindGameObjectWithTag("ControlaInimigos").GetComponent<ControladorFase>();
    }

    protected virtual void Update()
    {
        // No movement or attacks after death, in pause or once the match is over.
        if (morto || !Game_c.Estado_Game())
        {
            return;
        }

        // Desce até a posição de combate
        if (!posicionado)
        {
            // Aims 0.5 below the stop height while centring x; positioning counts as done as soon
            // as y reaches AlturaParada.
            Andar(centroX, AlturaParada - 0.5f, 0.01f);
            posicionado = transform.position.y <= AlturaParada;
            return;
        }

        tempoAtaque -= Time.deltaTime;
        // tempoAtaque starts at 0, so the first attack comes on the first frame after positioning.
        // Adding the interval instead of resetting keeps leftover time, so the rhythm does not
        // drift.
        if (tempoAtaque <= 0)
        {
            tempoAtaque += IntervaloAtaque;
            ataques++;
            IniciarAtaque();
        }

        Mover();
    }

    // Chamado a cada dano recebido
    protected virtual void AoLevarDano()
    {
    }

    // Sem explosão própria, o chefe é finalizado após um tempo
    protected virtual void Explodir()
    {
        StartCoroutine(FinalizarDepois(1.2f));
    }

    public void Dano(float valor)
    {
        if (morto)
        {
            return;
        }

        vidaAtual -= valor;
        // The subclass reacts before the death check, so the final hit can still break parts.
        AoLevarDano();

        if (vidaAtual <= 0)
        {
            // morto blocks further Dano and Update calls while the explosion plays.
            morto = true;
            fase.ChefeDerrotado(this);

            // Deixa de receber tiros de imediato, antes da explosão
            foreach (Collider2D area in GetComponentsInChildren<Collider2D>())
            {
                area.enabled = false;
            }

            Explodir();
        }
    }

    protected IEnumerator FinalizarDepois(float segundos)
    {
        yield return new WaitForSeconds(segundos);
        Finalizar();
    }

    // Avisa a fase e remove o chefe
    protected void Finalizar()
    {
        if (fase == null)
        {
            return;
        }

        // fase is cleared before the phase is notified, so a second Finalizar, such as one from a
        // backup timer, returns at once.
        ControladorFase avisar = fase;
        fase = null;        // Uma vez só

        avisar.ChefeMorreu(this);
        Destroy(gameObject);
    }

    // Vai de um lado a outro conforme o número de ataques

    void Mover()
    {
        // Under 20 attacks it sways toward centroX - 1, until 60 toward centroX + 1, and until 100
        // back to the centre; at 100 the count restarts.
        if (ataques < 20)
        {
            Andar(centroX - 1, transform.position.y, 0.001f);
        }
        else if (ataques < 60)
        {
            Andar(centroX + 1, transform.position.y, 0.001f);
        }
        else if (ataques < 100)
        {
            Andar(centroX, transform.position.y, 0.001f);
        }
        else
        {
            ataques = 0;
        }
    }

    void Andar(float x, float y, float passo)
    {
        Vector3 destino = new Vector3(x, y, transform.position.z);
        transform.position = Vector3.MoveTowards(transform.position, destino, Ritmo.Passo(passo));
    }
}
