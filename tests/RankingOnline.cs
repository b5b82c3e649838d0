// Testes: o ranking pelo RankingServico, com o substituto do servidor e sem servidor nenhum.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Testes
{
    public class RankingOnline
    {
        /// <summary>
        /// Rebuilds the engine for each test: after the reset and the Portuguese system language,
        /// the server address is set, then the optional preparation runs, and only then does the
        /// empty scene start. A value set in the preparation, such as the nickname, is therefore
        /// already in place when the scene starts.
        /// </summary>
        static void Motor(string url, Action preparar = null)
        {
            EngineHost.Reset();
            EngineHost.SetSystemLanguage(SystemLanguage.Portuguese);
            ServidorLocal.Apontar(url);
            preparar?.Invoke();
            EngineHost.RegisterScene("Vazia", () => { });
            EngineHost.Start("Vazia");
        }

        /// <summary>
        /// Hands the request a callback that stores the response, then steps the engine until the
        /// response arrives. It steps at most 300 times with a 5 ms sleep each, so about 1.5 s of
        /// sleeping. The assert fails if no response arrives in time.
        /// </summary>
        static RespostaRanking Esperar(Action<Action<RespostaRanking>> pedir)
        {
            RespostaRanking resposta = null;
            pedir(r => resposta = r);
            for (int i = 0; i < 300 && resposta == null; i++)
            {
                EngineHost.Step();
                System.Threading.Thread.Sleep(5);
            }
            Assert.NotNull(resposta);
            return resposta;
        }

        /// <summary>
        /// Builds a lost match with no mini-boss bonus. As the derrota case in Regras shows, a loss
        /// totals only base and mini-boss points, so the score sent equals pontos.
        /// </summary>
        static ResultadoPartida Partida(int pontos, FaseId fase = FaseId.Deserto) { return new ResultadoPartida { fase = fase, venceu = false, pontosBase = pontos }; }

        [Fact]
        public void Token_da_partida_coloca_os_pontos_e_a_segunda_vez_so_busca()
        {
            using var s = new ServidorLocal();
            // Seeds the server with a single 500-point entry for Bia before the engine starts.
            Partidas.Enviar(s.Servidor, "deserto", "outro", 500, "Bia");
            Motor(s.Url + "api.php", () => RankingServico.Apelido = "Ana");
            var servico = RankingServico.Instancia;
            // The start request is asynchronous, so the private token field is polled by
            // reflection until it is filled. This loop has no assert of its own.
            servico.IniciarPartida(FaseId.Deserto);
            // A resposta do início chega alguns quadros depois.
            var token = typeof(RankingServico).GetField("tokenPartida", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            for (int i = 0; i < 400 && token.GetValue(servico) == null; i++)
            {
                EngineHost.Step();
                System.Threading.Thread.Sleep(5);
            }

            // 800 beats Bia's 500: rank 1 of 2, with Ana first and the only entry marked as the
            // player.
            RespostaRanking r = Esperar(f => servico.Enviar(Partida(800), f));
            Assert.False(r.local);
            Assert.Equal(1, r.posicao);
            Assert.Equal(2, r.total);
            Assert.Equal(new[] { "Ana", "Bia" }, r.top.Select(e => e.apelido));
            Assert.True(r.top[0].eu && !r.top[1].eu);

            // O token foi gasto: a mesma partida não pontua de novo, só busca o ranking.
            RespostaRanking segunda = Esperar(f => servico.Enviar(Partida(900), f));
            // The 900 was not recorded: the top stays at 800 and the total stays at 2.
            Assert.Equal(800, segunda.top[0].pontos);
            Assert.Equal(2, segunda.total);
        }

        [Fact]
        public void Buscar_separa_a_semana_do_geral()
        {
            using var s = new ServidorLocal();
            // The server clock is moved back 10 days for the old entry only, then restored.
            // Velho's 9000 therefore counts in the overall ranking but falls outside the weekly
            // one.
            s.Servidor.Agora = () => DateTime.UtcNow.AddDays(-10);
            Partidas.Enviar(s.Servidor, "base", "antigo", 9000, "Velho");
            s.Servidor.Agora = () => DateTime.UtcNow;
            Partidas.Enviar(s.Servidor, "base", "novo", 100, "Novo");
            Motor(s.Url + "api.php");

            RespostaRanking geral = Esperar(f => RankingServico.Instancia.Buscar(FaseId.BaseAlien, false, f));
            Assert.Equal(new[] { "Velho", "Novo" }, geral.top.Select(e => e.apelido));
            // This engine never sent a score, so its position is 0.
            Assert.Equal(0, geral.posicao);
            RespostaRanking semana = Esperar(f => RankingServico.Instancia.Buscar(FaseId.BaseAlien, true, f));
            Assert.Equal(new[] { "Novo" }, semana.top.Select(e => e.apelido));
            Assert.Equal(1, semana.total);
        }

        [Fact]
        public void Sem_servidor_responde_com_o_recorde_do_aparelho()
        {
            // Uma porta livre, sem ninguém ouvindo.
            Motor(ServidorLocal.SemNinguem());
            // Nothing is recorded locally yet, so the fallback is marked local and has an empty
            // top.
            RespostaRanking vazio = Esperar(f => RankingServico.Instancia.Buscar(FaseId.Halloween, false, f));
            Assert.True(vazio.local);
            Assert.Empty(vazio.top);

            Progresso.Registrar(FaseId.Halloween, 321, true);
            // The local record of 321 comes back as the only entry, marked as the player.
            RespostaRanking r = Esperar(f => RankingServico.Instancia.Enviar(Partida(321, FaseId.Halloween), f));
            Assert.True(r.local);
            // With no nickname set in this test, the local entry is labelled VOCÊ.
            Assert.Equal("VOCÊ", r.top.Single().apelido);
            Assert.True(r.top.Single().eu);

            RankingServico.Apelido = "Zé";
            // Once a nickname is set, the local entry uses it. The weekly flag still returns the
            // local record.
            r = Esperar(f => RankingServico.Instancia.Buscar(FaseId.Halloween, true, f));
            Assert.Equal(("Zé", 321), (r.top.Single().apelido, r.top.Single().pontos));
        }
    }
}
