/*
 * Seeds three insurers and checks paging and description search in tbSeguradoras_Dal.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbSeguradoras_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbSeguradoras_DalTests));

        [Fact]
        public void Seguradoras_PaginaEFiltra()
        {
            Bd.Sql(cs, "INSERT INTO tbSeguradoras (inCodigo, teDescricao) VALUES (1, 'Fidelidade'), (2, 'Allianz'), (3, 'Tranquilidade')");
            var dal = new tbSeguradoras_Dal(cs);
            var f = Bd.Q("tbSeguradoras_DevolveRegistos");

            // Page 1 with size 2 returns codes 1 and 2. Every row carries Total 3, the row count
            // before paging.
            var pagina = dal.DevolveRegistos(0, null, 1, 2, f);
            Assert.Equal(new[] { 1, 2 }, pagina.Select(x => x.inCodigo));
            Assert.All(pagina, x => Assert.Equal(3, x.Total));
            // "idade" occurs in Fidelidade and Tranquilidade, codes 1 and 3. Code 2 with empty
            // text finds Allianz.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "idade", null, null, f).Select(x => x.inCodigo));
            Assert.Equal("Allianz", Assert.Single(dal.DevolveRegistos(2, "", null, null, f)).teDescricao);
        }
    }
}
