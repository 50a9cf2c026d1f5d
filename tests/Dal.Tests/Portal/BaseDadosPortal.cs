using System.IO;

namespace Dal.Tests.Portal
{
    /// <summary>
    /// Base de dados do Portal das Oficinas: a do schema, com as tabelas do portal que têm o nome de outras do Gestoc Online
    /// (tbUtilizadores, tbGruposUtilizadoresPaginas) criadas como em Database/PortalDasOficinas.sql.
    /// </summary>
    internal static class BaseDadosPortal
    {
        public static string ConnectionString(string baseDados)
        {
            var cs = StandIn.ConnectionString(baseDados);
            // The drops come first because the script creates tables with these same names. Every
            // call drops and recreates them, so the tables start empty.
            new Connection(cs).SetExecuta("DROP TABLE tbUtilizadores; DROP TABLE tbGruposUtilizadoresPaginas; " + File.ReadAllText(StandIn.Ficheiro("Database/PortalDasOficinas.sql")));
            return cs;
        }
    }
}
