/*
 * Tests tbWeb_DEstados_Dal. Creation keeps the given creator and creation date, listing can filter
 * on Operacional, and an update and a delete are checked by reading back by Id. A second test
 * shows that database failures come back as a false result with a message instead of an exception.
 */
using System;
using System.Linq;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DEstados_DalTests
    {
        private readonly tbWeb_DEstados_Dal dal = new tbWeb_DEstados_Dal(StandIn.ConnectionString(nameof(tbWeb_DEstados_DalTests)));

        [Fact]
        public void Estados_NovoListaFiltraAlteraApaga()
        {
            Assert.True(dal.NovoEstado(new tbWeb_DEstados_Model { Descricao = "Em análise", Ativo = true, UtilizadorCriacao = 3, DataCriacao = new DateTime(2024, 5, 6, 7, 8, 9) }, out var mensagem), mensagem);
            Assert.True(dal.NovoEstado(new tbWeb_DEstados_Model { Descricao = "Aprovada", Ativo = true, Operacional = true }, out mensagem), mensagem);

            // Id 0 with a null flag lists every state, so the row is found by its description.
            var analise = dal.DevolveRegistos(0, null).Single(x => x.Descricao == "Em análise");
            Assert.Equal(3, analise.UtilizadorCriacao);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), analise.DataCriacao);
            Assert.False(analise.Operacional);
            // Both states are active, so true and false here select on Operacional: Aprovada has
            // it set and Em análise does not.
            Assert.Equal("Aprovada", Assert.Single(dal.DevolveRegistos(0, true)).Descricao);
            Assert.Equal(analise.Id, Assert.Single(dal.DevolveRegistos(0, false)).Id);

            analise.Descricao = "Analisada";
            analise.Ativo = false;
            Assert.True(dal.AlteraEstado(analise, out mensagem), mensagem);
            var alterado = Assert.Single(dal.DevolveRegistos(analise.Id, null));
            Assert.Equal("Analisada", alterado.Descricao);
            Assert.False(alterado.Ativo);

            Assert.True(dal.ApagaEstado(analise.Id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(analise.Id, null));
        }

        [Fact]
        public void Estados_ErroDaBaseDeDados_DevolveMensagem()
        {
            // Nothing listens on port 1, so the connection fails, and Connect Timeout=1 keeps the
            // failing attempt short.
            var semBaseDados = new tbWeb_DEstados_Dal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            Assert.False(semBaseDados.ApagaEstado(1, out var mensagem));
            // The exception is caught and reported in the out message with this prefix.
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
