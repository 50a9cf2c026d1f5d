/*
 * Checks Fornecedores_Dal's supplier purchase rankings against three purchase headers that the
 * static constructor seeds once. Supplier 5 has 300 now. Supplier 6 has 200 now and 250 nine
 * months back. The top list covers the last six months, and the comparative list splits each
 * supplier into current and previous half-years.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class Fornecedores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(Fornecedores_DalTests));
        /// <summary>
        /// Builds a query file path under Querys.
        /// </summary>
        private static string Q(string nome) => StandIn.Ficheiro("Querys/" + nome);

        static Fornecedores_DalTests()
        {
            Compra(1, 5, "Peças Norte", 300m, DateTime.Now);
            Compra(2, 6, "Óleos Sul", 200m, DateTime.Now);
            Compra(3, 6, "Óleos Sul", 250m, DateTime.Now.AddMonths(-9));
        }

        /// <summary>
        /// Inserts a VFA purchase header through parameters.
        /// </summary>
        private static void Compra(int numero, int fornecedor, string nome, decimal total, DateTime data) =>
            new Connection(cs).SetExecuta("INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inFornecedor, teNome, moTotal_Liquido, dhData_Emissao) VALUES ('VFA', @n, @f, @nome, @t, @d)",
                new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@n", numero), new Connection.ParametrosSql("@f", fornecedor),
                    new Connection.ParametrosSql("@nome", nome), new Connection.ParametrosSql("@t", total), new Connection.ParametrosSql("@d", data) });

        [Fact]
        public void TopCompras_UltimosSeisMesesEComparativo()
        {
            var dal = new Fornecedores_Dal(cs);
            // A limit of 1 keeps only the largest recent total: supplier 5, with 300 against 200.
            var top = dal.TopComprasUltimos6Meses(Q("Fornecedores_TopComprasUltimos6Meses.sql"), 1);
            Assert.Equal(5, Assert.Single(top).inFornecedor);
            Assert.Equal(300m, top[0].moTotal);

            // A limit of 10 is above the supplier count, so supplier 6 is present. Its purchase
            // from nine months back lands in the previous half.
            var sul = dal.TopComprasUltimos6MesesComparativo(Q("Fornecedores_TopComprasUltimos6MesesComparativo.sql"), 10).Single(f => f.inFornecedor == 6);
            // The accented name comes back unchanged.
            Assert.Equal("Óleos Sul", sul.teNome);
            Assert.Equal(200m, sul.moTotal_Atual);
            Assert.Equal(250m, sul.moTotal_Anterior);
        }
    }
}
