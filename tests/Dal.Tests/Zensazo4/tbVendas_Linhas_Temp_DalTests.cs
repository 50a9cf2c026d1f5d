/*
 * Exercises tbVendas_Linhas_Temp_Dal on a database seeded with a 6% VAT rate and article 7. It
 * covers priced inserts, inserts that keep a caller-given code, batch updates, and deletion with
 * renumbering of the remaining lines. Lines are read back per VD document through the
 * DevolveRegistos query file, and each test uses its own document numbers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbVendas_Linhas_Temp_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_Linhas_Temp_DalTests));
        private readonly tbVendas_Linhas_Temp_Dal dal = new tbVendas_Linhas_Temp_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbVendas_Linhas_Temp_DevolveRegistos.sql");

        /// <summary>
        /// Runs once per class; article 7 costs 50 and uses VAT code 2, whose rate is 6.
        /// </summary>
        static tbVendas_Linhas_Temp_DalTests()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (2, 6);"
                + "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, teUnidade, byIva) VALUES (7, 'PA-7', 'Pastilhas', 50, 'JG', 2)");
        }

        /// <summary>
        /// The supplied 23% rate and prices differ from those of article 7, so assertions can tell
        /// calculated values from kept ones. The codigo argument lets a caller fix inCodigo.
        /// </summary>
        private static tbVendas_Linhas_Temp_Model Linha(int numero, int artigo, decimal quantidade, string descricao = null, int codigo = 0) => new tbVendas_Linhas_Temp_Model
        {
            inCodigo = codigo, teDocumento_Tipo = "VD", inDocumento_Numero = numero, inArtigo = artigo, nuQuantidade = quantidade, nmCalculaPrecos = artigo > 0,
            teDescricao = descricao, teReferencia = "X", nuIva_Taxa = 23, moPreco_Unitario_Bruto = 8, moPreco_Total_Liquido = 9.84m, moPreco_Unitario_Liquido = 7
        };

        private List<tbVendas_Linhas_Temp_Model> Doc(int numero) => dal.DevolveRegistos(numero, "VD", ficheiro);

        [Fact]
        public void LinhasTemp_AdicionaCalculaPrecosEDevolve()
        {
            // Worked price for article 7: 50 plus 6% gives 53 per unit, and quantity 2 gives 106.
            // The VAT rate is expected to become 6, replacing the supplied 23, while the Portes
            // line keeps its 9.84.
            var codigos = dal.AdicionaLinha(new List<tbVendas_Linhas_Temp_Model> { Linha(1, 7, 2), Linha(1, 0, 1, "Portes") }, true, out var mensagem);
            Assert.Equal("OK", mensagem);
            var linhas = Doc(1);
            Assert.Equal(codigos, linhas.Select(l => l.inCodigo));
            Assert.Equal("Pastilhas", linhas[0].teDescricao);
            Assert.Equal("PA-7", linhas[0].teReferencia);
            Assert.Equal(106m, linhas[0].moPreco_Total_Liquido);
            Assert.Equal(6m, linhas[0].nuIva_Taxa);
            Assert.Equal("Portes", linhas[1].teDescricao);
            Assert.Equal(9.84m, linhas[1].moPreco_Total_Liquido);

            // The caller's code 500 is expected to be returned and used as is, and the given
            // description is kept. The total is still recalculated to 53 for quantity 1.
            var diversos = dal.AdicionaLinha_Diversos(new List<tbVendas_Linhas_Temp_Model> { Linha(2, 7, 1, "Pastilhas frente", 500) }, false, out mensagem);
            Assert.Equal(new[] { 500 }, diversos);
            var diverso = Assert.Single(Doc(2));
            Assert.Equal("Pastilhas frente", diverso.teDescricao);
            Assert.Equal(53m, diverso.moPreco_Total_Liquido);
        }

        [Fact]
        public void LinhasTemp_AlteraEApagaRenumera()
        {
            dal.AdicionaLinha(new List<tbVendas_Linhas_Temp_Model> { Linha(9, 0, 1, "A"), Linha(9, 0, 2, "B"), Linha(9, 0, 3, "C") }, false, out var mensagem);
            var linhas = Doc(9);
            linhas[2].teDescricao = "C alterada";
            linhas[1].nuQuantidade = 0;
            // The batch holds C's edit and B with zero quantity. The read afterwards expects B
            // gone and C changed, in line order.
            Assert.True(dal.AlteraLinha(new List<tbVendas_Linhas_Temp_Model> { linhas[2], linhas[1] }, true, out mensagem), mensagem);
            Assert.Equal(new[] { "A", "C alterada" }, Doc(9).Select(l => l.teDescricao));

            Assert.True(dal.ApagaLinha(linhas[0], out mensagem), mensagem);
            // Plain SQL on the table checks the stored line number outside the DAL query. After A
            // is deleted, the one remaining line, C, is expected to be renumbered to 1.
            var restante = new Connection(cs).GetRegistos("SELECT teDescricao, inNumero_Linha FROM tbVendas_Linhas_Temp WHERE inDocumento_Numero = 9").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("C alterada", restante["teDescricao"]);
            Assert.Equal(1, restante["inNumero_Linha"]);
        }
    }
}
