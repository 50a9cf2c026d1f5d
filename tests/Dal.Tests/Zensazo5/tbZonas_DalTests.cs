/*
 * Seeds three zones with a raw INSERT through Connection, then reads them through the zone DAL by
 * code, by description text and by page.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbZonas_DalTests
    {
        [Fact]
        public void Zonas_FiltraEPagina()
        {
            var cs = StandIn.ConnectionString("Z5_Zonas");
            new Connection(cs).SetExecuta("INSERT INTO tbZonas (byCodigo, teDescricao) VALUES (1, 'Norte'), (2, 'Centro'), (3, 'Sul')", new List<Connection.ParametrosSql>());
            var dal = new tbZonas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbZonas_DevolveRegistos.sql");

            Assert.Equal(3, dal.DevolveRegistos(0, "", null, null, ficheiro).Count);
            Assert.Equal("Centro", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, "Su", null, null, ficheiro)).byCodigo);
            // Page 2 of size 2 holds only the third zone, while Total on the row still counts all
            // 3.
            var pagina = dal.DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal("Sul", Assert.Single(pagina).teDescricao);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
