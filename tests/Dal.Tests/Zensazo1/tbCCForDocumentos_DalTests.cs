/*
 * Tests the supplier document type DAL on two types seeded once: VFA, whose integration list names
 * VGR, and VGR, which has a lock row. The read test covers listing, lookup by code, the
 * integration lookup, the level and the lock. The write test changes VGR's numerator and branch
 * numerators and reads them back.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCForDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCForDocumentos_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCForDocumentos_DevolveRegistos.sql");
        private static readonly tbCCForDocumentos_Dal dal = new tbCCForDocumentos_Dal(cs);

        static tbCCForDocumentos_DalTests()
        {
            var bd = new Connection(cs);
            // VFA's list ;VGR; makes VFA the answer when asking which types integrate VGR. VGR's
            // level comes back as 2.
            bd.SetExecuta("INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, inNumerador, byTipo, teIntegracao_Interna_Documentos) VALUES " +
                "('VFA', 'Fatura de fornecedor', 4, 1, ';VGR;'), ('VGR', 'Guia de fornecedor', 2, 2, '')");
            // Only VGR gets a lock row, so VFA reads as unblocked.
            bd.SetExecuta("INSERT INTO tbCCForDocumentosLock (teCodigo, lock) VALUES ('VGR', 1)");
        }

        [Fact]
        public void DevolveRegistos_PorCodigoIntegracaoENivel()
        {
            // A null code returns both types.
            Assert.Equal(2, dal.DevolveRegistos(null, ficheiro).Count);
            Assert.Equal(4, Assert.Single(dal.DevolveRegistos("VFA", ficheiro)).inNumerador);
            Assert.Equal("VFA", Assert.Single(dal.DevolveRegistosIntegracaoInterna("VGR", ficheiro)).teCodigo);
            Assert.Equal(2, dal.DevolveNivelDocumento_PorCodigo("VGR"));
            Assert.True(dal.ValidaDocumentoBloqueado("VGR"));
            Assert.False(dal.ValidaDocumentoBloqueado("VFA"));
        }

        [Fact]
        public void AlteraRegisto_GravaONumerador()
        {
            var vgr = Assert.Single(dal.DevolveRegistosNumeradores("VGR", ficheiro));
            vgr.inNumerador = 5;
            // teFiliais_Numeradores is stored and read back as the plain text 1;5.
            vgr.teFiliais_Numeradores = "1;5";
            Assert.True(dal.AlteraRegisto(vgr, out var mensagem), mensagem);
            var lido = Assert.Single(dal.DevolveRegistos("VGR", ficheiro));
            Assert.Equal(5, lido.inNumerador);
            Assert.Equal("1;5", lido.teFiliais_Numeradores);
        }
    }
}
