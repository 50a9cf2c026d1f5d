/*
 * Tests the vehicles data access class: the per-owner list with search and paging, computed
 * insurance and inspection dates, the sales history with line detail and text search, budget lines
 * with approval and files, and the top-5 insurance and inspection lists. Most tests share one
 * database, seeded once through a static Lazy. The quarterly-insurance test uses its own database,
 * so its vehicle stays out of the shared counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class VeiculosDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(VeiculosDalTests));
        /// <summary>
        /// Static and lazy, so the inserts run only once for the class, even though xUnit builds a
        /// new instance for each test.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbViaturas_Estados (inCodigo, teDesignacao) VALUES (1, 'Ativa');" +
                "INSERT INTO tbViaturas_Marcas (inCodigo, teCaminho_Imagem) VALUES (3, '/marcas/3.png');" +
                "INSERT INTO tbViaturas (teMatricula, inProprietario, inEstado, inMarca, teMarca, teModelo, dhData_Matricula, dhData_Livrete, tePeriodicidade, teTipo, teQuilometros, inPortas_Numero) VALUES " +
                "('AA-11-BB', 5, 1, 3, 'Renault', 'Clio', '2020-03-10', '2020-03-10', 'Anual', '10', '85000', 5), " +
                "('CC-22-DD', 5, 1, 3, 'Renault', 'Megane', '2021-01-05', '2021-01-05', 'Semestral', '10', NULL, NULL), " +
                "('EE-33-FF', 6, 1, 3, 'Fiat', 'Punto', '2019-08-01', '2019-08-01', 'Mensal', '10', '1', 3);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byTipo, teProcesso, dhData_Emissao, teQuilometros, moTotal_Mercadoria, moTotal_Liquido) VALUES " +
                "('FT', 1, 0, 'AA-11-BB', '2024-01-10', '80000', 100, 123), ('FT', 2, 0, 'AA-11-BB', '2024-02-10', '82000', 200, 246), ('OR', 1, 1, 'AA-11-BB', '2024-03-10', '84000', 50, 61.5), ('FT', 3, 0, 'CC-22-DD', '2024-01-10', '1', 1, 1);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Liquido, nuDesconto_Percentagem) VALUES ('FT', 2, 1, 'F1', 'Filtro de óleo', 2, 20, 0), ('FT', 2, 2, 'P1', 'Pastilhas', 1, 40, 0.01);" +
                "INSERT INTO tbVendas_Guias_Linhas (inCodigo, teGuia_Tipo, inGuia_Numero, teReferencia, teDescricao, nuQuantidade, inEstado, loAprovado) VALUES (1, 'OR', 1, 'E1', 'Escovas', 2, 1, 0), (2, 'OR', 1, 'L1', 'Lâmpada', 1, 1, 0);" +
                "INSERT INTO tbDossier (inCodigo, teDocumento_Tipo, inDocumento_Numero) VALUES (8, 'OR', 1);" +
                "INSERT INTO tbDossier_Conteudo (inCodigo, inDossier, teChave, teDesignacao) VALUES (1, 8, 'k/or1.pdf', 'Orçamento')");
            return true;
        });
        private readonly VeiculosDal dal = new VeiculosDal(cs);
        /// <summary>
        /// Only FT counts as an invoice type in the history queries, so the OR budget for the same
        /// plate stays out of them.
        /// </summary>
        private readonly List<string> faturas = new List<string> { "FT" };

        /// <summary>
        /// Forces the seed before any test body runs.
        /// </summary>
        public VeiculosDalTests() => _ = dados.Value;

        [Fact]
        public void Veiculos_ListaDoProprietario_ProcuraPaginaEAltera()
        {
            // Owner 5 has two of the three vehicles, so total is 2. EE-33-FF belongs to owner 6.
            var veiculos = dal.DevolveTodos(5, "", 1, 10, out var total);
            Assert.Equal(2, total);
            Assert.Equal(new[] { "AA-11-BB", "CC-22-DD" }, veiculos.Select(v => v.Matricula));
            Assert.Equal("/marcas/3.png", veiculos[0].ImagemMarca);
            Assert.Equal("Ativa", veiculos[0].DescricaoEstado);
            // Insurance date is the registration date plus the period: 2020-03-10 with Anual gives
            // 2021-03-10, and 2021-01-05 with Semestral gives 2021-07-05.
            Assert.Equal(new DateTime(2021, 3, 10), veiculos[0].DataSeguro);
            Assert.Equal(new DateTime(2021, 7, 5), veiculos[1].DataSeguro);
            // The NULL mileage of CC-22-DD comes back as an empty string, not null.
            Assert.Equal("", veiculos[1].Kms);
            Assert.Equal("CC-22-DD", Assert.Single(dal.DevolveTodos(5, "22", 1, 10, out _)).Matricula);
            // The inspection date keeps the month and day of the DataLivrete and falls no earlier
            // than the first of the current month, so it is checked against today instead of a
            // fixed date.
            var inicioDoMes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.All(veiculos, v => Assert.True(v.DataInspecao >= inicioDoMes && v.DataInspecao.Month == v.DataLivrete.Month && v.DataInspecao.Day == v.DataLivrete.Day));

            var veiculo = dal.DevolveMatricula("AA-11-BB");
            Assert.Equal("Clio", veiculo.Modelo);
            Assert.Equal(5, veiculo.NumeroPortas);
            veiculo.Cor = "Azul";
            // Tyre and colour fields are changed to check that AlteraRegisto writes them and
            // DevolveMatricula reads them back.
            veiculo.PneuDianteiroMarca = 4;
            veiculo.PneuTraseiroLargura = "205";
            Assert.True(dal.AlteraRegisto(veiculo, out var mensagem), mensagem);
            veiculo = dal.DevolveMatricula("AA-11-BB");
            Assert.Equal("Azul", veiculo.Cor);
            Assert.Equal(4, veiculo.PneuDianteiroMarca);
            Assert.Equal("205", veiculo.PneuTraseiroLargura);
        }

        [Fact]
        public void Veiculos_CadastroDaMatricula_ComDetalheEPesquisa()
        {
            // Page 1 with one row per page. The total is 2 (FT 1 and FT 2), and the single row is
            // FT 2, dated later, so the newest document comes first. Total is moTotal_Liquido
            // (246), not moTotal_Mercadoria (200).
            var cadastro = dal.DevolveCadastro("AA-11-BB", 1, 1, faturas, out var total);
            Assert.Equal(2, total);
            var fatura = Assert.Single(cadastro);
            Assert.Equal(2, fatura.NumeroDocumento);
            Assert.Equal(246m, fatura.Total);
            Assert.Equal("82000", fatura.Kms);

            // FT 2 has two seeded lines, yet the test expects one, the oil filter with quantity 2,
            // and a total of 1.
            var linhas = dal.DevolveCadastroDetalhe("FT", 2, 1, 10, out total);
            Assert.Equal(1, total);
            Assert.Equal("Filtro de óleo", Assert.Single(linhas).Designacao);
            Assert.Equal(2m, linhas[0].Quantidade);

            // Searching the history for the text of FT 2's other line still finds document 2.
            Assert.Equal(2, Assert.Single(dal.DevolveCadastroPesquisa("AA-11-BB", 1, 10, faturas, "Pastilhas", out _)).NumeroDocumento);
        }

        [Fact]
        public void Veiculos_OrcamentosDaMatricula_ValidaLinhasEFicheiros()
        {
            // Only OR is passed, so the single result is the budget, with Total taken from its
            // moTotal_Liquido of 61.5.
            var orcamento = Assert.Single(dal.DevolveOrcamentos("AA-11-BB", 1, 10, new List<string> { "OR" }, out var total));
            Assert.Equal(1, total);
            Assert.Equal(61.5m, orcamento.Total);

            var linhas = dal.DevolveOrcamentoDetalhe("OR", 1, 1, 10, out total);
            Assert.Equal(2, total);
            // The expected order puts the lamp first, so linhas[1] is the line with inCodigo 1.
            Assert.Equal(new[] { "Lâmpada", "Escovas" }, linhas.Select(l => l.Designacao));
            // Approving only that line's Id must leave the other one unapproved, which gives
            // false, true in the same order.
            Assert.True(dal.ValidaItemsOrcamento("OR", 1, new List<int> { linhas[1].Id }, out var mensagem), mensagem);
            linhas = dal.DevolveOrcamentoDetalhe("OR", 1, 1, 10, out _);
            Assert.Equal(new[] { false, true }, linhas.Select(l => l.Aprovado));

            // Files are found through tbDossier 8, which points at OR 1.
            // DevolveFicheirosCadastroId reaches the same content row by the dossier code.
            Assert.Equal("k/or1.pdf", Assert.Single(dal.DevolveFicheirosOrcamento("OR", 1)).Ficheiro);
            Assert.Equal("Orçamento", Assert.Single(dal.DevolveFicheirosCadastroId(8)).Nome);
            Assert.Single(dal.DevolveFicheirosCadastro("OR", 1));
        }

        [Fact]
        public void Veiculos_Top5Inspecoes_DesdeAData()
        {
            // With 5 as the second argument, only owner 5's two vehicles come back, and they are
            // sorted by ascending inspection date.
            var inspecoes = dal.DevolveTop5VeiculosInspecao(new DateTime(2000, 1, 1), 5);
            Assert.Equal(new[] { "AA-11-BB", "CC-22-DD" }, inspecoes.Select(i => i.Matricula).OrderBy(m => m));
            Assert.Equal(inspecoes.Select(i => i.DataInspecao).OrderBy(d => d), inspecoes.Select(i => i.DataInspecao));
            // A start date twenty years ahead leaves nothing to list, even with 0 in the second
            // argument.
            Assert.Empty(dal.DevolveTop5VeiculosInspecao(DateTime.Today.AddYears(20), 0));
        }

        [Fact]
        public void Veiculos_SeguroTrimestral_TresMesesDepoisDaMatricula()
        {
            // A separate database keeps this vehicle out of the counts that the shared seed gives
            // the other tests.
            var trimestral = StandIn.ConnectionString(nameof(VeiculosDalTests) + "_Trimestral");
            new Connection(trimestral).SetExecuta("INSERT INTO tbViaturas (teMatricula, inProprietario, dhData_Matricula, dhData_Livrete, tePeriodicidade, teTipo) VALUES ('GG-44-HH', 7, '2022-01-15', '2022-01-15', 'Trimestral', '10')");
            var veiculos = new VeiculosDal(trimestral);
            // 2022-01-15 plus three months for Trimestral is 2022-04-15, and all three reads must
            // agree on it.
            Assert.Equal(new DateTime(2022, 4, 15), Assert.Single(veiculos.DevolveTodos(7, "", 1, 10, out _)).DataSeguro);
            Assert.Equal(new DateTime(2022, 4, 15), veiculos.DevolveMatricula("GG-44-HH").DataSeguro);
            Assert.Equal(new DateTime(2022, 4, 15), Assert.Single(veiculos.DevolveTop5VeiculosSeguro(new DateTime(2022, 1, 1), 7)).DataSeguro);
        }

        [Fact]
        public void Veiculos_Top5Seguros_DesdeAData()
        {
            // With 0, all owners are included, in order of insurance date: EE-33-FF (2019-08-01,
            // Mensal) gives 2019-09-01, then 2021-03-10, then 2021-07-05.
            var seguros = dal.DevolveTop5VeiculosSeguro(new DateTime(2019, 1, 1), 0);
            Assert.Equal(new[] { "EE-33-FF", "AA-11-BB", "CC-22-DD" }, seguros.Select(s => s.Matricula));
            Assert.Equal(new DateTime(2019, 9, 1), seguros[0].DataSeguro);
            // From 2021-05-01, only CC-22-DD's 2021-07-05 remains for owner 5.
            Assert.Equal(new[] { "CC-22-DD" }, dal.DevolveTop5VeiculosSeguro(new DateTime(2021, 5, 1), 5).Select(s => s.Matricula));
        }

        [Fact]
        public void Veiculos_TotaisComOsFiltrosDaLista()
        {
            // The total must follow the same filters as the rows: search "22" and text "Pastilhas"
            // each leave one row and a total of 1.
            Assert.Single(dal.DevolveTodos(5, "22", 1, 10, out var total));
            Assert.Equal(1, total);
            Assert.Single(dal.DevolveCadastroPesquisa("AA-11-BB", 1, 10, faturas, "Pastilhas", out total));
            Assert.Equal(1, total);
        }
    }
}
