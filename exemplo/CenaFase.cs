// Exemplo: as cenas das quatro fases (um só construtor; muda o controlador da fase).
using UnityEngine;
using UnityEngine.UI;
using static Exemplo.Montar;

namespace Exemplo
{
    public static class CenaFase
    {
        /// <summary>
        /// Each of the four phase ids is turned into its scene name through Fases.Info. All four
        /// builders run the same Montar&lt;T&gt;, and only the controller type T differs between
        /// them.
        /// </summary>
        public static void Registrar()
        {
            EngineHost.RegisterScene(Fases.Info(FaseId.Deserto).cena, () => Montar<FaseDeserto>());
            EngineHost.RegisterScene(Fases.Info(FaseId.BaseAlien).cena, () => Montar<FaseBaseAlien>());
            EngineHost.RegisterScene(Fases.Info(FaseId.Halloween).cena, () => Montar<FaseHalloween>());
            EngineHost.RegisterScene(Fases.Info(FaseId.Infinita).cena, () => Montar<FaseInfinita>());
        }

        // Objeto que some no fim do próprio clipe (Anima_over.Desativar).
        static GameObject Letreiro(string nome, Transform pai, string texto, float y, float duracao)
        {
            // The panel is 800 by 200 at height y and holds a non-looping clip of length duracao.
            // The event is placed at time duracao, so for the boss warning (3f) it fires at 3
            // seconds, on the clip's last moment.
            GameObject g = Painel(nome, pai, 0, y, 800, 200);
            g.AddComponent<Anima_over>();
            Animador(g, Clipe(nome, duracao, false, (duracao, "Desativar")));
            // When texto is null the panel gets no Text child, so it is an empty animated box.
            if (texto != null) Texto("Texto", g.transform, texto, 0, 0, 800, 200);
            // It is returned inactive, so it stays hidden until something activates it.
            g.SetActive(false);
            return g;
        }

        /// <summary>
        /// The constraint lets one layout host any ControladorFase subtype. Only FaseInfinita gets
        /// extra wiring, done through the pattern match further down.
        /// </summary>
        static void Montar<T>() where T : ControladorFase
        {
            // Mundo: câmera, guia, estrada, saídas e geradores.
            GameObject camera = Objeto("Main Camera", null, 0, 0, "MainCamera");
            // The camera sits at z -10, in front of objects placed at z 0. In orthographic mode, a
            // size of 10 gives a view 20 world units tall.
            camera.transform.localPosition = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographicSize = 10f;
            camera.AddComponent<AjusteTela>();

            GameObject guia = Objeto("Guia", null, 0, 0, "touch_referencia");
            var g = guia.AddComponent<Guia>();
            g.CameraJogo = camera;
            // Guia is handed the camera object directly, along with a limiteTela of 3.
            g.limiteTela = 3f;

            // The marker's y of 13.3 equals the spacing of the two road pieces, which sit at y 0
            // and y 13.3.
            GameObject topoEstrada = Objeto("TopoEstrada", null, 0, 13.3f);
            // Each road piece gets a Rigidbody2D, the same downward velocidade of (0, -4) and the
            // shared top marker as Ponto_N.
            for (int i = 0; i < 2; i++)
            {
                GameObject rua = Objeto("Estrada" + (i + 1), null, 0, 13.3f * i);
                rua.AddComponent<Rigidbody2D>();
                var move = rua.AddComponent<MoveRoad>();
                move.velocidade = new Vector2(0, -4f);
                move.Ponto_N = topoEstrada;
            }

            // Two 20 by 1 boxes span the width: one above the view at y 11 and one below it at y
            // -14.
            GameObject saidaB = Objeto("Saida_B", null, 0, 11f);
            Caixa(saidaB, 20f, 1f);
            saidaB.AddComponent<Saida_B>();
            GameObject saidaI = Objeto("Saida_I", null, 0, -14f);
            Caixa(saidaI, 20f, 1f);
            saidaI.AddComponent<Saida_I>();

            GameObject powerups = Objeto("PowerupController");
            // vel_power of -4 is the same value as the road's vertical velocidade.
            powerups.AddComponent<PowerupController>().vel_power = -4f;

            // Explosion and item clips are given several separate sources (three for explosao, two
            // for pegou_item). Each field therefore holds its own AudioSource for the same clip.
            GameObject sons = Objeto("Controle_Som_efeitos", null, 0, 0, "Sons_Game");
            var sfx = sons.AddComponent<Controle_Som_efeitos>();
            sfx.Explosao1 = Fonte(sons, "explosao", "Efeitos");
            sfx.Explosao2 = Fonte(sons, "explosao", "Efeitos");
            sfx.Explosao3 = Fonte(sons, "explosao", "Efeitos");
            sfx.Moto_Explodiu = Fonte(sons, "moto_explodiu", "Efeitos");
            sfx.Pegou_Moto = Fonte(sons, "pegou_moto", "Efeitos");
            sfx.Pegou_Item = Fonte(sons, "pegou_item", "Efeitos", 0.3f);
            sfx.Pegou_Item2 = Fonte(sons, "pegou_item", "Efeitos", 0.3f);
            // The music source lives on its own object and is set to loop and to play on awake.
            AudioSource musica = Fonte(Objeto("Musica"), "musica_fase", "Fase1", 120f);
            musica.loop = true;
            musica.playOnAwake = true;

            // Interface
            GameObject canvas = Canvas();
            Transform ui = canvas.transform;

            GameObject controle = Objeto("ControlaInimigos", null, 0, 0, "ControlaInimigos");
            // The controller T is added to the object tagged ControlaInimigos. The boss warning is
            // a sign 300 above center that lasts 3 seconds.
            var fase = controle.AddComponent<T>();
            fase.MsgBossapareceu = Letreiro("MsgBossapareceu", ui, "WARNING +BOSS+", 300, 3f);
            // Only the endless phase gets these. The scenery array is filled in the order desert,
            // alien base, Halloween, each with a sprite of the same name.
            if (fase is FaseInfinita infinita)
            {
                infinita.cenarios = new GameObject[3];
                string[] nomes = { "CenarioDeserto", "CenarioBaseAlien", "CenarioHalloween" };
                for (int i = 0; i < 3; i++)
                {
                    infinita.cenarios[i] = Objeto(nomes[i]);
                    infinita.cenarios[i].AddComponent<SpriteRenderer>().sprite = Figura(nomes[i]);
                }
                // The flash is a full 1080 by 1920 image. Its CanvasGroup starts at alpha 0 with
                // blocksRaycasts off, so it neither shows nor catches clicks until its alpha
                // changes.
                GameObject clarao = Imagem("Clarao", ui, "clarao", 0, 0, 1080, 1920).gameObject;
                infinita.clarao = Grupo(clarao);
                infinita.clarao.alpha = 0f;
                infinita.clarao.blocksRaycasts = false;
            }

            GameObject hud = Painel("HUD", ui, 0, 0, 1080, 1920);
            // The HUD uses tipo_tela true. Distance sits on the left at x -300 and points on the
            // right at x 300, both at y 880.
            var placar = Placar(hud, 800);
            placar.tipo_tela = true;
            placar.distancia = Texto("Distancia", hud.transform, "0.00", -300, 880).gameObject;
            placar.pontos = Texto("Pontos", hud.transform, "0", 300, 880).gameObject;

            GameObject gc = Objeto("GameController", null, 0, 0, "GameController");
            var jogo = gc.AddComponent<GameControl>();
            gc.AddComponent<Financeiro>();
            var botoes = gc.AddComponent<Controla_Botoes>();
            jogo.Master = new UnityEngine.Audio.AudioMixerGroup("Master", Mixer);
            jogo.letreiroHud = hud;

            // The two arrow buttons sit at the bottom, 400 either side of center: seta1 carries
            // ApertaBotaoE and seta2 carries ApertaBotaoD.
            botoes.seta1 = Botao<ApertaBotaoE>("SetaEsquerda", ui, -400, -820, null, "<", 160, 160).gameObject;
            botoes.seta2 = Botao<ApertaBotaoD>("SetaDireita", ui, 400, -820, null, ">", 160, 160).gameObject;

            // The arc effect loops a 2 second clip with its Desativar event at 2 seconds. It
            // starts inactive and is handed to GameControl as EfeitoArco.
            var arco = Painel("EfeitoArco", ui, 0, 0, 1080, 1920);
            arco.AddComponent<Arco_PowerUP>();
            Animador(arco, Clipe("Arco", 2f, true, (2f, "Desativar")));
            arco.SetActive(false);
            jogo.EfeitoArco = arco;

            // There is one entry card per name in Prefabs.Pilotos, in list order. Each is a 1.5
            // second sign at y -500 showing the pilot's name.
            jogo.CartaoEntrada = new System.Collections.Generic.List<GameObject>();
            foreach (string piloto in Prefabs.Pilotos)
                jogo.CartaoEntrada.Add(Letreiro("CartaoEntrada_" + piloto, ui, piloto, -500, 1.5f));

            // Apresentação: some no fim do clipe ou pelo botão de pular.
            GameObject intro = Letreiro("Introducao", ui, Fases.Info(fase.Id).nome, 0, 4f);
            // Pular calls the same Desativar that the clip event calls at 4 seconds, so pressing
            // it ends the intro early.
            Botao("Pular", intro.transform, 0, -300, () => intro.GetComponent<Anima_over>().Desativar(), "PULAR");
            jogo.introducao = intro;

            GameObject help = Painel("Help", ui, 0, 0, 1000, 1400, false);
            Texto("Texto", help.transform, "MOVAS AS MOTOS NA HORIZONTAL", 0, 300, 900, 120);
            Texto("Controles", help.transform, "A D ou setas: mover P: pausar Controle: analógico e Start", 0, 100, 900, 160);
            // Start runs USOU_HELP, then Iniciar, and only then hides the help panel.
            Botao("Jogar", help.transform, 0, -400, () => { jogo.USOU_HELP(); jogo.Iniciar(); help.SetActive(false); }, "START");
            jogo.Help = help;

            GameObject pausa = Painel("Pausa", ui, 0, 0, 1000, 1400, false);
            // Continuar hides the pause panel first and then calls jogo.Continuar.
            Botao("Continuar", pausa.transform, 0, 200, () => { pausa.SetActive(false); jogo.Continuar(); }, "START");
            Botao("Mapa", pausa.transform, 0, 0, jogo.IrParaMapa, "MAPA");
            Botao("Menu", pausa.transform, 0, -200, jogo.IrParaMenu, "SAIR");
            jogo.telaPausa = pausa;

            jogo.resultado = Resultado(ui, jogo);

            Eventos();
        }

        /// <summary>
        /// The result screen holds a title and subtitle, seven rows, a total with a record stamp,
        /// seven pilot photo boxes, a keys panel, a ranking with a nickname field, and three
        /// buttons. It is returned inactive.
        /// </summary>
        static TelaResultado Resultado(Transform ui, GameControl jogo)
        {
            GameObject tela = Painel("TelaResultado", ui, 0, 0, 1080, 1920);
            var r = tela.AddComponent<TelaResultado>();
            Transform t = tela.transform;
            r.titulo = Texto("Titulo", t, "", 0, 800, 900, 120);
            r.subtitulo = Texto("Subtitulo", t, "", 0, 700, 900, 80);
            r.linhas = new LinhaResultado[7];
            for (int i = 0; i < r.linhas.Length; i++)
            {
                // Rows step 90 down from y 560: row 1 is at 560 and row 7 at 560 - 540 = 20.
                GameObject linha = Painel("Linha" + (i + 1), t, 0, 560 - 90 * i, 900, 80);
                var l = linha.AddComponent<LinhaResultado>();
                // Each row's texts sit on a separate Corpo child, while the row object itself
                // carries the CanvasGroup.
                l.corpo = (RectTransform)Painel("Corpo", linha.transform, 0, 0, 900, 80).transform;
                l.grupo = Grupo(linha);
                l.nome = Texto("Nome", l.corpo, "", -200, 0, 500, 80);
                l.valor = Texto("Valor", l.corpo, "", 300, 0, 300, 80);
                r.linhas[i] = l;
            }
            r.total = Texto("Total", t, "0", 0, -100, 600, 100);
            r.seloRecorde = Texto("SeloRecorde", t, "NOVO RECORDE!", 300, -100, 300, 80).gameObject;
            r.fotosPilotos = new Image[7];
            r.rostos = new Sprite[7];
            // Box i is at x -360 + 120i, so box 1 is at -360 and box 7 at 360. Its face sprite
            // comes from Prefabs.Pilotos[i], so that list needs at least seven entries.
            for (int i = 0; i < 7; i++)
            {
                GameObject caixa = Painel("Caixa" + (i + 1), t, -360 + 120 * i, -220, 110, 110);
                r.fotosPilotos[i] = Imagem("Foto", caixa.transform, null, 0, 0, 100, 100);
                r.rostos[i] = Figura("rosto_" + Prefabs.Pilotos[i]);
            }
            GameObject chaves = Painel("PainelChaves", t, 0, -330, 900, 80);
            r.painelChaves = Grupo(chaves);
            r.textoChaves = Texto("TextoChaves", chaves.transform, "", 0, 0, 900, 80);

            GameObject ranking = Painel("PainelRanking", t, 0, -560, 900, 360);
            r.painelRanking = Grupo(ranking);
            // The ranking inside the result reuses the five-row list built by CenaMapa.Lista,
            // placed 100 above the ranking panel's center.
            r.lista = CenaMapa.Lista(ranking.transform, 100);
            GameObject campo = Painel("CampoApelido", ranking.transform, 0, -140, 600, 80);
            campo.AddComponent<Image>();
            r.campoApelido = campo.AddComponent<InputField>();
            // Submitting the nickname goes through onEndEdit. The text command digitar in Comandos
            // invokes this same event.
            r.campoApelido.onEndEdit.AddListener(r.ConfirmarApelido);
            Texto("Rotulo", campo.transform, "SEU APELIDO NO RANKING", 0, 60, 600, 40);

            GameObject botoes = Painel("Botoes", t, 0, -820, 1000, 120);
            r.botoes = Grupo(botoes);
            // The three buttons are 300 wide and spaced 330 apart: at x -330, 0 and 330.
            Botao("JogarDeNovo", botoes.transform, -330, 0, jogo.JogarDeNovo, "JOGAR DE NOVO", 300);
            Botao("Mapa", botoes.transform, 0, 0, jogo.IrParaMapa, "MAPA", 300);
            Botao("Menu", botoes.transform, 330, 0, jogo.IrParaMenu, "SAIR", 300);
            r.somLinha = Fonte(tela, "linha", "Efeitos", 0.2f);
            r.somFinal = Fonte(tela, "final", "Efeitos", 1f);
            tela.SetActive(false);
            return r;
        }
    }
}
