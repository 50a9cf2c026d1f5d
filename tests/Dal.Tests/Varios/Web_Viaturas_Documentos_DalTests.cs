/*
 * Checks that Web_Viaturas_Documentos_Dal adds documents to vehicle trips, lists them by trip
 * (second argument) or by document number (first), and that AlteraRegisto can move a document to
 * another trip and record a transfer plate.
 */
using System.Linq;
using Dal.PelneRex;
using Model.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viaturas_Documentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viaturas_Documentos_DalTests));

        [Fact]
        public void Documentos_NovoAlteraELista()
        {
            var dal = new Web_Viaturas_Documentos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viaturas_Documentos_DevolveRegistos.sql");
            var id = dal.AdicionaRegisto(new Web_Viatura_Documentos_Model { byRegisto_Viatura = 3, inDocumento_Numero = 15, teDocumento_Tipo = "GT" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            dal.AdicionaRegisto(new Web_Viatura_Documentos_Model { byRegisto_Viatura = 4, inDocumento_Numero = 16, teDocumento_Tipo = "GT" }, out mensagem);

            var documento = Assert.Single(dal.DevolveRegistos(0, 3, ficheiro));
            Assert.Equal(15, documento.inDocumento_Numero);
            Assert.Equal("GT", documento.teDocumento_Tipo);

            // Moving document 15 from trip 3 to trip 4 must leave trip 4 with both documents.
            documento.byRegisto_Viatura = 4;
            documento.teMatricula_Transbordo = "99-XX-99";
            Assert.True(dal.AlteraRegisto(documento, out mensagem), mensagem);
            // The list for trip 4 comes back in document-number order, 15 then 16.
            Assert.Equal(new[] { 15, 16 }, dal.DevolveRegistos(0, 4, ficheiro).Select(x => x.inDocumento_Numero));
            // A lookup by the id from AdicionaRegisto shows that the transfer plate was saved.
            Assert.Equal("99-XX-99", Assert.Single(dal.DevolveRegistos(id, 0, ficheiro)).teMatricula_Transbordo);
        }
    }
}
