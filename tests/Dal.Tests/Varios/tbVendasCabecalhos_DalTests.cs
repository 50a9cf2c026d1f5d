/*
 * Seeds four sales headers and checks which one DevolveDocumentosIntegrar returns and how
 * VerificaExite finds a document by type and requisition. Only the first row is type OR, has
 * signature data and has today's date in teCodigo_Identificacao_AT. Each of the other rows differs
 * in exactly one of those, and only the first row is returned.
 */
using System;
using Dal.Tornevan;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbVendasCabecalhos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendasCabecalhos_DalTests));

        [Fact]
        public void DocumentosIntegrar_AsOrsAssinadasHoje_EVerificaExiste()
        {
            // The text format matches how the current day is written into
            // teCodigo_Identificacao_AT for the seeded rows.
            var hoje = DateTime.Now.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso, teAssinatura_Dados, teCodigo_Identificacao_AT, byFilial, byArmazem, teRequisicao) VALUES " +
                $"('OR', 1, '11-AA-11', 'abc', '{hoje}', 1, 3, 'REQ-1'), ('OR', 2, '', '', '{hoje}', 1, 3, ''), ('OR', 3, '', 'x', '2000-01-01', 1, 3, ''), ('FT', 4, '', 'x', '{hoje}', 1, 3, 'REQ-2')");
            var dal = new tbVendasCabecalhos_Dal(cs);

            var documento = Assert.Single(dal.DevolveDocumentosIntegrar());
            Assert.Equal(1, documento.inDocumento_Numero);
            Assert.Equal("11-AA-11", documento.teProcesso);
            Assert.Equal(3, documento.byArmazem);

            // Type and requisition must both match, and REQ-2 exists only as an FT.
            Assert.True(dal.VerificaExite("FT", "REQ-2"));
            Assert.False(dal.VerificaExite("OR", "REQ-2"));
        }
    }
}
