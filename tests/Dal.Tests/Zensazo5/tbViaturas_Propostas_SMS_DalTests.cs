/*
 * Covers the SMS proposal table: two inserts return codes 1 and 2, then come reads by motive, by
 * page and by code, an update and a delete. DevolveRegistos takes code, motive, page number and
 * page size. Null paging returns every match.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Propostas_SMS_DalTests
    {
        [Fact]
        public void PropostasSMS_AdicionaFiltraPaginaAlteraApaga()
        {
            var dal = new tbViaturas_Propostas_SMS_Dal(StandIn.ConnectionString("Z5_Viaturas_Propostas_SMS"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Propostas_SMS_DevolveRegistos.sql");
            Assert.Equal(1, dal.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 1, teMensagem = "Revisão marcada" }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 2, teMensagem = "Inspeção a expirar" }, out mensagem));

            // Motive 2 matches only the second proposal.
            Assert.Equal("Inspeção a expirar", Assert.Single(dal.DevolveRegistos(0, 2, null, null, ficheiro)).teMensagem);
            // Page 2 of size 1 is the second of the two rows; Total carries the unpaged count, 2.
            var pagina = Assert.Single(dal.DevolveRegistos(0, 0, 2, 1, ficheiro));
            Assert.Equal(2, pagina.inCodigo);
            Assert.Equal(2, pagina.Total);

            var proposta = Assert.Single(dal.DevolveRegistos(1, 0, null, null, ficheiro));
            proposta.teMensagem = "Revisão adiada";
            Assert.True(dal.AlteraRegisto(proposta, out mensagem), mensagem);
            Assert.Equal("Revisão adiada", Assert.Single(dal.DevolveRegistos(1, 0, null, null, ficheiro)).teMensagem);
            Assert.True(dal.ApagaRegisto(1, out mensagem));
            // On success ApagaRegisto reports exactly this message, and the test pins it.
            Assert.Equal("Registo apagado com sucesso!", mensagem);
            Assert.Empty(dal.DevolveRegistos(1, 0, null, null, ficheiro));
        }
    }
}
