/*
 * Tests tbWeb_DUtilizadores_Dal through a user's whole lifecycle. Creation joins the client name
 * and group description. The test covers search and paging, login validation and the existence
 * check, separate updates of last access date and branch, a full update including a password
 * change, and deletion.
 */
using System;
using System.Collections.Generic;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DUtilizadores_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DUtilizadores_DalTests));
        private readonly tbWeb_DUtilizadores_Dal dal = new tbWeb_DUtilizadores_Dal(bd);

        [Fact]
        public void Utilizadores_NovoPesquisaLoginAlteraApaga()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbClientes (inCodigo, teNome) VALUES (7, 'Oficina Silva');" +
                "INSERT INTO tbWeb_DGruposUtilizadores (Id, Descricao) VALUES (5, 'Clientes')", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoUtilizador(new tbWeb_DUtilizadores_Model { IdCliente = 7, IdGrupoUtilizador = 5, Utilizador = "ana.silva", SenhaAcesso = "x1", Ativo = true, UtilizadorCriacao = "admin", Filial = 1 }, out var mensagem), mensagem);
            Assert.True(dal.NovoUtilizador(new tbWeb_DUtilizadores_Model { Utilizador = "rui", SenhaAcesso = "x2" }, out mensagem), mensagem);

            // Looks the user up by user name and returns one model, with Cliente and
            // GrupoUtilizador filled from the joined client and group.
            var ana = dal.DevolveRegistosPorId("ana.silva");
            Assert.Equal(("Oficina Silva", "Clientes", "admin", 1), (ana.Cliente, ana.GrupoUtilizador, ana.UtilizadorCriacao, ana.Filial));
            Assert.True(ana.Ativo);
            // The search text " silva " still matches after its surrounding spaces, and only ana's
            // row matches.
            Assert.Equal(ana.Id, Assert.Single(dal.DevolveRegistos(0, " silva ", null, null, out var total)).Id);
            // Empty text matches both users. Page 2 of size 1 holds one, while total counts 2.
            Assert.Single(dal.DevolveRegistos(0, "", 2, 1, out total));
            Assert.Equal(2, total);

            // Only the stored password validates. The wrong one returns false.
            Assert.True(dal.ValidaLogin("ana.silva", "x1", out mensagem));
            Assert.False(dal.ValidaLogin("ana.silva", "x2", out mensagem));
            Assert.True(dal.ExisteUtilizador("rui", out mensagem));

            // The last access date and the branch are changed by their own methods, and both are
            // confirmed by re-reading the user.
            Assert.True(dal.AlteraUltimaDataAcesso("ana.silva", new DateTime(2024, 6, 1, 8, 30, 0), out mensagem), mensagem);
            ana.Filial = 3;
            Assert.True(dal.AlteraFilialUtilizador(ana, out mensagem), mensagem);
            ana = dal.DevolveRegistosPorId("ana.silva");
            Assert.Equal((new DateTime(2024, 6, 1, 8, 30, 0), 3), (ana.UltimoAcesso, ana.Filial));

            ana.SenhaAcesso = "nova";
            ana.Ativo = false;
            // The full update also replaces the password, so afterwards login succeeds with
            // "nova".
            Assert.True(dal.AlteraUtilizador(ana, out mensagem), mensagem);
            Assert.True(dal.ValidaLogin("ana.silva", "nova", out mensagem));
            Assert.False(dal.DevolveRegistosPorId("ana.silva").Ativo);

            Assert.True(dal.ApagaUtilizador(ana.Id, out mensagem), mensagem);
            Assert.False(dal.ExisteUtilizador("ana.silva", out mensagem));
            // Once the user is deleted, the lookup by name returns null instead of a model.
            Assert.Null(dal.DevolveRegistosPorId("ana.silva"));
        }
    }
}
