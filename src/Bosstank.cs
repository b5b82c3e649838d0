/*
 * The first phase tank has 100 life, stops at 3.5 and picks an attack every second. Falling life
 * breaks the spikes in two steps, then the bomb, machine gun, big cannon and medium cannon in
 * turn, each raising nivelBoss so IniciarAtaque draws from fewer weapons. The final explosion ends
 * the boss through Explosao and FinalizaTank, with a timer as backup.
 */
using UnityEngine;

// Chefe da primeira fase: o tanque, com quatro armas que são destruídas durante o combate

public class Bosstank : Chefe
{
    protected override float VidaCheia
    {
        get { return 100; }
    }

    protected override float AlturaParada
    {
        get { return 3.5f; }
    }

    protected override float IntervaloAtaque
    {
        get { return 1f; }
    }

    public Animator metralhadora;
    public Animator bomba;
    public Animator canhaoG;
    public Animator canhaoM;
    public Animator espinhos;

    public GameObject explosao;

    int nivelBoss;
    bool espinhosMetade, espinhosFim;

    protected override void IniciarAtaque()
    {
        int sorteio = Random.Range(0, 10);

        // O número de armas que ataca diminui conforme o tanque se desmonta
        switch(nivelBoss)
        {
            // Draw 0-9: 0-1 machine gun, 2-3 big cannon, 4-5 bomb, 9 medium cannon, and 6-8 no
            // attack.
            case 0:
                if (sorteio < 2)
                {
                    metralhadora.SetTrigger("Ataque");
                }
                else if (sorteio < 4)
                {
                    canhaoG.SetTrigger("Ataque");
                }
                else if (sorteio < 6)
                {
                    bomba.SetTrigger("Ataque");
                }
                else if (sorteio == 9)
                {
                    canhaoM.SetTrigger("Ataque");
                }
                break;

            // Bomb gone: 0-1 machine gun, 2-6 big cannon, 7-9 medium cannon.
            case 1:
                if (sorteio < 2)
                {
                    metralhadora.SetTrigger("Ataque");
                }
                else if (sorteio < 7)
                {
                    canhaoG.SetTrigger("Ataque");
                }
                else
                {
                    canhaoM.SetTrigger("Ataque");
                }
                break;

            // Machine gun gone: 0-3 big cannon, 6-9 medium cannon, 4-5 nothing.
            case 2:
                if (sorteio < 4)
                {
                    canhaoG.SetTrigger("Ataque");
                }
                else if (sorteio > 5)
                {
                    canhaoM.SetTrigger("Ataque");
                }
                break;

            // Only the medium cannon is left, on 5-9. At level 4 no case matches and nothing
            // fires.
            case 3:
                if (sorteio > 4)
                {
                    canhaoM.SetTrigger("Ataque");
                }
                break;
        }
    }

    protected override void AoLevarDano()
    {
        // A barra de espinhos explode duas vezes: na metade e no fim
        if (!espinhosMetade && Vida < 75)
        {
            // The flags keep each spike stage to one trigger, even when one hit skips past both
            // thresholds.
            espinhosMetade = true;
            espinhos.SetTrigger("DestruiuMetade");
            explosao.SetActive(true);
        }

        if (!espinhosFim && Vida < 50)
        {
            espinhosFim = true;
            espinhos.SetTrigger("DestruiuFInal");
            explosao.SetActive(true);
        }

        // A hit from 65 to 35 destroys the bomb and the machine gun in the same call, ending at
        // level 2.
        if (nivelBoss < 1 && Vida < 60)
        {
            Destruir(bomba, 1);
        }

        if (nivelBoss < 2 && Vida < 40)
        {
            Destruir(metralhadora, 2);
        }

        if (nivelBoss < 3 && Vida < 20)
        {
            Destruir(canhaoG, 3);
        }

        if (nivelBoss < 4 && Vida < 5)
        {
            Destruir(canhaoM, 4);
        }
    }

    void Destruir(Animator arma, int novoNivel)
    {
        arma.SetTrigger("Destruido");
        nivelBoss = novoNivel;
        explosao.SetActive(true);
    }

    protected override void Explodir()
    {
        // A explosão final chama FinalizaTank (método público, o evento de animação aponta para ele)
        explosao.GetComponent<Explosao>().ExplosaoFinal(this);
        // Marking the explosion as final first makes its Desativa call FinalizaTank instead of
        // hiding itself.
        explosao.SetActive(true);
        // Backup after 3 s; Finalizar's null check makes whichever call comes second do nothing.
        StartCoroutine(FinalizarDepois(3f));
    }

    public void FinalizaTank()
    {
        // Public so Explosao can reach the protected Finalizar.
        Finalizar();
    }
}
