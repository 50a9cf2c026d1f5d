/*
 * Checks how DevolveQuantidadeEncomendadaArtigoCativo sums line quantities for one reference and
 * warehouse over the chosen document types, with header state deciding which documents count.
 */
using System.Collections.Generic;
using Dal.Tornevan;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Artigo_Cativo_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Artigo_Cativo_DalTests));

        [Fact]
        public void QuantidadeEncomendada_NasOrsPorFaturar()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEstado) VALUES ('OR', 1, 2), ('OR', 2, 2), ('OR', 3, 5), ('ORC', 4, 2); " +
                "INSERT INTO tbVendas_Linhas (inNumero_Linha, teDocumento_Tipo, inDocumento_Numero, teReferencia, byArmazem, nuQuantidade) VALUES " +
                "(1, 'OR', 1, 'P100', 1, 2), (2, 'OR', 2, 'P100', 1, 3), (3, 'OR', 3, 'P100', 1, 10), (4, 'ORC', 4, 'P100', 1, 20), (5, 'OR', 1, 'P100', 2, 40), (6, 'OR', 1, 'X', 1, 1)");
            var dal = new Artigo_Cativo_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/Tornevan/Artigo_Cativo_DevolveQuantidadeEncomendada.sql");

            // 5 is OR 1 plus OR 2 (2 + 3). OR 3, whose header has inEstado 5, is left out, as are
            // the warehouse 2 line and reference X.
            Assert.Equal(5f, dal.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "OR" }, "P100", 1, ficheiro));
            // Adding ORC brings in document 4's 20, which gives 25.
            Assert.Equal(25f, dal.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "OR", "ORC" }, "P100", 1, ficheiro));
            // A reference with no lines gives 0 rather than an error.
            Assert.Equal(0f, dal.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "OR" }, "NADA", 1, ficheiro));
        }
    }
}
