/*
 * Checks tbViaturas_Estados_Dal against two states inserted directly with SQL. DevolveRegistos is
 * expected to filter by code and by text inside teDesignacao, with 0 and an empty string leaving a
 * filter off.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Estados_DalTests
    {
        [Fact]
        public void Estados_ListaEFiltra()
        {
            var cs = StandIn.ConnectionString("Z5_Viaturas_Estados");
            new Connection(cs).SetExecuta("INSERT INTO tbViaturas_Estados (inCodigo, teDesignacao) VALUES (1, 'Em reparação'), (2, 'Pronta')",
                new List<Connection.ParametrosSql>());
            var dal = new tbViaturas_Estados_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Estados_DevolveRegistos.sql");

            Assert.Equal(new[] { "Em reparação", "Pronta" }, dal.DevolveRegistos(0, "", ficheiro).Select(e => e.teDesignacao));
            Assert.Equal("Pronta", Assert.Single(dal.DevolveRegistos(2, "", ficheiro)).teDesignacao);
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, "repara", ficheiro)).inCodigo);
            // Both filters apply together: code 2 is Pronta, which does not contain repara, so
            // nothing matches.
            Assert.Empty(dal.DevolveRegistos(2, "repara", ficheiro));
        }
    }
}
