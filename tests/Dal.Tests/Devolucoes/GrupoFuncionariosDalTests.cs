/*
 * Inserts employee groups 3 and 8 and expects DevolveGruposFuncionarios to return exactly those
 * codes. They are compared after sorting, so row order is irrelevant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Notificacoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class GrupoFuncionariosDalTests
    {
        private static readonly string bd = StandIn.ConnectionString("GrupoFuncionariosDalTests");

        [Fact]
        public void GruposFuncionarios_DevolveCodigos()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbFuncionarios_Grupos (inCodigo) VALUES (3), (8)", new List<Connection.ParametrosSql>());
            Assert.Equal(new[] { 3, 8 }, new GrupoFuncionariosDal(bd).DevolveGruposFuncionarios().OrderBy(x => x));
        }
    }
}
