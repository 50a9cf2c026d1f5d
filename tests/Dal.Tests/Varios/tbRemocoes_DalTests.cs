/*
 * Checks that tbRemocoes_Dal.AdicionaRegisto writes a removal record with its date and time,
 * document type, total and paid flag. It also checks that an unreachable database makes the method
 * return false with an "Erro - " message instead of throwing.
 */
using System;
using System.Data;
using Dal.GestocHistorico;
using Model.GestocHistorico;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbRemocoes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbRemocoes_DalTests));

        [Fact]
        public void AdicionaRegisto_GravaARemocao()
        {
            // A date with hours, minutes and seconds checks that the time survives the round trip.
            var modelo = new tbRemocoes_Model
            {
                dhData = new DateTime(2024, 2, 3, 4, 5, 6), teDocumento_tipo = "FT", inDocumento_Numero = 77, byOperador = 2,
                dhData_Documento = new DateTime(2024, 1, 31), inEntidade = 15, moTotal = 123.45m, loLiquidado = true
            };
            Assert.True(new tbRemocoes_Dal(cs).AdicionaRegisto(modelo, out var mensagem), mensagem);
            Assert.Equal("OK", mensagem);

            // Reads the row straight from the table by its document number.
            var linha = new Connection(cs).GetRegistos("SELECT * FROM tbRemocoes WHERE inDocumento_Numero = 77").Tables[0].Rows[0];
            Assert.Equal("FT", linha["teDocumento_tipo"]);
            Assert.Equal(new DateTime(2024, 2, 3, 4, 5, 6), linha["dhData"]);
            Assert.Equal(123.45m, linha["moTotal"]);
            Assert.Equal(true, linha["loLiquidado"]);
        }

        [Fact]
        public void AdicionaRegisto_ErroDaBaseDeDados_DevolveMensagem()
        {
            // Port 1 on the local address, a one-second timeout and no pooling make the connection
            // fail quickly.
            var semBaseDados = new tbRemocoes_Dal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            // An empty model is enough because the connection fails.
            Assert.False(semBaseDados.AdicionaRegisto(new tbRemocoes_Model(), out var mensagem));
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
