/*
 * Adds a branch objective, reads it back by code, changes its value and time flag, and deletes it.
 */
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFiliais_Objetivos_DalTests
    {
        private readonly tbFiliais_Objetivos_Dal dal = new tbFiliais_Objetivos_Dal(StandIn.ConnectionString(nameof(tbFiliais_Objetivos_DalTests)));

        [Fact]
        public void FiliaisObjetivos_AdicionaAlteraApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbFiliais_Objetivos_DevolveRegisto.sql");
            var objetivo = new tbFiliais_Objetivos_Model { byFilial = 2, inAno = 2024, inMes = 6, moValor = 15000.5m, inFamilia = 4, nuQuantidade = 120 };
            Assert.True(dal.AdicionaRegisto(objetivo, out var mensagem), mensagem);
            // AdicionaRegisto writes the new code back into the model passed in, and the later
            // reads find the row through that code.
            Assert.True(objetivo.inCodigo > 0);

            // DevolveRegisto returns a list even when reading a single code.
            var lido = Assert.Single(dal.DevolveRegisto(objetivo.inCodigo, ficheiro));
            Assert.Equal(15000.5m, lido.moValor);
            Assert.Equal(6, lido.inMes);
            lido.moValor = 18000m;
            lido.loTempo = true;
            Assert.True(dal.AlteraRegisto(lido, out mensagem), mensagem);
            lido = dal.DevolveRegisto(objetivo.inCodigo, ficheiro)[0];
            Assert.Equal(18000m, lido.moValor);
            Assert.True(lido.loTempo);

            // The delete takes the model that was read back.
            Assert.True(dal.ApagaRegisto(lido, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegisto(objetivo.inCodigo, ficheiro));
        }
    }
}
