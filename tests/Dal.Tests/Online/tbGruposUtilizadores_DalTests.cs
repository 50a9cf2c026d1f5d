/*
 * Runs the user-group DAL through create, list, update, existence check and delete on one table.
 * Two groups that differ in entity type and active flag are inserted, and both list arguments are
 * then tried as filters. The group read back is edited, saved and read again before it is removed.
 */
using System;
using System.Linq;
using Dal.GestocOnline.Model.Utilizadores;
using Dal.ZensazoOnline.Data.Utilizadores.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbGruposUtilizadores_DalTests
    {
        private readonly tbGruposUtilizadores_Dal dal = new tbGruposUtilizadores_Dal(StandIn.ConnectionString(nameof(tbGruposUtilizadores_DalTests)));

        [Fact]
        public void Grupos_NovoListaAlteraExisteApaga()
        {
            var data = new DateTime(2024, 7, 8, 9, 10, 11);
            Assert.True(dal.NovoGrupoUtilizador(new tbGruposUtilizadores_Model { CodigoSoftware = "WEB", Designacao = "Clientes", TipoEntidade = 2, Ativo = true, DataCriacao = data }, out var mensagem), mensagem);
            // This group sets no creation date, so the listing checks below must not depend on
            // one.
            Assert.True(dal.NovoGrupoUtilizador(new tbGruposUtilizadores_Model { CodigoSoftware = "WEB", Designacao = "Administradores", TipoEntidade = 1, Ativo = false }, out mensagem), mensagem);

            // With both arguments zero every group comes back, sorted by designation rather than
            // by insert order.
            Assert.Equal(new[] { "Administradores", "Clientes" }, dal.DevolveRegistos(0, 0).Select(g => g.Designacao));
            // The second argument filters by entity type: 2 matches only the first group inserted,
            // which is why a single row is expected.
            var grupo = Assert.Single(dal.DevolveRegistos(0, 2));
            Assert.Equal("WEB", grupo.CodigoSoftware);
            Assert.True(grupo.Ativo);
            Assert.Equal(data, grupo.DataCriacao);
            // The creating user is filled in by the DAL, because the inserted model left it unset.
            Assert.Equal("ACTIVEX", grupo.UtilizadorCriacao);
            // A non-zero first argument restricts the list to that one id.
            Assert.Equal("Clientes", Assert.Single(dal.DevolveRegistos(grupo.Id, 0)).Designacao);

            grupo.Designacao = "Clientes web";
            grupo.Ativo = false;
            Assert.True(dal.AlteraGrupoUtilizador(grupo, out mensagem), mensagem);
            grupo = Assert.Single(dal.DevolveRegistos(grupo.Id, 0));
            Assert.Equal("Clientes web", grupo.Designacao);
            Assert.False(grupo.Ativo);

            Assert.True(dal.ExisteGrupoUtilizador(grupo.Id, out mensagem));
            Assert.True(dal.ApagaGrupoUtilizador(grupo.Id, out mensagem), mensagem);
            // After the delete the existence check gives false with an "OK" message, meaning the
            // row is absent and the query still ran.
            Assert.False(dal.ExisteGrupoUtilizador(grupo.Id, out mensagem));
            Assert.Equal("OK", mensagem);
        }
    }
}
