/*
 * Exercises tbLocalizacao_Dal with the value Bd.Cs returns for this class name: it adds two
 * locations and reads them back by description.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbLocalizacao_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbLocalizacao_DalTests));

        [Fact]
        public void Localizacao_AdicionaEProcuraPorDescricao()
        {
            var dal = new tbLocalizacao_Dal(cs);
            Assert.True(dal.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Prateleira A" }, out var id, out var msg), msg);
            Assert.True(dal.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Prateleira B" }, out var id2, out msg), msg);
            // Each new location is expected to get the next code. The empty-text search must
            // return exactly two rows, so the table has to start empty.
            Assert.Equal(id + 1, id2);

            Assert.Equal(id2, Assert.Single(dal.DevolveRegistos("Prateleira B")).inCodigo);
            Assert.Equal(2, dal.DevolveRegistos("").Count);
        }
    }
}
