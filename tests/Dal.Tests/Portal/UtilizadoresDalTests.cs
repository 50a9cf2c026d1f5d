/*
 * Tests the users data access class against a database of its own. One client row is inserted, two
 * users are added through Novo, and then one test looks users up, lists, updates and deletes them.
 * Each step relies on the rows the earlier steps left.
 */
using System;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class UtilizadoresDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(UtilizadoresDalTests));
        private readonly UtilizadoresDal dal = new UtilizadoresDal(cs);

        /// <summary>
        /// Adds a user with fixed fields for client 5 and fails with the returned message when
        /// AdicionaRegisto reports false. Only the login, tax number and confirmed flag vary
        /// between calls.
        /// </summary>
        private void Novo(string utilizador, string nif, bool confirmada) =>
            Assert.True(dal.AdicionaRegisto(new UtilizadoresModel { Utilizador = utilizador, SenhaAcesso = "s", IdCliente = 5, NifRegisto = nif, Nome = "Ana d'Oliveira", Morada = "Rua A", Localidade = "Aveiro", CodigoPostal = "3800-001", ContaConfirmada = confirmada, Ativo = true, DataCriacao = new DateTime(2024, 1, 2, 3, 4, 5) }, out var mensagem), mensagem);

        [Fact]
        public void Utilizadores_AdicionaProcuraAlteraApaga()
        {
            // Client 5 must exist first, because the test expects DevolveUtilizador to fill
            // NomeCliente from this row.
            new Connection(cs).SetExecuta("INSERT INTO tbClientes (inCodigo, teNome, loInactivo) VALUES (5, 'Oficina Central', 0)");
            Novo("AA-11-BB", "123", true);
            Novo("AA-22-CC", "456", false);
            // Adding an existing login again must return false, with a message that mentions the
            // primary key.
            Assert.False(dal.AdicionaRegisto(new UtilizadoresModel { Utilizador = "AA-22-CC" }, out var repetido));
            Assert.Contains("PRIMARY KEY", repetido);

            var utilizador = dal.DevolveUtilizador("AA-11-BB");
            Assert.Equal("Ana d'Oliveira", utilizador.Nome);
            Assert.Equal("Oficina Central", utilizador.NomeCliente);
            Assert.Equal("Aveiro", utilizador.Localidade);
            Assert.Equal("3800-001", utilizador.CodigoPostal);
            Assert.True(utilizador.ContaConfirmada);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), utilizador.DataCriacao);
            Assert.Equal(5, dal.DevolveIdCliente("AA-11-BB"));
            Assert.True(dal.ExisteRegisto("AA-22-CC"));
            Assert.True(dal.ExisteRegistoNif("456"));
            Assert.False(dal.ExisteRegistoNif("789"));

            // Both logins start with "AA-". A null flag returns both users, while false leaves
            // only the one added with ContaConfirmada false.
            Assert.Equal(2, dal.DevolveUtilizadores("AA-", null).Count);
            Assert.Equal("AA-22-CC", Assert.Single(dal.DevolveUtilizadores("AA-", false)).Utilizador);

            utilizador.Telemovel = "912345678";
            utilizador.Validado = true;
            Assert.True(dal.AlteraRegisto(utilizador, out var mensagem), mensagem);
            // Reads the user back so the asserts check the stored values rather than the object
            // just changed.
            utilizador = dal.DevolveUtilizador("AA-11-BB");
            Assert.Equal("912345678", utilizador.Telemovel);
            Assert.True(utilizador.Validado);

            Assert.True(dal.ApagaRegisto(utilizador, out mensagem), mensagem);
            Assert.False(dal.ExisteRegisto("AA-11-BB"));
        }
    }
}
