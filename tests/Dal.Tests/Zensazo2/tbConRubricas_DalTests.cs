/*
 * Adds two accounting headings with caller-chosen codes, reads them by code and as a full list,
 * and checks that reusing a code makes the add fail. The failure is reported through the returned
 * false and the out message, not through an exception.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbConRubricas_DalTests
    {
        private readonly tbConRubricas_Dal dal = new tbConRubricas_Dal(StandIn.ConnectionString(nameof(tbConRubricas_DalTests)));

        [Fact]
        public void ConRubricas_AdicionaListaEDuplicadoDevolveErro()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbConRubricas_DevolveRegistos.sql");
            Assert.True(dal.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 3, teDescricao = "Combustíveis", loDebito = true, nuIva_Taxa = 23, teConta = "6241" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 4, teDescricao = "Vendas" }, out mensagem), mensagem);

            // Code 3 returns one row with the debit flag and the 23 VAT rate as saved.
            var rubrica = Assert.Single(dal.DevolveRegistos(3, ficheiro));
            Assert.Equal("Combustíveis", rubrica.teDescricao);
            Assert.True(rubrica.loDebito);
            Assert.Equal(23m, rubrica.nuIva_Taxa);
            // Code 0 returns both headings.
            Assert.Equal(2, dal.DevolveRegistos(0, ficheiro).Count);

            Assert.False(dal.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 3, teDescricao = "Outra" }, out mensagem));
            // The message for a failed add starts with "Erro - ".
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
