/*
 * Exercises the user DAL against a database that also holds the user's group. A group is created
 * first and its id is taken for two new users, one fully populated and one minimal. The users are
 * then read back, a login is validated, the users are listed by group and name fragment, four
 * separate update methods are applied, and one user is deleted.
 */
using System;
using Dal.GestocOnline.Model.Utilizadores;
using Dal.ZensazoOnline.Data.Utilizadores.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbUtilizadores_DalTests
    {
        /// <summary>
        /// Static so that the group DAL and the user DAL in the test use the same connection
        /// string.
        /// </summary>
        private static readonly string cs = StandIn.ConnectionString(nameof(tbUtilizadores_DalTests));
        private readonly tbUtilizadores_Dal dal = new tbUtilizadores_Dal(cs);

        [Fact]
        public void Utilizadores_NovoLeValidaAlteraApaga()
        {
            new tbGruposUtilizadores_Dal(cs).NovoGrupoUtilizador(new tbGruposUtilizadores_Model { Designacao = "Vendedores" }, out _);
            // Takes the first listed group's id, which here is the group just inserted.
            var grupo = new tbGruposUtilizadores_Dal(cs).DevolveRegistos(0, 0)[0].Id;
            var acesso = new DateTime(2024, 8, 1, 10, 0, 0);
            Assert.True(dal.NovoUtilizador(new tbUtilizadores_Model
            {
                IdGrupoUtilizador = grupo, Utilizador = "joana", SenhaAcesso = "segredo", IdVendedor = 4, IdCliente = 120,
                UltimoAcesso = acesso, Email = "joana@oficina.pt", MostraPendentes = true, IdArmazem = 2
            }, out var mensagem), mensagem);
            // This user sets only the group and the name, so fields not given are left to their
            // defaults.
            Assert.True(dal.NovoUtilizador(new tbUtilizadores_Model { IdGrupoUtilizador = grupo, Utilizador = "rui" }, out mensagem), mensagem);

            var joana = dal.DevolveRegistosPorId("joana");
            // Reading by user name also brings the group's designation into
            // nmGrupoUtilizadorDesignacao.
            Assert.Equal("Vendedores", joana.nmGrupoUtilizadorDesignacao);
            Assert.Equal(4, joana.IdVendedor);
            Assert.Equal(120, joana.IdCliente);
            Assert.Equal(acesso, joana.UltimoAcesso);
            // Active comes back true and terms-accepted false, although neither was set on insert.
            Assert.True(joana.Ativo);
            Assert.True(joana.MostraPendentes);
            Assert.False(joana.Termos);
            Assert.Equal("joana@oficina.pt", joana.Email);

            // ValidaLogin returns true only for the stored password; a different one gives false.
            Assert.True(dal.ValidaLogin("joana", "segredo", out mensagem));
            Assert.False(dal.ValidaLogin("joana", "errada", out mensagem));
            // The name fragment matches only the second user, whose name contains it; the group
            // filter is applied as well.
            Assert.Equal("rui", Assert.Single(dal.DevolveRegistos(grupo, "u")).Utilizador);
            Assert.Equal(2, dal.DevolveRegistos(grupo, "").Count);
            // A group id with no users gives an empty list.
            Assert.Empty(dal.DevolveRegistos(grupo + 1, ""));

            joana.Email = "joana@loja.pt";
            joana.Ativo = false;
            Assert.True(dal.AlteraUtilizador(joana, out mensagem), mensagem);
            // AlteraArmazem writes the last-warehouse field (IdUltimoArmazem), not IdArmazem.
            Assert.True(dal.AlteraArmazem("joana", 7, out mensagem), mensagem);
            Assert.True(dal.AtualizaTermos("joana", true, out mensagem), mensagem);
            // Each update method changes only its own field, so all four must be called for the
            // re-read below to show every change.
            Assert.True(dal.AlteraUltimaDataAcesso("joana", new DateTime(2024, 9, 1), out mensagem), mensagem);
            joana = dal.DevolveRegistosPorId("joana");
            Assert.Equal("joana@loja.pt", joana.Email);
            Assert.False(joana.Ativo);
            Assert.Equal(7, joana.IdUltimoArmazem);
            Assert.True(joana.Termos);
            Assert.Equal(new DateTime(2024, 9, 1), joana.UltimoAcesso);

            Assert.True(dal.ApagaUtilizador("joana", out mensagem), mensagem);
            // After the delete the first user no longer exists, while the second remains.
            Assert.False(dal.ExisteUtilizador("joana", out mensagem));
            Assert.True(dal.ExisteUtilizador("rui", out mensagem));
        }
    }
}
