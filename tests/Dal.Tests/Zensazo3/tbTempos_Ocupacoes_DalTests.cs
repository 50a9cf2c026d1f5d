/*
 * Checks tbTempos_Ocupacoes_Dal on two rows inserted through the SQL passed to Bd.Sql. Code 0
 * returns every row, a given code returns just that row, and AlteraRegisto persists the colour and
 * web fields.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTempos_Ocupacoes_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTempos_Ocupacoes_DalTests));

        [Fact]
        public void Ocupacoes_DevolvePorCodigoEAltera()
        {
            Bd.Sql(cs, "INSERT INTO tbTempos_Ocupacoes (inCodigo, teDesignacao, teDescricao, loInterna, teCor, byProdutividade, byPresente, webAtivo, webOrdem, loAlterado, loMotivo) " +
                "VALUES (1, 'ALM', 'Almoço', 1, '#00FF00', 0, 1, 1, 2, 0, 0), (2, 'FOR', 'Formação', 1, '#0000FF', 1, 1, 0, 1, 0, 1)");
            var dal = new tbTempos_Ocupacoes_Dal(cs);
            var f = Bd.Q("tbTempos_Ocupacoes_DevolveRegistos");

            // Code 0 acts as no filter, so both inserted rows come back.
            Assert.Equal(2, dal.DevolveRegistos(0, f).Count);
            var formacao = Assert.Single(dal.DevolveRegistos(2, f));
            Assert.Equal("Formação", formacao.teDescricao);
            Assert.True(formacao.loMotivo);

            formacao.teCor = "#FFFFFF";
            formacao.webAtivo = true;
            formacao.webOrdem = 5;
            // AlteraRegisto receives the object that was read and edited. The re-read confirms
            // that all three changed fields were stored.
            Assert.True(dal.AlteraRegisto(formacao, out var msg), msg);
            var lida = dal.DevolveRegistos(2, f)[0];
            Assert.Equal("#FFFFFF", lida.teCor);
            Assert.True(lida.webAtivo);
            Assert.Equal(5, lida.webOrdem);
        }
    }
}
