/*
 * Tests tbWeb_DocumentoCheckUpLin_Dal, which stores check-up item values per document. Reads run
 * the SQL held in the query file passed to DevolveRegistos and join the item description. Adding,
 * filtering by document and item, updating one line and deleting every line of an item are
 * covered, along with rejection of item 0.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DocumentoCheckUpLin_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DocumentoCheckUpLin_DalTests));
        private readonly tbWeb_DocumentoCheckUpLin_Dal dal = new tbWeb_DocumentoCheckUpLin_Dal(bd);

        [Fact]
        public void Linhas_AdicionaFiltraAtualizaApaga()
        {
            // Path to the query file that every DevolveRegistos call below executes.
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_DocumentoCheckUpLin_DevolveRegistos.sql");
            // Items get Ids 1 (Pneus) and 2 (Luzes), which the lines below refer to.
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_CheckUpItem (Descricao) VALUES ('Pneus'), ('Luzes')", new List<Connection.ParametrosSql>());
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model { DocNumero = 5, DocTipo = "OR", IdCheckUpItem = 1, Valor1 = 1, Valor2 = "Gastos", UtilizadorCriacao = "rui" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model { DocNumero = 5, DocTipo = "OR", IdCheckUpItem = 2 }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model { DocNumero = 6, DocTipo = "OR", IdCheckUpItem = 1 }, out mensagem), mensagem);

            // Document 5 of type OR has lines for items 1 and 2, returned in that order. Item 0
            // applies no item filter.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(5, "OR", 0, ficheiro).Select(x => x.IdCheckUpItem));
            var pneus = Assert.Single(dal.DevolveRegistos(5, "OR", 1, ficheiro));
            Assert.Equal(("Pneus", 1, "Gastos", "rui"), (pneus.Descricao, pneus.Valor1, pneus.Valor2, pneus.UtilizadorCriacao));
            // Number 0 and an empty type drop the document filter, so item 1 appears on documents
            // 5 and 6.
            Assert.Equal(2, dal.DevolveRegistos(0, "", 1, ficheiro).Count);

            pneus.Valor1 = 0;
            pneus.Valor2 = "Novos";
            // Only the line of document 5 changes. Document 6's line for the same item keeps an
            // empty Valor2.
            Assert.True(dal.AtualizaRegisto(pneus, out mensagem), mensagem);
            Assert.Equal((0, "Novos"), (dal.DevolveRegistos(5, "OR", 1, ficheiro)[0].Valor1, dal.DevolveRegistos(5, "OR", 1, ficheiro)[0].Valor2));
            Assert.Equal("", dal.DevolveRegistos(6, "OR", 1, ficheiro).Single().Valor2);

            // Deleting by item removes that item's lines on every document, leaving only item 2.
            Assert.True(dal.ApagaRegisto_IdCheckUpItem(1, out mensagem), mensagem);
            Assert.Equal(new[] { 2 }, dal.DevolveRegistos(0, "", 0, ficheiro).Select(x => x.IdCheckUpItem));
            // Item 0 is rejected with a validation message instead of deleting anything.
            Assert.False(dal.ApagaRegisto_IdCheckUpItem(0, out mensagem));
            Assert.Equal("Introduza um IdCheckUpItem válido.", mensagem);
        }
    }
}
