/*
 * Translates the game's visible text among Portuguese, English and Spanish. A flat table of
 * four-string rows, a key then one column per Lingua, is turned lazily into a dictionary whose
 * keys are whitespace-normalised, so a scene label split over lines still finds its row. After
 * every scene load, all Text components in the new scene are rewritten in place, while code calls
 * T for strings it builds itself. The language is resolved once, from a lang parameter in the page
 * address, then the saved choice, then the system language. Escolher reloads the scene to reapply
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Its int value indexes both codigos and each three-entry array in Tabela, so a new language needs
/// a code, a column in every row and a wider array.
/// </summary>
public enum Lingua { Pt, En, Es } // Ordem das colunas da tabela

public static class Idioma
{
    /// <summary>
    /// These are also the strings stored in PlayerPrefs under idioma and idioma_pagina.
    /// </summary>
    static readonly string[] codigos = { "pt", "en", "es" }; // Nome no link: lang=pt, lang=en, lang=es
    /// <summary>
    /// Null until Atual is first read, and reset by Preparar at startup.
    /// </summary>
    static Lingua? atual;
    /// <summary>
    /// Built on first use from textos and never rebuilt.
    /// </summary>
    static Dictionary<string, string[]> tabela;

    // Chave e depois uma coluna por lingua.
    static readonly string[] textos = {
        "START", "JOGAR", "START", "JUGAR",
        "CHOOSE YOUR BIKER", "ESCOLHA O PILOTO", "CHOOSE YOUR BIKER", "ELIGE TU PILOTO",
        "DAILY MISSIONS", "MISSÕES DIÁRIAS", "DAILY MISSIONS", "MISIONES DIARIAS",
        "UPGRADE", "MELHORIAS", "UPGRADE", "MEJORAS",
        "MELHORAR", "MELHORAR", "UPGRADE", "MEJORAR",
        "JOGAR DE NOVO", "DE NOVO", "RESTART", "OTRA VEZ",
        "CHOOSE CONTROL MODE", "MODO DE CONTROLE", "CHOOSE CONTROL MODE", "MODO DE CONTROL",
        "HOW TO PLAY", "COMO JOGAR", "HOW TO PLAY", "CÓMO JUGAR",
        "CONTROLS", "CONTROLES", "CONTROLS", "CONTROLES",
        "DEDO", "DEDO", "FINGER", "DEDO",
        "BOTÕES", "BOTÕES", "BUTTONS", "BOTONES",
        "SAIR", "SAIR", "QUIT", "SALIR",
        "MAPA", "MAPA", "MAP", "MAPA",
        "PULAR", "PULAR", "SKIP", "SALTAR",
        "BLACK BEARD", "BARBA NEGRA", "BLACKBEARD", "BARBA NEGRA",
        "BARBA NEGRA", "BARBA\nNEGRA", "BLACK\nBEARD", "BARBA\nNEGRA",
        "Luck", "Luke", "Luke", "Luke",
        "SHIELD", "ESCUDO", "SHIELD", "ESCUDO",
        "FREEZE", "GELO", "FREEZE", "HIELO",
        "MAGNET", "ÍMÃ", "MAGNET", "IMÁN",
        "GUARDA-ROUPA", "GUARDA-ROUPA", "WARDROBE", "VESTUARIO",
        "VENÇA A FASE HALLOWEEN", "VENÇA A FASE HALLOWEEN", "BEAT THE HALLOWEEN STAGE", "GANA LA FASE HALLOWEEN",
        "MOVAS AS MOTOS NA HORIZONTAL", "MOVA AS MOTOS \nNA HORIZONTAL", "MOVE THE BIKES \nSIDE TO SIDE", "MUEVE LAS MOTOS \nHACIA LOS LADOS",
        "AS MOTOS ATIRAM AUTOMATICAMENTE", "AS MOTOS ATIRAM AUTOMATICAMENTE", "THE BIKES FIRE AUTOMATICALLY", "LAS MOTOS DISPARAN SOLAS",
        "CADA MOTOQUEIRO TÊM SUA FREQUÊNCIA DE TIRO E DANO", "CADA MOTOQUEIRO TEM SUA FREQUÊNCIA DE TIRO E DANO", "EACH RIDER HAS THEIR OWN FIRE RATE AND DAMAGE", "CADA PILOTO TIENE SU CADENCIA DE TIRO Y DAÑO",
        "VOCÊ PODE JOGAR MOVENDO O DEDO NA TELA", "VOCÊ PODE JOGAR MOVENDO O DEDO NA TELA", "YOU CAN PLAY BY MOVING YOUR FINGER", "PUEDES JUGAR MOVIENDO EL DEDO",
        "VOCÊ PODE JOGAR APERTANDO BOTÕES", "VOCÊ PODE JOGAR APERTANDO BOTÕES", "YOU CAN PLAY BY PRESSING BUTTONS", "PUEDES JUGAR CON BOTONES",
        "O IMÃ VAI TE AJUDAR A PEGAR CHAVES, ELAS SÃO A MOEDA DO JOGO", "O ÍMÃ VAI TE AJUDAR A PEGAR CHAVES, ELAS SÃO A MOEDA DO JOGO", "THE MAGNET HELPS YOU COLLECT WRENCHES, THE GAME'S CURRENCY", "EL IMÁN TE AYUDA A RECOGER LLAVES, LA MONEDA DEL JUEGO",
        "DIFICULDADE EM MATAR INIMIGOS OU CHEGAR MAIS LONGE? FAÇA UPGRADE NAS MOTOS", "DIFICULDADE EM MATAR INIMIGOS OU CHEGAR MAIS LONGE? MELHORE AS MOTOS", "ENEMIES TOO TOUGH? WANT TO RIDE FARTHER? UPGRADE YOUR BIKES", "¿ENEMIGOS DIFÍCILES? ¿QUIERES LLEGAR MÁS LEJOS? MEJORA LAS MOTOS",
        "AUMENTE DANO DISTÂNCIA FREQUÊNCIA", "AUMENTE \nDANO\nDISTÂNCIA\nFREQUÊNCIA", "INCREASE \nDAMAGE\nRANGE\nFIRE RATE", "AUMENTA \nDAÑO\nALCANCE\nCADENCIA",
        "DESAFIOS", "DESAFIOS", "CHALLENGES", "DESAFÍOS",
        "BONUS", "BÔNUS", "BONUS", "BONO",
        "Reward", "Prêmio", "Reward", "Premio",
        "NOW", "AGORA", "NOW", "AHORA",
        "Recolher", "Recolher", "Collect", "Recoger",
        "Aguarde", "Aguarde", "Wait", "Espera",
        "Recolhido", "Recolhido", "Collected", "Recogido",
        "Você já pode pegar sua chave", "Você já pode pegar sua chave", "Your wrench is ready", "Ya puedes recoger tu llave",
        "Faltam {0} min para seu premio", "Faltam {0} min para seu prêmio", "{0} min until your reward", "Faltan {0} min para tu premio",
        "FALTAM {0} PARA OS NOVOS DESAFIOS", "FALTAM {0} PARA OS NOVOS DESAFIOS", "{0} UNTIL NEW CHALLENGES", "FALTAN {0} PARA NUEVOS DESAFÍOS",
        "Saldo de {0}", "Saldo de {0}", "Balance: {0}", "Saldo de {0}",
        "Pilote", "Pilote", "Ride", "Pilota",
        "Vença", "Vença", "Beat", "Vence",
        "MUSICA", "MÚSICA", "MUSIC", "MÚSICA",
        "CREDITOS", "CRÉDITOS", "CREDITS", "CRÉDITOS",
        "Programador", "Programação", "Programming", "Programación",
        "Arte", "Arte", "Art", "Arte",
        "Personagens", "Personagens", "Characters", "Personajes",
        "Quadrinho", "Quadrinhos", "Comic", "Cómic",
        "Cenários", "Cenários", "Backgrounds", "Escenarios",
        "APOIO", "APOIO", "SUPPORT", "APOYO",
        "ESCOLHA A PARADA", "ESCOLHA A PARADA", "CHOOSE YOUR STOP", "ELIGE LA PARADA",
        "CHEFE: {0}", "CHEFE: {0}", "BOSS: {0}", "JEFE: {0}",
        "TANK", "TANQUE", "TANK", "TANQUE",
        "ESCORPIÃO", "ESCORPIÃO", "SCORPION", "ESCORPIÓN",
        "ABÓBORA", "ABÓBORA", "PUMPKIN", "CALABAZA",
        "MINI-CHEFES", "MINI-CHEFES", "MINI-BOSSES", "MINIJEFES",
        "SEU RECORDE: {0}", "SEU RECORDE: {0}", "YOUR BEST: {0}", "TU RÉCORD: {0}",
        "RECORDE {0}", "RECORDE {0}", "BEST {0}", "RÉCORD {0}",
        "NOVA PARADA", "NOVA PARADA", "NEW STOP", "NUEVA PARADA",
        "BLOQUEADA", "BLOQUEADA", "LOCKED", "BLOQUEADA",
        "{0}º LUGAR", "{0}º LUGAR", "RANK {0}", "{0}º LUGAR",
        "points", "pontos", "points", "puntos",
        "WARNING +BOSS+", "ALERTA\n+CHEFE+", "WARNING\n+BOSS+", "ALERTA\n+JEFE+",
        "Setas e Enter Controle: analógico e botão A", "Setas e Espaço ou Enter\nControle: analógico e botão A", "Arrow keys and Space or Enter\nController: stick and A button", "Flechas y Espacio o Enter\nControl: stick y botón A",
        "A D ou setas: mover P: pausar Controle: analógico e Start", "A D ou setas: mover     P: pausar\nControle: analógico e Start", "A D or arrows: move     P: pause\nController: stick and Start", "A D o flechas: mover     P: pausa\nControl: stick y Start",
        "FASE CONCLUÍDA!", "FASE CONCLUÍDA!", "STAGE CLEAR!", "¡FASE SUPERADA!",
        "FIM DA ESTRADA", "FIM DA ESTRADA", "END OF THE ROAD", "FIN DEL CAMINO",
        "FIM DE JOGO", "FIM DE JOGO", "GAME OVER", "FIN DEL JUEGO",
        "ROUPAS DE HALLOWEEN LIBERADAS!", "ROUPAS DE HALLOWEEN LIBERADAS!", "HALLOWEEN COSTUMES UNLOCKED!", "¡DISFRACES DESBLOQUEADOS!",
        "PONTOS", "PONTOS", "SCORE", "PUNTOS",
        "DISTÂNCIA", "DISTÂNCIA", "DISTANCE", "DISTANCIA",
        "MINI-CHEFES: {0}", "MINI-CHEFES: {0}", "MINI-BOSSES: {0}", "MINIJEFES: {0}",
        "CHEFE DERROTADO", "CHEFE DERROTADO", "BOSS DEFEATED", "JEFE DERROTADO",
        "RAPIDEZ: {0} s", "RAPIDEZ: {0} s", "SPEED: {0} s", "RAPIDEZ: {0} s",
        "MOTOS NO FINAL", "MOTOS NO FINAL", "BIKES AT THE END", "MOTOS AL FINAL",
        "SEM NENHUM DANO", "SEM NENHUM DANO", "NO DAMAGE", "SIN NINGÚN DAÑO",
        "+{0} DE CADA", "+{0} DE CADA", "+{0} OF EACH", "+{0} DE CADA",
        "NOVO RECORDE!", "NOVO RECORDE!", "NEW RECORD!", "¡NUEVO RÉCORD!",
        "SEU APELIDO NO RANKING", "SEU APELIDO NO RANKING", "YOUR LEADERBOARD NAME", "TU APODO EN EL RANKING",
        "CARREGANDO RANKING...", "CARREGANDO RANKING...", "LOADING RANKING...", "CARGANDO RANKING...",
        "RECORDE NESTE APARELHO", "RECORDE NESTE APARELHO", "BEST ON THIS DEVICE", "RÉCORD EN ESTE DISPOSITIVO",
        "NENHUM RECORDE AINDA", "NENHUM RECORDE AINDA", "NO SCORES YET", "AÚN SIN RÉCORD",
        "SUA POSIÇÃO: {0}º DE {1}", "SUA POSIÇÃO: {0}º DE {1}", "YOUR RANK: {0} OF {1}", "TU POSICIÓN: {0}º DE {1}",
        "VOCÊ AINDA NÃO PONTUOU", "VOCÊ AINDA NÃO PONTUOU", "YOU HAVE NO SCORE YET", "AÚN NO TIENES PUNTOS",
        "SEJA O PRIMEIRO!", "SEJA O PRIMEIRO!", "BE THE FIRST!", "¡SÉ EL PRIMERO!",
        "{0}º", "{0}º", "{0}", "{0}º",
        "VOCÊ", "VOCÊ", "YOU", "TÚ",
        "GERAL", "GERAL", "ALL TIME", "GENERAL",
        "DA SEMANA", "DA SEMANA", "THIS WEEK", "SEMANAL",
    };

    public static Lingua Atual {
        get {
            // Descobrir runs only once. Later changes come only through Escolher.
            if (!atual.HasValue)
                atual = Descobrir();
            return atual.Value;
        }
    }

    // Troca a lingua, salva e recarrega a cena atual.
    public static void Escolher(Lingua lingua)
    {
        atual = lingua;
        // Saving the code makes Descobrir pick this language on the next start, unless a different
        // lang parameter appears in the address.
        PlayerPrefs.SetString("idioma", codigos[(int)lingua]);
        PlayerPrefs.Save();
        // Reloading brings back the scene's original key texts, which AoCarregar then translates
        // into the new language, since most translated labels no longer match a key.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    // Traduz uma string inteira. Retorna ela mesma, sem nota, se nao tiver na tabela.
    public static string T(string texto)
    {
        // texto must not be null, because Chave reads its length. Unknown text is returned
        // unchanged, so untranslated strings show as written.
        if (!Tabela.TryGetValue(Chave(texto), out var subs))
            return texto;
        return subs[(int)Atual];
    }

    // Traduz uma string de formato e aplica os parametros depois, para nao juntar palavras no lugar errado.
    public static string T(string texto, params object[] valores)
    {
        // The format string is translated before the values are inserted, so the values stay as
        // given: T("CHEFE: {0}", "TANK") in English gives "BOSS: TANK".
        return string.Format(T(texto), valores);
    }

    // Traduz so a primeira palavra do titulo e mantem o resto.
    public static string Desafio(string titulo)
    {
        // Only the first word is looked up, so "Pilote 500 km" becomes "Ride" plus " 500 km" in
        // English.
        int espaco = titulo.IndexOf(' ');
        if (espaco >= 0)
            return T(titulo.Substring(0, espaco)) + titulo.Substring(espaco);
        // A title without a space is translated as a whole.
        return T(titulo);
    }

    /// <summary>
    /// Runs at startup before the first scene loads, so the first scene is translated by AoCarregar
    /// too.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Preparar()
    {
        atual = null;
        // Removing before adding keeps exactly one subscription if this runs more than once.
        SceneManager.sceneLoaded -= AoCarregar;
        SceneManager.sceneLoaded += AoCarregar;
    }

    // Traduz todos os textos da cena recem carregada.
    static void AoCarregar(Scene cena, LoadSceneMode modo)
    {
        foreach (GameObject raiz in cena.GetRootGameObjects()) {
            // Passing true includes inactive objects, so panels shown later are translated too.
            // Only UnityEngine.UI Text is covered.
            foreach (Text texto in raiz.GetComponentsInChildren<Text>(true)) {
                // Only text that matches a key changes. Other labels keep their scene text.
                if (Tabela.TryGetValue(Chave(texto.text), out var subs))
                    texto.text = subs[(int)Atual];
            }
        }
    }

    // Lingua do link, depois a salva, depois a do sistema.
    static Lingua Descobrir()
    {
        string doLink = LinguaDoEndereco(Application.absoluteURL);
        // The address wins only when its lang differs from the last one seen. With ?lang=es on a
        // first visit, both prefs become es. If the player then picks English, reloading the same
        // address keeps English, and only a different lang value overrides it.
        if (doLink != null && doLink != PlayerPrefs.GetString("idioma_pagina", "")) {
            PlayerPrefs.SetString("idioma_pagina", doLink);
            PlayerPrefs.SetString("idioma", doLink);
        }
        // Array.IndexOf gives -1 for a missing or unknown code, which falls through to the system
        // language.
        int salva = Array.IndexOf(codigos, PlayerPrefs.GetString("idioma", ""));
        if (salva >= 0)
            return (Lingua)salva;
        switch (Application.systemLanguage) {
        case SystemLanguage.Portuguese:
            return Lingua.Pt;
        case SystemLanguage.Spanish:
            return Lingua.Es;
        // Every system language other than Portuguese and Spanish gets English.
        default:
            return Lingua.En;
        }
    }

    static string LinguaDoEndereco(string endereco)
    {
        // A null or empty address yields no language.
        if (string.IsNullOrEmpty(endereco))
            return null;
        foreach (string codigo in codigos) {
            // Only a lang parameter right after ? or & counts. Codes are tried in pt, en, es
            // order, and the first match wins.
            if (endereco.Contains("?lang=" + codigo) || endereco.Contains("&lang=" + codigo))
                return codigo;
        }
        return null;
    }

    // Junta espacos e quebras de linha num espaco so.
    static string Chave(string texto)
    {
        // Example: " MOVA AS MOTOS \nNA HORIZONTAL " becomes "MOVA AS MOTOS NA HORIZONTAL".
        // Leading whitespace is dropped because nothing has been appended yet, each run of
        // whitespace collapses to one space, and TrimEnd removes a trailing one.
        var sb = new StringBuilder(texto.Length);
        foreach (char c in texto) {
            if (!char.IsWhiteSpace(c))
                sb.Append(c);
            else if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                sb.Append(' ');
        }
        return sb.ToString().TrimEnd();
    }

    static Dictionary<string, string[]> Tabela {
        get {
            if (tabela == null) {
                tabela = new Dictionary<string, string[]>();
                // Steps four entries at a time, so textos must hold whole four-string rows or
                // textos[i + 3] goes out of range. A later row with the same normalised key
                // replaces an earlier one.
                for (int i = 0; i < textos.Length; i += 4)
                    tabela[Chave(textos[i])] = new[] { textos[i + 1], textos[i + 2], textos[i + 3] };
            }
            return tabela;
        }
    }
}
