/*
 * Adds two predefined tasks through tbTarefas_Predefinidas_Dal, pages and searches them with the
 * total returned in an out parameter, changes the time of one and deletes the other.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTarefas_Predefinidas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTarefas_Predefinidas_DalTests));

        [Fact]
        public void TarefasPredefinidas_AdicionaPaginaComTotalEditaApaga()
        {
            var dal = new tbTarefas_Predefinidas_Dal(cs);
            var f = Bd.Q("tbTarefas_Predefinidas_DevolveRegistos");
            // AdicionaRegisto returns success and passes out the new code and then a message.
            Assert.True(dal.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Mudar óleo", nuTempo = 0.5m }, out var id, out var msg), msg);
            Assert.True(dal.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Alinhar direção", nuTempo = 1.25m }, out var id2, out msg), msg);
            Assert.Equal(id + 1, id2);

            // Page 2 with size 1 holds the second task, while total counts both rows.
            Assert.Equal(id2, Assert.Single(dal.DevolveRegistos(null, null, f, 2, 1, out var total)).inCodigo);
            Assert.Equal(2, total);
            // Searching for "óleo" sets total to 1, the number of matches, and the decimal time
            // reads back as 0.5.
            var oleo = Assert.Single(dal.DevolveRegistos(null, "óleo", f, null, null, out total));
            Assert.Equal(1, total);
            Assert.Equal(0.5m, oleo.nuTempo);

            oleo.nuTempo = 0.75m;
            Assert.True(dal.EditaRegisto(oleo, out msg), msg);
            Assert.Equal(0.75m, Assert.Single(dal.DevolveRegistos(id, null, f, null, null, out total)).nuTempo);
            Assert.True(dal.ApagaRegisto(id2, out msg), msg);
            // Both null and 0 for the code skip the code filter, so one task remains after the
            // delete.
            Assert.Single(dal.DevolveRegistos(0, "", f, null, null, out total));
        }
    }
}
