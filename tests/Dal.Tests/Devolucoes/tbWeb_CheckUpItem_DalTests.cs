/*
 * Runs a full round trip on the check-up item DAL. It adds three items in two groups, lists and
 * edits them, reads the check-up lines and packed values string for document OR 5, and then
 * deletes one item. AdicionaRegisto returns the new id, which is reused to seed a line and to look
 * items up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_CheckUpItem_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_CheckUpItem_DalTests));
        private readonly tbWeb_CheckUpItem_Dal dal = new tbWeb_CheckUpItem_Dal(bd);

        [Fact]
        public void Itens_AdicionaListaAlteraLinhasValoresApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_CheckUpItem_DevolveRegistos.sql");
            var pneus = dal.AdicionaRegisto(new tbWeb_CheckUpItem_Model { Ordem = "A01", Descricao = "Pneus", Ativo = true, IdGrupo = 1, UtilizadorCriacao = "rui", DataCriacao = new DateTime(2024, 3, 1, 8, 0, 0) }, out var mensagem);
            // A positive id means success; otherwise mensagem carries the reason into the failure
            // text.
            Assert.True(pneus > 0, mensagem);
            var luzes = dal.AdicionaRegisto(new tbWeb_CheckUpItem_Model { Ordem = "A02", Descricao = "Luzes", Ativo = true, IdGrupo = 1 }, out mensagem);
            dal.AdicionaRegisto(new tbWeb_CheckUpItem_Model { Ordem = "B01", Descricao = "Bancos", IdGrupo = 2 }, out mensagem);

            // Id 0 with group 1 lists that group's items in Ordem order, A01 then A02.
            var grupo1 = dal.DevolveRegistos(0, 1, ficheiro);
            Assert.Equal(new[] { "Pneus", "Luzes" }, grupo1.Select(x => x.Descricao));
            Assert.Equal(("rui", new DateTime(2024, 3, 1, 8, 0, 0), true), (grupo1[0].UtilizadorCriacao, grupo1[0].DataCriacao, grupo1[0].Ativo));

            var item = grupo1[1];
            item.Descricao = "Luzes e farolins";
            item.Ativo = false;
            Assert.True(dal.AlteraRegisto(item, out mensagem), mensagem);
            Assert.Equal(("Luzes e farolins", false), (dal.DevolveRegistos(luzes, 0, ficheiro).Single().Descricao, dal.DevolveRegistos(luzes, 0, ficheiro).Single().Ativo));

            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DocumentoCheckUpLin (DocNumero, DocTipo, IdCheckUpItem, Valor1, Valor2) VALUES (5, 'OR', @pneus, 1, 'Gastos');" +
                "INSERT INTO tbWeb_DocumentoCheckUpcab (DocNumero, DocTipo, TextoLivre) VALUES (5, 'OR', 'Cliente espera')", new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@pneus", pneus) });
            // Three lines are expected: Pneus with its stored values and one per remaining item,
            // where Luzes, having no stored line, shows DocNumero 0 and an empty DocTipo.
            var linhas = dal.DevolveLinhas("OR", 5);
            Assert.Equal(3, linhas.Count);
            Assert.Equal((pneus, 5, 1, "Gastos"), (linhas[0].IdCheckUpItem, linhas[0].DocNumero, linhas[0].Valor1, linhas[0].Valor2));
            Assert.Equal((luzes, 0, ""), (linhas[1].IdCheckUpItem, linhas[1].DocNumero, linhas[1].DocTipo));

            // The string joins id:Valor1:Valor2 for group 1 items between pipes, then appends the
            // header's free text under the key A9999.
            Assert.Equal($"|{pneus}:1:Gastos|{luzes}:0:|A9999:0:Cliente espera|", dal.GetValores(5, "OR", 1));

            // After deletion group 1 holds only Pneus.
            Assert.True(dal.ApagaRegisto(luzes, out mensagem), mensagem);
            Assert.Equal(new[] { "Pneus" }, dal.DevolveRegistos(0, 1, ficheiro).Select(x => x.Descricao));
        }
    }
}
