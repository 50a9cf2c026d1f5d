/*
 * Checks the client ranking queries of Clientes_Dal: top sales over the last six months, top sales
 * in the current year, and the current six months compared with the six before. A static
 * constructor seeds four invoices once for the class. Client 10 has one invoice now and one eight
 * months back. Clients 20 and 30 have one invoice each now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class Clientes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(Clientes_DalTests));
        /// <summary>
        /// Builds a query file path under Querys.
        /// </summary>
        private static string Q(string nome) => StandIn.Ficheiro("Querys/" + nome);

        /// <summary>
        /// Runs once before the first test, so both tests share the same four rows.
        /// </summary>
        static Clientes_DalTests()
        {
            var hoje = DateTime.Now;
            Venda(1, 10, "Auto Silva", 100m, hoje);
            // An invoice eight months back is outside the last six months but inside the earlier
            // half-year of the comparison.
            Venda(2, 10, "Auto Silva", 50m, hoje.AddMonths(-8));
            Venda(3, 20, "Oficina Sousa", 120m, hoje);
            Venda(4, 30, "Pneus Lda", 30m, hoje);
        }

        private static void Venda(int numero, int cliente, string nome, decimal total, DateTime data) =>
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teNome, moTotal_Liquido, dhData_Emissao) VALUES ('FT', @n, @c, @nome, @t, @d)",
                new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@n", numero), new Connection.ParametrosSql("@c", cliente),
                    new Connection.ParametrosSql("@nome", nome), new Connection.ParametrosSql("@t", total), new Connection.ParametrosSql("@d", data) });

        [Fact]
        public void TopVendas_OrdenaPeloTotalELimita()
        {
            var dal = new Clientes_Dal(cs);
            // With a limit of 2 and recent totals of 120, 100 and 30, the two largest are kept:
            // client 20, then client 10.
            var top = dal.TopVendasUltimos6Meses(Q("Clientes_TopVendasUltimos6Meses.sql"), 2);
            Assert.Equal(new[] { 20, 10 }, top.Select(c => c.inCliente));
            Assert.Equal(120m, top[0].moTotal);
            Assert.Equal("Oficina Sousa", top[0].teNome);

            // A limit of 0 returns all three clients. The count is by client, so client 10 appears
            // once.
            Assert.Equal(3, dal.TopVendasAnoAtual(Q("Clientes_TopVendasAnoAtual.sql"), 0).Count);
        }

        [Fact]
        public void TopVendasComparativo_SeparaOsDoisSemestres()
        {
            // Client 10's current total is the recent 100, and its previous total is the 50 from
            // eight months back.
            var silva = new Clientes_Dal(cs).TopVendasUltimos6MesesComparativo(Q("Clientes_TopVendasUltimos6MesesComparativo.sql"), 0)
                .Single(c => c.inCliente == 10);
            Assert.Equal(100m, silva.moTotal_Atual);
            Assert.Equal(50m, silva.moTotal_Anterior);
        }
    }
}
