/*
 * Checks that LinhasGuiasDal lists picking lines from sale lines and delivery-note lines, with
 * their supplier, location and plate. It also checks the optional filters and the updates to the
 * picked and employee fields. The constructor resets and seeds the tables before each test. The
 * Linhas helper fixes the type list, the file, branch 1 and the sort, so each call varies a single
 * filter.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.MonitorGS.Data.Classes;
using Xunit;

namespace Dal.Tests.Varios
{
    public class LinhasGuiasDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(LinhasGuiasDalTests));
        private readonly LinhasGuiasDal dal = new LinhasGuiasDal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/MonitorGS/LinhasGuias_DevolveLinhas.sql");
        private readonly List<string> tipos = new List<string> { "GT" };

        public LinhasGuiasDalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbVendas_Cabecalhos; DELETE FROM tbVendas_Linhas; DELETE FROM tbVendas_Guias_Linhas; DELETE FROM tbArtigos; DELETE FROM tbFornecedores; " +
                "INSERT INTO tbFornecedores (inCodigo, teNome, loExterno) VALUES (1, 'Bosch', 0), (2, 'Externo', 1); " +
                "INSERT INTO tbArtigos (inNumero, inFornecedor, teLocalizacao, teMarca_Descricao, teReferencia_Segunda) VALUES (10, 1, 'A1', 'BOSCH', 'R2-10'), (20, 2, 'B2', 'VALEO', ''); " +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial, teNome, teProcesso, dhData_Emissao, dhData_Execucao) VALUES ('GT', 1, 1, 'Auto Lima', '11-AA-22', '2024-09-01', '2024-09-02'), ('GT', 2, 2, 'Outra', '', '2024-09-01', '2024-09-02'); " +
                "INSERT INTO tbVendas_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, teReferencia, teReferencia_Fornecedor, teDescricao, nuQuantidade, nuSeparados_Quantidade) VALUES " +
                "(1, 'GT', 1, 1, 10, 'F026', 'BO-F026', 'Filtro', 2, 2), (2, 'GT', 1, 2, 20, 'E99', 'EX-99', 'Escova', 1, 0), (3, 'GT', 2, 1, 10, 'F026', 'BO-F026', 'Filtro', 1, 0); " +
                "INSERT INTO tbVendas_Guias_Linhas (inCodigo, teGuia_Tipo, inGuia_Numero, inNumero_Linha, inArtigo, teReferencia, teReferencia_Fornecedor, nuQuantidade) VALUES (4, 'GT', 1, 3, 10, 'G1', 'BO-G1', 3)");
        }

        /// <summary>
        /// Null filters and number 0 are expected to leave the result unfiltered. The trailing text
        /// is passed in as the ORDER BY clause, sorting by level and then by line number.
        /// </summary>
        private List<Dal.MonitorGS.Model.LinhasGuiasModel> Linhas(string fornecedor = null, List<string> excluir = null, bool? externos = null, bool? recolhida = null, bool? separada = null, int numero = 0)
            => dal.DevolveLinhas(tipos, numero, ficheiro, fornecedor, excluir, externos, 1, recolhida, separada, "ORDER BY T1.byTipo, T1.NumeroLinha");

        [Fact]
        public void DevolveLinhas_DosTresNiveis_ComOsFiltros()
        {
            // GT 2 is on branch 2, so its line is absent. The guide line G1 comes last, at level
            // 1.
            var linhas = Linhas();
            Assert.Equal(new[] { "F026", "E99", "G1" }, linhas.Select(x => x.Referencia));
            var primeira = linhas[0];
            // The value is the supplier name and the supplier reference joined by a bar.
            Assert.Equal("Bosch|BO-F026", primeira.ReferenciaFornecedor);
            Assert.Equal("A1", primeira.Localizacao);
            // The plate comes from the header's teProcesso.
            Assert.Equal("11-AA-22", primeira.Matricula);
            Assert.Equal(2m, primeira.Quantidade);
            Assert.Equal(1, linhas[2].NivelDocumento);

            // "Bos" matches both of supplier 1's article lines, F026 and G1, so a partial name is
            // enough.
            Assert.Equal(2, Linhas(fornecedor: "Bos").Count);
            Assert.Equal("E99", Assert.Single(Linhas(excluir: new List<string> { "Bosch" })).Referencia);
            // Only supplier 2 has loExterno set, so E99 is the only external line.
            Assert.Equal("E99", Assert.Single(Linhas(externos: true)).Referencia);
            // F026 is the only line with a separated quantity (2 of 2). E99 has 0 of 1, and G1 has
            // none.
            Assert.Equal("F026", Assert.Single(Linhas(separada: true)).Referencia);
            Assert.Equal(2, Linhas(separada: false).Count);
            Assert.Equal(3, Linhas(numero: 1).Count);
        }

        [Fact]
        public void AlteraLinhaRecolhidaEFuncionario()
        {
            Assert.True(dal.AlteraLinhaRecolhida(1, "GT", 1, 3, 7));
            Assert.True(dal.AlteraLinhaFuncionario(1, "GT", 0, 2, 44));

            var linhas = Linhas();
            Assert.True(linhas.Single(x => x.Referencia == "G1").Recolhida);
            Assert.Equal(7, linhas.Single(x => x.Referencia == "G1").OperadorRecolha);
            Assert.Equal(44, linhas.Single(x => x.Referencia == "E99").IdFuncionario);
            // Assigning the employee is also expected to raise E99's separated quantity from 0 to
            // its quantity of 1.
            Assert.Equal(1, linhas.Single(x => x.Referencia == "E99").SeparadosQuantidade);
            Assert.Single(Linhas(recolhida: true));
        }

        [Fact]
        public void DevolveFornecedor_OsFornecedoresDasLinhas()
        {
            // The order of the names is not relied on, so the test sorts them before comparing.
            var fornecedores = dal.DevolveFornecedor(tipos, 0, StandIn.Ficheiro("Querys/MonitorGS/LinhasGuias_DevolveFornecedor.sql"), null, null, null, 1);
            Assert.Equal(new[] { "Bosch", "Externo" }, fornecedores.OrderBy(x => x));
        }
    }
}
