/*
 * Picks the desert world's enemy for each wave by level, in the same shape as the alien table:
 * roll a number and map its ranges to spawn methods of the factory. The endless mode calls the
 * static Onda for its desert worlds. AoEntrarNivel adds a TankMini only when the level changes to
 * 3 or 6, not on each wave.
 */
using UnityEngine;

// Primeiro mundo: deserto terrestre.
public class FaseDeserto : FaseComChefe
{
    private static readonly float[] distancias = { 0.3f, 0.6f, 1f, 1.3f, 1.6f, 2f, 2.3f };

    public override FaseId Id => FaseId.Deserto;
    protected override float[] Distancias => distancias;

    protected override string PrefabChefe => FabricaInimigos.ChefeTank;

    protected override void AoEntrarNivel(int novoNivel)
    {
        // Tanque-mini aparece ao entrar nos níveis 3 e 6.
        if (novoNivel == 3 || novoNivel == 6)
            fabrica.TankMini();
    }

    protected override void CriarOnda()
    {
        Onda(fabrica, nivel);
    }

    public static void Onda(FabricaInimigos f, int nivel)
    {
        int sorte = Random.Range(0, 12);
        switch (nivel)
        {
            case 1:
                // Level 1 rolls 0–8: Moto in 4 of 9, Carro in 2 of 9, and DroneP in 3 of 9.
                sorte = Random.Range(0, 9);
                if (sorte < 4) f.Moto();
                else if (sorte < 6) f.Carro();
                else f.DroneP();
                break;
            // The DroneE colour and life rise with the level, from colour 0 with life 0.1 here to
            // colour 4 with 0.5 past level 7.
            case 2:
                if (sorte < 2) f.Moto();
                else if (sorte < 3) f.Carro();
                else if (sorte < 6) f.DroneP();
                else f.DroneE(0, 0.1f);
                break;
            case 3:
                if (sorte < 6) f.DroneP();
                else f.DroneE(0, 0.1f);
                break;
            case 4:
                if (sorte < 3) f.Robo();
                else if (sorte < 5) f.DroneG();
                else if (sorte < 7) f.DroneM();
                else f.DroneE(1, 0.2f);
                break;
            case 5:
                if (sorte < 5) f.Robo();
                else if (sorte < 7) f.DroneG();
                else if (sorte < 9) f.DroneM();
                else f.Moto();
                break;
            case 6:
                if (sorte < 6) f.DroneP();
                else if (sorte < 10) f.DroneE(2, 0.3f);
                else f.DroneG();
                break;
            case 7:
                sorte = Random.Range(0, 16);
                if (sorte < 7) f.Robo();
                else if (sorte < 9) f.DroneG();
                else if (sorte < 10) f.DroneM();
                else if (sorte < 13) f.DroneE(3, 0.4f);
                else f.DroneP();
                break;
            default:
                // Past level 7, rolls 9–11 spawn nothing.
                if (sorte < 3) f.DroneP();
                else if (sorte < 6) f.DroneE(4, 0.5f);
                else if (sorte < 9) f.DroneG();
                break;
        }
    }
}
