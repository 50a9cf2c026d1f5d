/*
 * Covers the user login-history DAL: three login attempts by two users are written, then read
 * back. The reads are paged with newest first and filtered by a user-name fragment, and each row
 * carries the total row count.
 */
using System;
using System.Linq;
using Dal.GestocOnline.Data.Utilizadores.Classes;
using Dal.GestocOnline.Model.Utilizadores;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbUtilizadoresHistoricoAcessos_DalTests
    {
        private readonly tbUtilizadoresHistoricoAcessos_Dal dal = new tbUtilizadoresHistoricoAcessos_Dal(StandIn.ConnectionString(nameof(tbUtilizadoresHistoricoAcessos_DalTests)));

        /// <summary>
        /// The day of the month drives the access date and the last octet of both IPs, so rows can
        /// be identified from any of these fields.
        /// </summary>
        private void Acesso(string utilizador, int dia, string resultado)
        {
            Assert.True(dal.NovoLogLogin(new tbUtilizadoresHistoricoAcessos_Model
            {
                GrupoUtilizador = "Clientes", Utilizador = utilizador, IpExterno = "10.0.0." + dia, IpInterno = "192.168.1." + dia,
                DataAcesso = new DateTime(2024, 5, dia, 8, 0, 0), NomeComputador = "PC" + dia, Resultado = resultado
            }, out var mensagem), mensagem);
        }

        [Fact]
        public void Historico_NovoPaginaFiltraPorUtilizador()
        {
            Acesso("oficina.norte", 1, "OK");
            Acesso("oficina.sul", 2, "Senha errada");
            Acesso("oficina.norte", 3, "OK");

            // Page 1 with a page size of 2 holds the two newest attempts (days 3 and 2). Each row
            // reports all 3 matches in TotalLinhas.
            var pagina1 = dal.DevolveRegistos(1, 2, "");
            Assert.Equal(new[] { 3, 2 }, pagina1.Select(a => a.DataAcesso.Day));
            Assert.All(pagina1, a => Assert.Equal(3, a.TotalLinhas));
            Assert.Equal("Senha errada", pagina1[1].Resultado);
            Assert.Equal("192.168.1.2", pagina1[1].IpInterno);
            // Page 2 holds only the remaining, oldest attempt.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(2, 2, "")).DataAcesso.Day);

            // Zero page and zero page size return all matches, and the text filters on a fragment
            // of the user name.
            var norte = dal.DevolveRegistos(0, 0, "norte");
            Assert.Equal(2, norte.Count);
            // TotalLinhas reflects the filtered count of 2, not the table's 3.
            Assert.All(norte, a => Assert.Equal(2, a.TotalLinhas));
            // The id is a 36-character string, the length of a hyphenated GUID, and is not set by
            // the model above.
            Assert.Equal(36, norte[0].Id.Length);
        }
    }
}
