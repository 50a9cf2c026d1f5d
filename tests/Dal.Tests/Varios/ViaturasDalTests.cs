/*
 * Checks ViatursDal on the tbViaturas rows: DevolveDadosViatura maps one vehicle by plate, and
 * DevolveViaturasExcel lists vehicles combined with their tbArtigos row, where the article's
 * teReferencia equals the plate.
 */
using System;
using System.Linq;
using Dal.Sucata;
using Xunit;

namespace Dal.Tests.Varios
{
    public class ViaturasDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(ViaturasDalTests));

        [Fact]
        public void DadosViaturaEListagemExcel()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, dhData_Matricula, teCilindrada, teComplementar_2, teComplementar_3, teCor, dhData_Criacao) VALUES " +
                "('11-AA-11', 'Renault', 'Clio', '2009-05-01', '1500', '5', '65cv', 'Azul', '2024-01-01'), ('22-BB-22', 'Fiat', 'Punto', NULL, '1200', '3', '', 'Preto', '2024-02-01'); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teReferencia_Segunda, nuStock_Real, teLocalizacao) VALUES (1, '11-AA-11', 'V1', 1, 'Parque A'), (2, '22-BB-22', 'V2', 0, 'Parque B')");
            var dal = new ViaturasDal(cs);

            var viatura = dal.DevolveDadosViatura("11-AA-11");
            Assert.Equal(2009, viatura.inAno);
            // tePotencia is filled from teComplementar_3, while teComplementar_2 is kept under its
            // own name.
            Assert.Equal("65cv", viatura.tePotencia);
            Assert.Equal("5", viatura.teComplementar_2);
            // A NULL dhData_Matricula gives inAno 0, and an unknown plate gives null instead of an
            // object.
            Assert.Equal(0, dal.DevolveDadosViatura("22-BB-22").inAno);
            Assert.Null(dal.DevolveDadosViatura("99-ZZ-99"));

            // Localizacao and Referencia (teReferencia_Segunda) come from the matching article,
            // and DataMatricula from the vehicle.
            var excel = dal.DevolveViaturasExcel();
            Assert.Equal(new[] { "11-AA-11", "22-BB-22" }, excel.Select(x => x.Matricula));
            Assert.Equal("Parque A", excel[0].Localizacao);
            Assert.Equal(new DateTime(2009, 5, 1), excel[0].DataMatricula);
            Assert.Equal("V2", excel[1].Referencia);
        }
    }
}
