/*
 * Checks that the series lookup picks one row per entity type, document and branch, and that a
 * change to its numerator is saved. Branch 1 of FA for entity type C has two series, and the
 * lookup returns the one with state 'A' (2024, numerator 15) rather than the one with 'F'.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDocumentos_Serie_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbDocumentos_Serie_DalTests));

        [Fact]
        public void DocumentosSerie_DevolveSerieAtivaEAlteraNumerador()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbDocumentos_Serie (teDocumento, teEntidade_Tipo, byFilial, teSerie, teSerie_Estado, inNumerador) VALUES " +
                "('FA', 'C', 1, '2023', 'F', 900), ('FA', 'C', 1, '2024', 'A', 15), ('FA', 'C', 2, '2024B', 'A', 3)");
            var dal = new tbDocumentos_Serie_Dal(cs);

            var serie = dal.DevolveSerieDocumento("C", "FA", 1);
            Assert.Equal("2024", serie.teSerie);
            Assert.Equal(15, serie.inNumerador);
            // No row has entity type F, so the lookup returns null.
            Assert.Null(dal.DevolveSerieDocumento("F", "FA", 1));

            serie.inNumerador = 16;
            Assert.True(dal.AlteraRegisto(serie, out var mensagem), mensagem);
            Assert.Equal(16, dal.DevolveSerieDocumento("C", "FA", 1).inNumerador);
            // The series of branch 2 keeps numerator 3, so the update was limited to the row
            // passed in.
            Assert.Equal(3, dal.DevolveSerieDocumento("C", "FA", 2).inNumerador);
        }
    }
}
