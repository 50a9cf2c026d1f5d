/*
 * Checks the web catalog article table, whose rows carry twenty free text fields and take mileage
 * from tbViaturas by plate. One vehicle is seeded and three catalog rows are added. The test then
 * reads a single row, a list and everything, and checks existence, distinct field values, update
 * and delete.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_CatalogosArtigos_DalTests
    {
        [Fact]
        public void CatalogosArtigos_AdicionaDevolveCamposAtualizaApaga()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_CatalogosArtigos");
            new Connection(cs).SetExecuta("INSERT INTO tbViaturas (teMatricula, teQuilometros) VALUES ('AA-11-BB', '123000')", new List<Connection.ParametrosSql>());
            var dal = new tbWebS_CatalogosArtigos_Dal(cs);
            Assert.True(dal.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 10, teMatricula = "AA-11-BB", nuStock = 2m, teCampo1 = "Renault", teCampo2 = "Clio", teCampo20 = "fim", dhData = new DateTime(2024, 1, 1) }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 11, teMatricula = "", teCampo1 = "Renault", teCampo2 = "Megane" }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 12, teMatricula = "", teCampo1 = "Audi", teCampo2 = "A3" }, out mensagem), mensagem);

            // DevolveRegisto by article returns a list. teQuilometros comes from the seeded
            // vehicle, and teCampo20 proves the last free field is stored.
            var artigo = Assert.Single(dal.DevolveRegisto(10));
            Assert.Equal("123000", artigo.teQuilometros);
            Assert.Equal(2m, artigo.nuStock);
            Assert.Equal("fim", artigo.teCampo20);
            // The article numbers are matched as a set; 10 and 12 exist, so 2 rows come back.
            Assert.Equal(2, dal.DevolveRegisto(new List<int> { 10, 12 }).Count);
            Assert.Equal(3, dal.DevolveRegisto().Count);
            Assert.True(dal.ExisteRegisto(11));
            // DevolveCampo1 gives distinct first-field values, sorted, so the two Renault rows
            // yield one entry.
            Assert.Equal(new List<string> { "Audi", "Renault" }, dal.DevolveCampo1());
            // DevolveCampo2 lists the second-field values of rows whose first field is Renault.
            Assert.Equal(new List<string> { "Clio", "Megane" }, dal.DevolveCampo2("Renault"));

            artigo.teCampo2 = "Clio IV";
            Assert.True(dal.AtualizaRegisto(artigo, out mensagem), mensagem);
            Assert.Equal("Clio IV", Assert.Single(dal.DevolveRegisto(10)).teCampo2);
            // Deletion uses the row code read back, not the article number.
            Assert.True(dal.ApagaRegisto(artigo.inCodigo, out mensagem), mensagem);
            Assert.False(dal.ExisteRegisto(10));
        }
    }
}
