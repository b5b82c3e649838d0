/*
 * Base for stage controllers. Each frame while the game runs, it times the boss fight, updates the
 * idle watcher unless the player is invincible, and on a fixed interval asks the subclass for a
 * wave and a level check.
 */
using UnityEngine;

public abstract class ControladorFase : MonoBehaviour
{
    public const int NivelChefe = 8;
    protected readonly FabricaInimigos fabrica = new FabricaInimigos();
    public GameObject MsgBossapareceu;

    /// <summary>
    /// Controlador do jogo pai.
    /// </summary>
    protected GameControl jogo;
    protected int nivel = 1;
    float tempo;
    VigiaParado vigia;


    public abstract FaseId Id { get; }

    public bool ChefeAtivo { get; protected set; }
    public float TempoChefe { get; private set; }

    protected virtual float Intervalo { get { return 0.7f; } }

    protected abstract void CriarOnda();
    protected abstract void AtualizarNivel();

    protected virtual void Start()
    {
        // Both lookups need objects tagged GameController and touch_referencia to exist when Start
        // runs.
        jogo = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        vigia = new VigiaParado(GameObject.FindGameObjectWithTag("touch_referencia").transform, fabrica);
    }

    protected virtual void Update()
    {
        if (!jogo.Estado_Game())
        {
            return;
        }

        if (ChefeAtivo)
        {
            TempoChefe += Time.deltaTime;
        }

        if (!jogo.Invencivel)
        {
            vigia.Atualizar();
        }

        tempo -= Time.deltaTime;
        if (tempo <= 0)
        {
            // Adding the interval instead of resetting keeps the cadence: with 0.7 and an
            // overshoot to -0.05, the next wave comes after 0.65 seconds. tempo starts at 0, so
            // the first wave spawns on the first running frame.
            tempo += Intervalo;
            CriarOnda();
            AtualizarNivel();
        }
    }

    public virtual void ChefeDerrotado(Chefe chefe) { }
    public abstract void ChefeMorreu(Chefe chefe);

    protected void AnunciarChefe()
    {
        ChefeAtivo = true;
        TempoChefe = 0;
        MsgBossapareceu.SetActive(true);
    }
}
