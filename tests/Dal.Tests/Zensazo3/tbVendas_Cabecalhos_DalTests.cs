/*
 * Exercises tbVendas_Cabecalhos_Dal across header creation, field updates, QR image storage,
 * deletion and the many filtered and paged listings. It also covers the links between documents
 * and a closing invoice, and queries that join lines, purchase headers, vehicles and employee
 * tasks. xUnit builds a new instance per test, so each test gets its own dal from the constructor.
 * Headers are mostly created through Novo, and list queries go through Lista or call
 * DevolveRegistos directly with most optional filters left null. The nada value marks a date
 * filter as unused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbVendas_Cabecalhos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbVendas_Cabecalhos_DalTests));
        private readonly string f = Bd.Q("tbVendas_Cabecalhos_DevolveRegistos");
        private readonly tbVendas_Cabecalhos_Dal dal;
        private static readonly DateTime nada = DateTime.MinValue;

        public tbVendas_Cabecalhos_DalTests() => dal = new tbVendas_Cabecalhos_Dal(cs);

        /// <summary>
        /// Builds and stores a header with branch 1, warehouse 2 and a start date copied from the
        /// emission date. The tax number is 50000000 followed by the document number, so number 2
        /// gives 500000002, which the tax-number count relies on later. teAlteracoes holds a ddMMyy
        /// day followed by ABC. The method asserts that the add succeeded and returns the model it
        /// built.
        /// </summary>
        private tbVendas_Cabecalhos_Model Novo(string tipo, int numero, string nome, string matricula, int estado, DateTime emissao, decimal total)
        {
            var m = new tbVendas_Cabecalhos_Model { teDocumento_Tipo = tipo, inDocumento_Numero = numero, teNome = nome, teProcesso = matricula, inEstado = estado, dhData_Emissao = emissao, dhData_Inicio = emissao, moTotal_Liquido = total, teContribuinte = "50000000" + numero, byFilial = 1, byArmazem = 2, teAlteracoes = "010124ABC" };
            Assert.True(dal.AdicionaRegisto(m, true, out var msg), msg);
            return m;
        }

        /// <summary>
        /// Wraps the long DevolveRegistos signature. It fixes the document types to FT and NC and
        /// leaves the date and other filters unused, so a call varies only the states list and its
        /// include flag, the plate, the minimum price, the sort direction and paging. paginas
        /// receives the page count.
        /// </summary>
        private List<tbVendas_Cabecalhos_Model> Lista(List<int> estados, bool inclui, string matricula, int? precoMin, bool? ascendente, int pagina, int porPagina, out int paginas) =>
            dal.DevolveRegistos(estados, inclui, new List<string> { "FT", "NC" }, nada, nada, nada, nada, nada, 0, matricula, f, pagina, porPagina, out paginas,
                null, null, 0, 0, null, null, ascendente, null, null, null, null, precoMin, null, null, null);

        [Fact]
        public void Cabecalhos_AdicionaLeAlteraApaga()
        {
            Novo("PR", 1, "Ana Silva", "AA-11-BB", 1, new DateTime(2024, 2, 1, 10, 0, 0), 100m);
            var lido = dal.DevolveRegistoTipoNrDoc("PR", 1, f);
            Assert.Equal("Ana Silva", lido.teNome);
            Assert.Equal(100m, lido.moTotal_Liquido);
            Assert.Equal(new DateTime(2024, 2, 1, 10, 0, 0), lido.dhData_Emissao);

            lido.inEstado = 3;
            lido.moTotal_Liquido = 150m;
            Assert.True(dal.AlteraRegisto(lido, out var msg), msg);
            Assert.True(dal.AlteraObservacoes(1, "PR", "Cliente espera", out msg), msg);
            // Only the third date is checked below, as dhData_Prevista_Entrega.
            Assert.True(dal.AlteraDataInicioFimPrevistaEntrega(1, "PR", new DateTime(2024, 2, 2), new DateTime(2024, 2, 3), new DateTime(2024, 2, 4), out msg), msg);
            // The URL given here is expected back in teAssinatura_Dados.
            Assert.True(dal.GuardaUrlFaturaTornevan(1, "PR", "https://faturas/1.pdf", out msg), msg);
            lido = dal.DevolveRegistoTipoNrDoc("PR", 1, f);
            Assert.Equal(3, lido.inEstado);
            Assert.Equal(150m, lido.moTotal_Liquido);
            Assert.Equal("Cliente espera", lido.meObservacoes);
            Assert.Equal(new DateTime(2024, 2, 4), lido.dhData_Prevista_Entrega);
            Assert.Equal("https://faturas/1.pdf", lido.teAssinatura_Dados);
            // Novo stored a fixed ddMMyy prefix before ABC. The updates above are expected to
            // replace that prefix with today's date and keep the suffix.
            Assert.Equal(DateTime.Now.ToString("ddMMyy") + "ABC", lido.teAlteracoes);

            // AlteraRegistoQrCode takes the image as a file path. Three known bytes are therefore
            // written to a temporary file and expected back in imQrCode.
            var qr = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(qr, new byte[] { 7, 7, 1 });
            Assert.True(dal.AlteraRegistoQrCode(lido, "QR-PR1", qr, out msg), msg);
            lido = dal.DevolveRegistoTipoNrDoc("PR", 1, f);
            Assert.Equal("QR-PR1", lido.teQrCode);
            Assert.Equal(new byte[] { 7, 7, 1 }, lido.imQrCode);

            lido.teResumo = "Revisão anual";
            Assert.True(dal.AlteraRegistoZensazo(lido, out msg), msg);
            Assert.Equal("Revisão anual", dal.DevolveRegistoTipoNrDoc("PR", 1, f).teResumo);
            Assert.True(dal.ApagaCabecalho(lido, out msg), msg);
            // After ApagaCabecalho, the lookup by type and number returns null rather than
            // throwing.
            Assert.Null(dal.DevolveRegistoTipoNrDoc("PR", 1, f));
        }

        [Fact]
        public void Cabecalhos_FiltraPaginaEConta()
        {
            // In emission order the documents are FT1, FT2 and NC1, with totals 100, 250 and 50.
            // Only FT2 is in state 2.
            Novo("FT", 1, "Ana Silva", "AA-11-BB", 1, new DateTime(2024, 3, 1), 100m);
            Novo("FT", 2, "Rui Costa", "CC-22-DD", 2, new DateTime(2024, 3, 5), 250m);
            Novo("NC", 1, "Ana Silva", "AA-11-BB", 1, new DateTime(2024, 3, 10), 50m);
            string Docs(IEnumerable<tbVendas_Cabecalhos_Model> l) => string.Join(",", l.Select(x => x.teDocumento_Tipo + x.inDocumento_Numero));

            // With no sort direction the newest emission comes first, so page 1 of size 2 holds
            // NC1 and FT2. Three matches spread over pages of 2 give 2 pages.
            Assert.Equal("NC1,FT2", Docs(Lista(new List<int>(), true, null, null, null, 1, 2, out var paginas)));
            Assert.Equal(2, paginas);
            // The plate is given without dashes and still matches AA-11-BB.
            Assert.Equal("NC1,FT1", Docs(Lista(new List<int>(), true, "AA11BB", null, null, 0, 0, out paginas)));
            // A states list with the flag true keeps only state 2. With false, it keeps the other
            // documents instead.
            Assert.Equal("FT2", Docs(Lista(new List<int> { 2 }, true, null, null, null, 0, 0, out paginas)));
            Assert.Equal("NC1,FT1", Docs(Lista(new List<int> { 2 }, false, null, null, null, 0, 0, out paginas)));
            // A minimum price of 200 leaves only FT2, with its total of 250.
            Assert.Equal("FT2", Docs(Lista(new List<int>(), true, null, 200, null, 0, 0, out paginas)));
            // Ascending order reverses the default and puts the oldest emission first.
            Assert.Equal("FT1,FT2,NC1", Docs(Lista(new List<int>(), true, null, null, true, 0, 0, out paginas)));

            // The emission range here matches none of the documents. Even so, the day whose ddMMyy
            // form prefixes teAlteracoes in Novo returns all three, and the following day returns
            // none.
            List<tbVendas_Cabecalhos_Model> Alterados(DateTime dia) => dal.DevolveRegistos(new List<int>(), true, new List<string> { "FT", "NC" }, new DateTime(2030, 1, 1), new DateTime(2030, 12, 31), dia, nada, nada, 0, null, f, 0, 0, out paginas,
                null, null, 0, 0, null, null, null, null, null, null, null, null, null, null, null);
            Assert.Equal(3, Alterados(new DateTime(2024, 1, 1)).Count);
            Assert.Empty(Alterados(new DateTime(2024, 1, 2)));

            // total counts every FT header, which is 2, even though the requested page holds one
            // row.
            dal.DevolveRegistosTotalRegistos(new List<int>(), true, new List<string> { "FT" }, nada, nada, nada, nada, nada, 0, null, f, 1, 1, out var total,
                null, null, 0, 0, null, null, null, null, null, null, null, null, null, null, null);
            Assert.Equal(2, total);
            Assert.Equal("FT2", Docs(dal.DevolveRegistosV2("FT", nada, nada, null, f, 1, 10, out total, null, "Rui", null)));
            Assert.Equal(1, total);
            // Unlike the plate filter of DevolveRegistos, this one is given with dashes.
            Assert.Equal("FT2", Docs(dal.DevolveRegistosOrs(new List<string> { "FT" }, nada, nada, 0, "CC-22-DD", null, f, 0, 0, null, out total, null)));
            // Page 1 of size 1 in ASC order gives FT1, and the two FT documents give 2 pages.
            Assert.Equal("FT1", Docs(dal.DevolveRegistosEncomendasSites(0, null, 1, new List<string> { "FT" }, null, null, null, 1, 1, out paginas, "ASC", f)));
            Assert.Equal(2, paginas);
            // FT1 and NC1 are the two headers in state 1.
            Assert.Equal(2, dal.DevolveNumeroRegistos(new List<string> { "FT", "NC" }, new List<int> { 1 }, null));
            // 500000002 is the tax number that Novo gave FT2.
            Assert.Equal(1, dal.DevolveNumeroRegistosByContribuinte("500000002", "FT"));
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos_Simplificado(2, "FT")).byArmazem);
        }

        [Fact]
        public void Cabecalhos_FechoEFaturas()
        {
            // Two GR guides are made, but AlteraCampoFechoTipo links only guide 1 to invoice FR 7.
            // Lookups by that invoice therefore find guide 1 alone, and invoice 8 finds nothing.
            Novo("GR", 1, "Ana Silva", "", 1, new DateTime(2024, 4, 1), 10m);
            Novo("GR", 2, "Ana Silva", "", 1, new DateTime(2024, 4, 2), 20m);
            var fatura = new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "FR", inDocumento_Numero = 7, teNome = "Ana Silva", teContribuinte = "500000007", teRequisicao = "GIAF-1", moTotal_Liquido = 30m, dhData_Emissao = new DateTime(2024, 4, 3) };
            Assert.True(dal.AdicionaRegisto(fatura, false, out var msg), msg);

            Assert.True(dal.AlteraCampoFechoTipo(1, "GR", 7, "FR", out msg), msg);
            Assert.True(dal.VerificaExisteDocumentoFecho("GR", "FR", 7));
            Assert.False(dal.VerificaExisteDocumentoFecho("GR", "FR", 8));
            Assert.Equal(Tuple.Create("GR", 1), Assert.Single(dal.DevolveDocumentosPeloFecho("FR", 7)));

            // The invoice is found by a name fragment, its type and its requisition. Its number,
            // total and tax number come back under the result's own field names.
            var faturada = Assert.Single(dal.DevolveFaturasOrsFaturadas("Silva", null, null, null, new List<string> { "FR" }, null, null, "GIAF-1", 1, 10, out var total));
            Assert.Equal(1, total);
            Assert.Equal(7, faturada.NrDocFaturacao);
            Assert.Equal(30m, faturada.Total);
            Assert.Equal("500000007", faturada.NifCliente);
        }

        [Fact]
        public void Cabecalhos_LinhasComprasETempos()
        {
            Novo("EN", 1, "Ana Silva", "EE-33-FF", 1, new DateTime(2024, 5, 1), 10m);
            Novo("EN", 2, "Rui Costa", "GG-44-HH", 4, new DateTime(2024, 5, 2), 20m);
            // Both EN lines sell article 55 and point to a purchase document. EN 1 points to ECF
            // 3, in state 9, and EN 2 points to ECF 4, in state 1. Only EE-33-FF has a vehicle
            // row, and only EN 2 has an employee task, for employee 6.
            Bd.Sql(cs, "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, byArmazem, nuQuantidade, moPreco_Unitario_Bruto, dhData_Execucao, teCompra_Tipo, inCompra_Numero) " +
                "VALUES ('EN', 1, 1, 55, 1, 2, 9.5, '2024-05-01', 'ECF', 3), ('EN', 2, 1, 55, 1, 4, 8.75, '2024-05-02', 'ECF', 4); " +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEstado) VALUES ('ECF', 3, 9), ('ECF', 4, 1); " +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo) VALUES ('EE-33-FF', 'Renault', 'Clio'); " +
                "INSERT INTO tbFuncionarios_Tarefas (teDocumento_Tipo, inDocumento_Numero, inFuncionario) VALUES ('EN', 2, 6)");

            // The most recent sale of article 55 is EN 2, executed a day after EN 1, so its unit
            // price of 8.75 is returned.
            var recente = dal.DevolveDocVendaMaisRecenteIdArtigo(55, 1, 0);
            Assert.Equal(2, recente.inDocumento_Numero);
            Assert.Equal(8.75m, recente.moPreco_Unitario_Bruto);
            // Both EN documents came from purchases. The return order is not relied on, which is
            // why the result is sorted.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveNrDocumentoQueVieramCompras("EN", new List<int>(), "ECF").OrderBy(x => x));
            // With state 9 only EN 1 qualifies, because only ECF 3 is in that state.
            Assert.Equal(Tuple.Create(1, "EN", ""), Assert.Single(dal.DevolveDocumentosEncomendasComprasSatisfeita("ECF", new List<string> { "EN" }, new List<int>(), 9)));

            var t = Bd.Q("tbVendas_Cabecalhos_DevolveRegistos_OrPendentesTempos");
            // One row is expected, and it carries the vehicle brand taken from tbViaturas.
            var pendente = Assert.Single(dal.DevolveRegistos_OrPendentesTempos(new List<int> { 4 }, new List<string> { "EN" }, "Clio", 1, nada, 0, t));
            Assert.Equal("Renault", pendente.teMarca);
            // With no state list and no text, employee 6 selects EN 2 through its task row.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos_OrPendentesTempos(new List<int>(), new List<string> { "EN" }, null, 0, nada, 6, t)).inDocumento_Numero);
            Assert.Equal(new[] { 2 }, dal.DevolveRegistos_Devolucoes(new DateTime(2024, 5, 2), Bd.Q("tbVendas_Cabecalhos_DevolveRegistos_Devolucoes")).Where(x => x.teDocumento_Tipo == "EN").Select(x => x.inDocumento_Numero));
        }

        [Fact]
        public void Cabecalhos_AlteraRegistoSemImagemQr()
        {
            // A header added without any QR data can still be updated through AlteraRegisto.
            Assert.True(dal.AdicionaRegisto(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "OR", inDocumento_Numero = 3, teNome = "Ana Silva" }, false, out var msg), msg);
            var lido = dal.DevolveRegistoTipoNrDoc("OR", 3, f);
            lido.teNome = "Rui Costa";
            Assert.True(dal.AlteraRegisto(lido, out msg), msg);
            Assert.Equal("Rui Costa", dal.DevolveRegistoTipoNrDoc("OR", 3, f).teNome);
        }
    }
}
