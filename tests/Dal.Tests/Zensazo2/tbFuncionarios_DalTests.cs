/*
 * Covers the employee data-access class in two tests. The first inserts an active salesperson and
 * an inactive employee. It checks the name, filial/group, inactive and paging filters of the list
 * query, then updates three fields and rereads the record by code. The second uses a database with
 * a different name, so its single inserted employee is read back on its own to confirm the birth
 * date is stored.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFuncionarios_DalTests
    {
        private readonly tbFuncionarios_Dal dal = new tbFuncionarios_Dal(StandIn.ConnectionString(nameof(tbFuncionarios_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFuncionarios_DevolveRegistos.sql");

        [Fact]
        public void Funcionarios_AdicionaFiltraPaginaAltera()
        {
            // The birth date and holiday-day count set here are read back later, so the insert
            // must store both fields.
            var ana = dal.AdicionaRegisto(new tbFuncionarios_Model { teNome = "Ana Silva", byFilial = 1, inGrupo = 2, loVendedor = true, dhData_Nascimento = new DateTime(1990, 5, 5), inNumeroDiasFerias = 22 }, out var mensagem);
            Assert.True(ana > 0, mensagem);
            var rui = dal.AdicionaRegisto(new tbFuncionarios_Model { teNome = "Rui Costa", byFilial = 2, inGrupo = 2, loInactivo = true }, out mensagem);
            // The second insert is expected to take the next `byCodigo`.
            Assert.Equal(ana + 1, rui);

            // The text filter "silva" matches part of the first employee's name and ignores case.
            var funcionario = Assert.Single(dal.DevolveRegistos(0, 0, "silva", 0, null, null, null, null, lista));
            Assert.Equal(ana, funcionario.byCodigo);
            Assert.Equal(new DateTime(1990, 5, 5), funcionario.dhData_Nascimento);
            Assert.Equal(22, funcionario.inNumeroDiasFerias);
            // With the second and fourth arguments both 2, only `rui` qualifies, because `ana` is
            // in filial 1 even though both share group 2.
            Assert.Equal(rui, Assert.Single(dal.DevolveRegistos(0, 2, "", 2, null, null, null, null, lista)).byCodigo);
            // The false fifth argument drops `rui`, who was inserted as inactive.
            Assert.Equal(ana, Assert.Single(dal.DevolveRegistos(0, 0, "", 0, false, null, null, true, lista)).byCodigo);
            // The sixth and seventh arguments are page 2 and page size 1, which leaves the second
            // employee, and `Total` stays at 2.
            var pagina = dal.DevolveRegistos(0, 0, "", 0, null, 2, 1, null, lista);
            Assert.Equal(rui, Assert.Single(pagina).byCodigo);
            Assert.Equal(2, pagina[0].Total);

            funcionario.teNome = "Ana Silva Santos";
            funcionario.loInactivo = true;
            funcionario.inNumeroDiasFerias = 25;
            // `ana` is marked inactive here, and the reread by code shows it, because that lookup
            // does not apply the inactive filter.
            Assert.True(dal.AlteraRegisto(funcionario, out mensagem), mensagem);
            funcionario = dal.DevolveRegistos(ana, 0, "", 0, null, null, null, null, lista)[0];
            Assert.Equal("Ana Silva Santos", funcionario.teNome);
            Assert.True(funcionario.loInactivo);
            Assert.Equal(25, funcionario.inNumeroDiasFerias);
        }

        [Fact]
        public void Funcionarios_AdicionaRegisto_GuardaADataDeNascimento()
        {
            // The suffix on the database name keeps this test apart from the other test's
            // employees, so the first insert here starts the data set.
            var outro = new tbFuncionarios_Dal(StandIn.ConnectionString(nameof(tbFuncionarios_DalTests) + "_nascimento"));
            var eva = outro.AdicionaRegisto(new tbFuncionarios_Model { teNome = "Eva Reis", dhData_Nascimento = new DateTime(1985, 7, 4) }, out var mensagem);
            Assert.True(eva > 0, mensagem);
            Assert.Equal(new DateTime(1985, 7, 4), outro.DevolveRegistos(eva, 0, "", 0, null, null, null, null, lista)[0].dhData_Nascimento);
        }
    }
}
