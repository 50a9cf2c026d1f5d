/*
 * Seeds two employees in groups 3 and 4 and then inserts one repair-order task for each. The test
 * checks each filter of the list query on its own: code, employee, document type and number, start
 * date, end date, description text and employee group. It also checks that the employee's name is
 * joined in. Finally it marks a task as completed and deletes it.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbFuncionarios_Tarefas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbFuncionarios_Tarefas_DalTests));

        [Fact]
        public void Tarefas_InsereFiltraAlteraApaga()
        {
            Bd.Sql(cs, "INSERT INTO tbFuncionarios (byCodigo, teNome, inGrupo) VALUES (1, 'Ana', 3), (2, 'Rui', 4)");
            var dal = new tbFuncionarios_Tarefas_Dal(cs);
            var f = Bd.Q("tbFuncionarios_Tarefas_DevolveRegistos");
            // `DateTime.MinValue` means no date bound.
            var nada = DateTime.MinValue;
            // A successful insert returns the task code and sets the message to "OK".
            var id = dal.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 1, teDocumento_Tipo = "OR", inDocumento_Numero = 15, dhData_Inicio = new DateTime(2024, 3, 1, 9, 0, 0), dhData_Fim = new DateTime(2024, 3, 1, 12, 0, 0), teDescricao = "Trocar pastilhas" }, out var msg);
            Assert.Equal("OK", msg);
            var outra = dal.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 2, teDocumento_Tipo = "OR", inDocumento_Numero = 16, dhData_Inicio = new DateTime(2024, 3, 2, 9, 0, 0), dhData_Fim = new DateTime(2024, 3, 2, 10, 0, 0), teDescricao = "Alinhar direção" }, out msg);
            Assert.Equal(id + 1, outra);

            // The second argument is the employee. A null document type and zeros elsewhere apply
            // no filter.
            var t = Assert.Single(dal.DevolveRegistos(0, 1, null, 0, nada, nada, null, 0, f));
            Assert.Equal("Trocar pastilhas", t.teDescricao);
            Assert.Equal("Ana", t.teNome_Funcionario);
            // Document type "OR" with number 16 identifies only the second task.
            Assert.Equal(outra, Assert.Single(dal.DevolveRegistos(0, 0, "OR", 16, nada, nada, "", 0, f)).inCodigo);
            // A start bound of 2 March leaves out the task that runs on 1 March.
            Assert.Equal(outra, Assert.Single(dal.DevolveRegistos(0, 0, "", 0, new DateTime(2024, 3, 2), nada, "", 0, f)).inCodigo);
            // An upper bound of 23:00 on 1 March keeps only the task dated 1 March.
            Assert.Equal(id, Assert.Single(dal.DevolveRegistos(0, 0, "", 0, nada, new DateTime(2024, 3, 1, 23, 0, 0), "", 0, f)).inCodigo);
            // The text filter "direção" matches the second task's description, accents included.
            Assert.Equal(outra, Assert.Single(dal.DevolveRegistos(0, 0, "", 0, nada, nada, "direção", 0, f)).inCodigo);
            // The eighth argument is a group. Employee 1 was seeded in group 3, so only that
            // employee's task matches.
            Assert.Equal(id, Assert.Single(dal.DevolveRegistos(0, 0, "", 0, nada, nada, "", 3, f)).inCodigo);

            t.loConcluido = true;
            Assert.True(dal.AlteraRegisto(t, out msg), msg);
            // A nonzero first argument selects the task by code, which confirms the completion
            // flag was saved.
            Assert.True(dal.DevolveRegistos(id, 0, "", 0, nada, nada, "", 0, f)[0].loConcluido);
            Assert.True(dal.ApagaRegisto(id, out msg), msg);
            Assert.Empty(dal.DevolveRegistos(id, 0, "", 0, nada, nada, "", 0, f));
        }
    }
}
