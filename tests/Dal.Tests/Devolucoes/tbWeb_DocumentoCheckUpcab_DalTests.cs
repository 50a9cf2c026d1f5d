/*
 * Tests tbWeb_DocumentoCheckUpcab_Dal, the check-up header per document. Reads run the SQL in the
 * given query file and pull order number, mileage and work text from the matching sale header.
 * Adding headers, listing by document type and updating text, warnings and the changing user are
 * covered.
 */
using System.Collections.Generic;
using Dal.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DocumentoCheckUpcab_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DocumentoCheckUpcab_DalTests));
        private readonly tbWeb_DocumentoCheckUpcab_Dal dal = new tbWeb_DocumentoCheckUpcab_Dal(bd);

        [Fact]
        public void Cabecalhos_AdicionaListaComDadosDaFichaAtualiza()
        {
            // Path to the query file that each DevolveRegistos call below executes.
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_DocumentoCheckUpcab_DevolveRegistos.sql");
            new Connection(bd).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teEncomenda, teQuilometros, teResumo, meTrabalhos_Efectuar) VALUES ('OR', 5, 'ENC-1', '120000', 'Revisão', 'Mudar óleo')",
                new List<Connection.ParametrosSql>());
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentoCheckUpcab_Model { DocNumero = 5, DocTipo = "OR", Matricula = "AA-11-BB", TextoLivre = "Riscos na porta", UtilizadorCriacao = "rui", UtilizadorAlteracao = "rui" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentoCheckUpcab_Model { DocNumero = 6, DocTipo = "OR", Matricula = "CC-22-DD" }, out mensagem), mensagem);

            // AvisosReparacao was never set, so it reads back as an empty string.
            var ficha = Assert.Single(dal.DevolveRegistos(5, "OR", ficheiro));
            Assert.Equal(("AA-11-BB", "Riscos na porta", "", "rui"), (ficha.Matricula, ficha.TextoLivre, ficha.AvisosReparacao, ficha.UtilizadorCriacao));
            // meTrabalhos_Efectuar comes back as the sale's teResumo and meTrabalhos_Efectuar
            // joined by a space: "Revisão" + " " + "Mudar óleo".
            Assert.Equal(("ENC-1", "120000", "Revisão Mudar óleo"), (ficha.teEncomenda, ficha.teQuilometros, ficha.meTrabalhos_Efectuar));
            // Number 0 drops the number filter. Document 6 is listed too, even though no sale
            // header exists for it.
            Assert.Equal(2, dal.DevolveRegistos(0, "OR", ficheiro).Count);

            ficha.TextoLivre = "Sem riscos";
            ficha.AvisosReparacao = "Pneus gastos";
            ficha.UtilizadorAlteracao = "ana";
            Assert.True(dal.AtualizaRegisto(ficha, out mensagem), mensagem);
            ficha = dal.DevolveRegistos(5, "OR", ficheiro)[0];
            // Re-reading confirms the new text, the warnings and the user who changed the header.
            Assert.Equal(("Sem riscos", "Pneus gastos", "ana"), (ficha.TextoLivre, ficha.AvisosReparacao, ficha.UtilizadorAlteracao));
        }
    }
}
