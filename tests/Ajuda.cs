// Testes: ajudantes que abrem cenas do exemplo e falam com ele pelos mesmos comandos do programa.
using System;
using System.Linq;
using UnityEngine;
using Exemplo;
using Ranking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testes
{
    public abstract class Cena
    {
        // Abre a cena com preferências vazias, em português e com o ranking só no aparelho (sem endereço);
        // preparar roda antes do primeiro quadro e pode trocar isso.
        protected static void AbrirEm(string cena, Action preparar = null)
        {
            Array.Clear(Sessao.IntroVista);
            Assert.True(Comandos.Iniciar(cena, null, () =>
            {
                UnityEngine.Random.InitState(7);
                EngineHost.SetSystemLanguage(SystemLanguage.Portuguese);
                ServidorLocal.Apontar("");
                preparar?.Invoke();
            }));
        }

        protected static string Cmd(params string[] linhas)
        {
            return string.Concat(linhas.Select(Comandos.Executar));
        }

        protected static string Tela() { return Comandos.Tela(); }

        // A linha da tela de um caminho ("caminho: ..."), ou null se não aparece.
        protected static string Linha(string caminho)
        {
            return Tela().Split('\n').FirstOrDefault(l => l.StartsWith(caminho + ": "))?.Substring(caminho.Length + 2);
        }

        protected static GameObject Achar(string caminho)
        {
            GameObject g = EngineHost.Find(caminho);
            Assert.True(g != null, "não achei " + caminho);
            return g;
        }

        protected static T Comp<T>(string caminho) { return Achar(caminho).GetComponent<T>(); }

        protected static T[] Todos<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectsByType<T>(FindObjectsSortMode.None);
        }

        protected static GameControl Jogo => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        protected static ControladorFase Fase => GameObject.FindGameObjectWithTag("ControlaInimigos").GetComponent<ControladorFase>();

        // Um tiro das motos criado pelo teste, no lugar dado.
        protected static void Atirar(Vector3 onde, float dano)
        {
            GameObject t = UnityEngine.Object.Instantiate(Recursos.Prefab("Prefab/TiroMoto/tiro_luck"), onde, Quaternion.identity);
            t.GetComponent<Tiro>().tiro_dano = dano;
        }

        protected static void Esperar(Func<bool> condicao, float limite)
        {
            // Pedidos ao servidor correm em tempo real: entre um passo e outro, um pouco de espera, e ao menos 3 s de relógio.
            var relogio = System.Diagnostics.Stopwatch.StartNew();
            for (float t = 0; !condicao() && (t < limite || relogio.ElapsedMilliseconds < 3000); t += 0.1f)
            {
                EngineHost.Run(0.1f);
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(condicao(), "a condição não veio em " + limite + " s; a tela:\n" + Tela());
        }
    }

    // O substituto do servidor do ranking numa porta livre, com a configuração apontada para ele.
    public sealed class ServidorLocal : IDisposable
    {
        public readonly ServidorRanking Servidor = new ServidorRanking();
        public readonly string Url;

        public ServidorLocal()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int porta = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + porta + "/";
            Servidor.Iniciar(Url);
        }

        public void Apontar() { Apontar(Url + "api.php"); }

        // Um endereço onde ninguém ouve.
        public static string SemNinguem()
        {
            using var s = new ServidorLocal();
            return s.Url + "api.php";
        }

        public static void Apontar(string url)
        {
            EngineHost.RegisterAsset("ConfigRanking", "{\"urlApi\":\"" + url + "\",\"tempoLimite\":3}");
        }

        public void Dispose() { Servidor.Parar(); }
    }
}
