/*
 * Adds two service groups with tbServicos_Grupos_Dal, searches them by code and by designation,
 * edits one and deletes the other.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbServicos_Grupos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbServicos_Grupos_DalTests));

        [Fact]
        public void ServicosGrupos_AdicionaFiltraAlteraApaga()
        {
            var dal = new tbServicos_Grupos_Dal(cs);
            var f = Bd.Q("tbServicos_Grupos_DevolveRegistos");
            // AdicionaRegisto returns the new group code, which reads back as inGrupo, and reports
            // "OK" in msg.
            var mec = dal.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "MEC", teDesignacao = "Mecânica", inOrdem = 1 }, out var msg);
            Assert.Equal("OK", msg);
            var ele = dal.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "ELE", teDesignacao = "Eletricidade", inOrdem = 2 }, out msg);
            Assert.Equal(mec + 1, ele);

            // The second argument matches teCodigo: "EL" finds ELE but not MEC.
            Assert.Equal(ele, Assert.Single(dal.DevolveRegistos(0, "EL", null, f)).inGrupo);
            // The code and designation filters combine here, so "Mec" must match the designation
            // of group mec.
            var grupo = Assert.Single(dal.DevolveRegistos(mec, null, "Mec", f));
            grupo.teDesignacao = "Mecânica geral";
            Assert.True(dal.AlteraRegisto(grupo, out msg), msg);
            Assert.Equal("Mecânica geral", dal.DevolveRegistos(mec, null, null, f)[0].teDesignacao);
            Assert.True(dal.ApagaRegisto(ele, out msg), msg);
            // Once ele is deleted, listing all groups leaves only mec.
            Assert.Equal(mec, Assert.Single(dal.DevolveRegistos(0, null, null, f)).inGrupo);
        }
    }
}
