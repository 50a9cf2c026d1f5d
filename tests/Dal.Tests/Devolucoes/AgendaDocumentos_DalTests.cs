/*
 * Tests the agenda documents DAL against a database seeded once with four sales headers (three OR
 * and one FT), one vehicle, two vehicle states and one client. Work orders are filtered by state,
 * closure, dates, number, plate and branch, and paging totals are checked. Further checks list
 * open documents in a date range, map state codes to names, and read and update a vehicle's
 * data-sharing flag. The SQL text comes from files given by StandIn.Ficheiro.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Agenda;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class AgendaDocumentos_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(AgendaDocumentos_DalTests));
        /// <summary>
        /// Lazy runs the inserts once per process even though xUnit builds a new instance per test.
        /// Each test reads dados.Value before querying, so the seed exists whichever test runs
        /// first.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(bd).SetExecuta(
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso, inEntidade, dhData_Inicio, dhData_Fim, inEstado, teFecho_Tipo, byFilial) VALUES " +
                "('OR', 1, 'AA-11-BB', 7, '2024-03-04 09:00:00', '2024-03-04 12:00:00', 1, '', 1), ('OR', 2, 'CC-22-DD', 8, '2024-03-05 09:00:00', '2024-03-06 18:00:00', 2, '', 1), " +
                "('OR', 3, 'AA-11-BB', 7, '2024-03-10 09:00:00', '2024-03-10 10:00:00', 1, 'FT', 2), ('FT', 4, '', 7, NULL, NULL, 0, '', 1);" +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teQuilometros, loAutorizo_Transmissao_Dados) VALUES ('AA-11-BB', 'Renault', 'Clio', '120000', 0);" +
                "INSERT INTO tbViaturas_Estados (inCodigo, teDesignacao) VALUES (1, 'Em reparação'), (2, 'Concluída');" +
                "INSERT INTO tbClientes (inCodigo, teNome) VALUES (7, 'Oficina Silva')", new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly AgendaDocumentos_Dal dal = new AgendaDocumentos_Dal(bd);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AgendaDocumentos_DevolveDocumentos.sql");
        /// <summary>
        /// Only OR types are queried, so the FT header number 4 never appears.
        /// </summary>
        private static readonly List<string> ordens = new List<string> { "OR" };

        /// <summary>
        /// Passes 0, 0 for paging and discards the page count and total, returning just document
        /// numbers in the DAL's order.
        /// </summary>
        private List<int> Numeros(List<int> estados, bool excluiFechados, DateTime inicio, DateTime fim, int numero, string matricula, int filial) =>
            dal.DevolveDocumentos(estados, excluiFechados, ordens, inicio, fim, numero, matricula, 0, 0, filial, out _, out _, ficheiro).Select(x => x.NumeroDocumento).ToList();

        [Fact]
        public void Documentos_FiltrosEPaginas()
        {
            Assert.True(dados.Value);
            // Listing state 2 leaves out document 2, which has that state; the rest come latest
            // start first, 3 (10 March) before 1 (4 March).
            Assert.Equal(new[] { 3, 1 }, Numeros(new List<int> { 2 }, false, DateTime.MinValue, DateTime.MinValue, 0, "", 0));
            // With excluiFechados set, only document 1 is expected; document 3 carries the closing
            // type FT.
            Assert.Equal(new[] { 1 }, Numeros(new List<int>(), true, DateTime.MinValue, DateTime.MinValue, 0, "", 0));
            // A window on 5 March overlaps only document 2, which runs from 5 to 6 March.
            Assert.Equal(new[] { 2 }, Numeros(new List<int>(), false, new DateTime(2024, 3, 5), new DateTime(2024, 3, 5, 23, 59, 0), 0, "", 0));
            // The partial plate "11-BB" matches documents 1 and 3, and branch 2 keeps only 3.
            Assert.Equal(new[] { 3 }, Numeros(new List<int>(), false, DateTime.MinValue, DateTime.MinValue, 0, "11-BB", 2));
            Assert.Equal(new[] { 2 }, Numeros(new List<int>(), false, DateTime.MinValue, DateTime.MinValue, 2, "", 0));

            // Paging arguments of 2 and 2 over the three OR documents give 2 pages and a total of
            // 3. The second page holds just document 1, the last in start order.
            var documento = dal.DevolveDocumentos(new List<int>(), false, ordens, DateTime.MinValue, DateTime.MinValue, 0, "", 2, 2, 0, out var paginas, out var total, ficheiro);
            Assert.Equal((2, 3), (paginas, total));
            Assert.Equal(1, Assert.Single(documento).NumeroDocumento);
            // The joined columns come from the vehicle by plate, the client by entity 7 and the
            // state name by code 1.
            Assert.Equal(("AA-11-BB", "Oficina Silva", "Renault", "Clio", "Em reparação"), (documento[0].Matricula, documento[0].NomeCliente, documento[0].Marca, documento[0].Modelo, documento[0].DescricaoEstado));
            Assert.Equal(new DateTime(2024, 3, 4, 9, 0, 0), documento[0].DataInicio);
        }

        [Fact]
        public void Documentos_EmAbertoEstadosViaturas()
        {
            Assert.True(dados.Value);
            var abertos = dal.DevolveTodosOsDocumentosEmAbertoPorDatas(StandIn.Ficheiro("Querys/AgendaDocumentos_DevolveDocumentosEmAbertoPorDatas.sql"), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            Assert.Equal(1, Assert.Single(abertos).NumeroDocumento);

            Assert.Equal(new[] { "Em reparação", "Concluída" }, dal.DevolveEstadosDocumentos(new List<int> { 1, 2 }));
            Assert.Empty(dal.DevolveEstadosDocumentos(new List<int>()));

            var viaturas = StandIn.Ficheiro("Querys/AgendaDocumentos_DevolveViaturas.sql");
            // The plate given without dashes still finds AA-11-BB; the flag starts false as
            // seeded.
            Assert.False(Assert.Single(dal.DevolveViaturas("AA11BB", viaturas)).AutorizoTransmissaoDados);
            Assert.True(dal.Viatura_AutorizaTransmissaoDados(true, "AA-11-BB"));
            var viatura = Assert.Single(dal.DevolveViaturas("AA-11-BB", viaturas));
            Assert.Equal(("Renault", "Clio", "120000", true), (viatura.Marca, viatura.Modelo, viatura.Quilometros, viatura.AutorizoTransmissaoDados));
            Assert.Empty(dal.DevolveViaturas("ZZ99", viaturas));
        }
    }
}
