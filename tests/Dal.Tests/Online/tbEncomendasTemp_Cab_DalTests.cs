/*
 * Checks temporary order headers: creation, filtering by Id, customer, warehouse, user and
 * document type, and deletion.
 */
using System.Linq;
using Dal.GestocOnline.Model.Encomendas;
using Dal.ZensazoOnline.Data.Encomendas.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbEncomendasTemp_Cab_DalTests
    {
        private readonly tbEncomendasTemp_Cab_Dal dal = new tbEncomendasTemp_Cab_Dal(StandIn.ConnectionString(nameof(tbEncomendasTemp_Cab_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbEncomendasTemp_Cab_DevolveRegistos.sql");

        /// <summary>
        /// Inserts a header with fixed address and seller data, requires a positive new Id and
        /// returns it; here the out Id comes before the message.
        /// </summary>
        private int Novo(string utilizador, int cliente, int armazem, string tipo)
        {
            Assert.True(dal.NovoCabecalho(new tbEncomendasTemp_Cab_Model
            {
                Utilizador = utilizador, IdCliente = cliente, TipoDocumento = tipo, Nome = "Cliente " + cliente, Morada = "Rua A",
                LocalidadePostal = "Porto", CodigoPostal = "4000-001", Nif = "500100200", IdTipo = 1, IdVendedor = 3, IdArmazem = armazem
            }, out var id, out var mensagem), mensagem);
            Assert.True(id > 0);
            return id;
        }

        [Fact]
        public void Cabecalhos_NovoFiltraApaga()
        {
            var id = Novo("ana", 10, 1, "ENC");
            var outro = Novo("ana", 11, 2, "ENC");
            var terceiro = Novo("rui", 10, 1, "ORC");

            // Arguments are Id, customer, warehouse, user and document type; zeros and empty
            // strings leave a filter off.
            var cabecalho = Assert.Single(dal.DevolveRegistos(id, 0, 0, "", "", ficheiro));
            Assert.Equal("Cliente 10", cabecalho.Nome);
            Assert.Equal("4000-001", cabecalho.CodigoPostal);
            Assert.Equal(3, cabecalho.IdVendedor);

            // Both of ana's headers are returned in creation order.
            Assert.Equal(new[] { id, outro }, dal.DevolveRegistos(0, 0, 0, "ana", "", ficheiro).Select(c => c.Id));
            Assert.Equal(terceiro, Assert.Single(dal.DevolveRegistos(0, 10, 1, "", "ORC", ficheiro)).Id);
            // The filters combine: outro belongs to customer 11, so asking for it with customer 10
            // returns nothing.
            Assert.Empty(dal.DevolveRegistos(outro, 10, 0, "", "", ficheiro));

            Assert.True(dal.ApagaRegisto(id, out var mensagem), mensagem);
            // Of the three headers, two remain after one is deleted.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, "", "", ficheiro).Count);
        }
    }
}
