/*
 * The second phase scorpion has 120 life, stops at 1.5 and picks an attack every 5 s. As its life
 * falls, nivelBoss rises and parts break, and Sortear's odds shift away from the lost claw and
 * gun.
 */
using System.Collections.Generic;
using UnityEngine;

// Chefe da segunda fase: o escorpião mecânico

public class Boss_Scorpion : Chefe
{
    protected override float VidaCheia
    {
        get { return 120; }
    }

    protected override float AlturaParada
    {
        get { return 1.5f; }
    }

    protected override float IntervaloAtaque
    {
        get { return 5f; }
    }

    public int nivelBoss;
    public Animator Garra;
    public Animator Arma;
    public Animator Rabo;
    public List<GameObject> Patas;

    public GameObject explosao;

    // Cada perda de peça explode uma vez
    bool rachou95, rachou80;

    protected override void AoLevarDano()
    {
        // Each threshold fires once, but a big hit can cross several in one call: going from 100
        // to 70 triggers the 95, 80 and level 1 steps together.
        if (!rachou95 && Vida < 95)
        {
            rachou95 = true;
            explosao.SetActive(true);
        }

        if (!rachou80 && Vida < 80)
        {
            rachou80 = true;
            explosao.SetActive(true);
        }

        if (nivelBoss < 1 && Vida < 85)
        {
            nivelBoss = 1;
            explosao.SetActive(true);
        }

        // Level 2 loses the claw and level 3 the gun; from then on Sortear no longer picks them.
        if (nivelBoss < 2 && Vida < 60)
        {
            nivelBoss = 2;
            Garra.SetTrigger("Destruido");
        }

        if (nivelBoss < 3 && Vida < 30)
        {
            nivelBoss = 3;
            explosao.SetActive(true);
            Arma.SetTrigger("Destruido");
        }

        if (nivelBoss < 4 && Vida < 5)
        {
            nivelBoss = 4;
            explosao.SetActive(true);
        }
	}

    protected override void IniciarAtaque()
    {
        // O sorteio muda conforme as peças quebram
        switch (nivelBoss)
        {
            // Of 15 faces, 0-1 tail, 2-3 centre shot, 4-5 right shot, 6-8 claw, and 9-14 no
            // attack.
            case 0:     // Todas as peças inteiras
                Sortear(15, 2, true, true);
                break;

            case 1:
                Sortear(12, 2, true, true);
                break;

            // Of 8 faces, 0-1 tail, 2-5 gun, and 6-7 nothing.
            case 2:     // Sem a garra
                Sortear(8, 2, true, false);
                break;

            // Level 3 and above: 0-4 tail, 5-9 nothing.
            default:    // Só o rabo
                Sortear(10, 5, false, false);
                break;
        }
    }

    // Sorteia o ataque entre rabo, arma e garra

    void Sortear(int faces, int chancesRabo, bool temArma, bool temGarra)
    {
		// The fixed cut points 4, 6 and 9 hold at every level; only the number of faces and the
		// tail chances change.
		int sorteio = Random.Range(0, faces);

        if (sorteio < chancesRabo)
		{
			Rabo.SetTrigger("Ataque_rabo");
		}
        else if (temArma && sorteio < 4)
		{
			Arma.SetTrigger("centro");
        }
        else if (temArma && sorteio < 6)
		{
			Arma.SetTrigger("direita");
        }
        else if (temGarra && sorteio < 9)
		{
			Garra.SetTrigger("Ataque");
		}
    }

    protected override void Explodir()
    {
        explosao.SetActive(true);
        base.Explodir();
    }
}
