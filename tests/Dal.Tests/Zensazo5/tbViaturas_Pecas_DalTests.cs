/*
 * Checks the table linking plates to parts; its reads bring in article data by article number.
 * Articles 10 and 11 are seeded first so that stock and second reference can come back with each
 * part. AdicionaRegisto returns the new code through its last out parameter.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Pecas_DalTests
    {
        [Fact]
        public void Pecas_AdicionaListaComStockApaga()
        {
            var cs = StandIn.ConnectionString("Z5_Viaturas_Pecas");
            new Connection(cs).SetExecuta("INSERT INTO tbArtigos (inNumero, teReferencia, teReferencia_Segunda, nuStock_Real) VALUES (10, 'FO-1', 'FO-1B', 3), (11, 'PA-2', '', 0)",
                new List<Connection.ParametrosSql>());
            var dal = new tbViaturas_Pecas_Dal(cs);
            Assert.True(dal.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "AA-11-BB", inArtigo = 10, teReferencia = "FO-1", teDescricao = "Filtro de óleo" }, out var mensagem, out var id), mensagem);
            Assert.Equal(1, id);
            Assert.True(dal.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "CC-22-DD", inArtigo = 11, teReferencia = "PA-2" }, out mensagem, out id), mensagem);
            Assert.Equal(2, id);

            // Filtering by plate with article 0 returns the one part of AA-11-BB. That part
            // carries stock 3 and second reference FO-1B from seeded article 10.
            var peca = Assert.Single(dal.DevolveRegistos("AA-11-BB", 0));
            Assert.Equal("Filtro de óleo", peca.teDescricao);
            Assert.Equal(3m, peca.nuStock_Real);
            Assert.Equal("FO-1B", peca.teReferencia_Segunda);
            // An empty plate with article 11 filters by article alone.
            Assert.Equal("CC-22-DD", Assert.Single(dal.DevolveRegistos("", 11)).teMatricula);
            Assert.Equal(1, dal.DevolveRegisto("AA-11-BB", 10).inCodigo);
            // DevolveRegisto needs both plate and article to match and returns null otherwise;
            // article 11 belongs to another plate.
            Assert.Null(dal.DevolveRegisto("AA-11-BB", 11));

            Assert.True(dal.ApagaRegisto(1, out mensagem), mensagem);
            Assert.Null(dal.DevolveRegisto("AA-11-BB", 10));
        }
    }
}
