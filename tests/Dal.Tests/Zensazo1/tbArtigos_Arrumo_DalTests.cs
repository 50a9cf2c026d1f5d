/*
 * Tests tbArtigos_Arrumo_Dal through an add, read, update and delete cycle keyed by article,
 * warehouse and location. It also checks that adding the same key twice fails with an "Erro - "
 * message. DevolveRegisto returns null when no row matches, which is how the test detects the
 * delete and the wrong warehouse.
 */
using System;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArtigos_Arrumo_DalTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own data access object.
        /// </summary>
        private readonly tbArtigos_Arrumo_Dal dal = new tbArtigos_Arrumo_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbArtigos_Arrumo_DalTests)));

        [Fact]
        public void Arrumo_AdicionaLeAtualizaApaga()
        {
            var arrumo = new tbArtigos_Arrumo_Model { byArmazem = 1, inArtigo = 50, inLocalizacao = 3, loPrincipal = true, dhData_Alteracao = new DateTime(2024, 3, 4), nuStock = 2.5 };
            Assert.True(dal.AdicionaRegisto(arrumo, out var mensagem), mensagem);

            // The arguments are article, warehouse and location, as the null result for warehouse
            // 2 shows.
            var lido = dal.DevolveRegisto(50, 1, 3);
            Assert.True(lido.loPrincipal);
            Assert.Equal(2.5, lido.nuStock);
            Assert.Equal(new DateTime(2024, 3, 4), lido.dhData_Alteracao);
            Assert.Null(dal.DevolveRegisto(50, 2, 3));

            arrumo.nuStock = 7;
            Assert.True(dal.AtualizaRegisto(arrumo, out mensagem), mensagem);
            // The same model with a new stock value is written back and found again by its key
            // fields.
            Assert.Equal(7, dal.DevolveRegisto(50, 1, 3).nuStock);

            Assert.True(dal.ApagaRegisto(arrumo, out mensagem), mensagem);
            Assert.Null(dal.DevolveRegisto(50, 1, 3));
        }

        [Fact]
        public void Arrumo_ChaveRepetida_DevolveErro()
        {
            var arrumo = new tbArtigos_Arrumo_Model { byArmazem = 2, inArtigo = 60, inLocalizacao = 1, dhData_Alteracao = DateTime.Today };
            Assert.True(dal.AdicionaRegisto(arrumo, out var mensagem), mensagem);
            // A second insert of the same key returns false instead of throwing.
            Assert.False(dal.AdicionaRegisto(arrumo, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
