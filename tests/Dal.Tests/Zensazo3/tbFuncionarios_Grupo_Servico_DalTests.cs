/*
 * Seeds groups, articles used as services, group–service links and one employee's group
 * membership. It then checks the three filters of `DevolveRegistos`, which takes no query file,
 * and the descriptions joined onto each row.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbFuncionarios_Grupo_Servico_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbFuncionarios_Grupo_Servico_DalTests));

        [Fact]
        public void GrupoServico_FiltraPorGrupoServicoEFuncionario()
        {
            Bd.Sql(cs, "INSERT INTO tbFuncionarios_Grupos (inCodigo, teDescricao) VALUES (1, 'Mecânica'), (2, 'Eletricidade'); " +
                "INSERT INTO tbArtigos (inNumero, teDesignacao) VALUES (100, 'Revisão'), (101, 'Alinhamento'), (102, 'Diagnóstico'); " +
                "INSERT INTO tbFuncionarios_Grupo_Servico (inGrupo, inServico) VALUES (1, 100), (1, 101), (2, 102); " +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (7, 2)");
            var dal = new tbFuncionarios_Grupo_Servico_Dal(cs);

            var mecanica = dal.DevolveRegistos(1, 0, 0);
            // Group 1 returns "Alinhamento" before "Revisão" even though "Revisão" has the lower
            // code, and every row carries the group's description.
            Assert.Equal(new[] { "Alinhamento", "Revisão" }, mecanica.Select(x => x.teDescricaoServico));
            Assert.All(mecanica, x => Assert.Equal("Mecânica", x.teDescricaoGrupo));
            // Service 100 belongs only to group 1.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, 100, 0)).inGrupo);
            // The third argument is an employee. Employee 7 is in group 2 through
            // `tbFuncionarios_Funcionario_Grupo`, which gives that group's single service.
            Assert.Equal("Diagnóstico", Assert.Single(dal.DevolveRegistos(0, 0, 7)).teDescricaoServico);
            // With no filter, every link is returned, in the service order 102, 101, 100.
            Assert.Equal(new[] { 102, 101, 100 }, dal.DevolveRegistos(0, 0, 0).Select(x => x.inServico));
        }
    }
}
