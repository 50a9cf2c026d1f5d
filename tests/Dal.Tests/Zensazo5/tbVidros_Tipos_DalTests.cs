/*
 * Seeds three glass types and checks three things: the unfiltered list comes back sorted by code,
 * the first argument selects an exact code, and the second matches text inside the description.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbVidros_Tipos_DalTests
    {
        [Fact]
        public void VidrosTipos_ListaOrdenadaEFiltra()
        {
            var cs = StandIn.ConnectionString("Z5_Vidros_Tipos");
            new Connection(cs).SetExecuta("INSERT INTO tbVidros_Tipos (teCodigo, teDescricao) VALUES ('PB', 'Para-brisas'), ('LA', 'Lateral'), ('OC', 'Óculo traseiro')",
                new List<Connection.ParametrosSql>());
            var dal = new tbVidros_Tipos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbVidros_Tipos_DevolveRegistos.sql");

            Assert.Equal(new[] { "LA", "OC", "PB" }, dal.DevolveRegistos("", "", ficheiro).Select(v => v.teCodigo));
            Assert.Equal("Para-brisas", Assert.Single(dal.DevolveRegistos("PB", "", ficheiro)).teDescricao);
            // "traseiro" is only part of "Óculo traseiro", so description matching is not exact.
            Assert.Equal("OC", Assert.Single(dal.DevolveRegistos("", "traseiro", ficheiro)).teCodigo);
        }
    }
}
