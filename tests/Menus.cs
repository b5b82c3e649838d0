// Testes: o menu e o mapa pelo exemplo (J1 a J11 e J17 a J20).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Testes
{
    /// <summary>
    /// Each test opens a scene through AbrirEm, drives it with the program's text commands (clicar,
    /// tecla, esperar, janela, dedo, tela) and reads the results from screen lines, components and
    /// PlayerPrefs; tests run one at a time, so static state such as Time.timeScale, PlayerPrefs
    /// and EventSystem.current passes from one test to the next.
    /// </summary>
    public class Menus : Cena
    {
        /// <summary>
        /// The stop's name follows this prefix, and replacing Parada_ with Piloto gives the rider
        /// marker under the same content.
        /// </summary>
        const string Paradas = "Canvas/Mapa/Rolagem/Conteudo/Parada_";

        /// <summary>
        /// Assert.Single fails when no card or several cards are shown, so each call also checks
        /// that the carousel shows exactly one Controla_ card.
        /// </summary>
        static string Visivel(string carrossel)
        {
            var ativos = Achar(carrossel).transform.Cast<Transform>().Where(t => t.name.StartsWith("Controla_") && t.gameObject.activeSelf).ToList();
            Assert.Single(ativos);
            return ativos[0].name;
        }

        [Fact]
        public void J1_janela_larga_ganha_coluna_central_e_faixas()
        {
            // The host starts with a 1080 by 1920 portrait screen, so the camera keeps its full
            // width and the side strips stay hidden.
            AbrirEm("Menu");
            Camera camera = Comp<Camera>("Main Camera");
            Assert.Equal(1f, camera.rect.width);
            Assert.False(Achar("Laterais").activeSelf);

            Cmd("janela 1920 1080");
            // One frame is stepped before reading the camera, so the layout is expected on the
            // next update rather than during the command.
            EngineHost.Step();
            // Worked numbers: 1920 / 1080 = 1.778, so the width is 0.62 / 1.778 = 0.34875 and each
            // margin is (1 - 0.34875) / 2 = 0.325625; the left strip ends and the right strip
            // starts at those margins.
            float largura = 0.62f / (1920f / 1080f), margem = (1 - largura) / 2;
            Assert.Equal(largura, camera.rect.width, 4);
            Assert.Equal(margem, camera.rect.x, 4);
            Assert.True(Achar("Laterais").activeSelf);
            Assert.Equal(new Vector2(margem, 1), Comp<RectTransform>("Laterais/Esquerda").anchorMax);
            Assert.Equal(new Vector2(1 - margem, 0), Comp<RectTransform>("Laterais/Direita").anchorMin);

            // A tall 1080 by 2400 window goes back to the full viewport and hides the strips, so
            // the change undoes itself.
            Cmd("janela 1080 2400");
            EngineHost.Step();
            Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
            Assert.False(Achar("Laterais").activeSelf);
        }

        [Fact]
        public void J2_som_musica_tocador_e_musica_do_menu_entre_cenas()
        {
            AbrirEm("Menu");
            // The three sources are the menu music, the tap effect and the music player panel,
            // each checked through its mute flag.
            AudioSource musica = Comp<AudioSource>("MusicaMenu"), efeito = Comp<AudioSource>("SomToque"), tocador = Comp<AudioSource>("Canvas/TocaMusica");
            Assert.True(musica.isPlaying);
            Assert.Equal("[som_ligado]", Linha("Canvas/Toogle_sons"));
            Cmd("clicar Canvas/Toogle_sons");
            Assert.Equal("[som_desligado]", Linha("Canvas/Toogle_sons"));
            Assert.True(efeito.mute && !musica.mute);
            // The first click here turns effects back on, so the check below sees the music muted
            // alone.
            Cmd("clicar Canvas/Toogle_sons", "clicar Canvas/Toogle_backgorundmusic");
            Assert.Equal("[musica_desligado]", Linha("Canvas/Toogle_backgorundmusic"));
            Assert.True(musica.mute && !efeito.mute);
            Cmd("clicar Canvas/Toogle_backgorundmusic");
            Assert.False(musica.mute);

            // Com o tocador aberto só ele toca.
            Cmd("clicar Canvas/TocaMusica_Liga");
            // Opening the player mutes the menu music while the player's own source stays unmuted,
            // and closing it brings the music back.
            Assert.True(musica.mute && !tocador.mute);
            Cmd("clicar Canvas/TocaMusica/Fechar");
            Assert.False(musica.mute);

            // A música do menu segue para o mapa, volta sem repetir e some na fase.
            Assert.StartsWith("== SelecaoFases", Cmd("clicar Canvas/JOGAR", "tela"));
            // This comparison uses the engine's null check, so it holds only while the music
            // object has not been destroyed by the load of the map.
            Assert.True(musica != null);
            Cmd("clicar Canvas/Mapa/Voltar");
            // The menu is reloaded here, yet exactly one MusicaMenu remains and it is the first
            // one, so the music carries on from the same object instead of starting a second one.
            Assert.Same(musica.GetComponent<MusicaMenu>(), Todos<MusicaMenu>().Single());
            Cmd("clicar Canvas/JOGAR", "clicar " + Paradas + "Deserto", "clicar Canvas/Cartao/Jogar");
            // Once the stage loads, the music object counts as destroyed.
            Assert.True(musica == null);
        }

        [Fact]
        public void J3_modo_de_controle_troca_os_icones_e_as_setas_da_fase()
        {
            AbrirEm("Menu");
            // Finger control is the starting mode; Escolha_Controle switches both icons to
            // buttons.
            Assert.Equal("[dedo_ligado]", Linha("Canvas/IconeDedo"));
            Assert.Equal("[botoes_desligado]", Linha("Canvas/IconeBotoes"));
            Cmd("clicar Canvas/Escolha_Controle");
            Assert.Equal("[dedo_desligado]", Linha("Canvas/IconeDedo"));
            Assert.Equal("[botoes_ligado]", Linha("Canvas/IconeBotoes"));

            // Na fase: setas na tela e o dedo não move o grupo.
            Cmd("clicar Canvas/JOGAR", "clicar " + Paradas + "Deserto", "clicar Canvas/Cartao/Jogar",
                "clicar Canvas/Introducao/Pular", "clicar Canvas/Help/Jogar");
            Assert.Equal(">", Linha("Canvas/SetaDireita/Texto"));
            // Invencivel is turned on before the finger is held at screen point (100, 500) for
            // half a second and lifted; with button control Guia must stay at x = 0.
            Jogo.Invencivel = true;
            Cmd("dedo 100 500", "esperar 0.5", "dedo");
            Assert.Equal(0f, Achar("Guia").transform.position.x);

            // P pauses, the pause menu returns to the menu, and one more click of the control
            // choice must give finger mode back, which shows button mode was still chosen after
            // the stage.
            Cmd("tecla P", "clicar Canvas/Pausa/Menu", "clicar Canvas/Escolha_Controle");
            Assert.Equal("[dedo_ligado]", Linha("Canvas/IconeDedo"));
        }

        [Fact]
        public void J4_idioma_pela_bandeira_pelo_endereco_pelo_salvo_e_pelo_sistema()
        {
            // With an English system language and no saved choice, the text is English and the
            // English flag gets the highlighted frame colour starting with 0.93.
            AbrirEm("Menu", () => EngineHost.SetSystemLanguage(SystemLanguage.English));
            Assert.Equal("START", Linha("Canvas/JOGAR/Texto"));
            Assert.StartsWith("[moldura] cor(0.93", Linha("Canvas/Bandeiras/Bandeira_en/Moldura"));
            // Clicking a flag changes every label at once, moves the highlight (the old frame
            // becomes fully transparent) and saves the language code under idioma.
            Cmd("clicar Canvas/Bandeiras/Bandeira_es");
            Assert.Equal("JUGAR", Linha("Canvas/JOGAR/Texto"));
            Assert.Equal("ELIGE TU PILOTO", Linha("Canvas/Escolha_Naves/Titulo"));
            Assert.StartsWith("[moldura] cor(0.93", Linha("Canvas/Bandeiras/Bandeira_es/Moldura"));
            Assert.StartsWith("[moldura] cor(0, 0, 0, 0)", Linha("Canvas/Bandeiras/Bandeira_en/Moldura"));
            Assert.Equal("es", PlayerPrefs.GetString("idioma"));

            // One case per opening shows the order of precedence: the lang parameter of the page
            // address beats the saved choice, the saved choice beats the system language, and the
            // system language is used when neither exists; preparar runs after AbrirEm sets
            // Portuguese, so these values replace it.
            AbrirEm("Menu", () => { EngineHost.SetSystemLanguage(SystemLanguage.Spanish); PlayerPrefs.SetString("idioma", "en"); EngineHost.SetUrl("https://jogo.exemplo/?x=1&lang=pt"); });
            Assert.Equal("JOGAR", Linha("Canvas/JOGAR/Texto"));
            AbrirEm("Menu", () => { EngineHost.SetSystemLanguage(SystemLanguage.Spanish); PlayerPrefs.SetString("idioma", "en"); });
            Assert.Equal("START", Linha("Canvas/JOGAR/Texto"));
            AbrirEm("Menu", () => EngineHost.SetSystemLanguage(SystemLanguage.Spanish));
            Assert.Equal("JUGAR", Linha("Canvas/JOGAR/Texto"));
        }

        [Fact]
        public void J5_carrosseis_giram_e_o_piloto_escolhido_vai_ao_mapa_e_a_fase()
        {
            AbrirEm("Menu");
            // Six Proximo clicks from the first card must show seven different pilots, and a
            // seventh click wraps back to the first.
            string primeiro = Visivel("Canvas/Escolha_Naves");
            var vistos = new System.Collections.Generic.HashSet<string> { primeiro };
            for (int i = 0; i < 6; i++) { Cmd("clicar Canvas/Escolha_Naves/Proximo"); vistos.Add(Visivel("Canvas/Escolha_Naves")); }
            Assert.Equal(7, vistos.Count);
            Cmd("clicar Canvas/Escolha_Naves/Proximo");
            Assert.Equal(primeiro, Visivel("Canvas/Escolha_Naves"));
            // Anterior followed by Proximo lands on the same card, so the two buttons step by one
            // in opposite directions.
            Cmd("clicar Canvas/Escolha_Naves/Anterior", "clicar Canvas/Escolha_Naves/Proximo");
            Assert.Equal(primeiro, Visivel("Canvas/Escolha_Naves"));

            // The power-up carousel keeps its own position; one step forward and one back return
            // to the start.
            string powerup = Visivel("Canvas/Escolha_PowerUps");
            Cmd("clicar Canvas/Escolha_PowerUps/Proximo");
            Assert.NotEqual(powerup, Visivel("Canvas/Escolha_PowerUps"));
            Cmd("clicar Canvas/Escolha_PowerUps/Anterior");
            Assert.Equal(powerup, Visivel("Canvas/Escolha_PowerUps"));

            while (Visivel("Canvas/Escolha_Naves") != "Controla_Vermelho") Cmd("clicar Canvas/Escolha_Naves/Proximo");
            // Escolher on the red card saves that pilot: the map shows Akemi's bike and the stage
            // spawns a single rider whose tipo_nave is 3.
            Cmd("clicar Canvas/Escolha_Naves/Controla_Vermelho/Escolher", "clicar Canvas/JOGAR");
            Assert.Equal("[moto_Akemi]", Linha("Canvas/Mapa/Rolagem/Conteudo/Piloto"));
            Cmd("clicar " + Paradas + "Deserto", "clicar Canvas/Cartao/Jogar", "clicar Canvas/Introducao/Pular", "clicar Canvas/Help/Jogar");
            Assert.Equal(3, Jogo.Naves.Single().GetComponent<Movimento>().tipo_nave);
        }

        [Fact]
        public void J6_loja_compra_com_chaves_e_estrelas_ate_o_nivel_maximo()
        {
            // The starting wallet is 30 BlackBeard keys, 1 star and 99999 Flower keys, with the
            // pink upgrade already at level 10.
            AbrirEm("Menu", () => { PlayerPrefs.SetInt("m_blackbeard", 30); PlayerPrefs.SetInt("m_estrela", 1); PlayerPrefs.SetInt("m_flower", 99999); PlayerPrefs.SetInt("up_rosa", 10); });
            Assert.Equal("5", Linha("Canvas/Loja_Roxo/Preco"));
            // The first purchase costs 5 keys, so 30 - 5 = 25 remain and the bar shows one tenth.
            Cmd("clicar Canvas/Loja_Roxo/Comprar");
            Assert.Equal("[barra_Roxo] preenchido 0.10", Linha("Canvas/Loja_Roxo/Barra"));
            Assert.Equal("20", Linha("Canvas/Loja_Roxo/Preco"));
            Assert.Equal("25", Linha("Canvas/Saldos/Moeda_BlackBeard"));
            // Level 1 costs 20, leaving 25 - 20 = 5; level 2 costs 50, which 5 cannot pay, so the
            // second click buys nothing and the bar stays at 0.20 with up_roxo at 2.
            Cmd("clicar Canvas/Loja_Roxo/Comprar", "clicar Canvas/Loja_Roxo/Comprar");
            Assert.Equal("[barra_Roxo] preenchido 0.20", Linha("Canvas/Loja_Roxo/Barra"));
            Assert.Equal("50", Linha("Canvas/Loja_Roxo/Preco"));
            Assert.Equal("5", Linha("Canvas/Saldos/Moeda_BlackBeard"));
            Assert.Equal(2, PlayerPrefs.GetInt("up_roxo"));

            // Power-ups pagos em estrelas.
            Assert.Equal("1", Linha("Canvas/Loja_Escudo/Preco"));
            // The shield costs one star, taking the balance from 1 to 0, and its next level costs
            // 5.
            Cmd("clicar Canvas/Loja_Escudo/Comprar");
            Assert.Equal(1, PlayerPrefs.GetInt("up_escudo"));
            Assert.Equal("Saldo de 0", Linha("Canvas/Moedas_Atuais"));
            Assert.Equal("5", Linha("Canvas/Loja_Escudo/Preco"));

            // Passado o nível 9: FULL e nada se compra.
            Assert.Equal("FULL", Linha("Canvas/Loja_Rosa/Preco"));
            // At level 10 the price reads FULL, and a click changes neither the Flower balance nor
            // the level.
            Cmd("clicar Canvas/Loja_Rosa/Comprar");
            Assert.Equal("99999", Linha("Canvas/Saldos/Moeda_Flower"));
            Assert.Equal(10, PlayerPrefs.GetInt("up_rosa"));
        }

        // A data como Diario2 a grava em desafio_d.
        static int Data(DateTime dia) { return int.Parse(dia.ToString("yyyyMMdd")); }

        static void PrefsDesafios(int dia)
        {
            // Stores a challenge day, the three drawn indices 0, 3 and 18, 7 km driven and a count
            // of 4 for the second challenge; with today's date the menu keeps these instead of
            // drawing again.
            PlayerPrefs.SetInt("desafio_d", dia);
            PlayerPrefs.SetInt("desafio1", 0);
            PlayerPrefs.SetInt("desafio2", 3);
            PlayerPrefs.SetInt("desafio3", 18);
            PlayerPrefs.SetInt("conDistancia", 7);
            PlayerPrefs.SetInt("conMoto", 4);
        }

        [Fact]
        public void J7_desafios_diarios_sorteio_progresso_premio_unico_e_contagem()
        {
            AbrirEm("Menu");
            // A first opening with empty preferences draws all three challenges as indices from 0
            // to 19.
            Assert.All(new[] { "desafio1", "desafio2", "desafio3" }, c => Assert.InRange(PlayerPrefs.GetInt(c), 0, 19));

            AbrirEm("Menu", () => PrefsDesafios(Data(DateTime.Now)));
            Cmd("esperar 0.05");
            // Progress is capped at the goal: 7 km driven still shows 5/5 for the 5 km challenge,
            // while the second shows 4 of 10 and cannot be claimed yet.
            Assert.Equal("5/5", Linha("Canvas/Desafio1/Numeros"));
            Assert.Equal("Pilote 5 km", Linha("Canvas/Desafio1/Titulo"));
            Assert.Equal("4/10", Linha("Canvas/Desafio2/Numeros"));
            Assert.Equal("Recolher", Linha("Canvas/Desafio1/Pegar/Texto"));
            Assert.Equal("Aguarde", Linha("Canvas/Desafio2/Pegar/Texto"));
            // Claiming the finished challenge twice and the unfinished one once must pay exactly
            // one star.
            Cmd("clicar Canvas/Desafio1/Pegar", "clicar Canvas/Desafio1/Pegar", "clicar Canvas/Desafio2/Pegar");
            Assert.Equal(1, PlayerPrefs.GetInt("m_estrela"));
            Assert.Equal("Recolhido", Linha("Canvas/Desafio1/Pegar/Texto"));

            // Leaving for the map and coming back reloads the menu; the claim is kept and a
            // further click pays nothing.
            Cmd("clicar Canvas/JOGAR", "clicar Canvas/Mapa/Voltar");
            Assert.Equal("Recolhido", Linha("Canvas/Desafio1/Pegar/Texto"));
            Cmd("clicar Canvas/Desafio1/Pegar");
            Assert.Equal(1, PlayerPrefs.GetInt("m_estrela"));

            // Outro dia: novo sorteio e nada recolhido.
            PlayerPrefs.SetInt("desafio_d", Data(DateTime.Now.AddDays(-1)));
            // With the saved day set to yesterday, reloading the menu draws again, resets the
            // first claim flag to -1 and stores today's date.
            Cmd("clicar Canvas/JOGAR", "clicar Canvas/Mapa/Voltar");
            Assert.Equal(-1, PlayerPrefs.GetInt("resdesafio1"));
            Assert.Equal(Data(DateTime.Now), PlayerPrefs.GetInt("desafio_d"));
            Assert.NotEqual("Recolhido", Linha("Canvas/Desafio1/Pegar/Texto"));

            // A contagem até a meia-noite.
            var m = Regex.Match(Linha("Canvas/Horario"), @"^FALTAM (\d\d):(\d\d) PARA OS NOVOS DESAFIOS$");
            // The countdown is hours and minutes until midnight, so at 22:30 it reads 01:30, which
            // is 90 minutes; one minute either way is allowed because the screen and the test read
            // the clock at different moments.
            Assert.True(m.Success);
            int minutos = int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
            Assert.InRange(minutos - (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMinutes, -1, 1);
        }

        [Fact]
        public void J8_bonus_paga_uma_estrela_e_espera_cinco_minutos()
        {
            AbrirEm("Menu");
            Assert.Equal("Você já pode pegar sua chave", Linha("Canvas/BonusInfo/Texto"));
            Cmd("clicar Canvas/Bonus");
            Assert.Equal(1, PlayerPrefs.GetInt("m_estrela"));
            // Em qualquer minuto da hora (o relógio pode virar um minuto entre o clique e a leitura).
            Assert.Matches("^Faltam [45] min para seu prêmio$", Linha("Canvas/BonusInfo/Texto"));
            // After the claim the button is shown as disabled, and a click on it is reported as a
            // disabled button and pays nothing.
            Assert.Equal("(desligado)", Linha("Canvas/Bonus"));
            Assert.Contains("botão desligado", Cmd("clicar Canvas/Bonus"));
            Assert.Equal(1, PlayerPrefs.GetInt("m_estrela"));

            // O minuto salvo seis minutos atrás, passando pela virada da hora se preciso.
            PlayerPrefs.SetInt("bonus_t", (DateTime.Now.Minute + 54) % 60);
            // Worked number: at minute 3 the saved minute is (3 + 54) % 60 = 57, six minutes back
            // across the hour and past the five-minute wait; the round trip through the map
            // reloads the menu so it reads bonus_t again.
            Cmd("clicar Canvas/JOGAR", "clicar Canvas/Mapa/Voltar");
            Assert.Equal("Você já pode pegar sua chave", Linha("Canvas/BonusInfo/Texto"));
            Cmd("clicar Canvas/Bonus");
            Assert.Equal(2, PlayerPrefs.GetInt("m_estrela"));
        }

        [Fact]
        public void J9_roupa_de_halloween_trancada_ate_vencer_a_fase()
        {
            AbrirEm("Menu");
            while (Visivel("Canvas/Escolha_Naves") != "Controla_Roxo") Cmd("clicar Canvas/Escolha_Naves/Proximo");
            const string Cartao = "Canvas/Escolha_Naves/Controla_Roxo/Roupas/";
            // The purple card's Halloween outfit starts locked; clicking it only shows the unlock
            // notice and keeps the normal BlackBeard portrait.
            Assert.Equal("[cadeado]", Linha(Cartao + "Halloween/Cadeado"));
            Cmd("clicar " + Cartao + "Halloween");
            Assert.Equal("VENÇA A FASE HALLOWEEN", Linha(Cartao + "Aviso"));
            Assert.Equal("[retrato_BlackBeard]", Linha(Cartao + "Retrato"));

            Progresso.Registrar(FaseId.Halloween, 100, true);
            // After a registered Halloween win, stepping away and back redraws the card without
            // the lock.
            Cmd("clicar Canvas/Escolha_Naves/Proximo", "clicar Canvas/Escolha_Naves/Anterior");
            Assert.Null(Linha(Cartao + "Halloween/Cadeado"));
            Cmd("clicar " + Cartao + "Halloween");
            Assert.Equal("[retrato_HBlackBeard]", Linha(Cartao + "Retrato"));
            // Clicking the outfit changes the portrait, yet the saved outfit for pilot 1 stays
            // Normal; pressing Escolher is what makes the map show the Halloween bike.
            Assert.Equal(Roupa.Normal, GuardaRoupa.Escolhida(1));
            Cmd("clicar Canvas/Escolha_Naves/Controla_Roxo/Escolher", "clicar Canvas/JOGAR");
            Assert.Equal("[moto_HBlackBeard]", Linha("Canvas/Mapa/Rolagem/Conteudo/Piloto"));
        }

        [Fact]
        public void J10_mapa_libera_em_ordem_leva_o_piloto_e_abre_o_cartao()
        {
            AbrirEm("SelecaoFases");
            // On a fresh map only the first stop, Deserto, is open; the next one shows BLOQUEADA
            // and a lock.
            Assert.Equal("NOVA PARADA", Linha(Paradas + "Deserto/Recorde"));
            Assert.Equal("BLOQUEADA", Linha(Paradas + "BaseAlien/Recorde"));
            Assert.Equal("[cadeado]", Linha(Paradas + "BaseAlien/Cadeado"));

            // A parada trancada treme e não abre.
            Transform trancada = Achar(Paradas + "BaseAlien").transform;
            // Clicking a locked stop tilts it for a moment and opens no card; after half a second
            // its rotation is back to zero.
            Cmd("clicar " + Paradas + "BaseAlien", "esperar 0.05");
            Assert.NotEqual(0f, trancada.localRotation.z);
            Assert.False(Achar("Canvas/Cartao").activeSelf);
            Cmd("esperar 0.5");
            Assert.Equal(0f, trancada.localRotation.z);

            Cmd("clicar " + Paradas + "Deserto");
            // The Deserto card shows the stage name, its boss, a record of 0 and an empty list,
            // since AbrirEm points the ranking at no address.
            Assert.Equal("THE DESERT", Linha("Canvas/Cartao/Nome"));
            Assert.Equal("CHEFE: TANQUE", Linha("Canvas/Cartao/Chefe"));
            Assert.Equal("SEU RECORDE: 0", Linha("Canvas/Cartao/Recorde"));
            Assert.Equal("NENHUM RECORDE AINDA", Linha("Canvas/Cartao/Lista/Situacao"));
            Assert.StartsWith("== Fase1_Deserto", Cmd("clicar Canvas/Cartao/Jogar", "tela"));

            // Vencido o deserto, a base abre com o recorde e o piloto viaja até ela uma vez.
            Progresso.Registrar(FaseId.Deserto, 1234, true);
            // The map is reloaded directly, and the load happens at the end of the frame, so a
            // short wait follows before the map is read.
            UnityEngine.SceneManagement.SceneManager.LoadScene(Fases.CenaMapa);
            Cmd("esperar 0.05");
            // The record 1234 is written with a comma as thousands separator even in Portuguese,
            // and the next stop is now open.
            Assert.Equal("RECORDE 1,234", Linha(Paradas + "Deserto/Recorde"));
            Assert.Equal("NOVA PARADA", Linha(Paradas + "BaseAlien/Recorde"));
            RectTransform piloto = Comp<RectTransform>(Paradas.Replace("Parada_", "Piloto"));
            Vector2 deserto = Comp<RectTransform>(Paradas + "Deserto").anchoredPosition, base_ = Comp<RectTransform>(Paradas + "BaseAlien").anchoredPosition;
            // The rider marker sits 150 units below a stop: it starts under Deserto and after 3
            // seconds is under BaseAlien, within 10 units each time.
            Assert.True(Vector2.Distance(piloto.anchoredPosition, deserto + new Vector2(0, -150)) < 10);
            Cmd("esperar 3");
            Assert.True(Vector2.Distance(piloto.anchoredPosition, base_ + new Vector2(0, -150)) < 10);
            // Leaving and returning shows the rider already at BaseAlien, so the trip is made only
            // once.
            Cmd("clicar Canvas/Mapa/Voltar", "clicar Canvas/JOGAR");
            Assert.True(Vector2.Distance(Comp<RectTransform>(Paradas.Replace("Parada_", "Piloto")).anchoredPosition, base_ + new Vector2(0, -150)) < 10);
            Assert.StartsWith("== Menu", Cmd("clicar Canvas/Mapa/Voltar", "tela"));
        }

        [Fact]
        public void J11_painel_do_ranking_percorre_fases_e_periodos()
        {
            // With no ranking address, the Halloween panel lists the device record of 77 set
            // before the scene opened.
            AbrirEm("SelecaoFases", () => PlayerPrefs.SetInt("recorde_halloween", 77));
            Cmd("clicar " + Paradas + "Halloween", "clicar Canvas/Cartao/AbrirRanking");
            Assert.Equal("HALLOWEEN", Linha("Canvas/PainelRanking/Titulo"));
            Assert.Equal("GERAL", Linha("Canvas/PainelRanking/Periodo"));
            Assert.Equal("RECORDE NESTE APARELHO", Linha("Canvas/PainelRanking/Lista/Situacao"));
            Assert.Equal("77", Linha("Canvas/PainelRanking/Lista/Linha1/Pontos"));
            // Stages cycle Halloween, ENDLESS RIDE, THE DESERT; two steps back return to
            // Halloween, and a stage with no record shows no first row.
            Cmd("clicar Canvas/PainelRanking/ProximaFase");
            Assert.Equal("ENDLESS RIDE", Linha("Canvas/PainelRanking/Titulo"));
            Assert.Equal("NENHUM RECORDE AINDA", Linha("Canvas/PainelRanking/Lista/Situacao"));
            Assert.Null(Linha("Canvas/PainelRanking/Lista/Linha1/Pontos"));
            Cmd("clicar Canvas/PainelRanking/ProximaFase");
            Assert.Equal("THE DESERT", Linha("Canvas/PainelRanking/Titulo"));
            Cmd("clicar Canvas/PainelRanking/FaseAnterior", "clicar Canvas/PainelRanking/FaseAnterior");
            Assert.Equal("HALLOWEEN", Linha("Canvas/PainelRanking/Titulo"));
            // The period switch goes from GERAL to DA SEMANA; closing the panel removes its lines
            // from the screen, so Linha gives null.
            Cmd("clicar Canvas/PainelRanking/AlternarPeriodo");
            Assert.Equal("DA SEMANA", Linha("Canvas/PainelRanking/Periodo"));
            Cmd("clicar Canvas/PainelRanking/Fechar");
            Assert.Null(Linha("Canvas/PainelRanking/Titulo"));
        }

        [Fact]
        public void J17_ranking_online_no_cartao_e_no_painel_e_sem_servidor_o_recorde_local()
        {
            // A local ranking server holds three scores on deserto; the player id eu matches the
            // 500 entry, so it ranks second of three.
            using var s = new ServidorLocal();
            Partidas.Enviar(s.Servidor, "deserto", "rival", 900, "Rival");
            Partidas.Enviar(s.Servidor, "deserto", "eu", 500, "Eu");
            Partidas.Enviar(s.Servidor, "deserto", "fraco", 100, "Fraco");
            AbrirEm("SelecaoFases", () => { s.Apontar(); PlayerPrefs.SetString("jogador_id", "eu"); PlayerPrefs.SetInt("recorde_deserto", 500); });
            // Esperar is used because the requests run in real time; the stop label must reach 2º
            // LUGAR before the card is opened.
            Esperar(() => Linha(Paradas + "Deserto/Posicao") == "2º LUGAR", 5);
            Cmd("clicar " + Paradas + "Deserto");
            Esperar(() => Linha("Canvas/Cartao/Lista/Situacao") == "SUA POSIÇÃO: 2º DE 3", 5);
            Assert.Equal("Rival", Linha("Canvas/Cartao/Lista/Linha1/Apelido"));
            // The player's own row, the second, is tinted gold (1, 0.85, 0.1) and has no figure.
            Assert.Equal("[sem figura] cor(1, 0.85, 0.1, 1)", Linha("Canvas/Cartao/Lista/Linha2"));
            // The weekly period lists all three scores too, since they were all just sent.
            Cmd("clicar Canvas/Cartao/AbrirRanking", "clicar Canvas/PainelRanking/AlternarPeriodo");
            Esperar(() => Linha("Canvas/PainelRanking/Lista/Linha3/Apelido") == "Fraco", 5);

            // SemNinguem gives an address on a port whose server is already stopped, so the
            // request fails and the card falls back to the device record under the name VOCÊ.
            AbrirEm("SelecaoFases", () => { ServidorLocal.Apontar(ServidorLocal.SemNinguem()); PlayerPrefs.SetInt("recorde_deserto", 500); });
            Cmd("clicar " + Paradas + "Deserto");
            Esperar(() => Linha("Canvas/Cartao/Lista/Situacao") == "RECORDE NESTE APARELHO", 5);
            Assert.Equal("VOCÊ", Linha("Canvas/Cartao/Lista/Linha1/Apelido"));
        }

        [Fact]
        public void J18_setas_e_enter_escolhem_movem_destacam_e_apertam()
        {
            AbrirEm("SelecaoFases");
            EventSystem eventos = EventSystem.current;
            // Nothing is selected at first; the first UpArrow selects the Deserto stop.
            Assert.Null(eventos.currentSelectedGameObject);
            Cmd("tecla UpArrow");
            GameObject deserto = Achar(Paradas + "Deserto");
            Assert.Same(deserto, eventos.currentSelectedGameObject);
            Cmd("esperar 0.1");
            // The selected stop grows above scale 1.02 within 0.1 s, and once a stop higher on the
            // map is selected, Deserto returns to scale 1.
            Assert.True(deserto.transform.localScale.x > 1.02f);
            Cmd("tecla UpArrow");
            GameObject acima = eventos.currentSelectedGameObject;
            Assert.True(acima.transform.position.y > deserto.transform.position.y);
            Assert.Equal(1f, deserto.transform.localScale.x);
            // Return on a stop opens its card and moves the selection to the card's Jogar button,
            // which joystick button 0 then presses, loading the scene of that stop.
            Cmd("tecla Return");
            Assert.True(Achar("Canvas/Cartao").activeSelf);
            Assert.Same(Achar("Canvas/Cartao/Jogar"), eventos.currentSelectedGameObject);
            Assert.StartsWith("== " + Fases.Info(acima.GetComponent<ParadaFase>().fase).cena, Cmd("tecla JoystickButton0", "tela"));
        }

        [Fact]
        public void J19_paginas_do_quadrinho_trocam_esmaecendo_no_tempo_sem_escala()
        {
            AbrirEm("Menu");
            // The comic strips exist only in a wide window, so the window is widened first.
            Cmd("janela 1920 1080", "esperar 0.1");
            var hq = Comp<LateralHQ>("Laterais/Esquerda");
            // With timeScale at 0 the pages must still turn, so the strip runs on unscaled time;
            // up to 600 frames are stepped until the front page changes.
            Time.timeScale = 0f;
            Sprite pagina = hq.frente.sprite;
            int quadros = 0;
            while (hq.frente.sprite == pagina && quadros++ < 600) EngineHost.Step();
            // At the swap the old page moves to the back image and the new front starts almost
            // transparent, becoming fully opaque 1.5 s later.
            Assert.Same(pagina, hq.fundo.sprite);
            Assert.True(hq.frente.color.a < 0.05f);
            Cmd("esperar 1.5");
            Assert.Equal(1f, hq.frente.color.a);
            Sprite nova = hq.frente.sprite;
            // Timing: 1.5 + 7.3 = 8.8 s after the swap the page is unchanged, and by 9.1 s it has
            // turned.
            Cmd("esperar 7.3");
            Assert.Same(nova, hq.frente.sprite);
            Cmd("esperar 0.3");
            Assert.NotSame(nova, hq.frente.sprite);
        }

        [Fact]
        public void J20_sair_salva_as_preferencias_e_encerra()
        {
            // Runs the real program in an empty temporary folder with scripted standard input:
            // take the bonus, click Sair, then ask for the screen.
            string pasta = Directory.CreateTempSubdirectory().FullName, antes = Directory.GetCurrentDirectory();
            TextReader entrada = Console.In;
            TextWriter saida = Console.Out;
            var escrito = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(pasta);
                Console.SetIn(new StringReader("clicar Canvas/Bonus\nclicar Canvas/Sair\ntela\n"));
                Console.SetOut(escrito);
                Assert.Equal(0, Exemplo.Programa.Main(new string[0]));
            }
            finally
            {
                // Console and working folder are restored even when an assertion fails, since the
                // other tests run in the same process.
                Console.SetIn(entrada);
                Console.SetOut(saida);
                Directory.SetCurrentDirectory(antes);
            }
            // No menu screen in the output means the tela line after Sair was never run, and the
            // star from the bonus is found in playerprefs.json in the temporary folder, so the
            // preferences were saved on the way out.
            Assert.DoesNotContain("== Menu", escrito.ToString());
            Assert.Contains("\"m_estrela\":1", File.ReadAllText(Path.Combine(pasta, "playerprefs.json")));
        }
    }
}
