/*
 * Writes two temporary files as the signatures of the customer and of the person responsible, and
 * passes them to tbTemp_Assinaturas_Documentos_Dal.CriaRegistoTemporario for document OR 5. It
 * then checks the stored images and the data-transfer authorisation flag of a seeded vehicle.
 */
using System.IO;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTemp_Assinaturas_Documentos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTemp_Assinaturas_Documentos_DalTests));

        [Fact]
        public void Assinaturas_GravaImagensDosFicheirosEAutorizaViatura()
        {
            // The sale header's teProcesso and the vehicle's teMatricula share the plate
            // "AA-00-BB". The test expects the boolean argument to set that vehicle's
            // loAutorizo_Transmissao_Dados.
            Bd.Sql(cs, "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso) VALUES ('OR', 5, 'AA-00-BB'); " +
                "INSERT INTO tbViaturas (teMatricula, loAutorizo_Transmissao_Dados) VALUES ('AA-00-BB', 0)");
            var cliente = Path.GetTempFileName();
            var responsavel = Path.GetTempFileName();
            File.WriteAllBytes(cliente, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(responsavel, new byte[] { 9, 8 });
            var dal = new tbTemp_Assinaturas_Documentos_Dal(cs);

            Assert.True(dal.CriaRegistoTemporario(5, "OR", cliente, responsavel, false, out var msg), msg);
            // With false, the flag stays as seeded, and GetValor returns it as the text "False".
            Assert.Equal("False", new Connection(cs).GetValor("SELECT loAutorizo_Transmissao_Dados FROM tbViaturas"));
            // Rewriting the customer file before the second call shows that the image is read from
            // the file when the call runs.
            File.WriteAllBytes(cliente, new byte[] { 4, 5 });
            Assert.True(dal.CriaRegistoTemporario(5, "OR", cliente, responsavel, true, out msg), msg);

            // A second call for the same document still leaves one row. It holds the new customer
            // bytes {4, 5} and the unchanged responsible-person bytes, and the flag now reads
            // "True".
            var linha = Assert.Single(new Connection(cs).GetRegistos("SELECT imImagem, imImagemResponsavel FROM tbTemp_Assinaturas_Documentos").Tables[0].Rows.Cast<System.Data.DataRow>());
            Assert.Equal(new byte[] { 4, 5 }, (byte[])linha["imImagem"]);
            Assert.Equal(new byte[] { 9, 8 }, (byte[])linha["imImagemResponsavel"]);
            Assert.Equal("True", new Connection(cs).GetValor("SELECT loAutorizo_Transmissao_Dados FROM tbViaturas"));
        }
    }
}
