/*
 * Creates a customer restriction and a supplier restriction for entity 5 through tbRestricoes_Dal,
 * reads them by entity, entity type and kind, then changes one through the batch update method.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbRestricoes_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbRestricoes_DalTests));

        [Fact]
        public void Restricoes_NovaFiltraEAtualiza()
        {
            var dal = new tbRestricoes_Dal(cs);
            var f = Bd.Q("tbRestricoes_DevolveRegistos");
            // NovaRestricao returns the new code and sets msg to "OK". The second restriction is
            // expected to get the next code.
            var id = dal.NovaRestricao(new tbRestricoes_Model { byTipo = 1, teEntidade_Tipo = "C", inEntidade = 5, loCredito = true, byCondicao_Pagamento = 2, moLimite_Dinheiro = 1500m, inLimite_Dias = 30 }, out var msg);
            Assert.Equal("OK", msg);
            var id2 = dal.NovaRestricao(new tbRestricoes_Model { byTipo = 2, teEntidade_Tipo = "F", inEntidade = 5, loSuspenso = true }, out msg);
            Assert.Equal(id + 1, id2);

            // Entity 5 with entity type "C" leaves out the supplier row that shares the entity
            // number.
            var restricao = Assert.Single(dal.DevolveRegistos(0, 5, 0, "C", f));
            Assert.Equal(1500m, restricao.moLimite_Dinheiro);
            Assert.True(restricao.loCredito);
            // A third argument of 2 matches byTipo 2, with the entity filters left at 0 and null.
            Assert.Equal(id2, Assert.Single(dal.DevolveRegistos(0, 0, 2, null, f)).inCodigo);

            restricao.moLimite_Dinheiro = 2000m;
            restricao.loSuspenso = true;
            restricao.inEntidade = 6;
            // AtualizaRestricoes returns the codes it updated and collects messages, and success
            // here comes with an empty message list. The update also moves the restriction to
            // entity 6.
            Assert.Equal(new[] { id }, dal.AtualizaRestricoes(new List<tbRestricoes_Model> { restricao }, out var mensagens));
            Assert.Empty(mensagens);
            var alterada = Assert.Single(dal.DevolveRegistos(id, 0, 0, null, f));
            Assert.Equal(2000m, alterada.moLimite_Dinheiro);
            Assert.True(alterada.loSuspenso);
            Assert.Equal(6, alterada.inEntidade);
        }
    }
}
