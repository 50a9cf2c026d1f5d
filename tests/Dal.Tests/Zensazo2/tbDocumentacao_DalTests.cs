/*
 * Checks documentation lookup by code and by key. The boolean decides whether the key filters:
 * with true, "PRECOS" returns one row, and with false the same key is ignored and both rows come
 * back.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDocumentacao_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbDocumentacao_DalTests));

        [Fact]
        public void Documentacao_FiltraPorCodigoEChave()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbDocumentacao (inCodigo, teChave, teDescricao, teCaminho) VALUES (1, 'MANUAL', 'Manual do utilizador', '/docs/manual.pdf'), (2, 'PRECOS', 'Tabela de preços', '/docs/precos.pdf')");
            var dal = new tbDocumentacao_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbDocumentacao_DevolveRegistos.sql");

            Assert.Equal("/docs/precos.pdf", Assert.Single(dal.DevolveRegistos(0, "PRECOS", true, ficheiro)).teCaminho);
            // Code 1 alone finds the MANUAL entry.
            Assert.Equal("MANUAL", Assert.Single(dal.DevolveRegistos(1, "", false, ficheiro)).teChave);
            Assert.Equal(2, dal.DevolveRegistos(0, "PRECOS", false, ficheiro).Count);
        }
    }
}
