/*
 * Chooses the alien world's enemy for each wave from the current level, and the same table serves
 * the Halloween world with two substitutions. FaseComChefe calls CriarOnda, which passes the
 * factory and the level to the static Onda, and the endless mode calls Onda directly as well. Each
 * level rolls a number and maps its ranges to factory spawn methods, and some ranges spawn
 * nothing.
 */
using UnityEngine;

// Segundo mundo: base interplanetária.
public class FaseBaseAlien : FaseComChefe
{
    private static readonly float[] distancias = { 0.01f, 0.6f, 1f, 1.3f, 1.6f, 2f, 2.3f };

    public override FaseId Id => FaseId.BaseAlien;
    protected override float[] Distancias => distancias;

    protected override string PrefabChefe => FabricaInimigos.ChefeEscorpiao;

    protected override void CriarOnda()
    {
        Onda(fabrica, nivel, false);
    }

    // Onda de nivel reusada pelo Halloween, com os inimigos trocados do mesmo
    // modo que as ondas do mundo terrestre são reusadas na infinita.
    public static void Onda(FabricaInimigos f, int nivel, bool halloween)
    {
        // Most levels use a roll of 0–11; levels 1 and 7 re-roll over their own ranges of 10 and
        // 16.
        int sorte = Random.Range(0, 12);
        switch (nivel)
        {
            case 1:
                sorte = Random.Range(0, 10);
                if (sorte < 4) Corredor(f, halloween);
                else if (sorte < 6) f.BesouroV2();
                else if (sorte < 9) f.DroneE(4, 0.1f);
                else Atirador(f, halloween);
                break;
            case 2:
                if (sorte < 2) Corredor(f, halloween);
                else if (sorte < 3) f.BesouroV2();
                else if (sorte < 6) f.BesouroC3();
                else f.DroneE(5, 0.2f);
                break;
            case 3:
                if (sorte < 7) f.BesouroC3();
                else if (sorte < 9) f.BesouroV2();
                else f.BesouroT();
                break;
            case 4:
                if (sorte < 3) Atirador(f, halloween);
                else if (sorte < 5) f.BesouroT();
                else if (sorte < 7) f.BesouroV1();
                else f.DroneE(6, 0.3f);
                break;
            case 5:
                if (sorte < 5) Atirador(f, halloween);
                else if (sorte < 7) f.BesouroT();
                else if (sorte < 9) f.BesouroC2();
                else f.BesouroC4();
                break;
            case 6:
                // Rolls 6–9 spawn nothing, a third of level 6 waves.
                if (sorte < 6) f.DroneE(6, 0.3f);
                else if (sorte >= 10) f.BesouroT();
                break;
            case 7:
                sorte = Random.Range(0, 16);
                if (sorte < 7) Atirador(f, halloween);
                else if (sorte < 9) f.BesouroT();
                else if (sorte < 10) f.BesouroC4();
                else if (sorte < 13) f.DroneE(7, 0.4f);
                else f.BesouroC2();
                break;
            default:
                // At level 8 and above only rolls 0–2 and 6–8 spawn, so half the waves are empty.
                // The endless mode uses this lighter case while a boss is alive.
                if (sorte < 3) f.DroneE(7, 0.5f);
                else if (sorte >= 6 && sorte < 9) f.BesouroV2();
                break;
        }
    }

    // No Halloween, corredores viram caveiras e atiradores viram abóboras
    private static void Corredor(FabricaInimigos f, bool halloween)
    {
        // Corredor and Atirador are the only entries that change by world; every other spawn is
        // shared.
        if (halloween) f.Caveira();
        else f.BesouroC1();
    }

    private static void Atirador(FabricaInimigos f, bool halloween)
    {
        if (halloween) f.Abobora();
        else f.Robo();
    }
}
