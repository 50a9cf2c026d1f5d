/*
 * The local function `Nova` adds a locality and asserts the message "OK". The test adds three
 * localities, expects consecutive codes, and checks the description filter, paging with `Total`,
 * and lookup by code.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbLocalidades_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbLocalidades_DalTests));

        [Fact]
        public void Localidades_NovaFiltraEPagina()
        {
            var dal = new tbLocalidades_Dal(cs);
            var f = Bd.Q("tbLocalidades_DevolveRegistos");
            int Nova(string descricao)
            {
                var id = dal.NovaLocalidade(new tbLocalidades_Model { teDescricao = descricao, teConta = "211" }, out var msg);
                Assert.Equal("OK", msg);
                return id;
            }
            var porto = Nova("Porto");
            var braga = Nova("Braga");
            var vila = Nova("Vila do Porto");
            Assert.Equal(porto + 1, braga);

            // "Porto" matches both the whole name and a name that contains it.
            Assert.Equal(new[] { porto, vila }, dal.DevolveRegistos(0, "Porto", null, null, f).Select(x => x.inCodigo));
            // Page 2 with a page size of 2 holds only the third locality, and `Total` counts all
            // 3.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "", 2, 2, f));
            Assert.Equal(vila, pagina.inCodigo);
            Assert.Equal(3, pagina.Total);
            // A lookup by code returns `braga` with the account text stored by `Nova`.
            Assert.Equal("211", Assert.Single(dal.DevolveRegistos(braga, null, null, null, f)).teConta);
        }
    }
}
