/*
 * Two tests cover the group data-access class. The first adds two groups, reads one by code and
 * one by a description fragment, renames the first and deletes the second. The second points the
 * class at an unreachable server and checks that `ApagaRegisto` reports failure through its return
 * value and message.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbFuncionarios_Grupos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbFuncionarios_Grupos_DalTests));

        [Fact]
        public void Grupos_NovoListaAlteraApaga()
        {
            var dal = new tbFuncionarios_Grupos_Dal(cs);
            var f = Bd.Q("tbFuncionarios_Grupos_DevolveRegistos");
            // A successful insert sets the message to "OK" and returns the new code. The second
            // group leaves colour and image empty.
            var id = dal.AdicionaRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Mecânica", teCor = "#FF0000", teSigla = "MEC", teCaminho_Imagem = "/img/mec.png" }, out var msg);
            Assert.Equal("OK", msg);
            var outro = dal.AdicionaRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Pintura", teSigla = "PIN" }, out msg);
            Assert.Equal(id + 1, outro);

            // A nonzero code with a null description filter returns just that group.
            var grupo = Assert.Single(dal.DevolveRegistos(id, null, f));
            Assert.Equal("MEC", grupo.teSigla);
            Assert.Equal("#FF0000", grupo.teCor);
            // The fragment "intu" matches the inside of the second group's description.
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(0, "intu", f)).inCodigo);

            grupo.teDescricao = "Mecânica geral";
            Assert.True(dal.AlteraRegisto(grupo, out msg), msg);
            // An empty description filter acts like null, so the lookup by code still finds the
            // renamed group.
            Assert.Equal("Mecânica geral", dal.DevolveRegistos(id, "", f)[0].teDescricao);
            Assert.True(dal.ApagaRegisto(outro, out msg), msg);
            Assert.Empty(dal.DevolveRegistos(outro, "", f));
        }

        [Fact]
        public void Grupos_ErroDaBaseDeDados_DevolveMensagem()
        {
            // `SemBaseDados` targets port 1 on the local machine with a one-second timeout, so the
            // connection fails quickly and the delete returns false.
            Assert.False(new tbFuncionarios_Grupos_Dal(Bd.SemBaseDados).ApagaRegisto(1, out var msg));
            Assert.StartsWith("Erro - ", msg);
        }
    }
}
