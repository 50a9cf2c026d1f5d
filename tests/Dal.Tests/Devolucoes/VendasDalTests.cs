/*
 * Seeds two document types and four sales headers. DevolveVendasDocumento is expected to total
 * moTotal_Liquido per type for the calendar day of the given date, ignoring its 15:00 time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Notificacoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class VendasDalTests
    {
        private static readonly string bd = StandIn.ConnectionString("Notificacoes_VendasDalTests");

        [Fact]
        public void Vendas_TotalPorTipoDeDocumentoDoDia()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao) VALUES ('FT', 'Fatura'), ('NC', 'Nota de crédito');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('FT', 1, '2024-03-05 09:00:00', 100.5), ('FT', 2, '2024-03-05 23:59:59', 20), ('NC', 3, '2024-03-05 12:00:00', -10), ('FT', 4, '2024-03-06 00:00:00', 999)",
                new List<Connection.ParametrosSql>());

            var vendas = new Dal.Notificacoes.VendasDal(bd).DevolveVendasDocumento(new DateTime(2024, 3, 5, 15, 0, 0)).OrderBy(x => x.Codigo).ToList();
            // FT on 5 March sums 100.5 and 20, including the 23:59:59 row, to 120.5; the FT at
            // midnight on 6 March is left out.
            Assert.Equal(("FT", "Fatura", 120.5m), (vendas[0].Codigo, vendas[0].Descricao, vendas[0].Total));
            Assert.Equal(("NC", -10m), (vendas[1].Codigo, vendas[1].Total));
            Assert.Equal(2, vendas.Count);
        }
    }
}
