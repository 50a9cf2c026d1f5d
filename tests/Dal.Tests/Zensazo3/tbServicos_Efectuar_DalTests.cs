/*
 * Adds three services in two groups through tbServicos_Efectuar_Dal, then checks order within a
 * group, text search, moving a service to another group and deletion.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbServicos_Efectuar_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbServicos_Efectuar_DalTests));

        [Fact]
        public void ServicosEfectuar_AdicionaDevolveCodigoFiltraAlteraApaga()
        {
            var dal = new tbServicos_Efectuar_Dal(cs);
            var f = Bd.Q("tbServicos_Efectuar_DevolveRegistos");
            // AdicionaRegisto returns the new code, which is positive on success, and msg serves
            // only as the failure text.
            var id = dal.AdicionaRegisto(new tbServicos_Efectuar_Model { teDesignacao = "Mudar óleo", inOrdem = 2, inGrupo = 1 }, out var msg);
            Assert.True(id > 0, msg);
            var id2 = dal.AdicionaRegisto(new tbServicos_Efectuar_Model { teDesignacao = "Trocar filtro", inOrdem = 1, inGrupo = 1 }, out msg);
            var id3 = dal.AdicionaRegisto(new tbServicos_Efectuar_Model { teDesignacao = "Lavagem", inOrdem = 1, inGrupo = 2 }, out msg);
            Assert.Equal(new[] { id + 1, id + 2 }, new[] { id2, id3 });

            // Group 1 lists by inOrdem, so "Trocar filtro" (order 1) comes before "Mudar óleo"
            // (order 2) even though it was added later.
            Assert.Equal(new[] { id2, id }, dal.DevolveRegistos(0, 1, null, f).Select(x => x.inCodigo));
            var filtro = Assert.Single(dal.DevolveRegistos(0, 0, "filtro", f));
            // The row read back is expected to have loAlterado set, although the inserted model
            // never set it.
            Assert.True(filtro.loAlterado);
            filtro.inGrupo = 2;
            Assert.True(dal.AlteraRegisto(filtro, out msg), msg);
            // After the move, group 2 holds the filter service and "Lavagem". Deleting id3 then
            // leaves nothing under its code.
            Assert.Equal(2, dal.DevolveRegistos(0, 2, "", f).Count);
            Assert.True(dal.ApagaRegisto(id3, out msg), msg);
            Assert.Empty(dal.DevolveRegistos(id3, 0, null, f));
        }
    }
}
