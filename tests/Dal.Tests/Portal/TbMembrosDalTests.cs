/*
 * Tests TbMembrosDal: adding a member with a colour, a logo and its own connection string, reading
 * it by id and in the full list, renaming it and deleting it.
 */
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbMembrosDalTests
    {
        private readonly TbMembrosDal dal = new TbMembrosDal(StandIn.ConnectionString(nameof(TbMembrosDalTests)));

        [Fact]
        public void Membros_AdicionaListaAlteraApaga()
        {
            Assert.True(dal.AdicionaRegisto(new TbMembros { CodigoSoftware = "ZS", Nome = "Oficina Central", BackgroundColor = "#fff", Logotipo = "/logo.png", ConnectionString = "Data Source=x" }, out var mensagem, out var id), mensagem);
            // A positive id shows that the insert returned a generated key.
            Assert.True(id > 0);

            var membro = dal.DevolveRegistoPeloId(id);
            Assert.Equal("Oficina Central", membro.Nome);
            Assert.Equal("#fff", membro.BackgroundColor);
            Assert.Contains(dal.DevolveTodos(), m => m.Id == id && m.Logotipo == "/logo.png");

            membro.Nome = "Oficina Norte";
            Assert.True(dal.AlteraRegisto(membro, out mensagem, out _), mensagem);
            // The rename is confirmed by reloading the member by id.
            Assert.Equal("Oficina Norte", dal.DevolveRegistoPeloId(id).Nome);

            Assert.True(dal.ApagaRegisto(id, out mensagem, out _), mensagem);
            // Looking up a deleted id gives null.
            Assert.Null(dal.DevolveRegistoPeloId(id));
        }
    }
}
