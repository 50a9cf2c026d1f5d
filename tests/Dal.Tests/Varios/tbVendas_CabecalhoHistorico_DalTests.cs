/*
 * Checks that tbVendas_CabecalhoHistorico_Dal.AdicionaRegisto inserts a sales header into
 * tbVendas_Cabecalhos and returns a change code. The next insert returns that code plus one. The
 * same model is reused with a new document number for the second insert, then the first row is
 * read back and compared column by column.
 */
using System;
using Dal.GestocHistorico;
using Model.GestocHistorico;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbVendas_CabecalhoHistorico_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_CabecalhoHistorico_DalTests));

        [Fact]
        public void AdicionaRegisto_GravaOCabecalho_ComOCodigoDeAlteracaoSeguinte()
        {
            var dal = new tbVendas_CabecalhoHistorico_Dal(cs);
            var modelo = new tbVendas_CabecalhoHistorico_Model
            {
                teDocumento_Tipo = "FT", inDocumento_Numero = 501, teNome = "Oficina Central", dhData_Emissao = new DateTime(2023, 11, 5),
                moTotal_Liquido = 246m, loLiquidado = true, inRota = 4, teProcesso = "AA-00-BB"
            };
            // The returned code is kept to compare with the stored inCodigo_Alteracao and with the
            // second call's result.
            var codigo = dal.AdicionaRegisto(modelo, out var mensagem);
            Assert.Equal("OK", mensagem);
            // Only the document number changes, so the two rows can be told apart by it.
            modelo.inDocumento_Numero = 502;
            Assert.Equal(codigo + 1, dal.AdicionaRegisto(modelo, out mensagem));

            // The row is read directly by document number so that its columns can be compared with
            // the model.
            var linha = new Connection(cs).GetRegistos("SELECT * FROM tbVendas_Cabecalhos WHERE inDocumento_Numero = 501").Tables[0].Rows[0];
            Assert.Equal(codigo, linha["inCodigo_Alteracao"]);
            Assert.Equal("Oficina Central", linha["teNome"]);
            Assert.Equal(new DateTime(2023, 11, 5), linha["dhData_Emissao"]);
            Assert.Equal(246m, linha["moTotal_Liquido"]);
            Assert.Equal(true, linha["loLiquidado"]);
            Assert.Equal(4, linha["inRota"]);
        }
    }
}
