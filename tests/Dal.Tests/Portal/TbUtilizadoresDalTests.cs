/*
 * Tests TbUtilizadoresDal over one account's life: create it, look it up by id, tax number and
 * email, log in, change the password, confirm the account, stamp the last access, edit it and
 * delete it. It runs on the portal schema from BaseDadosPortal. A group is created first, and the
 * user read joins that group's designation.
 */
using System;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbUtilizadoresDalTests
    {
        private static readonly string cs = BaseDadosPortal.ConnectionString(nameof(TbUtilizadoresDalTests));
        private readonly TbUtilizadoresDal dal = new TbUtilizadoresDal(cs);

        /// <summary>
        /// Creates a group through its own dal on the same connection string and returns its id.
        /// </summary>
        private int Grupo(string designacao)
        {
            Assert.True(new TbGruposUtilizadoresDal(cs).AdicionaRegisto(new TbGruposUtilizadores { Designacao = designacao }, out var mensagem, out var id), mensagem);
            return id;
        }

        [Fact]
        public void Utilizadores_AdicionaProcuraAlteraApaga()
        {
            var grupo = Grupo("Clientes");
            // The username here is a plate, and every lookup, login and update below uses it as
            // the key.
            Assert.True(dal.AdicionaRegisto(new TbUtilizadores { Utilizador = "AA-11-BB", IdGrupoUtilizador = grupo, SenhaAcesso = "s1", Email = "ana@x.pt", NifRegisto = "123456789", IdCliente = 42, AgregadoNumeroAdultos = 2 }, out var mensagem, out _), mensagem);

            var utilizador = dal.DevolveRegistoPeloId("AA-11-BB");
            Assert.Equal("Clientes", utilizador.NmGrupoUtilizadorDesignacao);
            Assert.Equal(42, utilizador.IdCliente);
            Assert.Equal(2, utilizador.AgregadoNumeroAdultos);
            // A new account starts unconfirmed.
            Assert.False(utilizador.ContaConfirmada);
            Assert.Equal("AA-11-BB", dal.DevolveRegistoPeloNif("123456789").Utilizador);
            Assert.Contains(dal.DevolveTodos(), u => u.Utilizador == "AA-11-BB");
            Assert.True(dal.VerificaSeExistePeloEmail("ana@x.pt"));
            Assert.True(dal.VerificaSeExistePeloNifRegisto("123456789"));

            // LoginCorrecto checks the stored password. After AlteraPassword the old one fails and
            // the new one succeeds.
            Assert.True(dal.LoginCorrecto("AA-11-BB", "s1"));
            Assert.True(dal.AlteraPassword("AA-11-BB", "s2", out mensagem, out _), mensagem);
            Assert.False(dal.LoginCorrecto("AA-11-BB", "s1"));
            Assert.True(dal.LoginCorrecto("AA-11-BB", "s2"));

            Assert.True(dal.ConfirmarConta("AA-11-BB", out mensagem, out _), mensagem);
            Assert.True(dal.AlteraDataUltimoAcesso("AA-11-BB", out mensagem, out _), mensagem);
            utilizador = dal.DevolveRegistoPeloId("AA-11-BB");
            Assert.True(utilizador.ContaConfirmada);
            // The last access is only checked to be recent, within five minutes of now, not equal
            // to a fixed value.
            Assert.True(utilizador.UltimoAcesso > DateTime.Now.AddMinutes(-5));

            utilizador.Nome = "Ana Silva";
            utilizador.Telemovel = "912345678";
            // AlteraRegisto saves the name and phone without changing the password set earlier.
            Assert.True(dal.AlteraRegisto(utilizador, out mensagem, out _), mensagem);
            utilizador = dal.DevolveRegistoPeloId("AA-11-BB");
            Assert.Equal("Ana Silva", utilizador.Nome);
            Assert.Equal("912345678", utilizador.Telemovel);
            Assert.Equal("s2", utilizador.SenhaAcesso);

            Assert.True(dal.ApagaRegisto("AA-11-BB", out mensagem, out _), mensagem);
            // After deletion, both the existence check and the lookup find nothing.
            Assert.False(dal.VerificaSeExiste("AA-11-BB"));
            Assert.Null(dal.DevolveRegistoPeloId("AA-11-BB"));
        }
    }
}
