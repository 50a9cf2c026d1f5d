/*
 * Takes tbPeriodos_Dal through adding, reading, updating and deleting two payment periods.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbPeriodos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbPeriodos_DalTests));

        [Fact]
        public void Periodos_AdicionaAtualizaApaga()
        {
            var dal = new tbPeriodos_Dal(cs);
            var f = Bd.Q("tbPeriodos_DevolveRegistos");
            // AdicionaRegisto returns the new code and reports "OK" in msg. The second insert is
            // expected to get the next code.
            var id = dal.AdicionaRegisto(new tbPeriodos_Model { inValor = 30, teDesignacao = "30 dias" }, out var msg);
            Assert.Equal("OK", msg);
            var id2 = dal.AdicionaRegisto(new tbPeriodos_Model { inValor = 60, teDesignacao = "60 dias" }, out msg);
            Assert.Equal(id + 1, id2);
            // Code 0 lists every period, here 30 and then 60.
            Assert.Equal(new[] { 30, 60 }, dal.DevolveRegistos(0, f).Select(x => x.inValor));

            var periodo = Assert.Single(dal.DevolveRegistos(id2, f));
            periodo.inValor = 90;
            periodo.teDesignacao = "90 dias";
            // AtualizaRegisto finds the row by the code read back with the model, and both inValor
            // and teDesignacao change.
            Assert.True(dal.AtualizaRegisto(periodo, out msg), msg);
            Assert.Equal("90 dias", dal.DevolveRegistos(id2, f)[0].teDesignacao);
            // Deleting the first code leaves only the edited period, now with value 90.
            Assert.True(dal.ApagaRegisto(id, out msg), msg);
            Assert.Equal(90, Assert.Single(dal.DevolveRegistos(0, f)).inValor);
        }
    }
}
