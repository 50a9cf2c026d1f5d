/*
 * Tests the vehicle-sales Viaturas_Dal: its filtered and paged vehicle listing, its article
 * listings for vehicles, ISV, IUC and extras, and its updates to order lines, delivery-note lines
 * and proposals. The constructor resets and reseeds the shared tables, so every test starts from
 * the same six articles, two vehicles and two cylinder-capacity rows. Each query method receives
 * its SQL file path, built by the Ficheiro helper.
 */
using System.Linq;
using Dal.Viaturas;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Viaturas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Viaturas_DalTests));
        private readonly Viaturas_Dal dal = new Viaturas_Dal(cs);

        /// <summary>
        /// xUnit builds a new instance for each test, so this wipe-and-seed runs before every Fact.
        /// It clears the tables that AlteracoesDeLinhasEPropostas writes to, which keeps that
        /// test's row counts exact.
        /// </summary>
        public Viaturas_DalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbViaturas; DELETE FROM tbArtigos; DELETE FROM tbViaturas_Cilindradas; DELETE FROM tbVendas_Encomendas_Linhas; DELETE FROM tbVendas_Guias_Linhas; DELETE FROM tbViatura_Propostas; " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, nuStock_Real, loInactivo) VALUES (1, 'V-CLIO', 'Renault Clio', 5000, 1, 0), (2, 'V-PUNTO', 'Fiat Punto', 3000, 0, 0), (3, 'DIV', 'Diversos', 0, 0, 0), " +
                "(4, 'ISV-1000', 'ISV ate 1000', 100, 0, 0), (5, 'ISV-1600', 'ISV ate 1600', 300, 0, 0), (6, 'EXT-TEJADILHO', 'Tejadilho', 250, 0, 0); " +
                "INSERT INTO tbViaturas (inCodigo, teMatricula, inEstado, inArtigo, inMarca, teMarca, inModelo, teCilindrada, teCombustivel, byFilial) VALUES " +
                "(1, '11-AA-11', 1, 1, 10, 'Renault', 100, '1500', 'Diesel', 1), (2, '22-BB-22', 2, 2, 20, 'Fiat', 200, '1200', 'Gasolina', 1); " +
                "INSERT INTO tbViaturas_Cilindradas (inCodigo, inArtigo, inArtigo_IUC, teDescricao) VALUES (1, 4, 5, '1000'), (2, 5, 4, '1600')");
        }

        /// <summary>
        /// For example, "DevolveRegistos" becomes Querys/Viaturas/Viaturas_DevolveRegistos.sql.
        /// </summary>
        private static string Ficheiro(string nome) => StandIn.Ficheiro("Querys/Viaturas/Viaturas_" + nome + ".sql");

        [Fact]
        public void DevolveRegistos_FiltrosEPaginacao()
        {
            // 'Diesel' matches only the Clio. The Clio also carries article 1's sale price of
            // 5000.
            var viatura = Assert.Single(dal.DevolveRegistos("", 0, true, 0, 0, 0, "", "", "", "Diesel", null, null, 0, 0, 1, Ficheiro("DevolveRegistos")));
            Assert.Equal("11-AA-11", viatura.teMatricula);
            Assert.Equal(5000m, viatura.moPreco_Venda);
            // Fiat is the only vehicle with inEstado 2, inMarca 20 and a price (3000) inside the
            // 2000–4000 range.
            Assert.Equal("Fiat", Assert.Single(dal.DevolveRegistos("", 2, false, 0, 20, 0, "", "", "", "", 2000m, 4000m, 0, 0, 0, Ficheiro("DevolveRegistos"))).teMarca);

            // With paging values 2 and 1 and no other filter, the single row is the second
            // vehicle. Total on that row is 2, which counts every match and not just the page.
            var pagina = dal.DevolveRegistos("", 0, false, 0, 0, 0, "", "", "", "", null, null, 2, 1, 0, Ficheiro("DevolveRegistos"));
            Assert.Equal("22-BB-22", Assert.Single(pagina).teMatricula);
            Assert.Equal(2, pagina[0].Total);
        }

        [Fact]
        public void ArtigosDasViaturas_ISV_IUC_EExtras()
        {
            // With 3 as the fourth argument, the result is articles 1, 2 and 3 in number order,
            // and ISV article 4 is absent.
            Assert.Equal(new[] { 1, 2, 3 }, dal.DevolveRegistos_Artigos("", 0, false, 3, null, null, null, null, Ficheiro("DevolveRegistos_Artigos")).Select(x => x.inNumero));
            // 'PUNTO' together with marca 20 finds only article 2, and the row carries the plate
            // of the vehicle linked to it.
            Assert.Equal("22-BB-22", Assert.Single(dal.DevolveRegistos_Artigos("PUNTO", 0, false, 0, null, null, 20, null, Ficheiro("DevolveRegistos_Artigos"))).teMatricula);

            Assert.Equal(new[] { "1000", "1600" }, dal.DevolveRegistos_Artigosisv(0, 2000, Ficheiro("DevolveRegistos_Artigosisv")).Select(x => x.teCilindrada));
            // Article 4 is the ISV article of cylinder row 1, and the row returned carries article
            // 4's price of 100.
            Assert.Equal(100m, Assert.Single(dal.DevolveRegistos_Artigosisv(4, null, Ficheiro("DevolveRegistos_Artigosisv"))).moPreco_Venda);
            // IUC article 5 is linked only to cylinder row 1, whose description is '1000'.
            Assert.Equal("1000", Assert.Single(dal.DevolveRegistos_ArtigosIUC(5, 1200, Ficheiro("DevolveRegistos_ArtigosIUC"))).teCilindrada);

            // The same search text finds article 6 when the boolean is true and nothing when it is
            // false.
            Assert.Equal(6, Assert.Single(dal.DevolveRegistos_Extras("tejadilho", true, null, null, Ficheiro("DevolveRegistos_Extras"))).inNumero);
            Assert.Empty(dal.DevolveRegistos_Extras("TEJADILHO", false, null, null, Ficheiro("DevolveRegistos_Extras")));
            // An empty text with paging values 1 and 2 gives a two-row page, while Total counts
            // all six articles.
            var pagina = dal.DevolveRegistos_Extras("", null, 1, 2, Ficheiro("DevolveRegistos_Extras"));
            Assert.Equal(new[] { "DIV", "V-CLIO" }, pagina.Select(x => x.teReferencia));
            Assert.Equal(6, pagina[0].Total);
        }

        [Fact]
        public void AlteracoesDeLinhasEPropostas()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Encomendas_Linhas (inCodigo, nuQuantidade) VALUES (1, 5), (2, 1); INSERT INTO tbVendas_Guias_Linhas (inCodigo, nuQuantidade) VALUES (3, 2); " +
                "INSERT INTO tbViatura_Propostas (inDocumento_Numero, teDocumento_Tipo, inEstado) VALUES (8, 'PV', 0)");

            // The assertion message carries the DAL's mensagem, so a failed update shows its
            // reason.
            Assert.True(dal.Vendas_Encomendas_AlteraLinha(new Model.Gestoc.tbVendas_Encomendas_Linhas_Model { inCodigo = 1, nuQuantidade = 3, inGuia_Numero = 12, teGuia_Tipo = "GT", loStock = true }, true, out var mensagem), mensagem);
            // A quantity of 0 deletes the order line instead of updating it, which leaves one row.
            Assert.True(dal.Vendas_Encomendas_AlteraLinha(new Model.Gestoc.tbVendas_Encomendas_Linhas_Model { inCodigo = 2, nuQuantidade = 0 }, true, out mensagem), mensagem);
            // The model's teDocumento_Tipo and inDocumento_Numero end up in the guide line's
            // teGuia_Tipo and inGuia_Numero columns, as the 'FT|40|1' check shows.
            Assert.True(dal.Vendas_Guias_AlteraLinha(new Model.Gestoc.tbVendas_Guias_Linhas_Model { inCodigo = 3, nuQuantidade = 2, inDocumento_Numero = 40, teDocumento_Tipo = "FT", loDocumento_Saida = true }, true, out mensagem), mensagem);
            Assert.True(dal.Proposta_AlteraEstado(new Model.Gestoc.tbViatura_Propostas_Model { inDocumento_Numero = 8, teDocumento_Tipo = "PV", inEstado = 2 }, out mensagem), mensagem);

            var bd = new Connection(cs);
            // The values are concatenated into one string so a single GetValor call can check the
            // guide type, guide number and updated quantity together.
            Assert.Equal("GT|12|3", bd.GetValor("SELECT teGuia_Tipo + '|' + CAST(inGuia_Numero AS nvarchar(10)) + '|' + CAST(CAST(nuQuantidade AS int) AS nvarchar(10)) FROM tbVendas_Encomendas_Linhas WHERE inCodigo = 1"));
            Assert.Equal("1", bd.GetValor("SELECT COUNT(*) FROM tbVendas_Encomendas_Linhas"));
            Assert.Equal("FT|40|1", bd.GetValor("SELECT teGuia_Tipo + '|' + CAST(inGuia_Numero AS nvarchar(10)) + '|' + CAST(CAST(loDocumento_Saida AS int) AS nvarchar(1)) FROM tbVendas_Guias_Linhas"));
            Assert.Equal("2", bd.GetValor("SELECT inEstado FROM tbViatura_Propostas WHERE inDocumento_Numero = 8"));
        }
    }
}
