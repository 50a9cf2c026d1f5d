/*
 * Checks that OfiFuncionariosTarefas_Dal lists an employee's tasks by document type and date
 * range, lists the open ones, and closes a task. The constructor resets employees and tasks before
 * each test, so both tests start from the same four tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiFuncionariosTarefas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiFuncionariosTarefas_DalTests));
        private readonly OfiFuncionariosTarefas_Dal dal = new OfiFuncionariosTarefas_Dal(cs);

        public OfiFuncionariosTarefas_DalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbFuncionarios; DELETE FROM tbFuncionarios_Tarefas; INSERT INTO tbFuncionarios (byCodigo, teNome) VALUES (5, 'Joao'); " +
                "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, teDocumento_Tipo, inDocumento_Numero, teDescricao, dhData_Inicio, loConcluido) VALUES " +
                "(5, 'OR', 1, 'Trocar oleo', '2024-10-01 09:00:00', 0), (5, 'OR', 2, 'Alinhar direcao', '2024-10-02 09:00:00', 1), (5, 'ORC', 3, 'Orcamento', '2024-10-01 11:00:00', 0), (6, 'OR', 4, 'Outro', '2024-10-01 09:00:00', 0)");
        }

        [Fact]
        public void DevolveRegistos_DoFuncionarioNasDatasEDocumentos()
        {
            // Employee 5 on 1 October with type OR keeps only 'Trocar oleo'. The other OR task
            // falls on the 2nd, the ORC task has another type, and task 4 belongs to employee 6.
            var tarefas = dal.DevolveRegistos(new List<string> { "OR" }, 1, 5, new DateTime(2024, 10, 1), new DateTime(2024, 10, 1, 23, 59, 59), StandIn.Ficheiro("Querys/OfiMaster/OfiFuncionariosTarefas_DevolveRegistos.sql"));
            var tarefa = Assert.Single(tarefas);
            Assert.Equal("Trocar oleo", tarefa.teDescricao);
            // The name is taken from tbFuncionarios by employee code.
            Assert.Equal("Joao", tarefa.teFuncionario);
            Assert.Equal(new DateTime(2024, 10, 1, 9, 0, 0), tarefa.dhData_Inicio);
            // A list holding only an empty type is expected to drop the type filter. That adds the
            // ORC task, for a count of 2.
            Assert.Equal(2, dal.DevolveRegistos(new List<string> { "" }, 1, 5, new DateTime(2024, 10, 1), new DateTime(2024, 10, 1, 23, 59, 59), StandIn.Ficheiro("Querys/OfiMaster/OfiFuncionariosTarefas_DevolveRegistos.sql")).Count);
        }

        [Fact]
        public void AtualizaTarefa_ConcluiATarefaEmAberto()
        {
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiFuncionariosTarefas_TarefasEmAberto.sql");
            // Open means loConcluido 0, which gives documents 1 and 3 for employee 5, in that
            // order.
            var abertas = dal.TarefasEmAberto_DevolveRegistos(5, ficheiro);
            Assert.Equal(new[] { 1, 3 }, abertas.Select(x => x.inDocumento_Numero));

            // The message is shown if the update fails. After the update, only document 3 stays
            // open.
            Assert.True(dal.AtualizaTarefa(abertas[0].inCodigo, out var mensagem), mensagem);
            Assert.Equal(3, Assert.Single(dal.TarefasEmAberto_DevolveRegistos(5, ficheiro)).inDocumento_Numero);
        }
    }
}
