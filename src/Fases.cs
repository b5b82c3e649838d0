/*
 * Holds the stage catalogue and saved progress, all in PlayerPrefs. Each stage's chave suffix
 * builds its record and completion keys. Liberada chains Desert, Alien Base and Endless Ride in
 * that order, and completing Halloween unlocks the costumes. Sessao keeps the per-run choices.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InfoFase
{
    public FaseId id;
    public string nome;   // Texto do mapa
    public string cena;   // Arquivo da cena
    public string chave;  // Sufixo das chaves de recorde e progresso
    public string chefe;  // Nome do chefe
}

public static class Fases
{
    public const string CenaMenu = "Menu";
    public const string CenaMapa = "SelecaoFases";

    // Na ordem do enum.
    public static readonly InfoFase[] Todas = {
        new InfoFase { id = FaseId.Deserto,   nome = "THE DESERT",    cena = "Fase1_Deserto",   chave = "deserto",   chefe = "TANK" },
        new InfoFase { id = FaseId.BaseAlien, nome = "ALIEN BASE",    cena = "Fase2_BaseAlien", chave = "base",      chefe = "ESCORPIÃO" },
        new InfoFase { id = FaseId.Halloween, nome = "HALLOWEEN",     cena = "Fase3_Halloween", chave = "halloween", chefe = "ABÓBORA" },
        new InfoFase { id = FaseId.Infinita,  nome = "ENDLESS RIDE",  cena = "Fase4_Infinita",  chave = "infinita",  chefe = "MINI-CHEFES" },
    };

    public static InfoFase Info(FaseId id)
    {
        // Indexes by enum value, so an id outside Todas throws.
        return Todas[(int)id];
    }
}

public static class Progresso
{
    public static int Recorde(FaseId id)
    {
        return PlayerPrefs.GetInt("recorde_" + Fases.Info(id).chave, 0); // Separado por fase
    }

    public static bool Concluida(FaseId id)
    {
        // Only a stored 1 counts. A missing key reads as 0.
        return PlayerPrefs.GetInt("concluida_" + Fases.Info(id).chave, 0) == 1;
    }

    public static bool Liberada(FaseId id)
    {
        switch (id) {
        case FaseId.BaseAlien:
            return Concluida(FaseId.Deserto); // Em ordem
        case FaseId.Infinita:
            return Concluida(FaseId.BaseAlien);
        default:
            return true; // Deserto e Halloween
        }
    }

    // Ultima parada liberada
    public static FaseId ParadaAtual {
        get {
            // Halloween is never returned, since it is not part of the unlock chain.
            if (Liberada(FaseId.Infinita)) return FaseId.Infinita;
            if (!Liberada(FaseId.BaseAlien)) return FaseId.Deserto;
            return FaseId.BaseAlien;
        }
    }

    // True se bateu o recorde desta fase
    public static bool Registrar(FaseId id, int pontos, bool venceu)
    {
        string chave = Fases.Info(id).chave;
        // Completion is stored even when the score is not a record.
        if (venceu)
            PlayerPrefs.SetInt("concluida_" + chave, 1);
        // The comparison is strictly greater: tying the record, or scoring 0 with nothing saved,
        // returns false.
        bool recorde = pontos > Recorde(id);
        if (recorde)
            PlayerPrefs.SetInt("recorde_" + chave, pontos);
        PlayerPrefs.Save();
        return recorde;
    }
}

public static class Sessao
{
    // Ultimo piloto escolhido, lembrado entre as fases
    public static int Heroi {
        // Reads are clamped to 0..6, so a stored 9 yields 6. The setter stores whatever it gets.
        get { return Mathf.Clamp(PlayerPrefs.GetInt("heroi", 0), 0, 6); }
        set { PlayerPrefs.SetInt("heroi", value); }
    }

    /// <summary>
    /// Kept only in memory, with one flag per stage index, so it resets when the app restarts.
    /// </summary>
    public static readonly bool[] IntroVista = new bool[Fases.Todas.Length]; // Por fase
    public static FaseId UltimaFase = FaseId.Deserto;
}

// Roupas dos pilotos.
public static class GuardaRoupa
{
    public static bool Liberada(Roupa roupa)
    {
        // Every costume other than Normal stays locked until Halloween is marked concluded.
        return roupa == Roupa.Normal || Progresso.Concluida(FaseId.Halloween);
    }

    // Escolha salva de cada piloto, caindo na normal se a roupa ainda nao liberou.
    public static Roupa Escolhida(int piloto)
    {
        Roupa r = (Roupa)PlayerPrefs.GetInt("roupa_" + piloto, (int)Roupa.Normal);
        // A saved costume that is locked falls back to Normal without the saved value being
        // rewritten.
        return Liberada(r) ? r : Roupa.Normal;
    }

    public static void Escolher(int piloto, Roupa roupa)
    {
        // Locked costumes are ignored, leaving the previous choice saved.
        if (Liberada(roupa))
            PlayerPrefs.SetInt("roupa_" + piloto, (int)roupa);
    }

    // Roupa que a moto usa na fase: na de Halloween a de Halloween, nas outras a escolhida.
    public static Roupa NaFase(FaseId fase, int piloto)
    {
        return fase == FaseId.Halloween ? Roupa.Halloween : Escolhida(piloto);
    }
}
