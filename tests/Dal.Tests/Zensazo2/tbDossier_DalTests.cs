/*
 * Adds two dossiers and checks that the returned codes are consecutive. It also checks that the
 * list filters by plate, by document type and number, and by type alone.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDossier_DalTests
    {
        private readonly tbDossier_Dal dal = new tbDossier_Dal(StandIn.ConnectionString(nameof(tbDossier_DalTests)));

        [Fact]
        public void Dossier_AdicionaEFiltra()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbDossier_DevolveRegistos.sql");
            var primeiro = dal.AdicionaRegisto(new tbDossier_Model { teMatricula = "AA-00-BB", dhData = new DateTime(2024, 4, 5, 10, 30, 0), teDocumento_Tipo = "OR", inDocumento_Numero = 12 }, out var mensagem);
            Assert.True(primeiro > 0, mensagem);
            var segundo = dal.AdicionaRegisto(new tbDossier_Model { teMatricula = "CC-11-DD", dhData = new DateTime(2024, 4, 6), teDocumento_Tipo = "OR", inDocumento_Numero = 13 }, out mensagem);
            Assert.Equal(primeiro + 1, segundo);

            // The plate filter returns the first dossier with its time of day, 10:30, kept.
            var dossier = Assert.Single(dal.DevolveRegistos(0, "", 0, "AA-00-BB", ficheiro));
            Assert.Equal(primeiro, dossier.inCodigo);
            Assert.Equal(new DateTime(2024, 4, 5, 10, 30, 0), dossier.dhData);
            // Type OR with number 13 finds only the second dossier.
            Assert.Equal(segundo, Assert.Single(dal.DevolveRegistos(0, "OR", 13, "", ficheiro)).inCodigo);
            // Type OR with number 0 returns both dossiers.
            Assert.Equal(2, dal.DevolveRegistos(0, "OR", 0, "", ficheiro).Count);
        }
    }
}
