/*
 * Adds two cash movements, reads them back by document and by movement type, then deletes one. The
 * first movement carries every field asserted later, including a date. The second is kept minimal
 * and only shows ordering and what survives the delete.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbConMovimentos_DalTests
    {
        private readonly tbConMovimentos_Dal dal = new tbConMovimentos_Dal(StandIn.ConnectionString(nameof(tbConMovimentos_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbConMovimentos_DevolveRegistos.sql");

        [Fact]
        public void ConMovimentos_AdicionaListaApaga()
        {
            Assert.True(dal.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1, teDescricao = "Recebimento", moCredito = 123.45m, loCaixa = true, teDocTipo = "FA", inDocNumero = 77, dhData = new DateTime(2024, 3, 4) }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 2, teDescricao = "Pagamento", moDebito = 10m, teDocTipo = "FC", inDocNumero = 5 }, out mensagem), mensagem);

            // An empty movement type and 0, combined with document 77 and type FA, must single out
            // the first movement.
            var movimento = Assert.Single(dal.DevolveRegistos("", 0, 77, "FA", lista));
            Assert.Equal("Recebimento", movimento.teDescricao);
            Assert.Equal(123.45m, movimento.moCredito);
            Assert.True(movimento.loCaixa);
            Assert.Equal(new DateTime(2024, 3, 4), movimento.dhData);
            // Filtering by CX alone returns both movements, ordered by movement number.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos("CX", 0, 0, "", lista).Select(m => m.inMovNumero));

            Assert.True(dal.ApagaRegisto(movimento, out mensagem), mensagem);
            // Deleting through the model that was read back removes only movement 1.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos("CX", 0, 0, "", lista)).inMovNumero);
        }
    }
}
