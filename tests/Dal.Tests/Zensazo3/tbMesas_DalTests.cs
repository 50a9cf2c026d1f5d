/*
 * Seeds three tables over two branches and zones, then checks the tbMesas_Dal filters and that
 * AtualizaRegisto saves loAtivo.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMesas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMesas_DalTests));

        [Fact]
        public void Mesas_FiltraEAtivaMesa()
        {
            Bd.Sql(cs, "INSERT INTO tbMesas (inCodigo, teDescricao, inFilial, inZona, loAtivo) VALUES (1, 'Mesa 1', 1, 1, 1), (2, 'Mesa 2', 1, 2, 1), (3, 'Esplanada', 2, 1, 0)");
            var dal = new tbMesas_Dal(cs);
            var f = Bd.Q("tbMesas_DevolveRegistos");

            // A third argument of 1 keeps branch 1 (tables 1 and 2), and a fourth argument of 1
            // keeps zone 1 (tables 1 and 3). A zero, null or empty text skips that filter.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, null, 1, 0, f).Select(x => x.inCodigo));
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "", 0, 1, f).Select(x => x.inCodigo));
            // The inactive table still comes back, so these reads apply no loAtivo filter.
            var mesa = Assert.Single(dal.DevolveRegistos(0, "Esplanada", 0, 0, f));
            Assert.False(mesa.loAtivo);

            mesa.loAtivo = true;
            Assert.True(dal.AtualizaRegisto(mesa, out var msg), msg);
            Assert.True(Assert.Single(dal.DevolveRegistos(3, null, 0, 0, f)).loAtivo);
        }
    }
}
