/*
 * Instantiates every enemy and boss prefab the stages use, and each public method is one spawn
 * pattern that the wave tables pick at random. Every common spawn goes through Cria, which scales
 * the prefab's velocity by multVelocidade and its life by multVida. The endless mode raises
 * difficulty just by changing those two fields between cycles. TalvezInvestir may attach a
 * DroneInvestida to a drone, and all spawns share the ultimaInvestida timestamp, so investidas
 * stay at least PausaInvestida apart. Spawn points sit in a band above the screen, around y 14 to
 * 16.
 */
using UnityEngine;

// Cria os inimigos com suas velocidades corrigidas para delta time.
public class FabricaInimigos
{
    // Prefabs dos chefes - reusados pela fase normal e pela infinita
    public const string ChefeTank = "Prefab/Boss/fase1/bossTank";
    public const string ChefeEscorpiao = "Prefab/Boss/fase2/escorpiao";
    public const string ChefeAbobora = "Prefab/Boss/Halloween/BossAbobora";

    // Carregados pelo código antigo, com renderização fora do padrão
    private const string Velhos = "Prefab/Inimigo/";
    // Recriados aqui: mesmo visual, mas na renderização do jogo
    private const string Novos = "Prefab/NovosInimigos/";

    // Multiplicadores da infinita (vida/velocidade sobem a cada mundo)
    public float multVida = 1f;
    public float multVelocidade = 1f;

    // Alguns drones investem na direção do jogador. Só alguns tocam, e há uma
    // pausa entre eles, para não virarem parede de inimigos.
    private const float ChanceInvestida = 0.3f;
    private const float PausaInvestida = 3f; // segundos entre investidas
    private const float VelocidadeInvestida = 8f;
    private const float VelocidadeCacador = 9f;
    /// <summary>
    /// Starting at -PausaInvestida lets the first check pass already at time 0: 0 - (-3) = 3, which
    /// is not below 3.
    /// </summary>
    private float ultimaInvestida = -PausaInvestida;

    /// <summary>
    /// Spawns the prefab rotated by giro degrees on z, sets its Inimigo type and life, and
    /// schedules destruction after duracao seconds. A duracao of 0 or less keeps the object until
    /// something else removes it. Example: vida 2 with multVida 1.24 gives 2.48.
    /// </summary>
    private GameObject Cria(string caminho, Vector3 pos, Vector2 velocidade,
        int tipo, float vida, float giro = 0f, float duracao = 30f)
    {
        GameObject f = Object.Instantiate(Recursos.Prefab(caminho),
            pos, Quaternion.Euler(0f, 0f, giro));
        f.GetComponent<Rigidbody2D>().linearVelocity
            = velocidade * multVelocidade;
        Inimigo inimigo = f.GetComponent<Inimigo>();
        inimigo.Define_Inimigo(tipo);
        inimigo.Life_Inimigo(vida * multVida);
        if (duracao > 0f)
            Object.Destroy(f, duracao);
        return f;
    }

    // Com pequena chance, um drone comum vira investida: rápido, dura pouco,
    // e abre caminho para o próximo.
    private void TalvezInvestir(GameObject drone)
    {
        // Both gates must pass: at least PausaInvestida seconds since the last investida, and a
        // 30% roll. A failed roll does not update ultimaInvestida, so the next drone may try again
        // at once.
        if (Time.timeSinceLevelLoad - ultimaInvestida < PausaInvestida
            || Random.value > ChanceInvestida)
            return;
        ultimaInvestida = Time.timeSinceLevelLoad;

        // The investida lifetime is drawn between 0.5 and 4 seconds, and the speed passed to
        // Preparar is also scaled by multVelocidade.
        float duracao = Random.Range(0.5f, 4f);
        drone.AddComponent<DroneInvestida>()
            .Preparar(duracao, VelocidadeInvestida * multVelocidade);
    }

    // Não é onda: vem pelo lado, na altura do jogador. Maior e mais resistente
    // que os outros.
    public void DroneCacador(float xJogador)
    {
        // Nasce sempre puxando para algum lado, para não ficar acima do jogador.
        float lado = Mathf.Abs(xJogador) > 0.5f
            ? -Mathf.Sign(xJogador)
            : LadoSorteado();
        float y = Random.Range(-2.5f, -0.5f);

        // With xJogador 2, lado is -1, so the drone spawns at x -8.5, on the far side from the
        // player, and moves right at +9. Within 0.5 of the centre the side is drawn at random. It
        // keeps type 1 like the fixed drones but gets life 2.5, a special colour and a 1.25 scale.
        GameObject f = Cria(Novos + "Drone_e", new Vector3(8.5f * lado, y),
            new Vector2(-VelocidadeCacador * lado, 0f), 1, 2.5f);
        f.GetComponent<Inimigo_drone_e>().NovaCor(7);
        f.transform.localScale *= 1.25f;

        // Sobe/desce na direção da altura do jogador, como o drone investindo.
        f.AddComponent<DroneInvestida>().PrepararPeloLado(
            new Vector2(3.6f * lado, y), VelocidadeCacador * multVelocidade);
    }

    /// <summary>
    /// Random x between -3 and 3.1 at height y; the default 14.2 is the same height CriaChefe uses.
    /// </summary>
    private static Vector3 Topo(float y = 14.2f)
    {
        return new Vector3(Random.Range(-3f, 3.1f), y, 0f);
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this returns -1 or 1 with equal
    /// chance.
    /// </summary>
    private static float LadoSorteado()
    {
        return Random.Range(0, 2) == 1 ? -1f : 1f;
    }

    // ---------------- Mundo terrestre ----------------

    public void Carro()
    {
        Cria(Velhos + "Inimigo_carro", Topo(), new Vector2(0f, -9.5f),
            10, 0.5f);
    }

    public void Moto()
    {
        Cria(Velhos + "Inimigo_moto", Topo(), new Vector2(0f, -10.5f),
            11, 0.1f);
    }

    public void Robo()
    {
        Cria(Novos + "Robo", Topo(15f), new Vector2(0f, -5f), 15, 3f);
    }

    /// <summary>
    /// Life 15 is the highest of the common spawns, and the -0.1 speed makes it creep in almost
    /// still.
    /// </summary>
    public void TankMini()
    {
        // Não se autodestrói (duração 0): fica no cenário até o chefe aparecer
        Cria(Novos + "Tank_mini", Topo(16f), new Vector2(0f, -0.1f), 16, 15f, 0f, 0f);
    }

    public void DroneP()
    {
        float lado = LadoSorteado();
        // Starts at x 1.3 on the drawn side, tilted -10 degrees times lado, and drifts 0.1 toward
        // the centre while falling at 3.
        GameObject f = Cria(Novos + "Drone_p", new Vector3(1.3f * lado, 15f),
            new Vector2(-0.1f * lado, -3f), 1, 0.1f, -10f * lado);
        TalvezInvestir(f);
    }

    // ---------------- Comuns fixos (Drone_e) ----------------

    // Um fixo é frágil (tipo 1 do Drone_e: leva 1 tiro). Com chance, vêm em
    // pares ou trios, como fila de ataque.
    public void DroneE(int cor, float vida)
    {
        int sorteio = Random.Range(0, 100);
        // Over 0–99: 0–59 gives one drone (60%), 60–79 two, 80–89 three, 90–94 four, and 95–99
        // none.
        int quantos = sorteio < 60 ? 1 : sorteio < 80 ? 2 : sorteio < 90 ? 3
            : sorteio < 95 ? 4 : 0; // 5% de nenhum

        Vector3 pos = Topo(15f);
        for (int i = 0; i < quantos; i++)
        {
            // A group shares one x and stacks 0.6 upward, so it arrives as a column. Each drone
            // rolls its own investida, but within one frame the PausaInvestida gap lets at most
            // one of the group turn.
            GameObject fixo = Cria(Novos + "Drone_e", pos + new Vector3(0f, 0.6f * i),
                new Vector2(0f, -5f), 1, vida);
            fixo.GetComponent<Inimigo_drone_e>().NovaCor(cor);
            TalvezInvestir(fixo);
        }
    }

    // ---------------- Médios e Grandes ----------------

    public void DroneM()
    {
        // Médio desce reto, em fila com mais deles em posições próximas.
        int sorteio = Random.Range(0, 100);
        float[] distancias;
        float vida;
        // 70% two drones with life 0.6, 20% four with 0.5, 5% five with 0.2, and 5% none. The
        // longer the line, the weaker each drone.
        if (sorteio < 70)
        {
            distancias = new[] { 0f, 0.75f };
            vida = 0.6f;
        }
        else if (sorteio < 90)
        {
            distancias = new[] { 0f, 0.75f, 1.25f, 2f };
            vida = 0.5f;
        }
        else if (sorteio < 95)
        {
            distancias = new[] { 0f, 0.5f, 1f, 1.5f, 2f };
            vida = 0.2f;
        }
        else
            return; // 5% de nenhum

        // Fila com posição sorteada
        float xBase = Random.Range(-2.5f, 0.1f);
        foreach (float d in distancias)
        {
            // Offsets in distancias are added to xBase, so with xBase -2.5 a four-drone line spans
            // x -2.5 to -0.5. Duration 0 keeps medium drones alive until they are destroyed
            // elsewhere, and they fall at only 1.
            GameObject medio = Cria(Novos + "Drone_m", new Vector3(xBase + d, 15f),
                new Vector2(0f, -1f), 2, vida, 0f, 0f);
            TalvezInvestir(medio);
        }
    }

    public void DroneG()
    {
        int sorteio = Random.Range(0, 100);
        // 60% one drone, 20% two, 10% three, and rolls 90–99 spawn none.
        int n = sorteio < 60 ? 1 : sorteio < 80 ? 2 : sorteio < 90 ? 3 : 0;
        if (n == 0)
            return; // 10% de nenhum

        // Vida cai conforme aumentam na mesma rodada.
        float vida = n == 1 ? 1f : n == 2 ? 0.5f : 0.4f;

        Vector3 centro = Topo(15f);
        GameObject g1 = Cria(Novos + "Drone_g", centro,
            new Vector2(0f, -5f), 2, vida);
        TalvezInvestir(g1);
        // Only the first large drone may become an investida. The extras sit 1 to the right and 1
        // to the left and 1.2 higher, forming a V behind it.
        if (n > 1)
            Cria(Novos + "Drone_g", centro + new Vector3(1f, 1.2f),
                new Vector2(0f, -5f), 2, vida);
        if (n > 2)
            Cria(Novos + "Drone_g", centro + new Vector3(-1f, 1.2f),
                new Vector2(0f, -5f), 2, vida);
    }

    // ---------------- Mundo alienígena ----------------

    public void BesouroV1()
    {
        Cria(Novos + "besouro_v1", Topo(), new Vector2(0f, -9.5f), 220, 2f);
    }

    // besouro_v1 com outro tipo e metade da vida.
    public void BesouroV2()
    {
        Cria(Novos + "besouro_v1", Topo(), new Vector2(0f, -9.5f), 221, 1f);
    }

    public void BesouroC1()
    {
        // C1, C2 and Caveira share type 222 and speed 10.5, differing only in prefab and life.
        Cria(Novos + "besouro_c1", Topo(), new Vector2(0f, -10.5f), 222, 0.5f);
    }

    public void BesouroC2()
    {
        Cria(Novos + "besouro_c2", Topo(), new Vector2(0f, -10.5f), 222, 0.8f);
    }

    public void BesouroC3()
    {
        BesouroDiagonal("besouro_c3", 0.5f, -4f, 0.5f);
    }

    public void BesouroC4()
    {
        BesouroDiagonal("besouro_c4", 0.7f, -5f, 1f);
    }

    public void BesouroT()
    {
        // Lives 60 seconds instead of the default 30, and falls more slowly, at 5.
        Cria(Novos + "besouro_t", Topo(), new Vector2(0f, -5f), 224, 1f, 0f, 60f);
    }

    private void BesouroDiagonal(string nome, float vx, float vy, float vida)
    {
        float lado = LadoSorteado();
        // Same entry as DroneP, but with type 223 and speeds chosen by the caller. For example,
        // BesouroC4 starts at x ±1.3 and moves 0.7 toward the centre while falling at 5.
        Cria(Novos + nome, new Vector3(1.3f * lado, 15f),
            new Vector2(-vx * lado, vy), 223, vida, -10f * lado);
    }

    public void Caveira()
    {
        Cria(Novos + "CaveiraPata", Topo(), new Vector2(0f, -10.5f), 222, 0.5f);
    }

    public void Abobora()
    {
        // Same speed, type 15 and life 3 as Robo, so swapping shooters in the Halloween table
        // keeps their stats.
        Cria(Novos + "AboboraP", Topo(15f), new Vector2(0f, -5f), 15, 3f);
    }

    // ---------------- Chefe ----------------

    public Chefe CriaChefe(string caminho, bool miniChefe = false,
        float fracaoVida = 1f, float centroX = 0f)
    {
        // Bosses spawn at y 14.2 over centroX and do not go through Cria, so multVida and
        // multVelocidade do not touch them. Their strength comes only from fracaoVida, which
        // Preparar receives together with the mini flag and centroX.
        GameObject f = Object.Instantiate(Recursos.Prefab(caminho),
            new Vector3(centroX, 14.2f, 0f), Quaternion.identity);
        Chefe chefe = f.GetComponent<Chefe>();
        chefe.Preparar(miniChefe, fracaoVida, centroX);
        // Mini bosses are shrunk to three quarters of the prefab size.
        if (miniChefe)
            f.transform.localScale *= 0.75f;
        return chefe;
    }
}
