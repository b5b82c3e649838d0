// Testes: as fases pelo exemplo (J12 a J16, o efeito das melhorias e o escudo).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Testes
{
    public class Partidas : Cena
    {
        static Vector3 PrimeiraMoto => Jogo.Naves[0].transform.position;

        /// <summary>
        /// Instantiates a prefab from Recursos at the given point with no rotation. The key, the
        /// power-up activators and the robot are all placed on the first moto with it, so contact
        /// with the moto comes within the next short wait.
        /// </summary>
        static void Criar(string prefab, Vector3 onde)
        {
            UnityEngine.Object.Instantiate(Recursos.Prefab(prefab), onde, Quaternion.identity);
        }

        /// <summary>
        /// Reads the private instance field "fabrica" of ControladorFase from the current Fase
        /// through reflection, since the tests need its multipliers and pass it to Onda. If the
        /// field is renamed, GetField returns null and every use of this property throws
        /// NullReferenceException.
        /// </summary>
        static FabricaInimigos Fabrica => (FabricaInimigos)typeof(ControladorFase).GetField("fabrica", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Fase);

        /// <summary>
        /// Fires at the boss up to 200 times, waiting 0.1 s after each shot, so it gives about 20 s
        /// of game time. The null checks rely on Unity's overloaded equality, under which a
        /// destroyed object compares equal to null.
        /// </summary>
        static void Derrubar(Chefe chefe)
        {
            for (int i = 0; i < 200 && chefe != null; i++)
            {
                Atirar(chefe.transform.position, 5f);
                Cmd("esperar 0.1");
            }
            Assert.True(chefe == null);
        }

        [Theory]
        [InlineData("Fase1_Deserto", typeof(Bosstank))]
        [InlineData("Fase2_BaseAlien", typeof(Boss_Scorpion))]
        [InlineData("Fase3_Halloween", typeof(BossAbobora))]
        public void J12_fase_da_apresentacao_a_vitoria_sobre_o_chefe(string cena, Type tipoChefe)
        {
            AbrirEm(cena, () => Sessao.Heroi = 3);
            Assert.NotNull(Linha("Canvas/Introducao/Texto"));
            Cmd("clicar Canvas/Introducao/Pular");
            Assert.Equal("JOGAR", Linha("Canvas/Help/Jogar/Texto"));
            // The game state stays false while the help screen waits for Jogar and becomes true
            // only after the click.
            Assert.False(Jogo.Estado_Game());
            Cmd("clicar Canvas/Help/Jogar");
            Assert.True(Jogo.Estado_Game());
            Assert.Equal(3, Jogo.Naves.Single().GetComponent<Movimento>().tipo_nave);
            // Invincibility keeps hits from ending the 30 s run and the later boss fight.
            Jogo.Invencivel = true;

            Cmd("esperar 30");
            Assert.True(float.Parse(Linha("Canvas/HUD/Distancia")) >= 0.29f);
            Assert.True(int.Parse(Linha("Canvas/HUD/Pontos")) > 0);
            // Kill counts are kept per enemy kind in PlayerPrefs, so a positive sum means at least
            // one kind was counted during the run.
            string[] contadores = { "conDroneMini", "conDroneMedio", "conCarro", "conMoto", "conRobo", "conTank" };
            Assert.True(contadores.Sum(c => PlayerPrefs.GetInt(c)) > 0);
            var banco = Jogo.GetComponent<Financeiro>();
            // The seven key balances come back as strings and are summed with int.Parse. Together
            // with the coins still on the field, the check passes if either coins spawned or some
            // key was banked.
            int chaves = new[] { banco.Informa_BlackBeard(), banco.Informa_Flower(), banco.Informa_Joy(), banco.Informa_Akemi(),
                                 banco.Informa_Luke(), banco.Informa_Caua(), banco.Informa_Luana() }.Sum(int.Parse);
            Assert.True(Todos<Moedas>().Length + chaves > 0);

            // Uma chave pega vai para o banco.
            int antes = int.Parse(banco.Informa_Joy());
            Criar("Prefab/MoedasMoto/chave_joy", PrimeiraMoto);
            Cmd("esperar 0.1");
            Assert.Equal(antes + 1, int.Parse(banco.Informa_Joy()));

            // No nível 8 o chefe é anunciado e os pontos param.
            Esperar(() => Fase.ChefeAtivo, 260);
            Assert.True(Fase.MsgBossapareceu.activeSelf);
            Chefe chefe = Todos<Chefe>().Single();
            Assert.IsType(tipoChefe, chefe);
            // Pontuar(100) while the boss is active must leave the score unchanged.
            int pontos = Jogo.Pontos_Game();
            Jogo.Pontuar(100);
            Assert.Equal(pontos, Jogo.Pontos_Game());

            Derrubar(chefe);
            // The phase is marked completed as soon as the results screen shows. The title text is
            // only checked 12 s later.
            Esperar(() => Achar("Canvas/TelaResultado").activeSelf, 10);
            Assert.True(Progresso.Concluida(Fase.Id));
            Cmd("esperar 12");
            Assert.Equal("FASE CONCLUÍDA!", Linha("Canvas/TelaResultado/Titulo"));

            // De novo: sem apresentação nem ajuda, a partida começa direto.
            Cmd("clicar Canvas/TelaResultado/Botoes/JogarDeNovo");
            Assert.Null(Linha("Canvas/Introducao/Texto"));
            Assert.Null(Linha("Canvas/Help/Jogar/Texto"));
            Assert.True(Jogo.Estado_Game());
        }

        [Fact]
        public void J12_moto_atingida_sem_outras_termina_em_derrota()
        {
            // With help_usado set to 1, clicking Pular is enough to start the run, and Jogar is
            // never clicked.
            AbrirEm("Fase1_Deserto", () => PlayerPrefs.SetInt("help_usado", 1));
            Cmd("clicar Canvas/Introducao/Pular", "esperar 1");
            // The robot appears on the only moto. Without invincibility, one hit removes it, Naves
            // becomes empty and the game state turns false.
            Criar("Prefab/NovosInimigos/Robo_tirozaul", PrimeiraMoto);
            Cmd("esperar 0.1");
            Assert.Empty(Jogo.Naves);
            Assert.False(Jogo.Estado_Game());
            Cmd("esperar 8");
            Assert.Equal("FIM DE JOGO", Linha("Canvas/TelaResultado/Titulo"));
            Assert.False(Progresso.Concluida(FaseId.Deserto));
        }

        [Fact]
        public void J12_no_halloween_o_corredor_vira_caveira_sem_abobora_a_mais()
        {
            AbrirEm("Fase3_Halloween");
            // Skulls and pumpkins are counted together, so a wave that added a skull and also an
            // extra pumpkin would raise the count by 2 and fail the range check.
            int Contar() => Todos<Inimigo_Caveira>().Length + Todos<Inimigo_aboborap>().Length;
            for (int i = 0; i < 40; i++)
            {
                int antes = Contar();
                // Each of the 40 calls asks the factory for a wave with 1 and true. The final
                // check needs at least one skull to remain after all of them.
                FaseBaseAlien.Onda(Fabrica, 1, true);
                Assert.InRange(Contar() - antes, 0, 1);
            }
            Assert.NotEmpty(Todos<Inimigo_Caveira>());
        }

        [Fact]
        public void J13_corrida_infinita_mini_chefe_paga_bonus_e_muda_o_mundo()
        {
            AbrirEm("Fase4_Infinita", () => PlayerPrefs.SetInt("help_usado", 1));
            var infinita = (FaseInfinita)Fase;
            // The cycle is shortened to 8 s before the run starts, so the mini boss can show up
            // within the 12 s limit used below.
            infinita.segundosPorCiclo = 8f;
            Cmd("clicar Canvas/Introducao/Pular");
            Jogo.Invencivel = true;
            FabricaInimigos fabrica = Fabrica;
            Assert.True(infinita.cenarios[0].activeSelf && !infinita.cenarios[1].activeSelf);

            Esperar(() => Fase.ChefeAtivo, 12);
            Chefe chefe = Todos<Chefe>().Single();
            // The mini boss is expected at scale 0.75, with the enemy life multiplier still at 1
            // before any defeat.
            Assert.Equal(0.75f, chefe.transform.localScale.x, 3);
            Assert.Equal(1f, fabrica.multVida);

            int pontos = 0;
            for (int i = 0; i < 600 && infinita.MiniChefesDerrotados == 0; i++)
            {
                if (chefe != null) Atirar(chefe.transform.position, 5f);
                // The score is stored before each Step, so when the loop ends it holds the score
                // from just before the frame with the kill. With 2 motos, for example, the bonus
                // check expects that value plus 2000.
                pontos = Jogo.Pontos_Game();
                EngineHost.Step();
            }
            Assert.Equal(1, infinita.MiniChefesDerrotados);
            Assert.Equal(pontos + 1000 * Jogo.Naves.Count, Jogo.Pontos_Game());
            Assert.False(Fase.ChefeAtivo);
            // After one defeat the factory's life multiplier should be 1.12 and its speed
            // multiplier 1.04, within 3 decimal places.
            Assert.Equal(1.12f, fabrica.multVida, 3);
            Assert.Equal(1.04f, fabrica.multVelocidade, 3);
            Cmd("esperar 2");
            Assert.True(!infinita.cenarios[0].activeSelf && infinita.cenarios[1].activeSelf);
            Assert.Equal(0f, infinita.clarao.alpha);
        }

        [Fact]
        public void J14_teclas_setas_e_dedo_movem_o_grupo_e_parado_vem_o_cacador()
        {
            // controle_mov 0 selects the arrow-button mode checked below.
            AbrirEm("Fase1_Deserto", () => { PlayerPrefs.SetInt("help_usado", 1); PlayerPrefs.SetInt("controle_mov", 0); });
            Cmd("clicar Canvas/Introducao/Pular");
            Jogo.Invencivel = true;
            Transform guia = Achar("Guia").transform, camera = Achar("Main Camera").transform;

            // Modo botões: as setas aparecem e movem o grupo enquanto seguradas.
            Assert.Equal("<", Linha("Canvas/SetaEsquerda/Texto"));
            Cmd("apertar Canvas/SetaEsquerda", "esperar 0.5", "largar Canvas/SetaEsquerda");
            float x = guia.position.x;
            Assert.InRange(x, -3f, -2f);
            // After the button is released the guide must not move at all, so x is compared
            // exactly.
            Cmd("esperar 0.5");
            Assert.Equal(x, guia.position.x);

            // Holding the keyboard right arrow for 2 s must leave the guide at exactly 3, with the
            // first moto within 0.01 of it. The camera is expected at 1 after 2 more seconds.
            Cmd("segurar RightArrow", "esperar 2", "soltar RightArrow");
            Assert.Equal(3f, guia.position.x);
            Assert.True(Math.Abs(Jogo.Naves[0].transform.position.x - 3f) < 0.01f);
            Cmd("esperar 2");
            Assert.Equal(1f, camera.position.x, 2);

            // Parado, um drone caçador vem pelo lado. O vigia não conta com o jogador invencível:
            // a moto fica protegida como uma moto recém-chegada.
            Jogo.Invencivel = false;
            Movimento moto = Jogo.Naves[0].GetComponent<Movimento>();
            // Up to 480 frames are stepped. Atualizar_Nova_Nave runs before each Step, and the
            // loop stops once any DroneInvestida reaches a scale x of 1.24 or more.
            for (int i = 0; i < 480 && !Todos<DroneInvestida>().Any(d => d.transform.localScale.x >= 1.24f); i++)
            {
                moto.Atualizar_Nova_Nave();
                EngineHost.Step();
            }
            Assert.Contains(Todos<DroneInvestida>(), d => d.transform.localScale.x >= 1.24f);

            // Modo dedo: sem setas; o grupo segue o dedo.
            AbrirEm("Fase1_Deserto", () => PlayerPrefs.SetInt("help_usado", 1));
            Cmd("clicar Canvas/Introducao/Pular");
            Jogo.Invencivel = true;
            Assert.Null(Linha("Canvas/SetaEsquerda/Texto"));
            // A finger held at screen point (100, 500) for 1 s, then lifted, must leave the guide
            // at -3.
            Cmd("dedo 100 500", "esperar 1", "dedo");
            Assert.Equal(-3f, Achar("Guia").transform.position.x);
        }

        [Fact]
        public void J15_pausa_segundo_plano_e_saidas()
        {
            AbrirEm("Fase1_Deserto", () => PlayerPrefs.SetInt("help_usado", 1));
            Cmd("clicar Canvas/Introducao/Pular", "esperar 1");
            // P pauses the game: timeScale drops to 0 and the distance stays the same through 2 s
            // of waiting. Pressing P again closes the pause panel and lets the distance grow.
            Cmd("tecla P");
            float distancia = Jogo.Distancia();
            Assert.NotNull(Linha("Canvas/Pausa/Continuar/Texto"));
            Assert.Equal(0f, Time.timeScale);
            Cmd("esperar 2");
            Assert.Equal(distancia, Jogo.Distancia());
            Cmd("tecla P", "esperar 1");
            Assert.Null(Linha("Canvas/Pausa/Continuar/Texto"));
            Assert.True(Jogo.Distancia() > distancia);

            // Sending the app to the background stops the game and opens the same pause panel, and
            // Continuar resumes it.
            Cmd("fundo");
            Assert.False(Jogo.Estado_Game());
            Assert.NotNull(Linha("Canvas/Pausa/Continuar/Texto"));
            Cmd("clicar Canvas/Pausa/Continuar");
            Assert.True(Jogo.Estado_Game());

            Cmd("tecla P");
            // Cmd returns text, and the "tela" command's output is expected to start with the name
            // of the loaded screen. Leaving through Mapa must also put timeScale back to 1.
            Assert.StartsWith("== SelecaoFases", Cmd("clicar Canvas/Pausa/Mapa", "tela"));
            Assert.Equal(1f, Time.timeScale);
            AbrirEm("Fase2_BaseAlien", () => PlayerPrefs.SetInt("help_usado", 1));
            // In the second phase, Escape opens the pause panel as P does.
            Cmd("clicar Canvas/Introducao/Pular", "tecla Escape");
            Assert.StartsWith("== Menu", Cmd("clicar Canvas/Pausa/Menu", "tela"));
        }

        [Fact]
        public void J16_tela_de_resultado_conta_pula_grava_e_pede_apelido()
        {
            // The local ranking server is disposed when the test ends. Three runs are sent in
            // before the phase opens, so the player's run becomes the fourth entry.
            using var servidor = new ServidorLocal();
            foreach (var (jogador, pontos) in new[] { ("a", 900000), ("b", 800000), ("c", 700000) })
                Enviar(servidor.Servidor, "deserto", jogador, pontos);
            AbrirEm("Fase1_Deserto", () => { PlayerPrefs.SetInt("help_usado", 1); servidor.Apontar(); });
            Cmd("clicar Canvas/Introducao/Pular");
            Jogo.Invencivel = true;
            Cmd("esperar 20");

            // The expected result is built from the live score, moto count and losses before
            // Venceu_Fase is called. Its tempoChefe of 12.5 matches the value passed to
            // Venceu_Fase, so the totals and bonuses shown can be compared with it.
            var esperado = new ResultadoPartida { venceu = true, pontosBase = Jogo.Pontos_Game(), motos = Jogo.Naves.Count, semDano = Jogo.MotosPerdidas == 0, tempoChefe = 12.5f };
            Jogo.Venceu_Fase(12.5f);
            Cmd("esperar 2.5");
            // Um toque pula a contagem: os botões aparecem logo.
            Cmd("dedo 540 960", "esperar 0.1", "dedo", "esperar 2");
            Assert.Equal(1f, Comp<CanvasGroup>("Canvas/TelaResultado/Botoes").alpha);
            Assert.Equal(esperado.Total.ToString("N0"), Linha("Canvas/TelaResultado/Total"));
            Assert.Equal("+" + esperado.BonusTempo.ToString("N0"), Linha("Canvas/TelaResultado/Linha3/Corpo/Valor"));
            Assert.Equal("x" + esperado.MultMotos, Linha("Canvas/TelaResultado/Linha4/Corpo/Valor"));
            Assert.Equal("NOVO RECORDE!", Linha("Canvas/TelaResultado/SeloRecorde"));
            Assert.Equal("+3 DE CADA", Linha("Canvas/TelaResultado/PainelChaves/TextoChaves"));
            // The recorded best for Deserto must equal the computed total.
            Assert.Equal(esperado.Total, Progresso.Recorde(FaseId.Deserto));

            // Sem apelido: só as primeiras linhas do ranking; apelido vazio não vale.
            Esperar(() => Linha("Canvas/TelaResultado/PainelRanking/Lista/Linha2/Apelido") == "b", 5);
            Assert.Null(Linha("Canvas/TelaResultado/PainelRanking/Lista/Linha3/Apelido"));
            // The nickname "!!" is rejected and the field stays open. "Ana Bia" is accepted and
            // closes it, and the position then reads 4th of 4.
            Cmd("digitar Canvas/TelaResultado/PainelRanking/CampoApelido !!");
            Assert.True(Achar("Canvas/TelaResultado/PainelRanking/CampoApelido").activeSelf);
            Cmd("digitar Canvas/TelaResultado/PainelRanking/CampoApelido Ana Bia");
            Assert.False(Achar("Canvas/TelaResultado/PainelRanking/CampoApelido").activeSelf);
            Esperar(() => Linha("Canvas/TelaResultado/PainelRanking/Lista/Situacao") == "SUA POSIÇÃO: 4º DE 4", 5);
            Assert.Equal("Ana Bia", Linha("Canvas/TelaResultado/PainelRanking/Lista/Linha4/Apelido"));
        }

        // Uma partida inteira no servidor, como o jogo faz: início com token, fim com os pontos.
        internal static void Enviar(Ranking.ServidorRanking s, string fase, string jogador, int pontos, string apelido = null)
        {
            // The "inicio" action answers with JSON, and its "token" property is used to close the
            // same run.
            string token = System.Text.Json.JsonDocument.Parse(s.Responder(new() { ["acao"] = "inicio", ["fase"] = fase, ["jogador"] = jogador }))
                .RootElement.GetProperty("token").GetString();
            // The nickname falls back to the player name when none is given, and the points are
            // sent as a string.
            s.Responder(new() { ["acao"] = "fim", ["token"] = token, ["fase"] = fase, ["jogador"] = jogador, ["apelido"] = apelido ?? jogador, ["pontos"] = pontos.ToString() });
        }

        [Fact]
        public void J6_niveis_comprados_mudam_o_dano_e_a_duracao_dos_power_ups()
        {
            // Each call reopens the phase with the given red upgrade level and hero 3. After 0.5 s
            // it returns the damage of the first Tiro tagged Bala. The last call leaves its scene
            // open, with up_ima 2 and up_arco 1, for the power-up checks below.
            float Dano(int nivel)
            {
                AbrirEm("Fase1_Deserto", () =>
                {
                    PlayerPrefs.SetInt("help_usado", 1);
                    PlayerPrefs.SetInt("up_vermelho", nivel);
                    PlayerPrefs.SetInt("up_ima", 2);
                    PlayerPrefs.SetInt("up_arco", 1);
                    Sessao.Heroi = 3;
                });
                Cmd("clicar Canvas/Introducao/Pular");
                Jogo.Invencivel = true;
                Cmd("esperar 0.5");
                return Todos<Tiro>().First(t => t.CompareTag("Bala")).tiro_dano;
            }
            // Level 0 gives 0.35 damage and level 9 gives 1.5.
            Assert.Equal(0.35f, Dano(0));
            Assert.Equal(1.5f, Dano(9));

            // Ímã com nível 2: três voltas do clipe (9 s); arco com nível 1: nove voltas (18 s).
            Criar("Prefab/MoedasMoto/Ima_Ativador", PrimeiraMoto);
            Criar("Prefab/MoedasMoto/Arco_Ativador", PrimeiraMoto);
            Cmd("esperar 0.2");
            GameObject ima = Jogo.Naves[0].GetComponent<Movimento>().Efeito_Ima;
            Assert.True(ima.activeSelf && Jogo.Status_Arco());
            // The magnet is picked up at about 0.2 s. It is still on at 8.2 s and off at 10.2 s,
            // on both sides of 9 s. The arc is still on at 16.2 s and off at 19.2 s, on both sides
            // of 18 s.
            Cmd("esperar 8");
            Assert.True(ima.activeSelf);
            Cmd("esperar 2");
            Assert.False(ima.activeSelf);
            Cmd("esperar 6");
            Assert.True(Jogo.Status_Arco());
            Cmd("esperar 3");
            Assert.False(Jogo.Status_Arco());
        }

        [Fact]
        public void Escudo_com_nivel_2_continua_depois_de_quatro_desativar()
        {
            // up_escudo 2 sets the shield level that this test depends on.
            AbrirEm("Fase1_Deserto", () => { PlayerPrefs.SetInt("help_usado", 1); PlayerPrefs.SetInt("up_escudo", 2); });
            Cmd("clicar Canvas/Introducao/Pular");
            Jogo.Invencivel = true;
            Criar("Prefab/MoedasMoto/Escudo_Ativador", PrimeiraMoto);
            Cmd("esperar 0.2");
            GameObject escudo = Jogo.Naves[0].GetComponent<Movimento>().Escudo;
            Assert.True(escudo.activeSelf);
            // O clipe em laço chama Desativar; um inimigo que tocasse o escudo o gastaria, então as chamadas vêm daqui.
            for (int i = 0; i < 4; i++) escudo.SendMessage("Desativar");
            // Four calls leave the shield active. Nine more, thirteen in all, must turn it off.
            Assert.True(escudo.activeSelf);
            for (int i = 0; i < 9; i++) escudo.SendMessage("Desativar");
            Assert.False(escudo.activeSelf);
        }
    }
}
