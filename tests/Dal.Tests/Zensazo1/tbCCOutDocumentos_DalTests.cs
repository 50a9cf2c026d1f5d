/*
 * Seeds two other-account document types and checks DevolveRegistos by code and by description. It
 * then changes ODC's numerator and external number through AlteraRegisto and reads them back.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCOutDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCOutDocumentos_DalTests));

        [Fact]
        public void Documentos_FiltraEAlteraNumerador()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCCOutDocumentos (teCodigo, teDescricao, inNumerador) VALUES ('ODC', 'Outro débito', 1), ('OCR', 'Outro crédito', 9)");
            var dal = new tbCCOutDocumentos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCCOutDocumentos_DevolveRegistos.sql");

            // An empty code and description return both types, OCR before ODC.
            Assert.Equal(new[] { "OCR", "ODC" }, dal.DevolveRegistos("", "", ficheiro).Select(d => d.teCodigo));
            var odc = Assert.Single(dal.DevolveRegistos("", "Outro débito", ficheiro));
            odc.inNumerador = 2;
            odc.teNumExterno = "ODC/2";
            Assert.True(dal.AlteraRegisto(odc, out var mensagem), mensagem);
            // Code ODC with a null description finds the updated row with the new values.
            var lido = Assert.Single(dal.DevolveRegistos("ODC", null, ficheiro));
            Assert.Equal(2, lido.inNumerador);
            Assert.Equal("ODC/2", lido.teNumExterno);
        }
    }
}
