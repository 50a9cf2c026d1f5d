/*
 * Covers yearly holiday allowances, where each row is identified by employee and year instead of a
 * generated code. The test inserts three allowances and then filters by employee and by year. It
 * pages with the `total` out parameter, updates one allowance by its key and deletes another by
 * its key.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFuncionarios_Dias_Ferias_DalTests
    {
        private readonly tbFuncionarios_Dias_Ferias_Dal dal = new tbFuncionarios_Dias_Ferias_Dal(StandIn.ConnectionString(nameof(tbFuncionarios_Dias_Ferias_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFuncionarios_Dias_Ferias_DevolveRegistos.sql");

        [Fact]
        public void DiasFerias_InsereFiltraPaginaAlteraApaga()
        {
            // Each tuple is (employee, year, days). The insert returns only success or failure and
            // a message.
            foreach (var (funcionario, ano, dias) in new[] { (1, 2023, 22), (1, 2024, 25), (2, 2024, 23) })
                Assert.True(dal.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = funcionario, inAno = ano, inDias = dias }, out var m), m);

            // With no page and no page size, employee 1's two years come back, and `total` is
            // reported as 0.
            Assert.Equal(new[] { 22, 25 }, dal.DevolveRegistos(1, 0, null, null, out var total, lista).Select(d => d.inDias));
            Assert.Equal(0, total);
            Assert.Equal(23, Assert.Single(dal.DevolveRegistos(2, 2024, null, null, out total, lista)).inDias);
            // For year 2024, page 2 with a page size of 1 leaves employee 2's row, and `total`
            // counts both 2024 rows.
            var pagina = dal.DevolveRegistos(0, 2024, 2, 1, out total, lista);
            Assert.Equal(2, Assert.Single(pagina).inFuncionario);
            Assert.Equal(2, total);

            // The update finds the row from the employee and year in a new model object, so no
            // earlier read is needed.
            Assert.True(dal.AlteraRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 1, inAno = 2024, inDias = 20 }, out var mensagem), mensagem);
            Assert.Equal(20, dal.DevolveRegistos(1, 2024, null, null, out total, lista)[0].inDias);
            // Deleting employee 1's 2023 row leaves 2024 as that employee's only year.
            Assert.True(dal.ApagaRegisto(1, 2023, out mensagem), mensagem);
            Assert.Equal(2024, Assert.Single(dal.DevolveRegistos(1, 0, null, null, out total, lista)).inAno);
        }
    }
}
