/*
 * Tests the customer document type DAL on three types seeded once: FT, GR and VD. The tests cover
 * reads by code, finding the types whose integration list names a given code, the lock check,
 * numerator changes, and the level lookups by level and by code.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCCliDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCCliDocumentos_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCCliDocumentos_DevolveRegistos.sql");
        private static readonly tbCCCliDocumentos_Dal dal = new tbCCCliDocumentos_Dal(cs);

        /// <summary>
        /// Only FT lists ;GR; in teIntegracao_Interna_Documentos. GR differs from the others with
        /// byTipo 2, inOrdem 1, loInvisivel 1 and byAmbito 3.
        /// </summary>
        static tbCCCliDocumentos_DalTests() =>
            new Connection(cs).SetExecuta("INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, inNumerador, byTipo, inOrdem, teIntegracao_Interna_Documentos, " +
                "loLiquidacao, loLetra, loConta_Corrente, loInvisivel, tePerfis, byAmbito, teDocumento_Fiscal, loRequisicoes_Movimenta, loStock_Movimenta, byProcesso) VALUES " +
                "('FT', 'Fatura', 10, 1, 2, ';GR;', 0, 0, 0, 0, '', 1, 'FT', 0, 1, 4), " +
                "('GR', 'Guia de remessa', 3, 2, 1, '', 0, 0, 0, 1, '', 3, 'GR', 0, 1, 4), " +
                "('VD', 'Venda a dinheiro', 7, 1, 3, '', 0, 0, 0, 0, '', 1, 'VD', 0, 1, 4)");

        [Fact]
        public void DevolveRegistos_PorCodigoEPelaIntegracaoInterna()
        {
            // An empty code returns all three types.
            Assert.Equal(3, dal.DevolveRegistos("", ficheiro).Count);
            Assert.Equal("Fatura", Assert.Single(dal.DevolveRegistos("FT", ficheiro)).teDescricao);
            // Asking which types integrate GR returns FT, the only type whose integration list
            // contains ;GR;.
            Assert.Equal("FT", Assert.Single(dal.DevolveRegistosIntegracaoInterna("GR", ficheiro)).teCodigo);
        }

        [Fact]
        public void Numeradores_AlteraEConsultaOBloqueio()
        {
            // A lock row with lock 1 makes GR blocked. VD has no lock row and is reported as not
            // blocked.
            new Connection(cs).SetExecuta("INSERT INTO tbCCCliDocumentosLock (teCodigo, lock) VALUES ('GR', 1)");
            Assert.True(dal.ValidaDocumentoBloqueado("GR"));
            Assert.False(dal.ValidaDocumentoBloqueado("VD"));

            var vd = Assert.Single(dal.DevolveRegistosNumeradores("VD", ficheiro));
            vd.inNumerador = 8;
            vd.teNumExterno = "VD 2024/8";
            // The numerator and external number changed on the record from
            // DevolveRegistosNumeradores are read back through DevolveRegistos.
            // DesbloqueiaDocumento for VD then returns true.
            Assert.True(dal.AlteraRegisto(vd, out var mensagem), mensagem);
            var lido = Assert.Single(dal.DevolveRegistos("VD", ficheiro));
            Assert.Equal(8, lido.inNumerador);
            Assert.Equal("VD 2024/8", lido.teNumExterno);
            Assert.True(dal.DesbloqueiaDocumento("VD"));
        }

        [Fact]
        public void TiposENivel_PorNivelECodigo()
        {
            // Level 2 yields only FT and level 3 only GR.
            Assert.Equal(new[] { "FT" }, dal.GetTiposDocumentoPorNivel(2));
            Assert.Equal(new[] { "GR" }, dal.GetTiposDocumentoPorNivel(3));
            Assert.Equal(2, dal.DevolveNivelDocumento_PorCodigo("GR"));
            // An unknown code gives -1 instead of a level.
            Assert.Equal(-1, dal.DevolveNivelDocumento_PorCodigo("XX"));
        }
    }
}
