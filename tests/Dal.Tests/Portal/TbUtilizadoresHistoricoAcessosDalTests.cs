/*
 * Tests TbUtilizadoresHistoricoAcessosDal, a log of login attempts and their results. The test
 * adds three attempts for two users and reads them back newest first.
 */
using System;
using System.Linq;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbUtilizadoresHistoricoAcessosDalTests
    {
        private readonly TbUtilizadoresHistoricoAcessosDal dal = new TbUtilizadoresHistoricoAcessosDal(StandIn.ConnectionString(nameof(TbUtilizadoresHistoricoAcessosDalTests)));

        /// <summary>
        /// The caller supplies the Id, along with the user, IP, date and result.
        /// </summary>
        private void Acesso(string id, string utilizador, DateTime data, string resultado) =>
            Assert.True(dal.AdicionaRegisto(new TbUtilizadoresHistoricoAcessos { Id = id, Utilizador = utilizador, IpExterno = "127.0.0.1", DataAcesso = data, Resultado = resultado }, out var mensagem, out _), mensagem);

        [Fact]
        public void Acessos_AdicionaEListaPorUtilizadorDoMaisRecente()
        {
            Acesso("a1", "ana", new DateTime(2024, 1, 1, 9, 0, 0), "OK");
            Acesso("a2", "ana", new DateTime(2024, 2, 1, 9, 0, 0), "Senha errada");
            Acesso("b1", "rui", new DateTime(2024, 3, 1, 9, 0, 0), "OK");

            // Filtered to one user and ordered by access date descending, so the later attempt
            // comes first.
            var acessos = dal.DevolveRegistoPeloUtilizador("ana");
            Assert.Equal(new[] { "a2", "a1" }, acessos.Select(a => a.Id));
            Assert.Equal("Senha errada", acessos[0].Resultado);
            Assert.Equal(new DateTime(2024, 2, 1, 9, 0, 0), acessos[0].DataAcesso);
            // The full list also starts with the most recent attempt, which belongs to the other
            // user.
            Assert.Equal("b1", dal.DevolveTodos().First().Id);
        }
    }
}
