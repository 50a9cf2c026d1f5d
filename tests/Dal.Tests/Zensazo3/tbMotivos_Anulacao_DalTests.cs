/*
 * Checks tbMotivos_Anulacao_Dal on two seeded reasons. Code 0 with null lists both, a description
 * finds its row, and code 1 with an empty string finds Avaria, so both 0 and empty text mean no
 * filter.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMotivos_Anulacao_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMotivos_Anulacao_DalTests));

        [Fact]
        public void Motivos_FiltraPorCodigoEDescricao()
        {
            Bd.Sql(cs, "INSERT INTO tbMotivos_Anulacao (inCodigo, teDescricao) VALUES (1, 'Avaria'), (2, 'Revisão')");
            var dal = new tbMotivos_Anulacao_Dal(cs);
            var f = Bd.Q("tbMotivos_Anulacao_DevolveRegistos");

            Assert.Equal(2, dal.DevolveRegistos(0, null, f).Count);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, "Revisão", f)).inCodigo);
            Assert.Equal("Avaria", Assert.Single(dal.DevolveRegistos(1, "", f)).teDescricao);
        }
    }
}
