/*
 * Exercises the customer-search log DAL. It inserts three searches by two customers and then
 * queries them through the SQL held in a query file. The queries combine paging with text filters
 * on user, customer name and search term, and with a date range. Each returned row carries the
 * total match count.
 */
using System;
using Dal.GestocOnline.Model.Artigos;
using Dal.ZensazoOnline.Data.Artigos.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbPesquisasClientes_DalTests
    {
        private readonly tbPesquisasClientes_Dal dal = new tbPesquisasClientes_Dal(StandIn.ConnectionString(nameof(tbPesquisasClientes_DalTests)));
        /// <summary>
        /// The path of the SQL file is passed into every DevolveRegistos call rather than stored in
        /// the DAL.
        /// </summary>
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbPesquisasClientes_DevolveRegistos.sql");

        /// <summary>
        /// The day of the month doubles as NumberRegistos, and the user name is derived from the
        /// customer id, so each row can be told apart in the assertions.
        /// </summary>
        private void Pesquisa(int cliente, string nome, string termo, int dia, bool comprado)
        {
            Assert.True(dal.AdicionaRegisto(new tbPesquisasClientes_Model
            {
                IdCliente = cliente, UtilizadorPesquisa = "loja" + cliente, NomeCliente = nome, TermoPesquisa = termo,
                Data = new DateTime(2024, 10, dia, 12, 0, 0), Comprado = comprado, Existe = true, NumeroRegistos = dia
            }, out var mensagem), mensagem);
        }

        [Fact]
        public void Pesquisas_AdicionaFiltraPagina()
        {
            Pesquisa(50, "Auto Reparadora Silva", "filtro oleo", 5, true);
            Pesquisa(60, "Oficina Central", "pastilhas", 6, false);
            Pesquisa(50, "Auto Reparadora Silva", "filtro ar", 7, false);

            // Empty text filters and DateTime.MinValue dates disable filtering. The newest search
            // comes first, and every row repeats the full match count of 3.
            var todas = dal.DevolveRegistos(1, 10, "", "", "", DateTime.MinValue, DateTime.MinValue, ficheiro);
            Assert.Equal(3, todas.Count);
            Assert.Equal("filtro ar", todas[0].TermoPesquisa);
            Assert.Equal(3, todas[0].TotalRegistos);

            // The three filters combine and match on fragments: a partial customer name and a
            // partial term narrow the result to the single oil-filter search.
            var oleo = Assert.Single(dal.DevolveRegistos(1, 10, "loja50", "Silva", "oleo", DateTime.MinValue, DateTime.MinValue, ficheiro));
            Assert.Equal(50, oleo.IdCliente);
            Assert.True(oleo.Comprado);
            Assert.True(oleo.Existe);
            Assert.Equal(5, oleo.NumeroRegistos);

            // The date window covers only the second and third searches. Page 2 with a page size
            // of 1 holds the older of the two, and the total counts just those 2.
            var pagina2 = Assert.Single(dal.DevolveRegistos(2, 1, "", "", "", new DateTime(2024, 10, 6), new DateTime(2024, 10, 8), ficheiro));
            Assert.Equal("pastilhas", pagina2.TermoPesquisa);
            Assert.Equal(2, pagina2.TotalRegistos);
        }
    }
}
