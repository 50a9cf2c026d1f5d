/*
 * Tests the time records DAL on a database seeded once with two employees, one work order header
 * and three time entries, one of them on an OC document with reason 4. The first test filters by
 * employee, date window, plate and document type and checks paging. The second covers the
 * occupation query, which also takes a name filter and a ';'-separated list argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Agenda;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class AgendaTempos_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(AgendaTempos_DalTests));
        /// <summary>
        /// Inserted once per process through Lazy, read by each test before querying.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(bd).SetExecuta(
                "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial) VALUES (1, 'Rui', 1), (2, 'Ana', 2);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso) VALUES ('OR', 1, 'AA-11-BB');" +
                "INSERT INTO tbTempos (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhInicio, dhFim, nuTempo, inMotivo_Ocupacao) VALUES " +
                "(1, 'OR', 1, '2024-03-04 09:00:00', '2024-03-04 10:00:00', 1, 0), (2, 'OR', 2, '2024-03-04 10:00:00', '2024-03-04 12:00:00', 2, 0), (1, 'OC', 3, '2024-03-05 13:00:00', '2024-03-05 13:30:00', 0.5, 4)",
                new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly AgendaTempos_Dal dal = new AgendaTempos_Dal(bd);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AgendaTempos_DevolveRegistos.sql");

        [Fact]
        public void Tempos_FiltrosEPaginas()
        {
            Assert.True(dados.Value);
            var todos = dal.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, "", 0, 0, "", 0, 0, ficheiro);
            Assert.Equal(new[] { 1, 2, 3 }, todos.Select(x => x.NumeroDocumento));
            // Total is 0 when no paging is asked for, and Matricula comes from the header joined
            // on OR 1.
            Assert.Equal(("Rui", "AA-11-BB", 1m, 0), (todos[0].NomeFuncionario, todos[0].Matricula, todos[0].Tempo, todos[0].Total));
            // Entries 2 and 3 have no matching header, yet they still appear, and entry 3 keeps
            // its 13:00 start and reason 4.
            Assert.Equal((new DateTime(2024, 3, 5, 13, 0, 0), 4), (todos[2].DataInicio, todos[2].MotivoOcupacao));

            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(1, DateTime.MinValue, DateTime.MinValue, "", 0, 0, "", 0, 0, ficheiro).Select(x => x.NumeroDocumento));
            // A window starting 09:30 on 4 March excludes entry 1, which began at 09:00 although
            // it ran until 10:00.
            Assert.Equal(new[] { 2 }, dal.DevolveRegistos(0, new DateTime(2024, 3, 4, 9, 30, 0), new DateTime(2024, 3, 4, 23, 0, 0), "", 0, 0, "", 0, 0, ficheiro).Select(x => x.NumeroDocumento));
            // Only OR 1 has a header with a plate, so the partial plate match returns entry 1
            // alone.
            Assert.Equal(new[] { 1 }, dal.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, "11-BB", 0, 0, "", 0, 0, ficheiro).Select(x => x.NumeroDocumento));
            // Filters 1, 3 and OC together fit entry 3 only.
            Assert.Equal(new[] { 3 }, dal.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, "", 1, 3, "OC", 0, 0, ficheiro).Select(x => x.NumeroDocumento));

            var pagina = dal.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, "", 0, 0, "", 2, 2, ficheiro);
            // Page 2 of size 2 holds the third entry, and Total still reports all 3 rows.
            Assert.Equal((3, 3), (Assert.Single(pagina).NumeroDocumento, pagina[0].Total));
        }

        [Fact]
        public void Tempos_Ocupacoes()
        {
            Assert.True(dados.Value);
            // The name Ana with list 2;3 leaves only her entry.
            var ocupacoes = dal.DevolveRegistosOcupacoes(0, DateTime.MinValue, DateTime.MinValue, "Ana", 0, "2;3", "", 0, 0, ficheiro);
            Assert.Equal(2, Assert.Single(ocupacoes).NumeroDocumento);
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistosOcupacoes(0, DateTime.MinValue, DateTime.MinValue, "", 1, "1;3", "", 0, 0, ficheiro).Select(x => x.NumeroDocumento));
            // Employee 2 with type OR and paging 1, 5 returns her single entry on the first page.
            Assert.Equal(new[] { 2 }, dal.DevolveRegistosOcupacoes(2, DateTime.MinValue, DateTime.MinValue, "", 0, "", "OR", 1, 5, ficheiro).Select(x => x.NumeroDocumento));
        }
    }
}
