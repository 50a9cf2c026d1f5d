/*
 * Seeds three vehicles across two filiais with mixed loInterna values, and checks that
 * Viatura_Dal.DevolveRegistos filters by filial, plate and internal flag, where filial 0, an empty
 * plate and a null flag each mean no filter.
 */
using System.Linq;
using Dal.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Viatura_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Viatura_DalTests));

        [Fact]
        public void DevolveRegistos_PorFilialMatriculaEInterna()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, byFilial, loInterna) VALUES ('11-AA-11', 'Renault', 'Kangoo', 1, 1), ('22-BB-22', 'Fiat', 'Doblo', 1, 0), ('33-CC-33', 'Ford', 'Transit', 2, 1)");
            var dal = new Viatura_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Viatura_DevolveRegistos.sql");

            // Filial 1 with a null flag keeps both filial-1 vehicles, internal or not.
            Assert.Equal(new[] { "11-AA-11", "22-BB-22" }, dal.DevolveRegistos(1, "", null, ficheiro).Select(x => x.teMatricula));
            // Flag true across all filiais returns the two internal vehicles, one from each
            // filial.
            Assert.Equal(new[] { "11-AA-11", "33-CC-33" }, dal.DevolveRegistos(0, "", true, ficheiro).Select(x => x.teMatricula));
            var fiat = Assert.Single(dal.DevolveRegistos(0, "22-BB-22", false, ficheiro));
            Assert.Equal("Doblo", fiat.teModelo);
            Assert.False(fiat.loInterna);
        }
    }
}
