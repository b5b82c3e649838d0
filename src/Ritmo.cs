/*
 * Converts speeds written per step at 60 steps per second into distances for the current frame.
 */
using UnityEngine;

public static class Ritmo
{
    // Passos por segundo em que as velocidades por passo foram escritas.
    public const float PassosPorSegundo = 60f;

    // Deslocamento no quadro atual pra uma velocidade que antes se escrevia em unidade por passo.
    public static float Passo(float distanciaPorPasso)
    {
        // A speed of 0.5 per step gives 0.5 per frame at 60 fps and 1.0 per frame at 30 fps.
        return distanciaPorPasso * PassosPorSegundo * Time.deltaTime;
    }
}
