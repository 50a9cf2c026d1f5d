/*
 * Tests tbWeb_DTiposIncidencia_Dal: creation with a day limit and a document type to generate,
 * listing by Id (0 for all), update of those two fields, and deletion. The type created with only
 * a description is still listed, giving a count of 2.
 */
using System.Linq;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DTiposIncidencia_DalTests
    {
        private readonly tbWeb_DTiposIncidencia_Dal dal = new tbWeb_DTiposIncidencia_Dal(StandIn.ConnectionString(nameof(tbWeb_DTiposIncidencia_DalTests)));

        [Fact]
        public void TiposIncidencia_NovoListaAlteraApaga()
        {
            Assert.True(dal.NovoTipoIncidencia(new tbWeb_DTiposIncidencia_Model { Descricao = "Garantia", LimiteDias = 30, Ativo = true, TipoDocumentoGerar = "NC" }, out var mensagem), mensagem);
            Assert.True(dal.NovoTipoIncidencia(new tbWeb_DTiposIncidencia_Model { Descricao = "Troca" }, out mensagem), mensagem);

            // Id 0 returns every type, so Garantia is picked by description.
            var garantia = dal.DevolveRegistos(0).Single(x => x.Descricao == "Garantia");
            Assert.Equal(30, garantia.LimiteDias);
            Assert.Equal("NC", garantia.TipoDocumentoGerar);
            Assert.True(garantia.Ativo);
            Assert.Equal(2, dal.DevolveRegistos(0).Count);

            garantia.LimiteDias = 60;
            garantia.TipoDocumentoGerar = "DV";
            Assert.True(dal.AlteraTipoIncidencia(garantia, out mensagem), mensagem);
            // Reading back by Id confirms that LimiteDias went from 30 to 60 and the document type
            // from NC to DV.
            var alterado = Assert.Single(dal.DevolveRegistos(garantia.Id));
            Assert.Equal(60, alterado.LimiteDias);
            Assert.Equal("DV", alterado.TipoDocumentoGerar);

            Assert.True(dal.ApagaTipoIncidencia(garantia.Id, out mensagem), mensagem);
            // After deletion, the lookup by Id returns an empty list rather than failing.
            Assert.Empty(dal.DevolveRegistos(garantia.Id));
        }
    }
}
