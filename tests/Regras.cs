// Testes: as regras que não precisam de cena (progresso, guarda-roupa, pontuação, idioma, apelido).
using UnityEngine;
using Xunit;

namespace Testes
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from the reset engine made in
    /// the constructor.
    /// </summary>
    public class Regras
    {
        public Regras()
        {
            // Uma cena vazia: o motor prepara o idioma antes dela, como antes da primeira cena do jogo.
            EngineHost.Reset();
            EngineHost.SetSystemLanguage(SystemLanguage.Portuguese);
            EngineHost.RegisterScene("Vazia", () => { });
            EngineHost.Start("Vazia");
        }

        [Fact]
        public void Progresso_libera_em_ordem_e_guarda_recorde_so_quando_batido()
        {
            // Before any progress, Deserto and Halloween are open, while BaseAlien and Infinita
            // are locked.
            Assert.True(Progresso.Liberada(FaseId.Deserto));
            Assert.True(Progresso.Liberada(FaseId.Halloween));
            Assert.False(Progresso.Liberada(FaseId.BaseAlien));
            Assert.False(Progresso.Liberada(FaseId.Infinita));
            Assert.Equal(FaseId.Deserto, Progresso.ParadaAtual);

            // Perder não conclui; zero sem recorde salvo não é recorde.
            Assert.False(Progresso.Registrar(FaseId.Deserto, 0, false));
            Assert.True(Progresso.Registrar(FaseId.Deserto, 500, false));
            Assert.False(Progresso.Liberada(FaseId.BaseAlien));

            // Vencer conclui mesmo sem recorde; empatar não é recorde.
            Assert.False(Progresso.Registrar(FaseId.Deserto, 500, true));
            Assert.True(Progresso.Concluida(FaseId.Deserto));
            Assert.Equal(500, Progresso.Recorde(FaseId.Deserto));
            Assert.True(Progresso.Liberada(FaseId.BaseAlien));
            Assert.Equal(FaseId.BaseAlien, Progresso.ParadaAtual);

            // Winning BaseAlien unlocks Infinita and moves the current stop there.
            Progresso.Registrar(FaseId.BaseAlien, 100, true);
            Assert.True(Progresso.Liberada(FaseId.Infinita));
            Assert.Equal(FaseId.Infinita, Progresso.ParadaAtual);
        }

        [Fact]
        public void GuardaRoupa_trancada_le_normal_e_halloween_sempre_na_fase_dela()
        {
            // Writing the preference directly does not matter while the outfit is locked:
            // Escolhida still reads Normal.
            PlayerPrefs.SetInt("roupa_2", (int)Roupa.Halloween);
            Assert.Equal(Roupa.Normal, GuardaRoupa.Escolhida(2));
            // Choosing a locked outfit is not kept, yet the Halloween stage always uses its own
            // outfit.
            GuardaRoupa.Escolher(3, Roupa.Halloween);
            Assert.Equal(Roupa.Normal, GuardaRoupa.Escolhida(3));
            Assert.Equal(Roupa.Halloween, GuardaRoupa.NaFase(FaseId.Halloween, 3));
            Assert.Equal(Roupa.Normal, GuardaRoupa.NaFase(FaseId.Deserto, 3));

            // Winning Halloween unlocks the outfit, and the value stored earlier under roupa_2 is
            // now read as Halloween.
            Progresso.Registrar(FaseId.Halloween, 10, true);
            Assert.Equal(Roupa.Halloween, GuardaRoupa.Escolhida(2));
            GuardaRoupa.Escolher(3, Roupa.Halloween);
            Assert.Equal(Roupa.Halloween, GuardaRoupa.NaFase(FaseId.Deserto, 3));
        }

        [Fact]
        public void Total_da_partida_soma_bonus_e_multiplica_na_vitoria()
        {
            var vitoria = new ResultadoPartida { venceu = true, pontosBase = 1000, bonusMiniChefes = 0, motos = 3, semDano = true, tempoChefe = 40.9f };
            // (1000 + 5000 + 3000 - 40 * 25) * 3 * 2
            Assert.Equal((1000 + 5000 + 2000) * 3 * 2, vitoria.Total);

            // O bônus de tempo nunca fica negativo; sem motos o multiplicador é 1.
            var lenta = new ResultadoPartida { venceu = true, pontosBase = 10, motos = 0, semDano = false, tempoChefe = 500 };
            // 3000 - 500 * 25 is negative and is held at 0.
            Assert.Equal(0, lenta.BonusTempo);
            Assert.Equal(10 + 5000, lenta.Total);

            var derrota = new ResultadoPartida { venceu = false, pontosBase = 700, bonusMiniChefes = 3000, motos = 0, semDano = true, tempoChefe = 1 };
            // On a loss, motos, semDano and boss time add nothing: 700 + 3000.
            Assert.Equal(3700, derrota.Total);
        }

        [Fact]
        public void Idioma_traduz_chaves_formatos_e_primeira_palavra()
        {
            // The language comes from the Portuguese system language set in the constructor.
            Assert.Equal(Lingua.Pt, Idioma.Atual);
            Assert.Equal("JOGAR", Idioma.T("START"));
            // The argument is translated on its own before it is placed into the translated
            // format.
            Assert.Equal("CHEFE: TANQUE", Idioma.T("CHEFE: {0}", Idioma.T("TANK")));
            // A text with no translation comes back unchanged, as does a challenge text in
            // Portuguese.
            Assert.Equal("texto sem tradução", Idioma.T("texto sem tradução"));
            Assert.Equal("Pilote 5 km", Idioma.Desafio("Pilote 5 km"));
            // Chaves que diferem só em espaços e quebras de linha acham a mesma linha.
            Assert.Equal("MOVA AS MOTOS \nNA HORIZONTAL", Idioma.T("  MOVAS AS\nMOTOS   NA HORIZONTAL "));

            // Switching to English changes both T and Desafio.
            Idioma.Escolher(Lingua.En);
            Assert.Equal("Ride 5 km", Idioma.Desafio("Pilote 5 km"));
            Assert.Equal("YOUR RANK: 2 OF 9", Idioma.T("SUA POSIÇÃO: {0}º DE {1}", 2, 9));
            Assert.Equal("Beat", Idioma.Desafio("Vença"));
        }

        [Fact]
        public void Apelido_limpo_guarda_so_letras_digitos_e_sinais_permitidos_ate_16()
        {
            // The text is trimmed, the exclamation marks are dropped, the underscores are kept,
            // and the result is cut to 16 characters, ending at Cost.
            Assert.Equal("Ana Silva___Cost", RankingServico.LimparApelido("  Ana!! Silva___Costa "));
            Assert.Equal("", RankingServico.LimparApelido(null));
            // The angle brackets are removed; accented letters, the hyphen and the dot stay.
            Assert.Equal("João-2.0", RankingServico.LimparApelido("<João-2.0>"));
            // The 17 characters are cut to 16 (abc plus 13 spaces), and the trailing spaces are
            // then trimmed, leaving abc.
            Assert.Equal("abc", RankingServico.LimparApelido("abc" + new string(' ', 13) + "x"));
        }
    }
}
