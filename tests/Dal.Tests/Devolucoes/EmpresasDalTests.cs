/*
 * Inserts two company codes and expects DevolveEmpresas to return both. The result is sorted
 * before comparing, so the DAL's row order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Notificacoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class EmpresasDalTests
    {
        private static readonly string bd = StandIn.ConnectionString("EmpresasDalTests");

        [Fact]
        public void Empresas_DevolveCodigos()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbEmpresas (byCodigo) VALUES (1), (2)", new List<Connection.ParametrosSql>());
            Assert.Equal(new[] { 1, 2 }, new EmpresasDal(bd).DevolveEmpresas().OrderBy(x => x));
        }
    }
}
