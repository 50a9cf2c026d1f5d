/*
 * Checks tbViaturas_Garantias_Dal by inserting two warranties, then the first again to provoke an
 * error. It reads them by plate, or all at once with an empty plate, and deletes the first using
 * the model it was read into.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Garantias_DalTests
    {
        [Fact]
        public void Garantias_InsereListaApaga()
        {
            var dal = new tbViaturas_Garantias_Dal(StandIn.ConnectionString("Z5_Viaturas_Garantias"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Garantias_DevolveRegistos.sql");
            var garantia = new tbViaturas_Garantias_Model { inEntidade = 4, inPeriodo = 24, teMatricula = "AA-11-BB" };
            Assert.True(dal.InsereRegisto(garantia, out var mensagem), mensagem);
            Assert.True(dal.InsereRegisto(new tbViaturas_Garantias_Model { inEntidade = 5, inPeriodo = 12, teMatricula = "CC-22-DD" }, out mensagem), mensagem);
            // Inserting the same warranty again is expected to fail and report a message beginning
            // Erro -.
            Assert.False(dal.InsereRegisto(garantia, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);

            var lida = Assert.Single(dal.DevolveRegistos("AA-11-BB", ficheiro));
            Assert.Equal(4, lida.inEntidade);
            Assert.Equal(24, lida.inPeriodo);
            Assert.Equal(2, dal.DevolveRegistos("", ficheiro).Count);

            // Besides the success flag, the test checks the exact confirmation message returned on
            // deletion.
            Assert.True(dal.ApagaRegisto(lida, out mensagem));
            Assert.Equal("Registo apagado com sucesso!", mensagem);
            Assert.Empty(dal.DevolveRegistos("AA-11-BB", ficheiro));
        }
    }
}
