/*
 * Seeds one employee with mail and group and one with both NULL. DevolveFuncionarios is expected
 * to return code, mail and group tuples, reading a NULL mail as an empty string and a NULL group
 * as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Notificacoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class FuncionariosDalTests
    {
        private static readonly string bd = StandIn.ConnectionString("FuncionariosDalTests");

        [Fact]
        public void Funcionarios_CodigoMailGrupo_NulosComoVazioEZero()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbFuncionarios (byCodigo, teMail, inGrupo) VALUES (4, 'rui@oficina.pt', 3), (5, NULL, NULL)", new List<Connection.ParametrosSql>());
            // Sorted by code, so index 0 is employee 4.
            var funcionarios = new FuncionariosDal(bd).DevolveFuncionarios().OrderBy(x => x.Item1).ToList();
            Assert.Equal(Tuple.Create(4, "rui@oficina.pt", 3), funcionarios[0]);
            Assert.Equal(Tuple.Create(5, "", 0), funcionarios[1]);
        }
    }
}
