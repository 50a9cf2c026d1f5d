using System;
using System.Diagnostics;
using System.IO;

namespace Dal.Tests
{
    /// <summary>
    /// Arranca uma vez, para toda a execução dos testes, o substituto do SQL Server (stubs/SqlServerStandIn)
    /// numa porta livre de 127.0.0.1, e dá a cada classe de testes uma base de dados com o nome dela.
    /// </summary>
    public static class StandIn
    {
        private static readonly Lazy<int> porta = new Lazy<int>(Arranca);

        /// <summary>
        /// Pooling=false means every Connection opens a fresh session. The database name is the
        /// class name, so each test class sees only its own data.
        /// </summary>
        public static string ConnectionString(string baseDados) =>
            "Data Source=127.0.0.1," + porta.Value + ";Initial Catalog=" + baseDados + ";User ID=sa;Password=sa;Pooling=false";

        /// <summary>Caminho de um ficheiro que a biblioteca copia para a pasta de saída (Querys/..., Database/...).</summary>
        public static string Ficheiro(string caminho) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caminho);

        private static int Arranca()
        {
            var saida = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var configuracao = saida.Parent.Name;
            var raiz = saida;
            // Walks up until a folder holds "stubs". If none does, raiz becomes null and the loop
            // throws.
            while (!Directory.Exists(Path.Combine(raiz.FullName, "stubs")))
                raiz = raiz.Parent;
            var dll = Path.Combine(raiz.FullName, "stubs", "SqlServerStandIn", "bin", configuracao, "net10.0", "SqlServerStandIn.dll");

            var processo = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port 0 --schema \"" + Ficheiro("Database/Zensazo.sql") + "\" --parent " + Process.GetCurrentProcess().Id)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });

            string linha;
            while ((linha = processo.StandardOutput.ReadLine()) != null)
                if (linha.StartsWith("LISTENING "))
                    return int.Parse(linha.Substring(linha.LastIndexOf(':') + 1));
            throw new InvalidOperationException("O substituto do SQL Server não arrancou: " + dll);
        }
    }
}
