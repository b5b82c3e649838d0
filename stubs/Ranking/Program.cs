// Stand-in for the ranking server: `dotnet run --project stubs/Ranking [-- http://127.0.0.1:8080/]`.
using System;
using System.Threading;

namespace Ranking
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string endereco = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            var servidor = new ServidorRanking();
            servidor.Iniciar(endereco);
            Console.WriteLine("Ranking (substituto) em " + endereco + "api.php; Ctrl+C encerra.");
            var fim = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; fim.Set(); };
            fim.Wait();
            servidor.Parar();
        }
    }
}
