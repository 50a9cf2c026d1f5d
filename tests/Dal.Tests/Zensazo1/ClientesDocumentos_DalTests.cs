/*
 * Checks that ClientesDocumentos_Dal.DocumentosUltimos15Dias groups sales headers by day, counting
 * and summing only the requested document types. Yesterday gets two FT and one NC. One FT forty
 * days back falls outside the window.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class ClientesDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(ClientesDocumentos_DalTests));

        /// <summary>
        /// Inserts a minimal header through parameters, so the date is passed as a DateTime and not
        /// as text.
        /// </summary>
        private static void Venda(string tipo, int numero, decimal total, DateTime data) =>
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, moTotal_Liquido, dhData_Emissao) VALUES (@tipo, @n, @t, @d)",
                new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@tipo", tipo), new Connection.ParametrosSql("@n", numero),
                    new Connection.ParametrosSql("@t", total), new Connection.ParametrosSql("@d", data) });

        [Fact]
        public void DocumentosUltimos15Dias_AgrupaPorDiaOsTiposPedidos()
        {
            var ontem = DateTime.Today.AddDays(-1);
            Venda("FT", 1, 10m, ontem.AddHours(9));
            Venda("FT", 2, 15m, ontem.AddHours(17));
            Venda("NC", 1, 5m, ontem.AddHours(10));
            Venda("FT", 3, 99m, DateTime.Today.AddDays(-40));

            // The argument "FT;" asks for type FT only, so the NC and the old FT are left out.
            // That gives one day with 2 documents and a total of 10 + 15 = 25.
            var dias = new ClientesDocumentos_Dal(cs).DocumentosUltimos15Dias(StandIn.Ficheiro("Querys/ClientesDocumentos_DocumentosUltimos15Dias.sql"), "FT;");
            var dia = Assert.Single(dias);
            // dhData is the day without a time, although the documents carry hours.
            Assert.Equal(ontem, dia.dhData);
            Assert.Equal(2, dia.inDocumentos);
            Assert.Equal(25m, dia.moTotal);
        }
    }
}
