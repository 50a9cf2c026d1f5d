/*
 * Tests TbGruposUtilizadoresDal: inserting, reading and editing user groups, the name-existence
 * check, deletion, and how a failed connection is reported.
 */
using System;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbGruposUtilizadoresDalTests
    {
        private readonly TbGruposUtilizadoresDal dal = new TbGruposUtilizadoresDal(StandIn.ConnectionString(nameof(TbGruposUtilizadoresDalTests)));

        [Fact]
        public void Grupos_AdicionaListaAlteraApaga()
        {
            // The creation date is given to the second, so the reload can compare it exactly.
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadores { CodigoSoftware = "PO", Designacao = "Oficinas", EntidadeCliente = true, DataCriacao = new DateTime(2024, 3, 4, 5, 6, 7) }, out var mensagem, out var id), mensagem);
            Assert.True(id > 0);
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadores { Designacao = "Gestores" }, out mensagem, out var outro), mensagem);
            Assert.NotEqual(id, outro);

            var grupo = dal.DevolveRegistoPeloId(id);
            Assert.Equal("Oficinas", grupo.Designacao);
            Assert.True(grupo.EntidadeCliente);
            // Ativo was not set on the model but is expected true after the insert.
            Assert.True(grupo.Ativo);
            Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), grupo.DataCriacao);
            Assert.Contains(dal.DevolveTodos(), g => g.Id == outro && g.Designacao == "Gestores");

            // VerificaSeExiste looks for the name on any group other than the given id. With 0 the
            // name is found, and with the group's own id it is not, so an edit may keep its own
            // name.
            Assert.True(dal.VerificaSeExiste(0, "Oficinas"));
            Assert.False(dal.VerificaSeExiste(id, "Oficinas"));

            grupo.Designacao = "Oficinas d'Aveiro";
            grupo.Ativo = false;
            // The creation date changed here is not written: the reload still shows the original
            // value.
            grupo.DataCriacao = new DateTime(2030, 1, 1);
            Assert.True(dal.AlteraRegisto(grupo, out mensagem, out _), mensagem);
            grupo = dal.DevolveRegistoPeloId(id);
            Assert.Equal("Oficinas d'Aveiro", grupo.Designacao);
            Assert.False(grupo.Ativo);
            Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), grupo.DataCriacao);

            Assert.True(dal.ApagaRegisto(id, out mensagem, out _), mensagem);
            Assert.Null(dal.DevolveRegistoPeloId(id));
        }

        [Fact]
        public void Grupos_ErroDaBaseDeDados_DevolveMensagemEIdNegativo()
        {
            // A connection string the test expects to fail. The result is false, a non-empty
            // message and an id of -1.
            var semBaseDados = new TbGruposUtilizadoresDal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            Assert.False(semBaseDados.ApagaRegisto(1, out var mensagem, out var id));
            Assert.NotEmpty(mensagem);
            Assert.Equal(-1, id);
        }
    }
}
