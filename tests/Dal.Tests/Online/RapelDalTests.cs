/*
 * Tests rebate detail lines, which are paged and carry a row count, and accumulated rebate totals,
 * filtered by period, article group, family, subfamily, brand, entity and a list of exceptions.
 * The static seed holds three articles, four invoices (FT 4 dated 2023, outside the test period)
 * and five lines. Both tests only read the shared data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Rapel.Classes;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Online
{
    public class RapelDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(RapelDalTests));
        private readonly RapelDal dal = new RapelDal(cs);
        private readonly List<tbRapel_Excecao_Model> semExcecoes = new List<tbRapel_Excecao_Model>();
        private static readonly DateTime inicio = new DateTime(2024, 1, 1), fim = new DateTime(2024, 12, 31);

        static RapelDalTests()
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inArtigo_Grupo, inFamilia, inSubFamilia, inMarca) VALUES "
                + "(1, 'P-1', 'Pastilhas', 1, 10, 100, 5), (2, 'F-2', 'Filtro', 1, 20, 200, 6), (3, 'O-3', 'Óleo', 2, 30, 300, 5);"
                + "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao) VALUES "
                + "('FT', 1, 7, '2024-02-01'), ('FT', 2, 7, '2024-03-01'), ('FT', 3, 8, '2024-03-02'), ('FT', 4, 7, '2023-12-30');"
                + "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, nuQuantidade, moPreco_Unitario_Descontado, moPreco_Total_Descontado) VALUES "
                + "('FT', 1, 1, 1, 2, 15, 30), ('FT', 1, 2, 2, 4, 5, 20), ('FT', 2, 1, 3, 1, 40, 40), ('FT', 3, 1, 1, 10, 15, 150), ('FT', 4, 1, 1, 1, 15, 15)");
        }

        [Fact]
        public void Detalhes_DaEntidadeNoPeriodoPaginados()
        {
            var ficheiro = StandIn.Ficheiro("Querys/RapelDal_DevolveDetalhesRapel.sql");
            // Arguments after the dates are group, family, subfamily, brand, entity, page and page
            // size; entity 7 in 2024 gives FT 1's two lines and FT 2's line, while FT 4 from 2023
            // is excluded.
            var linhas = dal.DevolveDetalhesRapel(inicio, fim, 0, 0, 0, 0, 7, 1, 10, semExcecoes, ficheiro);
            Assert.Equal(new[] { "P-1", "F-2", "O-3" }, linhas.Select(l => l.Referencia));
            Assert.Equal(4m, linhas[1].Quantidade);
            Assert.Equal(5m, linhas[1].PrecoUnitario);
            Assert.Equal("Filtro", linhas[1].Designacao);
            // NRegistos is the total row count (3), repeated on every line.
            Assert.Equal(3, linhas[1].NRegistos);

            // Brand 5 with entity 7 leaves P-1 and O-3; page 2 of size 1 is O-3, and NRegistos is
            // 2.
            var pagina2 = Assert.Single(dal.DevolveDetalhesRapel(inicio, fim, 0, 0, 0, 5, 7, 2, 1, semExcecoes, ficheiro));
            Assert.Equal("O-3", pagina2.Referencia);
            Assert.Equal(2, pagina2.NRegistos);
            var excecaoMarca = new List<tbRapel_Excecao_Model> { new tbRapel_Excecao_Model { inMarca = 5 } };
            // An exception on brand 5 removes P-1 and O-3 for every entity, leaving only F-2.
            Assert.Equal("F-2", Assert.Single(dal.DevolveDetalhesRapel(inicio, fim, 0, 0, 0, 0, 0, 1, 10, excecaoMarca, ficheiro)).Referencia);
            // Group 1, family 10, subfamily 100 matches P-1 in FT 1 and FT 3; the 2023 FT 4 line
            // is outside the period.
            Assert.Equal(new[] { "P-1", "P-1" }, dal.DevolveDetalhesRapel(inicio, fim, 1, 10, 100, 0, 0, 1, 10, semExcecoes, ficheiro).Select(l => l.Referencia));
        }

        [Fact]
        public void Acumulado_FiltrosEExcecoes()
        {
            var ficheiro = StandIn.Ficheiro("Querys/RapelDal_DevolveAcumuladoRapel.sql");
            // Entity 7 in 2024 sums 30 + 20 + 40 = 90 in value and 2 + 4 + 1 = 7 in quantity.
            var entidade = dal.DevolveAcumuladoRapel(inicio, fim, 0, 0, 0, 0, 7, semExcecoes, ficheiro);
            Assert.Equal(90m, entidade.ValorRapel);
            Assert.Equal(7m, entidade.QuantidadeRapel);

            // With MinValue dates the period filter is off, so all five lines count: 30 + 20 + 40
            // + 150 + 15 = 255.
            Assert.Equal(255m, dal.DevolveAcumuladoRapel(DateTime.MinValue, DateTime.MinValue, 0, 0, 0, 0, 0, semExcecoes, ficheiro).ValorRapel);
            // Group 1, family 10 and brand 5 within 2024 match P-1 only: 30 + 150 = 180.
            Assert.Equal(180m, dal.DevolveAcumuladoRapel(inicio, fim, 1, 10, 0, 5, 0, semExcecoes, ficheiro).ValorRapel);

            var excecoes = new List<tbRapel_Excecao_Model> { new tbRapel_Excecao_Model { inFamilia = 10 }, new tbRapel_Excecao_Model { inArtigo_Grupo = 2 } };
            // Each exception removes items on its own: family 10 removes P-1 and group 2 removes
            // O-3, leaving F-2's 20.
            Assert.Equal(20m, dal.DevolveAcumuladoRapel(inicio, fim, 0, 0, 0, 0, 0, excecoes, ficheiro).ValorRapel);
        }
    }
}
