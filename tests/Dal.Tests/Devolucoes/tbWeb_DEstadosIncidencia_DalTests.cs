/*
 * Tests tbWeb_DEstadosIncidencia_Dal, which stores per-state, per-incidence-type settings:
 * pre-return generation, client and supplier credit, and stock transfer. It covers insertion,
 * filtering and paging with joined descriptions, lookup by user group, update and deletion. The
 * group link maps state 2 to group 5.
 */
using System.Collections.Generic;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DEstadosIncidencia_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DEstadosIncidencia_DalTests));
        private readonly tbWeb_DEstadosIncidencia_Dal dal = new tbWeb_DEstadosIncidencia_Dal(bd);

        [Fact]
        public void EstadosIncidencia_NovoFiltraPaginaPorGrupoAlteraApaga()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DEstados (Id, Descricao) VALUES (1, 'Aberta'), (2, 'Aprovada');" +
                "INSERT INTO tbWeb_DTiposIncidencia (Id, Descricao) VALUES (1, 'Garantia');" +
                "INSERT INTO tbWeb_DEstadosGruposUtilizador (Id, Estado, GruposUtilizador) VALUES (1, 2, 5)", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosIncidencia_Model { Estado = 2, TipoIncidencia = 1, GeraPreDevolucao = true, TipoDocumentoPreDevolucao = "PDV", GeraCreditoCliente = true }, out var mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosIncidencia_Model { Estado = 1, TipoIncidencia = 1 }, out mensagem), mensagem);

            // Filtering by state 2 returns the configured row. GeraCreditoFornecedor was never
            // set, so it reads back false.
            var aprovada = Assert.Single(dal.DevolveRegistos(0, 2, 0, null, null, out var total));
            Assert.Equal(("Aprovada", "Garantia", "PDV"), (aprovada.DescricaoEstado, aprovada.DescricaoTipoIncidencia, aprovada.TipoDocumentoPreDevolucao));
            Assert.True(aprovada.GeraPreDevolucao && aprovada.GeraCreditoCliente);
            Assert.False(aprovada.GeraCreditoFornecedor);

            // Both rows have type 1, so total is 2. Page 1 of size 1 holds the row with Estado 1.
            var pagina = dal.DevolveRegistos(0, 0, 1, 1, 1, out total);
            Assert.Equal(2, total);
            Assert.Equal(1, Assert.Single(pagina).Estado);
            // Group 5 reaches only state 2 through the link row, so the lookup returns the
            // approved-state setting.
            Assert.Equal(aprovada.Id, Assert.Single(dal.DevolveRegistos_GrupoUtilizador(1, 5)).Id);

            aprovada.TransfereStock = true;
            aprovada.TipoDocumentoTransfereStock = "TR";
            // The update persists the stock transfer flag and its document type, which are read
            // back by Id.
            Assert.True(dal.AlteraRegisto(aprovada, out mensagem), mensagem);
            var alterado = dal.DevolveRegistos(aprovada.Id, 0, 0, null, null, out total)[0];
            Assert.True(alterado.TransfereStock);
            Assert.Equal("TR", alterado.TipoDocumentoTransfereStock);

            Assert.True(dal.ApagaRegisto(aprovada.Id, out mensagem), mensagem);
            // Once the state 2 row is deleted, group 5 reaches nothing, because the state 1 row
            // has no group link.
            Assert.Empty(dal.DevolveRegistos_GrupoUtilizador(0, 5));
        }
    }
}
