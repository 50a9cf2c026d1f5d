/*
 * Checks which sale, delivery-note, order and purchase lines IntegracaoDocumentos_Dal reports as
 * integrated into document GT 12. Before every test the constructor clears the four line tables
 * and reseeds them, so each test sees the same rows.
 */
using System.Linq;
using Dal.BravaTro;
using Xunit;

namespace Dal.Tests.Varios
{
    public class IntegracaoDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(IntegracaoDocumentos_DalTests));
        private readonly IntegracaoDocumentos_Dal dal = new IntegracaoDocumentos_Dal(cs);

        public IntegracaoDocumentos_DalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbVendas_Linhas; DELETE FROM tbVendas_Guias_Linhas; DELETE FROM tbVendas_Encomendas_Linhas; DELETE FROM tbCompras_Linhas; " +
                "INSERT INTO tbVendas_Linhas (inNumero_Linha, inCodigo, teDocumento_Tipo, inDocumento_Numero, tePosicao, teGuia_Tipo, inGuia_Numero) VALUES (1, 1, 'FT', 1, 'GT;12', NULL, NULL), (1, 2, 'FT', 2, '', 'GT', 12), (1, 3, 'FT', 3, '', 'GT', 13), (1, 4, 'FT', 4, 'GT;123', NULL, NULL); " +
                "INSERT INTO tbVendas_Guias_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero) VALUES (10, 'GT', 12), (11, 'GT', 14); " +
                "INSERT INTO tbVendas_Encomendas_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, teGuia_Tipo, inGuia_Numero) VALUES (20, 'EC', 1, 'GT', 12); " +
                "INSERT INTO tbCompras_Linhas (inCodigo, teVenda_Tipo, inVenda_Numero) VALUES (31, 'GT', 12), (32, 'GT', 99)");
        }

        [Fact]
        public void DocumentosIntegrados_PelaPosicaoOuPeloDocumentoDeOrigem()
        {
            var linhas = dal.DevolveDocumentosIntegradosVendasLinhas("GT", 12);
            Assert.Equal(new[] { 1, 2 }, linhas.Select(x => x.inCodigo).OrderBy(x => x));
            var guia = linhas.Single(x => x.inCodigo == 2);
            Assert.Equal("GT", guia.teGuia_Tipo);
            Assert.Equal(12, guia.inGuia_Numero);
            // An empty string, not null, is expected for a line that has no source order.
            Assert.Equal("", guia.teEncomenda_Tipo);

            Assert.Equal(10, Assert.Single(dal.DevolveDocumentosIntegradosVendasGuiasLinhas("GT", 12)).inCodigo);
            Assert.Equal("EC", Assert.Single(dal.DevolveDocumentosIntegradosVendasEncomendasLinhas("GT", 12)).teDocumento_Tipo);
        }

        [Fact]
        public void LinhasDeCompras_IntegradasNaVenda()
        {
            Assert.Equal(31, Assert.Single(dal.DevolveLinhasComprasLinhasIntegradasVendas("GT", 12)));
            Assert.Empty(dal.DevolveLinhasComprasGuiasLinhasIntegradasVendas("GT", 12));
            Assert.Empty(dal.DevolveLinhasComprasEncomendasLinhasIntegradasVendas("GT", 12));
        }
    }
}
