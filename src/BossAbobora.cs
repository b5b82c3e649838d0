/*
 * A boss with 66 life that stops at height 1.5 and attacks every 5 s. The attack animation calls
 * Atacar to fire, and below half life the pumpkin cracks once, with an explosion.
 */
using UnityEngine;

// Chefe de Halloween: uma abóbora enorme, que ataca a cada 5 s

public class BossAbobora : Chefe
{
    protected override float VidaCheia
    {
        get { return 66; }
    }

    protected override float AlturaParada
    {
        get { return 1.5f; }
    }

    protected override float IntervaloAtaque
    {
        get { return 5f; }
    }

    public BossAboboraTiro arma;
    public GameObject explosao;
    public Animator AboboraAnim;

    bool rachada;   // Abaixo da metade da vida a abóbora racha

    protected override void IniciarAtaque()
    {
        AboboraAnim.SetTrigger("Ataque");
    }

    // Chamado no meio da animação de ataque
    public void Atacar()
    {
        // An attack animation still playing after death fires nothing.
        if (!morto)
        {
            arma.Atirar();
        }
    }

    protected override void AoLevarDano()
    {
        AboboraAnim.SetTrigger("Dano");

        // 33 is half of 66; the rachada flag makes the crack and its explosion happen only once.
        if (!rachada && Vida < 33f)
        {
            rachada = true;
            AboboraAnim.SetBool("Rachada", true);
            MostrarExplosao();
        }
    }

    protected override void Explodir()
    {
        MostrarExplosao();
        // The base Explodir removes the boss after 1.2 s.
        base.Explodir();
    }

    void MostrarExplosao()
    {
        if (explosao != null)
        {
            explosao.SetActive(true);
        }
    }
}
