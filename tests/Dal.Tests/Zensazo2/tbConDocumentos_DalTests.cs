/*
 * Checks that document numerators are listed by code and number, and that updating one numerator
 * leaves the other rows of the same code alone. Rows are seeded with raw SQL before the dal reads
 * them through the query file.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbConDocumentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbConDocumentos_DalTests));

        [Fact]
        public void ConDocumentos_ListaEAtualizaNumerador()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbConDocumentos (teCodigo, byNumero, inNumerador) VALUES ('REC', 1, 10), ('REC', 2, 50), ('PAG', 1, 7)");
            var dal = new tbConDocumentos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbConDocumentos_DevolveRegistos.sql");

            // A number of 0 returns every REC row, here 2 of the 3 seeded.
            Assert.Equal(2, dal.DevolveRegistos("REC", 0, ficheiro).Count);
            var documento = Assert.Single(dal.DevolveRegistos("REC", 2, ficheiro));
            Assert.Equal(50, documento.inNumerador);

            documento.inNumerador = 51;
            Assert.True(dal.AtualizaRegisto(documento, out var mensagem), mensagem);
            Assert.Equal(51, dal.DevolveRegistos("REC", 2, ficheiro)[0].inNumerador);
            // Row REC 1 still holds 10, so the update touched only REC 2.
            Assert.Equal(10, dal.DevolveRegistos("REC", 1, ficheiro)[0].inNumerador);
        }
    }
}
