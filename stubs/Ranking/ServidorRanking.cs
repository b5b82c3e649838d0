// Stand-in for the ranking server (api.php): answers the game's form POSTs from what was sent, in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Ranking
{
    public class ServidorRanking
    {
        class Envio { public string fase, jogador, apelido; public int pontos; public DateTime quando; }

        readonly object trava = new object();
        readonly Dictionary<string, (string fase, string jogador)> tokens = new Dictionary<string, (string, string)>();
        readonly List<Envio> envios = new List<Envio>();
        HttpListener ouvinte;

        // Relógio trocável, para a semana (últimos 7 dias).
        public Func<DateTime> Agora = () => DateTime.UtcNow;

        public void Iniciar(string prefixo)
        {
            ouvinte = new HttpListener();
            ouvinte.Prefixes.Add(prefixo.EndsWith("/") ? prefixo : prefixo + "/");
            ouvinte.Start();
            Task.Run(Atender);
        }

        public void Parar()
        {
            try { ouvinte?.Stop(); ouvinte?.Close(); } catch (ObjectDisposedException) { }
        }

        async Task Atender()
        {
            while (ouvinte.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await ouvinte.GetContextAsync(); }
                catch (Exception) { return; }
                string json;
                int status = 200;
                if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.EndsWith("/api.php"))
                {
                    status = 404;
                    json = Erro("não encontrado");
                }
                else
                {
                    using var leitor = new StreamReader(ctx.Request.InputStream, Encoding.UTF8);
                    json = Responder(LerFormulario(await leitor.ReadToEndAsync()));
                }
                byte[] corpo = Encoding.UTF8.GetBytes(json);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = corpo.Length;
                await ctx.Response.OutputStream.WriteAsync(corpo);
                ctx.Response.Close();
            }
        }

        static Dictionary<string, string> LerFormulario(string corpo)
        {
            var campos = new Dictionary<string, string>();
            foreach (string par in corpo.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int igual = par.IndexOf('=');
                string nome = WebUtility.UrlDecode(igual < 0 ? par : par.Substring(0, igual));
                campos[nome] = igual < 0 ? "" : WebUtility.UrlDecode(par.Substring(igual + 1));
            }
            return campos;
        }

        // acao=inicio dá um token de uso único; fim o gasta e guarda a pontuação; top lista os 5 melhores.
        public string Responder(Dictionary<string, string> campos)
        {
            string Campo(string nome) => campos.TryGetValue(nome, out string v) ? v : "";
            string fase = Campo("fase"), jogador = Campo("jogador");
            lock (trava)
            {
                switch (Campo("acao"))
                {
                    case "inicio":
                        if (fase == "" || jogador == "") return Erro("fase e jogador são obrigatórios");
                        string token = Guid.NewGuid().ToString("N");
                        tokens[token] = (fase, jogador);
                        return Json(new Dictionary<string, object> { ["ok"] = true, ["token"] = token });
                    case "fim":
                        if (!tokens.TryGetValue(Campo("token"), out var dono) || dono.fase != fase || dono.jogador != jogador)
                            return Erro("token inválido ou já usado");
                        tokens.Remove(Campo("token"));
                        if (!int.TryParse(Campo("pontos"), out int pontos) || pontos < 0) return Erro("pontos inválidos");
                        envios.Add(new Envio { fase = fase, jogador = jogador, apelido = Campo("apelido"), pontos = pontos, quando = Agora() });
                        return Top(fase, jogador, false);
                    case "top":
                        return Top(fase, jogador, Campo("periodo") == "semana");
                    default:
                        return Erro("ação desconhecida");
                }
            }
        }

        string Top(string fase, string jogador, bool semana)
        {
            DateTime desde = Agora().AddDays(-7);
            // O melhor de cada jogador na fase (no período), com o apelido e a data desse envio.
            var melhores = envios
                .Where(e => e.fase == fase && (!semana || e.quando >= desde))
                .GroupBy(e => e.jogador)
                .Select(g => g.OrderByDescending(e => e.pontos).ThenBy(e => e.quando).First())
                .OrderByDescending(e => e.pontos).ThenBy(e => e.quando)
                .ToList();
            int posicao = melhores.FindIndex(e => e.jogador == jogador) + 1;
            var top = melhores.Take(5).Select((e, i) => new Dictionary<string, object>
            {
                ["posicao"] = i + 1, ["apelido"] = e.apelido, ["pontos"] = e.pontos, ["eu"] = e.jogador == jogador
            }).ToList();
            return Json(new Dictionary<string, object> { ["ok"] = true, ["posicao"] = posicao, ["total"] = melhores.Count, ["top"] = top });
        }

        static string Erro(string texto) { return Json(new Dictionary<string, object> { ["ok"] = false, ["erro"] = texto }); }
        static string Json(object o) { return JsonSerializer.Serialize(o); }
    }
}
