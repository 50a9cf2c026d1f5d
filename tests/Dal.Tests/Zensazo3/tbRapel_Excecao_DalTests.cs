/*
 * Adds two rebate exceptions through tbRapel_Excecao_Dal, one tied to a brand and one to a family,
 * then filters them, deletes one and checks that the other remains.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbRapel_Excecao_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbRapel_Excecao_DalTests));

        [Fact]
        public void RapelExcecao_AdicionaFiltraEApaga()
        {
            var dal = new tbRapel_Excecao_Dal(cs);
            var f = Bd.Q("tbRapel_Excecao_DevolveRegisto");
            Assert.True(dal.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = 1, inMarca = 3 }, out var msg, out var id), msg);
            Assert.True(dal.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = 2, inFamilia = 7 }, out msg, out var id2), msg);

            // The second argument filters by inRapel, so 2 returns the family exception. The first
            // argument filters by code, and 0 turns off either filter.
            var excecao = Assert.Single(dal.DevolveRegisto(0, 2, f));
            Assert.Equal(id2, excecao.inCodigo);
            Assert.Equal(7, excecao.inFamilia);
            Assert.Equal(3, Assert.Single(dal.DevolveRegisto(id, 0, f)).inMarca);
            // ApagaRegisto takes the model read back, not a code.
            Assert.True(dal.ApagaRegisto(excecao, out msg), msg);
            Assert.Equal(id, Assert.Single(dal.DevolveRegisto(0, 0, f)).inCodigo);
        }
    }
}
