/*
 * Tests the agenda tasks DAL on a database seeded once with three employees, two groups, two work
 * orders and three tasks. Tarefas wraps DevolveRegistos with named optional filters and returns
 * only descriptions, so each assertion reads as a filter and its expected set. A second test
 * checks daily task counts and occupation rates per day, per employee and per group over a 08:00
 * to 18:00 window on 4 March.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Agenda;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class AgendaTarefas_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(AgendaTarefas_DalTests));
        /// <summary>
        /// Inserted once per process through Lazy; every path into the DAL reads dados.Value first.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(bd).SetExecuta(
                "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial, loInactivo) VALUES (1, 'Rui', 1, 0), (2, 'Ana', 2, 0), (3, 'Saiu', 1, 1);" +
                "INSERT INTO tbFuncionarios_Grupos (inCodigo, teDescricao) VALUES (10, 'Mecânica'), (11, 'Chaparia');" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (1, 10), (1, 11), (2, 11);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso, inEstado, teFecho_Tipo) VALUES ('OR', 1, 'AA-11-BB', 1, ''), ('OR', 2, 'CC-22-DD', 2, 'FT');" +
                "INSERT INTO tbFuncionarios_Tarefas (teDocumento_Tipo, inDocumento_Numero, inFuncionario, dhData_Inicio, dhData_Fim, teDescricao, loConcluido) VALUES " +
                "('OR', 1, 1, '2024-03-04 09:00:00', '2024-03-04 11:00:00', 'Trocar pastilhas', 1), ('OR', 2, 2, '2024-03-04 10:00:00', '2024-03-04 11:00:00', 'Pintar porta', 0), " +
                "('OR', 1, 1, '2024-03-05 09:00:00', '2024-03-05 10:00:00', 'Ensaio', 0)", new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly AgendaTarefas_Dal dal = new AgendaTarefas_Dal(bd);
        /// <summary>
        /// The window is 10 hours, or 600 minutes, the base for the occupation percentages asserted
        /// below.
        /// </summary>
        private static readonly DateTime dia = new DateTime(2024, 3, 4), inicio = dia.AddHours(8), fim = dia.AddHours(18);

        /// <summary>
        /// Unset dates become DateTime.MinValue, which the first assertion shows is expected to
        /// mean no date filter; null fechos means no closing-type list.
        /// </summary>
        private List<string> Tarefas(int funcionario = 0, DateTime? de = null, DateTime? ate = null, string descricao = "", string matricula = "", int grupo = 0, bool excluiFechados = false, List<string> fechos = null, int filial = 0)
        {
            Assert.True(dados.Value);
            return dal.DevolveRegistos(0, funcionario, new List<string> { "OR" }, 0, de ?? DateTime.MinValue, ate ?? DateTime.MinValue, descricao, matricula, grupo, excluiFechados, fechos, filial,
                StandIn.Ficheiro("Querys/AgendaTarefas_DevolveRegistos.sql")).Select(x => x.Descricao).ToList();
        }

        [Fact]
        public void Tarefas_Filtros()
        {
            Assert.Equal(new[] { "Trocar pastilhas", "Pintar porta", "Ensaio" }, Tarefas());
            // Employee 1 on 4 March keeps only Trocar pastilhas, because Ensaio is on 5 March and
            // Pintar porta belongs to employee 2.
            Assert.Equal(new[] { "Trocar pastilhas" }, Tarefas(1, dia, dia.AddDays(1)));
            // The description, plate and branch filters all point at Ana's task on order 2 in
            // branch 2.
            Assert.Equal(new[] { "Pintar porta" }, Tarefas(descricao: "porta", matricula: "CC-22-DD", filial: 2));
            // Group 10 holds only Rui, so both of his tasks come back.
            Assert.Equal(new[] { "Trocar pastilhas", "Ensaio" }, Tarefas(grupo: 10));
            // Order 2 is closed with FT, so excluding closed documents removes its task.
            Assert.Equal(new[] { "Trocar pastilhas", "Ensaio" }, Tarefas(excluiFechados: true));
            // Passing FT and an empty closing type gives the same set as excluiFechados.
            Assert.Equal(new[] { "Trocar pastilhas", "Ensaio" }, Tarefas(fechos: new List<string> { "FT", "" }));

            // A first argument of 1 with every other filter empty returns exactly one task, Rui's
            // first, with its joined plate and completion flag.
            var tarefa = dal.DevolveRegistos(1, 0, new List<string>(), 0, DateTime.MinValue, DateTime.MinValue, "", "", 0, false, null, 0, StandIn.Ficheiro("Querys/AgendaTarefas_DevolveRegistos.sql")).Single();
            Assert.Equal(("Rui", "AA-11-BB", 1, true), (tarefa.NomeFuncionario, tarefa.Matricula, tarefa.NumeroDocumento, tarefa.Concluido));
            Assert.Equal((dia.AddHours(9), dia.AddHours(11)), (tarefa.DataInicio, tarefa.DataFim));
        }

        [Fact]
        public void Tarefas_TotaisETaxasDeOcupacao()
        {
            Assert.True(dados.Value);
            // Two tasks start on 4 March, and the value 2 narrows the count to Ana's one.
            Assert.Equal(2, dal.DevolveTotalTarefasDia(dia, 0, StandIn.Ficheiro("Querys/AgendaTarefas_DevolveTotalTarefasDia.sql")));
            Assert.Equal(1, dal.DevolveTotalTarefasDia(dia, 2, StandIn.Ficheiro("Querys/AgendaTarefas_DevolveTotalTarefasDia.sql")));
            Assert.Equal(18.75m, dal.DevolveTaxaTotalDia(dia, 0, StandIn.Ficheiro("Querys/AgendaTarefas_DevolveTaxaTotalDia.sql")));

            var funcionarios = StandIn.Ficheiro("Querys/AgendaTarefas_DevolveTaxaFuncionarios.sql");
            var taxas = dal.DevolveTaxaFuncionarios(dia, inicio, fim, 0, 0, "", funcionarios);
            // Rui holds two hours, 120 of 600 minutes, giving 20; Ana holds one hour, 60 of 600,
            // giving 10.
            Assert.Equal(new[] { ("Rui", 120, 20m), ("Ana", 60, 10m) }, taxas.Select(x => (x.NomeFuncionario, x.MinutosOcupados, x.Taxa)));
            Assert.Equal(600, taxas[0].MinutosDisponiveis);
            // Group 10 narrows the rows to employee 1.
            Assert.Equal(1, Assert.Single(dal.DevolveTaxaFuncionarios(dia, inicio, fim, 10, 0, "", funcionarios)).Funcionario);
            // With 2 and FT as the filters, the single row has zero occupied minutes, since Ana's
            // only task sits on order 2, closed with FT.
            Assert.Equal(0, dal.DevolveTaxaFuncionarios(dia, inicio, fim, 0, 2, "FT", funcionarios).Single().MinutosOcupados);

            var resumo = dal.DevolveResumoOcupacoes(dia, inicio, fim, 0, "", StandIn.Ficheiro("Querys/AgendaTarefas_DevolveResumoOcupacoes.sql"));
            Assert.Equal(dia, resumo.Dia);
            // Mecânica has one member at 20 percent; Chaparia has Rui and Ana, whose 20 and 10
            // average to 15.
            Assert.Equal(new[] { ("Mecânica", 1, 20m), ("Chaparia", 2, 15m) }, resumo.TaxasOcupacao.Select(x => (x.DescricaoGrupo, x.Funcionarios, x.Taxa)));
        }
    }
}
