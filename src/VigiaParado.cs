/*
 * Reads the guide's x on each Atualizar call, and calls DroneCacador when x stays within Folga of
 * an anchor for the current wait.
 */
using UnityEngine;

// Jogador parado por muito tempo: começa a aparecer inimigos pelos lados,
// cada vez mais seguido, para incentivar movimento. Mexer-se reinicia.
public class VigiaParado
{
    // Abaixo disso o jogador conta como parado (cobre pequenos ajustes)
    private const float Folga = 0.6f;
    private const float PrimeiraEspera = 6f;
    private const float SegundaEspera = 3f;
    private const float MenorEspera = 1.8f;

    private readonly Transform guia;
    private readonly FabricaInimigos fabrica;
    private float ancora;
    private float tempo;
    private float espera = PrimeiraEspera;

    public VigiaParado(Transform guia, FabricaInimigos fabrica)
    {
        this.guia = guia;
        this.fabrica = fabrica;
        ancora = guia.position.x;
    }

    public void Atualizar()
    {
        float x = guia.position.x;

        // Se mexeu, esquece tudo e volta ao aviso longo
        if (Mathf.Abs(x - ancora) > Folga)
        {
            // The anchor only moves on a step over 0.6, so slow drifting that stays within 0.6 of
            // it still counts as standing still.
            ancora = x;
            tempo = 0f;
            espera = PrimeiraEspera;
            return;
        }

        tempo += Time.deltaTime;
        if (tempo < espera)
            return;

        // The waits go 6, 3, 2.7, 2.4, 2.1, and then stay at 1.8 until the player moves.
        tempo = 0f;
        // Após a primeira advertência, a espera vai encurtando até o mínimo
        espera = espera > SegundaEspera
            ? SegundaEspera
            : Mathf.Max(MenorEspera, espera - 0.3f);
        fabrica.DroneCacador(x);
    }
}
