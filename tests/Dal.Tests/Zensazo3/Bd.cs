namespace Dal.Tests.Zensazo3
{
    /// <summary>Base de dados de cada classe de testes da área zensazo-3, e os ficheiros de queries.</summary>
    internal static class Bd
    {
        /// <summary>
        /// Connects to port 1 with a one-second timeout and pooling off, so every open fails fast;
        /// the error-path tests use this to get a failure.
        /// </summary>
        public const string SemBaseDados = "Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false";

        /// <summary>
        /// Each test class passes its own name, so each gets its own database.
        /// </summary>
        public static string Cs(string baseDados) => StandIn.ConnectionString(baseDados);

        public static void Sql(string cs, string sql) => new Connection(cs).SetExecuta(sql);

        /// <summary>
        /// Reads the named query file from the Querys folder.
        /// </summary>
        public static string Q(string nome) => StandIn.Ficheiro("Querys/" + nome + ".sql");
    }
}
