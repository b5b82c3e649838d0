// Exemplo: `dotnet run --project exemplo -- [cena [endereço]]` abre a cena (Menu por padrão) e lê comandos da entrada, um por linha.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Exemplo
{
    public static class Programa
    {
        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            EngineHost.OnLog((tipo, texto) => Console.Error.WriteLine("[" + tipo + "] " + texto));
            string cena = args.Length > 0 ? args[0] : Fases.CenaMenu;
            string endereco = args.Length > 1 ? args[1] : null;
            if (!Comandos.Iniciar(cena, "playerprefs.json", () => EngineHost.SetUrl(endereco)))
            {
                Console.Error.WriteLine("Cena desconhecida: " + cena);
                return 2;
            }
            string linha;
            while (!EngineHost.QuitRequested && (linha = Console.ReadLine()) != null)
                Comandos.Executar(linha, Console.Out);
            // Ao fechar, o motor grava as preferências.
            PlayerPrefs.Save();
            return 0;
        }
    }
}
