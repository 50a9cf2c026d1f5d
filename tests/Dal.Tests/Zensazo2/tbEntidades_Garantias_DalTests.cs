/*
 * Runs a warranty entity through add, read, update and delete. AdicionaRegisto returns the new
 * code, so the second add is expected to return that code plus one.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbEntidades_Garantias_DalTests
    {
        private readonly tbEntidades_Garantias_Dal dal = new tbEntidades_Garantias_Dal(StandIn.ConnectionString(nameof(tbEntidades_Garantias_DalTests)));

        [Fact]
        public void EntidadesGarantias_AdicionaAtualizaApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbEntidades_Garantias_DevolveRegistos.sql");
            var codigo = dal.AdicionaRegisto(new tbEntidades_Garantias_Model { teDesignacao = "Bosch" }, out var mensagem);
            Assert.True(codigo > 0, mensagem);
            Assert.Equal(codigo + 1, dal.AdicionaRegisto(new tbEntidades_Garantias_Model { teDesignacao = "Valeo" }, out mensagem));

            // Reading by the returned code gives one row with the saved name.
            var entidade = Assert.Single(dal.DevolveRegistos(codigo, ficheiro));
            Assert.Equal("Bosch", entidade.teDesignacao);
            entidade.teDesignacao = "Bosch Car Service";
            Assert.True(dal.AtualizaRegisto(entidade, out mensagem), mensagem);
            Assert.Equal("Bosch Car Service", dal.DevolveRegistos(codigo, ficheiro)[0].teDesignacao);

            // The delete takes the code, not the model.
            Assert.True(dal.ApagaRegisto(codigo, out mensagem), mensagem);
            // Code 0 lists everything that remains, now only Valeo.
            Assert.Equal("Valeo", Assert.Single(dal.DevolveRegistos(0, ficheiro)).teDesignacao);
        }
    }
}
