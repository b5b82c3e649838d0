/*
 * Runs the endless mode as repeated cycles over the three worlds, each cycle ending in a mini boss
 * fight. Update accumulates tempoCiclo while no boss is alive. AtualizarNivel turns that time into
 * a level from 1 to 7 and calls the mini boss when the cycle ends, while CriarOnda picks the
 * world's wave table. When the last mini boss dies, ChefeMorreu advances ciclo, raises the factory
 * multipliers and flashes to the next scene.
 */
using System.Collections;
using UnityEngine;

// Sobrevivência: os mundos repetem em ciclos. A cada mundo, os inimigos e o
// chefe ficam mais fortes; chefes pequenos surgem no meio do mundo.
public class FaseInfinita : ControladorFase
{
    [Header("Cenários, na ordem dos mundos")]
    public GameObject[] cenarios;
    public CanvasGroup clarao;

    [Header("Ajustes")]
    public float segundosPorCiclo = 60f;
    public int pontosMiniChefe = 1000;

    private static readonly string[] chefes =
    {
        FabricaInimigos.ChefeTank,
        FabricaInimigos.ChefeEscorpiao,
        FabricaInimigos.ChefeAbobora
    };

    private int ciclo;
    private float tempoCiclo;
    private int chefesVivos;

    public override FaseId Id => FaseId.Infinita;

    public int MiniChefesDerrotados { get; private set; }

    /// <summary>
    /// ciclo 4 gives world 1. The chefes array sets the world order, and cenarios must follow it.
    /// </summary>
    private int Mundo => ciclo % chefes.Length;

    private bool MundosMisturados => ciclo >= chefes.Length;

    // Spawns mais seguidos a cada mundo, até o mínimo de 0.4 s
    protected override float Intervalo
        => Mathf.Max(0.4f, 0.7f - 0.03f * ciclo);

    protected override void Start()
    {
        base.Start();
        MostrarCenario();
        AplicarDificuldade();
    }

    protected override void Update()
    {
        base.Update();
        if (jogo.Estado_Game() && !ChefeAtivo)
            tempoCiclo += Time.deltaTime;
    }

    protected override void CriarOnda()
    {
        int mundo = Mundo;
        // Depois da primeira volta, alguns inimigos vêm de outro mundo,
        // para nunca se repetir igual a cada volta.
        if (MundosMisturados && Random.value < 0.35f)
            mundo = Random.Range(0, chefes.Length);
        // While a boss is alive, level 8 selects the lighter default case of the wave tables.
        int faixa = ChefeAtivo ? NivelChefe : nivel;

        if (mundo == 0) FaseDeserto.Onda(fabrica, faixa);
        else FaseBaseAlien.Onda(fabrica, faixa, mundo == 2);
    }

    protected override void AtualizarNivel()
    {
        if (ChefeAtivo)
            return;

        float progresso = tempoCiclo / segundosPorCiclo;
        // With 60 seconds per cycle, 30 s gives progress 0.5 and level 1 + 3 = 4. At 60 s the
        // level stays clamped at 7 and the mini boss is called.
        nivel = Mathf.Clamp(1 + (int)(progresso * 7f), 1, 7);

        if (progresso >= 1f)
            ChamarMiniChefe();
    }

    // Mini chefe: mesmo chefe, menor e com vida reduzida. A partir do quinto
    // mundo, às vezes vem um de cada lado.
    private void ChamarMiniChefe()
    {
        AnunciarChefe();
        // ciclo 2 gives 0.6 of the boss life; at ciclo 4 a pair gets 0.8 × 0.6 = 0.48 each.
        float vida = 0.4f + 0.1f * ciclo;

        if (ciclo >= 4 && Random.value < 0.5f)
        {
            // Mistura de mundos: um chefe de cada lado (60% da vida cada um)
            int outro = (Mundo + Random.Range(1, chefes.Length)) % chefes.Length;
            // Adding 1 or 2 modulo 3 never lands on Mundo, so the pair is always two different
            // bosses. chefesVivos must equal the number spawned, because ChefeMorreu only advances
            // the cycle when it reaches zero.
            chefesVivos = 2;
            fabrica.CriaChefe(chefes[Mundo], true, vida * 0.6f, -1.7f);
            fabrica.CriaChefe(chefes[outro], true, vida * 0.6f, 1.7f);
        }
        else
        {
            chefesVivos = 1;
            fabrica.CriaChefe(chefes[Mundo], true, vida);
        }
    }

    public override void ChefeMorreu(Chefe chefe)
    {
        MiniChefesDerrotados++;
        // Every mini boss pays, including each one of a pair: at ciclo 2 with two ships, 1000 × 3
        // × 2 = 6000.
        jogo.Bonus(pontosMiniChefe * (ciclo + 1) * Mathf.Max(1, jogo.Naves.Count));

        chefesVivos--;
        if (chefesVivos > 0)
            return;

        ChefeAtivo = false;
        ciclo++;
        tempoCiclo = 0f;
        nivel = 1;
        AplicarDificuldade();
        StartCoroutine(TrocarCenario());
    }

    private void AplicarDificuldade()
    {
        // ciclo 5 gives life ×1.6 and speed ×1.2. Speed stops at 1.6 from ciclo 15, while life
        // keeps growing.
        fabrica.multVida = 1f + 0.12f * ciclo;
        fabrica.multVelocidade = Mathf.Min(1.6f, 1f + 0.04f * ciclo);
    }

    // Flash entre os mundos
    private IEnumerator TrocarCenario()
    {
        float t = 0f;
        // Fades in over about 0.4 s and swaps the scene at full opacity, so the change is hidden.
        // It then fades out over about 0.67 s.
        while (t < 1f) { clarao.alpha = t; yield return null; t += Time.deltaTime * 2.5f; }
        clarao.alpha = 1f;
        MostrarCenario();
        t = 1f;
        while (t > 0f) { clarao.alpha = t; yield return null; t -= Time.deltaTime * 1.5f; }
        clarao.alpha = 0f;
    }

    private void MostrarCenario()
    {
        for (int i = 0; i < cenarios.Length; i++)
            cenarios[i].SetActive(i == Mundo);

        Som.AplicarTudo();
    }
}
