/*
 * Seeds two employees, two groups and three employee–group links with direct SQL. It then checks
 * that the list query joins the group description and employee name onto each link and filters by
 * employee, group, filial and inactive state.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbFuncionarios_Funcionario_Grupo_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbFuncionarios_Funcionario_Grupo_DalTests));

        [Fact]
        public void FuncionarioGrupo_FiltraPorFuncionarioGrupoFilialEInactivo()
        {
            Bd.Sql(cs, "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial, loInactivo) VALUES (1, 'Ana', 1, 0), (2, 'Rui', 2, 1); " +
                "INSERT INTO tbFuncionarios_Grupos (inCodigo, teDescricao) VALUES (10, 'Mecânica'), (20, 'Pintura'); " +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (1, 10), (1, 20), (2, 10)");
            var dal = new tbFuncionarios_Funcionario_Grupo_Dal(cs);
            var f = Bd.Q("tbFuncionarios_Funcionario_Grupo_DevolveRegistos");

            // Employee 1 has links to both groups, and each row carries that employee's name.
            var ana = dal.DevolveRegistos(1, 0, 0, null, f);
            Assert.Equal(new[] { "Mecânica", "Pintura" }, ana.Select(x => x.teDescricao_Grupo));
            Assert.All(ana, x => Assert.Equal("Ana", x.teNome_Funcionario));
            // Group 10 is linked to both employees.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, 10, 0, null, f).Select(x => x.inFuncionario));
            // Passing false for inactive drops employee 2, who was seeded with `loInactivo` 1.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, 10, 0, false, f)).inFuncionario);
            // The third argument is the filial, and only employee 2 is in filial 2.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 0, 2, null, f)).inFuncionario);
        }
    }
}
