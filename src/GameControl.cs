/*
 * Runs one match from start to result screen. Awake and Start reset the time scale and audio;
 * outside the menu scene they fill MotosInativas with every biker type and wait in Comecar for the
 * once-per-session intro, after which Iniciar spawns the first biker. While game is true, Update
 * adds distance and play time and handles the pause key. Cria_Heroi and PerdeuMoto keep Naves and
 * MotosInativas complementary and renumber positions after each change. Terminar runs once, from
 * the last lost biker or from Venceu_Fase, and builds the ResultadoPartida handed to the result
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

// Controla o ciclo de vida de uma partida (criação das motoqueiras, recursos, morte)

public class GameControl : MonoBehaviour
{
    [Header("Cena")]
    // Na cena do menu a partida não roda
    public bool cenaMenu;
    public GameObject introducao;
    public GameObject Help;                      // Instruções exibidas até o jogador usar o help
    public GameObject telaPausa;
    public GameObject letreiroHud;
    public TelaResultado resultado;

    [Header("Jogo")]
    public bool game;                           // Game="True" -> Jogo Aberto //  Game="False" -> Jogo Fechado
    public AudioMixerGroup Master;              // Controla o volume
    public GameObject EfeitoArco;
    public List<GameObject> CartaoEntrada;      // Carta que ativa ao criar uma nova moto na cena (Na tela GameHud)
    /// <summary>
    /// 0.01 km per second is 36 km/h; a 60 s match adds 0.6 km to distancia.
    /// </summary>
    const float KmPorSegundo = 0.01f;           // A partida segue a 36 km/h

    Financeiro Banco;                           // Chama o script "Financeiro"
    Controla_Botoes Control_all_botoes;         // Chama o script "Controla_Botoes"
    ControladorFase fase;
    /// <summary>
    /// Set once by Terminar; afterwards the pause key, Iniciar and a second Terminar do nothing.
    /// </summary>
    bool terminou;
    int pontos;                                 // Total de pontos do card
    int bonus;                                  // Bônus dos mini chefes
    float distancia;                            // Caminho percorrido, em km
    float tempoPartida;                         // Segundos jogando (menu e pausa não contam)

    // Motos derrubadas durante a partida
    public int MotosPerdidas { get; private set; }

    public bool Invencivel { get; set; }

    // Lista de motoqueiras ativas
    public readonly List<GameObject> Naves = new List<GameObject>();

    // Lista de tipos de motoqueiras ainda disponíveis
    public readonly List<int> MotosInativas = new List<int>();

    // Prefab de cada uma das sete motoqueiras
    static readonly string[] motosNormais =
    {
        "Prefab/Motos/BlackBeard",
        "Prefab/Motos/Flower",
        "Prefab/Motos/Joy",
        "Prefab/Motos/Akemi",
        "Prefab/Motos/Luke",
        "Prefab/Motos/Caua",
        "Prefab/Motos/Luana"
    };

    // Mesmas motoqueiras na roupa de Halloween, liberada por troféu
    static readonly string[] motosHalloween =
    {
        "Prefab/Haloween/HBlackBeard",
        "Prefab/Haloween/HFlower",
        "Prefab/Haloween/HJoy",
        "Prefab/Haloween/Hakemi",
        "Prefab/Haloween/HLuke",
        "Prefab/Haloween/HCaua",
        "Prefab/Haloween/HLuana"
    };

    /// <summary>
    /// When true, Guia follows the touch whenever no axis input is given; it is read from
    /// controle_mov in Awake with 1 as default and flipped by Escolha_Controle.
    /// </summary>
    bool controle_botao = true;

    // Lista de volumes controlados pelo AudioMixer
    static readonly string[] mixerVolumes =
    {
        "GameVol",
        "MenuVol",
        "MusicVol",
        "EfeitoVol",
        "IngameVol",
        "PlayerVol",
    };

    void Awake()
    {
        // Time.timeScale survives scene loads, so a scene entered from a paused one would
        // otherwise start frozen.
        Time.timeScale = 1;

        Banco = GetComponent<Financeiro>();
        Control_all_botoes = GetComponent<Controla_Botoes>();

        controle_botao = PlayerPrefs.GetInt("controle_mov", 1) == 1;
    }

    void Start()
    {
        // Inicia as configurações de volume
        foreach (var volume in mixerVolumes)
        {
            // Sets every exposed mixer parameter to 0 dB before Som applies its own state.
            Master.audioMixer.SetFloat(volume, 0f);
        }

        // Zera as configurações de audio
        Som.TocadorAberto = false;
        Som.AplicarTudo();

        // In the menu scene nothing below runs and Update also returns at once, so no match state
        // is set up.
        if (cenaMenu)
        {
            return;
        }

        // Needs an object tagged ControlaInimigos carrying a ControladorFase; Terminar, Pontuar
        // and Cria_Heroi read fase later.
        fase = GameObject.FindGameObjectWithTag("ControlaInimigos").GetComponent<ControladorFase>();
        Sessao.UltimaFase = fase.Id;

        Control_all_botoes.Atualiza_Botoes_Movimento();

        // Prepara a lista com os ids de cada uma das motoqueiras
        for (int i = 0; i < motosNormais.Length; i++)
        {
            // Ids 0 to 6 match the indexes of motosNormais, motosHalloween and CartaoEntrada; all
            // start free.
            MotosInativas.Add(i);
        }

        RankingServico.Instancia.IniciarPartida(fase.Id);

        StartCoroutine(Comecar());
    }

    IEnumerator Comecar()
    {
        // The phase id doubles as the index into Sessao.IntroVista.
        int numFase = (int)fase.Id;

        // Apresentação da fase, exibida uma vez por sessão
        if (introducao != null && !Sessao.IntroVista[numFase])
        {
            // Marked before showing, so replays in the same session skip the intro.
            Sessao.IntroVista[numFase] = true;

            introducao.SetActive(true);

            // Polls each frame until something else deactivates the intro object; only then does
            // Iniciar run.
            while (introducao.activeInHierarchy)
            {
                yield return null;
            }
        }

        Iniciar();
    }

    void Update()
    {
        if (cenaMenu)
        {
            return;
        }

        if (game)
        {
            // Only running play counts; intro, help, pause and the result screen add nothing.
            distancia += KmPorSegundo * Time.deltaTime;
            tempoPartida += Time.deltaTime;
        }

        // The same key pauses and resumes. When game is false only because of the intro or help,
        // no pause screen is open and the key is ignored; after Terminar it never acts.
        if (!terminou && Controles.ApertouPausa())
        {
            if (game)
            {
                Pausar();
                telaPausa.SetActive(true);
            }
            else if (telaPausa.activeSelf)
            {
                telaPausa.SetActive(false);
                Continuar();
            }
        }
    }

    // Começa o jogo

    public void Iniciar()
    {
        // Until the player has used the help once, Iniciar only shows the Help panel; the match
        // starts when Iniciar is called again after USOU_HELP has set help_usado.
        if (PlayerPrefs.GetInt("help_usado", 0) == 0)
        {
            Help.SetActive(true);
            return;
        }

        // The guard makes repeated calls harmless: only the first call after the scene loads
        // spawns a biker.
        if (!game && !terminou)
        {
            game = true;
            Time.timeScale = 1;
            Desativa_Arco();
            // The first biker is the type chosen through EscolhaMotoqueiro, kept in Sessao.Heroi
            // across the scene load, placed at x 0, y -5.7.
            Cria_Heroi(Sessao.Heroi, new Vector3(0f, -5.7f, 0));
        }
    }

    public void USOU_HELP()
    {
        // Only records that the help was seen; it does not start the match.
        PlayerPrefs.SetInt("help_usado", 1);
    }

    public bool Estado_Game()
    {
        return game;
    }

    public void Pausar()
    {
        game = false;
        // Scaled time stops, so deltaTime-driven movement and WaitForSeconds freeze until
        // Continuar or Carregar set it back to 1.
        Time.timeScale = 0;

        // O botão Continuar fica selecionado para quem joga com o controle
        Transform continuar = telaPausa.transform.Find("Continuar");
        if (continuar != null)
        {
            // Gives controller navigation a starting button; skipped if the pause screen has no
            // child named Continuar.
            NavegacaoUI.Preferido = continuar.GetComponent<UnityEngine.UI.Selectable>();
        }

        // Writes pending PlayerPrefs to disk while the game is halted.
        PlayerPrefs.Save();
    }

    public void Continuar()
    {
        game = true;
        Time.timeScale = 1;
    }

    // Pausa a partida quando o aplicativo vai para segundo plano
    void OnApplicationPause(bool pausou)
    {
        // Only interrupts a running match, so the help, intro and result screens are left as they
        // are.
        if (pausou && game)
        {
            Pausar();
            telaPausa.SetActive(true);
        }
    }

    // Remove da contagem a moto que foi destruída

    public void PerdeuMoto(Movimento moto)
    {
        // Any loss makes semDano false in the result.
        MotosPerdidas++;

        Naves.Remove(moto.gameObject);

        // The check keeps one entry per type, even if the same biker is reported twice.
        if (!MotosInativas.Contains(moto.tipo_nave))
        {
            MotosInativas.Add(moto.tipo_nave);
        }

        // Renumbers pos_nave for the bikers left, then lets each one react to the new formation.
        Nave_Organiza();
        AtualizarTodas_Naves();

        // Losing the last biker ends the match as a defeat with zero boss time.
        if (Naves.Count == 0)
        {
            StartCoroutine(Terminar(false, 0f));
        }
    }

    public void Venceu_Fase(float tempoChefe)
    {
        StartCoroutine(Terminar(true, tempoChefe));
    }

    // A partida acaba em tela (vitória ou derrota), e não com trocas de fase
    IEnumerator Terminar(bool venceu, float tempoChefe)
    {
        // A victory and the last loss can both start this; only the first one builds a result.
        if (terminou)
        {
            yield break;
        }

        terminou = true;
        game = false;

        Desativa_Arco();
        // conDistancia keeps whole kilometres across matches: 2.7 km adds 2.
        PlayerPrefs.SetInt("conDistancia", PlayerPrefs.GetInt("conDistancia") + (int)distancia);

        // motos counts the bikers still riding, so it is 0 after a defeat.
        ResultadoPartida dados = new ResultadoPartida
        {
            fase = fase.Id,
            venceu = venceu,
            pontosBase = pontos,
            bonusMiniChefes = bonus,
            motos = Naves.Count,
            semDano = MotosPerdidas == 0,
            tempoChefe = tempoChefe,
            tempoTotal = tempoPartida,
            distancia = distancia
        };

        // Only endless phases report defeated mini bosses.
        FaseInfinita infinita = fase as FaseInfinita;
        if (infinita != null)
        {
            dados.miniChefes = infinita.MiniChefesDerrotados;
        }

        // Types of the surviving bikers, in formation order.
        foreach (GameObject nave in Naves)
        {
            dados.pilotos.Add(nave.GetComponent<Movimento>().tipo_nave);
        }

        // Vitória: uma chave de cada cor e as motos saem da tela
        if (venceu)
        {
            foreach (GameObject nave in Naves)
            {
                nave.GetComponent<Movimento>().SairDaTela();
            }

            // Only a victory sets chaves to 3 and passes it to the bank; a defeat leaves the field
            // at its default.
            dados.chaves = ResultadoPartida.ChavesPorVitoria;
            Banco.AdicionaChaveDeCadaCor(dados.chaves);
        }

        // Reading the costume state before and after Registrar makes liberouRoupas true only when
        // this very match unlocked it.
        bool jaLiberadas = GuardaRoupa.Liberada(Roupa.Halloween);
        dados.recorde = Progresso.Registrar(dados.fase, dados.Total, venceu);
        dados.liberouRoupas = !jaLiberadas && GuardaRoupa.Liberada(Roupa.Halloween);

        // Clears enemies, boss attacks, bullets and the bikers still on screen, except anything
        // belonging to a Chefe.
        Limpar("Inimigos");
        Limpar("AtkBoss");
        Limpar("Bala");
        Limpar("N_Hero");                        // As que ainda estão na tela

        // A victory waits 1.6 s and a defeat 1 s, in scaled time, before the HUD banner is hidden
        // and the result shown.
        yield return new WaitForSeconds(venceu ? 1.6f : 1f);

        letreiroHud.SetActive(false);
        resultado.Mostrar(dados);
    }

    static void Limpar(string tag)
    {
        foreach (GameObject objeto in GameObject.FindGameObjectsWithTag(tag))
        {
            // O chefe explode sozinho, na sua própria animação
            if (objeto.GetComponentInParent<Chefe>() == null)
            {
                // Objects inside a Chefe are left alone so its own explosion and Finalizar still
                // run.
                Destroy(objeto);
            }
        }
    }

    public void IrParaMenu()
    {
        Carregar(Fases.CenaMenu);
    }

    public void IrParaMapa()
    {
        Carregar(Fases.CenaMapa);
    }

    public void JogarDeNovo()
    {
        Carregar(SceneManager.GetActiveScene().name);
    }

    static void Carregar(string cena)
    {
        // Resets the time scale so a scene loaded from pause or from the result screen does not
        // start frozen; PlayerPrefs are saved before leaving.
        Time.timeScale = 1;
        PlayerPrefs.Save();
        SceneManager.LoadScene(cena);
    }

    // Quando muda de cena ela seleciona o tipo de motoqueiro que irá ser carregado no inicio do jogo

    public void EscolhaMotoqueiro(int tipo_moto)
    {
        // Set before the scene changes; the next match's Iniciar reads it through Sessao.Heroi.
        Sessao.Heroi = tipo_moto;
    }

    // Retorna o tipo de moto que pode ser usado
    public int RetornaMoto(int indice)
    {        
        // indice must be below TotalMotosInativas; the order follows when types were freed, not
        // the type number.
        return this.MotosInativas[indice];
    }

    // Retorna a quantidade de motos inativas
    public int TotalMotosInativas()
    {
        return this.MotosInativas.Count;
    }

    // Mais personagens; se não houver vaga, vira pontos

    public void Mais_Personagem(int tipo, Vector3 posicao)
    {
        // A new biker needs a free slot, at most seven, and a type not already riding; otherwise
        // the pickup becomes 100 points, which Pontuar drops while a boss is active.
        if (Naves.Count < motosNormais.Length && MotosInativas.Contains(tipo))
        {
            Cria_Heroi(tipo, posicao);
            AtualizarTodas_Naves();
        }
        else
        {
            Pontuar(100);
        }
    }

    void Cria_Heroi(int tipo, Vector3 posicao)
    {
        // Marks the type as riding before spawning, which keeps Naves and MotosInativas disjoint.
        MotosInativas.Remove(tipo);

        // The costume is chosen per phase and type; both prefab arrays share the same index order.
        bool halloween = GuardaRoupa.NaFase(fase.Id, tipo) == Roupa.Halloween;
        string prefab = (halloween ? motosHalloween : motosNormais)[tipo];

        GameObject nave = Instantiate(Recursos.Prefab(prefab), posicao, Quaternion.identity);
        // tipo_nave is set here because PerdeuMoto later uses it to free the type again.
        nave.GetComponent<Movimento>().tipo_nave = tipo;
        Naves.Add(nave);

        CartaoEntrada[tipo].SetActive(true);
        // The new biker receives position index Naves.Count - 1.
        Nave_Organiza();
    }

    // Organiza a posição de cada nave na lista
    
    public void Nave_Organiza()
    {
        for (int i = 0; i < Naves.Count; i++)
        {
            // pos_nave equals the list index, so after a loss every biker behind the lost one
            // moves up by one.
            Naves[i].GetComponent<Movimento>().pos_nave = i;
        }
    }

    public void AtualizarTodas_Naves()
    {
        foreach (GameObject nave in Naves)
        {
            nave.GetComponent<Movimento>().Atualizar_Nova_Nave();
        }
    }

    // Métodos para recebimento e retorno de pontos
    
    public void Pontuar(int valor)
    {
        // Com um chefe ativo os pontos não contam
        if (fase != null && fase.ChefeAtivo)
        {
            // Points earned while a boss is on screen are dropped; Bonus is not gated this way.
            return;
        }

        pontos += valor;
    }

    // Bônus dos mini chefes

    public void Bonus(int valor)
    {
        bonus += valor;
    }

    public int Pontos_Game()
    {
        // The score shown during play already includes the mini boss bonus.
        return pontos + bonus;
    }

    public float Distancia()
    {
        return distancia;
    }

    // Métodos para os efeitos visuais quando ficar invencivel
    
    // Verifica se esta invencivel
    public bool Status_Arco()
    {
        // False when no effect is assigned.
        return (EfeitoArco != null) && EfeitoArco.activeSelf;
    }

    // Ativa o efeito
    public void Ativa_Arco()
    {
        EfeitoArco.SetActive(true);
        EfeitoArco.GetComponent<Arco_PowerUP>().Ativar();
    }

    // Desativa o efeito
    public void Desativa_Arco()
    {
        EfeitoArco.SetActive(false);
    }

    // Alterna o controle de movimento entre setas na tela ou direcionamento apenas com o dedo
    public void Escolha_Controle()
    {
        // Flips the mode, stores it as 1 or 0 and refreshes the movement buttons at once.
        controle_botao = !controle_botao;

        PlayerPrefs.SetInt("controle_mov", controle_botao ? 1 : 0);

        Control_all_botoes.Atualiza_Botoes_Movimento();
    }

    // Utilizado para confirmar qual controle o jogador escolheu
    public bool Controle_Escolhido()
    {
        return controle_botao;
    }

    // Liga ou desliga a musica de fundo
    public void Toogle_backgorundmusic()
    {
        Som.AlternarMusica();
    }

    // Liga ou desliga os efeitos sonoros
    public void Toogle_sons()
    {
        Som.AlternarEfeitos();
    }

    public void TocaMusica_Liga()
    {
        // Som.AplicarTudo reapplies the whole audio state using the new TocadorAberto value.
        Som.TocadorAberto = true;
        Som.AplicarTudo();
    }

    public void TocaMusica_Desliga()
    {
        Som.TocadorAberto = false;
        Som.AplicarTudo();
    }
}
