/*
 * Tests tbWeb_DMotivosIncidencia_Dal: reasons belong to an incidence type, whose description is
 * joined in. The tests cover filtering by type, moving a reason to another type, and deletion.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DMotivosIncidencia_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DMotivosIncidencia_DalTests));
        private readonly tbWeb_DMotivosIncidencia_Dal dal = new tbWeb_DMotivosIncidencia_Dal(bd);

        [Fact]
        public void MotivosIncidencia_NovoFiltraPorTipoAlteraApaga()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DTiposIncidencia (Id, Descricao) VALUES (1, 'Garantia'), (2, 'Troca')", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoMotivoIncidencia(new tbWeb_DMotivosIncidencia_Model { Descricao = "Peça partida", TipoIncidencia = 1, Ativo = true }, out var mensagem), mensagem);
            Assert.True(dal.NovoMotivoIncidencia(new tbWeb_DMotivosIncidencia_Model { Descricao = "Pedido errado", TipoIncidencia = 2 }, out mensagem), mensagem);

            // Arguments are Id and incidence type. Type 1 holds only Peça partida, while type 0
            // below applies no filter and returns both.
            var partida = Assert.Single(dal.DevolveRegistos(0, 1));
            Assert.Equal("Peça partida", partida.Descricao);
            Assert.Equal("Garantia", partida.DescricaoTipoIncidencia);
            Assert.True(partida.Ativo);
            Assert.Equal(2, dal.DevolveRegistos(0, 0).Count);

            partida.TipoIncidencia = 2;
            Assert.True(dal.AlteraMotivoIncidencia(partida, out mensagem), mensagem);
            // After the type changes to 2, the joined description follows and reads Troca.
            Assert.Equal("Troca", Assert.Single(dal.DevolveRegistos(partida.Id, 0)).DescricaoTipoIncidencia);

            Assert.True(dal.ApagaMotivoIncidencia(partida.Id, out mensagem), mensagem);
            // Deleting one reason leaves the other untouched.
            Assert.Equal("Pedido errado", Assert.Single(dal.DevolveRegistos(0, 0)).Descricao);
        }
    }
}
