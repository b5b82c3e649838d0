// Exemplo: a cena Menu (pilotos, power-ups, loja, desafios, bônus, som, controle, idioma, guarda-roupa e saída).
using UnityEngine;
using UnityEngine.UI;
using static Exemplo.Montar;

namespace Exemplo
{
    public static class CenaMenu
    {
        public static void Registrar()
        {
            // Montar is registered under the menu scene's name from Fases.
            EngineHost.RegisterScene(Fases.CenaMenu, Montar);
        }

        // Painéis do carrossel de pilotos, na ordem dos campos de Escolha_Naves, e o tipo de moto de cada um.
        static readonly string[] cores = { "Azul", "Verde", "Amarelo", "Vermelho", "Laranja", "Roxo", "Branco" };
        /// <summary>
        /// tipoDaCor[i] is the pilot type used by panel cores[i]. For example, panel 0 (Azul) uses
        /// type 4, so its label is Prefabs.Pilotos[4]. Each value from 0 to 6 appears once.
        /// </summary>
        static readonly int[] tipoDaCor = { 4, 5, 2, 3, 6, 0, 1 };
        /// <summary>
        /// These twelve names are indexed in the same order as the Controla_ fields assigned in
        /// PowerUps.
        /// </summary>
        static readonly string[] powerups = { "Luke", "Verde", "Amarelo", "Vermelho", "Laranja", "Roxo", "Branco", "Bomba", "Gelo", "Escudo", "Arco", "Ima" };

        static void Montar()
        {
            // O controlador do menu vem antes dos cartões de desafio: sorteia e limpa antes deles lerem.
            GameObject gc = Objeto("GameController", null, 0, 0, "GameController");
            var jogo = gc.AddComponent<GameControl>();
            // cenaMenu is set to true on this GameControl.
            jogo.cenaMenu = true;
            jogo.Master = new UnityEngine.Audio.AudioMixerGroup("Master", Mixer);
            gc.AddComponent<Financeiro>();
            gc.AddComponent<Controla_Botoes>();
            gc.AddComponent<Upgrade>();
            gc.AddComponent<Diario>();
            var relogio = gc.AddComponent<Diario2>();
            // The achievements table is filled as its component is added, before
            // GerenciaConquistas is added.
            Conquistas(gc.AddComponent<Conquistas>());
            var gerencia = gc.AddComponent<GerenciaConquistas>();
            // GerenciaConquistas gets the Diario2 component as DataGame. The same component is
            // later given to the schedule text in Desafios.
            gerencia.DataGame = relogio;
            gc.AddComponent<ConquistaGlobal>();

            GameObject camera = Objeto("Main Camera", null, 0, 0, "MainCamera");
            camera.AddComponent<Camera>();
            var ajuste = camera.AddComponent<AjusteTela>();
            // The side strips are attached to the camera's AjusteTela through its canvasLaterais,
            // esquerda and direita fields.
            Laterais(ajuste);

            GameObject musica = Objeto("MusicaMenu");
            musica.AddComponent<MusicaMenu>();
            // The menu music loops and plays on awake. The tap sound below is kept in no field.
            AudioSource fonte = Fonte(musica, "musica_menu", "Menus", 120f);
            fonte.loop = true;
            fonte.playOnAwake = true;
            Fonte(Objeto("SomToque"), "toque", "Efeitos", 0.2f);

            Transform ui = Canvas().transform;
            // START takes the player to the map through IrParaMapa.
            Botao("JOGAR", ui, 0, 860, jogo.IrParaMapa, "START", 300, 100);

            // Idioma, som, música e tocador.
            GameObject bandeiras = Painel("Bandeiras", ui, -300, 770, 360, 80);
            var idioma = bandeiras.AddComponent<BandeirasIdioma>();
            idioma.molduras = new Image[3];
            string[] linguas = { "pt", "en", "es" };
            for (int i = 0; i < 3; i++)
            {
                // Each lambda captures its own copy of the index. A for loop shares one variable,
                // so without the copy all three buttons would call Trocar(3).
                int lingua = i;
                Button b = Botao("Bandeira_" + linguas[i], bandeiras.transform, -120 + 120 * i, 0, () => idioma.Trocar(lingua), null, 100, 70);
                idioma.molduras[i] = Imagem("Moldura", b.transform, "moldura", 0, 0, 110, 80);
            }
            // Sound uses define_tipo_botao 0 and music uses 1. Icone fills their on and off
            // sprites from the names som_ and musica_.
            Icone<AlteraBotaoSom>("Toogle_sons", ui, 180, 770, jogo.Toogle_sons, "som").define_tipo_botao = 0;
            Icone<AlteraBotaoSom>("Toogle_backgorundmusic", ui, 300, 770, jogo.Toogle_backgorundmusic, "musica").define_tipo_botao = 1;
            GameObject tocador = Painel("TocaMusica", ui, 0, 0, 600, 400, false);
            Texto("Titulo", tocador.transform, "MUSICA", 0, 120, 500, 60);
            AudioSource faixa = Fonte(tocador, "musica_tocador", "MusicPlayer", 120f);
            faixa.loop = true;
            faixa.playOnAwake = true;
            // Closing stops the player music and then hides the panel. The opener does the
            // reverse: it starts the music and then shows the panel.
            Botao("Fechar", tocador.transform, 0, -120, () => { jogo.TocaMusica_Desliga(); tocador.SetActive(false); }, "X", 120, 80);
            Botao("TocaMusica_Liga", ui, 420, 770, () => { jogo.TocaMusica_Liga(); tocador.SetActive(true); }, null, 100, 70);

            // Modo de controle: o botão troca, os dois ícones mostram o modo em vigor.
            Texto("Controles", ui, "CHOOSE CONTROL MODE", 0, 730, 500, 30);
            Botao("Escolha_Controle", ui, 0, 680, jogo.Escolha_Controle, "CONTROLS", 240, 70);
            // Both mode icons carry AlteraBotaoMovimento, with 0 for finger and 1 for buttons. The
            // loop gives each one its on and off sprites, for example dedo_ligado and
            // dedo_desligado.
            var dedo = Imagem("IconeDedo", ui, null, -250, 680, 80, 80).gameObject.AddComponent<AlteraBotaoMovimento>();
            dedo.define_tipo_botao = 0;
            var botoes = Imagem("IconeBotoes", ui, null, 250, 680, 80, 80).gameObject.AddComponent<AlteraBotaoMovimento>();
            botoes.define_tipo_botao = 1;
            foreach (var icone in new[] { dedo, botoes })
            {
                icone.ligado = Figura((icone == dedo ? "dedo" : "botoes") + "_ligado");
                icone.desligado = Figura((icone == dedo ? "dedo" : "botoes") + "_desligado");
            }
            Texto("Dedo", ui, "DEDO", -250, 630, 160, 30);
            Texto("Botoes", ui, "BOTÕES", 250, 630, 160, 30);

            Pilotos(ui, jogo);
            PowerUps(ui);
            Loja(ui);
            Desafios(ui, gc, gerencia, relogio);

            // Bônus: a chave a cada cinco minutos.
            Button bonus = Botao("Bonus", ui, -250, -680, gc.GetComponent<Diario>().Ganhar, "BONUS", 240, 80);
            var interno = Painel("BonusInfo", ui, 200, -680, 500, 80).AddComponent<Diario_interno>();
            interno.BotaoBonus = bonus.gameObject;
            interno.textoInformativo = Texto("Texto", interno.transform, "", 0, 0, 500, 80);

            // Sair calls the Sair method of a BotaoSair placed on its own object.
            Botao("Sair", ui, 0, -880, Objeto("BotaoSair").AddComponent<BotaoSair>().Sair, "SAIR", 200, 80);

            Eventos();
        }

        /// <summary>
        /// The button is 100 by 70 with no label. Only an AlteraBotaoSom gets its on and off
        /// sprites from the figura prefix, and any other T is returned as added.
        /// </summary>
        static T Icone<T>(string nome, Transform pai, float x, float y, UnityEngine.Events.UnityAction acao, string figura) where T : MonoBehaviour
        {
            Button b = Botao(nome, pai, x, y, acao, null, 100, 70);
            T c = b.gameObject.AddComponent<T>();
            if (c is AlteraBotaoSom som)
            {
                som.ligado = Figura(figura + "_ligado");
                som.desligado = Figura(figura + "_desligado");
            }
            return c;
        }

        // As faixas laterais, com as páginas do quadrinho.
        static void Laterais(AjusteTela ajuste)
        {
            // The strips get their own Canvas object positioned at (540, 960), separate from the
            // main Canvas().
            GameObject canvas = Painel("Laterais", null, 540, 960, 1080, 1920);
            ajuste.canvasLaterais = canvas.AddComponent<Canvas>();
            // Each strip is 300 wide and has four pages. Page i is requested from Figura with the
            // extra arguments 600 and 1000 + 100i, that is 1000, 1100, 1200 and 1300.
            RectTransform Lado(string nome, float atraso)
            {
                GameObject lado = Painel(nome, canvas.transform, 0, 0, 300, 1920);
                var hq = lado.AddComponent<LateralHQ>();
                hq.segundos = 9f;
                hq.atraso = atraso;
                hq.paginas = new Sprite[4];
                for (int i = 0; i < 4; i++) hq.paginas[i] = Figura("hq_" + nome + "_" + (i + 1), 600, 1000 + 100 * i);
                hq.fundo = Imagem("Fundo", lado.transform, null, 0, 0, 300, 1920);
                hq.frente = Imagem("Frente", lado.transform, null, 0, 0, 300, 1920);
                // Both page images get an AspectRatioFitter.
                hq.fundo.gameObject.AddComponent<AspectRatioFitter>();
                hq.frente.gameObject.AddComponent<AspectRatioFitter>();
                return (RectTransform)lado.transform;
            }
            ajuste.esquerda = Lado("Esquerda", 0f);
            // The right strip's atraso of 4.5 is half its segundos of 9.
            ajuste.direita = Lado("Direita", 4.5f);
        }

        static void Pilotos(Transform ui, GameControl jogo)
        {
            GameObject carrossel = Painel("Escolha_Naves", ui, 0, 470, 900, 300);
            var naves = carrossel.AddComponent<Escolha_Naves>();
            Texto("Titulo", carrossel.transform, "CHOOSE YOUR BIKER", 0, 130, 600, 40);
            var paineis = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // tipo is a per-iteration local. The Escolher lambda and the wardrobe card both
                // use it, so each panel chooses the pilot it shows.
                int tipo = tipoDaCor[i];
                string piloto = Prefabs.Pilotos[tipo];
                GameObject painel = Painel("Controla_" + cores[i], carrossel.transform, 0, 0, 700, 240);
                Botao("Escolher", painel.transform, -200, 40, () => jogo.EscolhaMotoqueiro(tipo), piloto, 260, 80);

                // O guarda-roupa do piloto: normal e Halloween.
                GameObject roupas = Painel("Roupas", painel.transform, 150, 0, 400, 240);
                var cartao = roupas.AddComponent<CartaoRoupas>();
                cartao.piloto = tipo;
                cartao.retrato = Imagem("Retrato", roupas.transform, null, -130, 40, 120, 120);
                cartao.retratos = new[] { Figura("retrato_" + piloto), Figura("retrato_H" + piloto) };
                Button normal = Botao("Normal", roupas.transform, 20, 40, cartao.VestirNormal, null, 120, 100);
                Button festa = Botao("Halloween", roupas.transform, 150, 40, cartao.VestirHalloween, null, 120, 100);
                // The frames are each button's target graphic cast to Image. Index 0 is normal and
                // index 1 is Halloween, matching the order of retratos and miniaturas.
                cartao.molduras = new[] { (Image)normal.targetGraphic, (Image)festa.targetGraphic };
                cartao.miniaturas = new[] { Imagem("Miniatura", normal.transform, "mini_" + piloto, 0, 0, 90, 90),
                                            Imagem("Miniatura", festa.transform, "mini_H" + piloto, 0, 0, 90, 90) };
                // Only the Halloween button carries a padlock icon.
                cartao.cadeado = Imagem("Cadeado", festa.transform, "cadeado", 30, 30, 40, 40).gameObject;
                cartao.aviso = Texto("Aviso", roupas.transform, "GUARDA-ROUPA", 0, -70, 400, 50);
                paineis[i] = painel;
            }
            // The panels are assigned in cores order: Azul, Verde, Amarelo, Vermelho, Laranja,
            // Roxo, Branco.
            naves.Controla_Azul = paineis[0]; naves.Controla_Verde = paineis[1]; naves.Controla_Amarelo = paineis[2];
            naves.Controla_Vermelho = paineis[3]; naves.Controla_Laranja = paineis[4]; naves.Controla_Roxo = paineis[5];
            naves.Controla_Branco = paineis[6];
            Botao("Anterior", carrossel.transform, -420, 0, naves.Diminui_Giro, "<", 80, 100);
            Botao("Proximo", carrossel.transform, 420, 0, naves.Aumenta_Giro, ">", 80, 100);
        }

        static void PowerUps(Transform ui)
        {
            GameObject carrossel = Painel("Escolha_PowerUps", ui, 0, 230, 900, 120);
            var escolha = carrossel.AddComponent<Escolha_PowerUps>();
            var p = new GameObject[12];
            for (int i = 0; i < 12; i++)
            {
                p[i] = Painel("Controla_" + powerups[i], carrossel.transform, 0, 0, 600, 120);
                Imagem("Figura", p[i].transform, "powerup_" + powerups[i], -200, 0, 100, 100);
                // Each label is the power-up name upper-cased with invariant culture, so "Ima"
                // shows as "IMA".
                Texto("Nome", p[i].transform, powerups[i].ToUpperInvariant(), 100, 0, 300, 60);
            }
            escolha.Controla_Luke = p[0]; escolha.Controla_Verde = p[1]; escolha.Controla_Amarelo = p[2]; escolha.Controla_Vermelho = p[3];
            escolha.Controla_Laranja = p[4]; escolha.Controla_Roxo = p[5]; escolha.Controla_Branco = p[6]; escolha.Controla_Bomba = p[7];
            escolha.Controla_Gelo = p[8]; escolha.Controla_Escudo = p[9]; escolha.Controla_Arco = p[10]; escolha.Controla_Ima = p[11];
            Botao("Anterior", carrossel.transform, -420, 0, escolha.Diminui_Giro, "<", 80, 100);
            Botao("Proximo", carrossel.transform, 420, 0, escolha.Aumenta_Giro, ">", 80, 100);
        }

        // A loja: dez barras (sete cores pagas em chaves, três power-ups pagos em estrelas) e os saldos.
        static void Loja(Transform ui)
        {
            // There are ten items, and barra.color receives the item's index in this list.
            string[] itens = { "Roxo", "Rosa", "Amarelo", "Vermelho", "Azul", "Verde", "Prata", "Escudo", "Ima", "Arco" };
            Texto("Titulo", ui, "UPGRADE", 0, 160, 400, 40);
            for (int i = 0; i < itens.Length; i++)
            {
                // The first five go in the left column at x -270, the rest in the right column at
                // x 270. Rows are at y 110 - 70(i % 5): 110, 40, -30, -100, -170. For example, i =
                // 7 (Escudo) lands at (270, -30).
                float x = i < 5 ? -270 : 270, y = 110 - 70 * (i % 5);
                GameObject linha = Painel("Loja_" + itens[i], ui, x, y, 520, 60);
                var barra = linha.AddComponent<Barra_update>();
                barra.color = i;
                Image fundo = Imagem("Barra", linha.transform, "barra_" + itens[i], -150, 0, 200, 40);
                barra.barra1 = fundo.gameObject;
                barra.Texto = Texto("Preco", linha.transform, "", 20, 0, 120, 50).gameObject;
                Botao("Comprar", linha.transform, 180, 0, barra.Click, "MELHORAR", 140, 56);
            }

            // The balances panel is passed 0 where the phase HUD passes 800.
            Placar(Painel("Saldos", ui, 0, -240, 1000, 60), 0);
            Texto("Moedas_Atuais", ui, "", 0, -290, 600, 40).gameObject.AddComponent<Moedas_Atuais>();
        }

        static void Desafios(Transform ui, GameObject gc, GerenciaConquistas gerencia, Diario2 relogio)
        {
            Texto("Titulo", ui, "DAILY MISSIONS", 0, -330, 500, 30);
            var cartoes = new Desafio[3];
            for (int i = 0; i < 3; i++)
            {
                // The cards are at y -380, -460 and -540. inDesafio is numbered from 1 to 3.
                GameObject cartao = Painel("Desafio" + (i + 1), ui, 0, -380 - 80 * i, 900, 70);
                cartao.AddComponent<Image>().sprite = Figura("desafio_vazio");
                var d = cartao.AddComponent<Desafio>();
                d.inDesafio = i + 1;
                d.Lista = gc.GetComponent<Conquistas>();
                d.vazio = Figura("desafio_vazio");
                d.cheio = Figura("desafio_cheio");
                d.titulo = Texto("Titulo", cartao.transform, "", -250, 10, 380, 40);
                d.numeros = Texto("Numeros", cartao.transform, "", 60, 10, 160, 40);
                d.recompensas = Texto("Recompensa", cartao.transform, "", 180, 10, 80, 40);
                d.barra = Imagem("Barra", cartao.transform, "barra_desafio", -250, -20, 275, 30);
                Button pegar = Botao("Pegar", cartao.transform, 350, 0, d.PegarRecompensa, "", 180, 60);
                // pegar is the Pegar button's own label, found among its children.
                d.pegar = pegar.GetComponentInChildren<Text>();
                cartoes[i] = d;
            }
            // The three cards are handed to GerenciaConquistas in order as Con1 to Con3.
            gerencia.Con1 = cartoes[0];
            gerencia.Con2 = cartoes[1];
            gerencia.Con3 = cartoes[2];
            Texto("Horario", ui, "", 0, -610, 800, 40).gameObject.AddComponent<HorarioDesafio>().relogio = relogio;
        }

        // A tabela das conquistas: 20 linhas, a primeira palavra do título é traduzida.
        static void Conquistas(Conquistas c)
        {
            // Titulo, Objetivo and Recompensa are parallel arrays of 20 entries indexed alike. For
            // example, entry 18, "Vença 3 tanques", has objective 3 and reward 2.
            c.Titulo = new[] {
                "Pilote 5 km", "Pilote 20 km", "Pilote 100 km",
                "Vença 10 motos", "Vença 50 motos", "Vença 200 motos",
                "Vença 10 carros", "Vença 50 carros", "Vença 200 carros",
                "Vença 20 drones mini", "Vença 100 drones mini", "Vença 400 drones mini",
                "Vença 20 drones médios", "Vença 100 drones médios", "Vença 400 drones médios",
                "Vença 10 robôs", "Vença 50 robôs", "Vença 200 robôs",
                "Vença 3 tanques", "Vença 15 tanques" };
            c.Objetivo = new[] { 5, 20, 100, 10, 50, 200, 10, 50, 200, 20, 100, 400, 20, 100, 400, 10, 50, 200, 3, 15 };
            c.Recompensa = new[] { 1, 3, 10, 1, 3, 10, 1, 3, 10, 1, 3, 10, 1, 3, 10, 1, 3, 10, 2, 8 };
        }
    }
}
