/*
 * Covers the SMS proposal motive table, whose reads take code, page number, page size and query
 * file. Two motives are added with codes 1 and 2. The second is paged, renamed and deleted, and
 * the first must remain.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Propostas_SMS_Motivos_DalTests
    {
        [Fact]
        public void Motivos_AdicionaPaginaAlteraApaga()
        {
            var dal = new tbViaturas_Propostas_SMS_Motivos_Dal(StandIn.ConnectionString("Z5_Viaturas_Propostas_SMS_Motivos"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Propostas_SMS_Motivos_DevolveRegistos.sql");
            Assert.Equal(1, dal.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDesignacao = "Revisão" }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDesignacao = "Inspeção" }, out mensagem));

            // With no code and null paging, every motive comes back in insert order.
            Assert.Equal(new[] { "Revisão", "Inspeção" }, dal.DevolveRegistos(0, null, null, ficheiro).Select(m => m.teDesignacao));
            // Page 2 of size 1 gives the second motive, while Total still reports both rows.
            var pagina = Assert.Single(dal.DevolveRegistos(0, 2, 1, ficheiro));
            Assert.Equal("Inspeção", pagina.teDesignacao);
            Assert.Equal(2, pagina.Total);

            var motivo = Assert.Single(dal.DevolveRegistos(2, null, null, ficheiro));
            motivo.teDesignacao = "IPO";
            Assert.True(dal.AlteraRegisto(motivo, out mensagem), mensagem);
            Assert.Equal("IPO", Assert.Single(dal.DevolveRegistos(2, null, null, ficheiro)).teDesignacao);
            Assert.True(dal.ApagaRegisto(2, out mensagem), mensagem);
            // After deleting code 2, only motive 1 is left.
            Assert.Single(dal.DevolveRegistos(0, null, null, ficheiro));
        }
    }
}
