/*
 * Tests tbWeb_DGruposUtilizadores_Dal: creation, listing by Id (0 for all), the existence check,
 * update and deletion. The description and active flag changes are confirmed by reading the row
 * back.
 */
using System.Linq;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DGruposUtilizadores_DalTests
    {
        private readonly tbWeb_DGruposUtilizadores_Dal dal = new tbWeb_DGruposUtilizadores_Dal(StandIn.ConnectionString(nameof(tbWeb_DGruposUtilizadores_DalTests)));

        [Fact]
        public void GruposUtilizadores_NovoListaAlteraExisteApaga()
        {
            Assert.True(dal.NovoGrupoUtilizador(new tbWeb_DGruposUtilizadores_Model { Descricao = "Armazém", Ativo = true, UtilizadorCriacao = 5 }, out var mensagem), mensagem);
            Assert.True(dal.NovoGrupoUtilizador(new tbWeb_DGruposUtilizadores_Model { Descricao = "Balcão" }, out mensagem), mensagem);

            var armazem = dal.DevolveRegistos(0).Single(x => x.Descricao == "Armazém");
            Assert.True(armazem.Ativo);
            Assert.Equal(5, armazem.UtilizadorCriacao);
            // ExisteGrupoUtilizador answers through its return value. The out message reports how
            // the query went.
            Assert.True(dal.ExisteGrupoUtilizador(armazem.Id, out mensagem));

            armazem.Descricao = "Logística";
            armazem.Ativo = false;
            Assert.True(dal.AlteraGrupoUtilizador(armazem, out mensagem), mensagem);
            var alterado = Assert.Single(dal.DevolveRegistos(armazem.Id));
            Assert.Equal("Logística", alterado.Descricao);
            Assert.False(alterado.Ativo);

            Assert.True(dal.ApagaGrupoUtilizador(armazem.Id, out mensagem), mensagem);
            Assert.False(dal.ExisteGrupoUtilizador(armazem.Id, out mensagem));
            // After deletion the check returns false with message "OK". A missing group is not an
            // error, so callers must test the bool and not the message.
            Assert.Equal("OK", mensagem);
        }
    }
}
