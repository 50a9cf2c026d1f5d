/*
 * Runs the tbCabecalhos_checklist_Dal write path as one ordered sequence: three parts are added,
 * read back and filtered, then one is updated and one deleted. Each later assertion depends on the
 * rows the earlier steps left behind. Every write returns its message through an out argument,
 * which is handed to Assert.True so that a failure shows the DAL's own text.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCabecalhos_checklist_DalTests
    {
        private readonly tbCabecalhos_checklist_Dal dal = new tbCabecalhos_checklist_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbCabecalhos_checklist_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbCabecalhos_checklist_DevolveRegistos.sql");

        /// <summary>
        /// Builds a row for document type FO. Update and delete receive rows built here with the
        /// same number and part as the stored ones, so only the observation text differs.
        /// </summary>
        private tbCabecalhos_checklist_Model Parte(int numero, int parte, string obs) =>
            new tbCabecalhos_checklist_Model { teDocumento_tipo = "FO", inDocumento_Numero = numero, inParteViatura = parte, teObservacoes = obs };

        [Fact]
        public void Checklist_AdicionaFiltraAtualizaApaga()
        {
            Assert.True(dal.AdicionaRegisto(Parte(5, 1, "Risco na porta"), out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(Parte(5, 2, "Farol partido"), out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(Parte(6, 1, "Sem danos"), out mensagem), mensagem);

            // Part zero means no part filter, so both parts of document 5 come back in part order.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos("FO", 5, 0, ficheiro).Select(p => p.inParteViatura));
            Assert.Equal("Farol partido", Assert.Single(dal.DevolveRegistos("FO", 5, 2, ficheiro)).teObservacoes);

            Assert.True(dal.AtualizaParteViaturaInfo(Parte(5, 2, "Farol substituído"), out mensagem), mensagem);
            Assert.Equal("Farol substituído", Assert.Single(dal.DevolveRegistos("FO", 5, 2, ficheiro)).teObservacoes);

            Assert.True(dal.ApagaParteViatura(Parte(5, 1, ""), out mensagem), mensagem);
            // After part 1 of document 5 is deleted, only part 2 remains for that number.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos("FO", 5, 0, ficheiro)).inParteViatura);
            // An empty type disables the type filter, and document 6 has one part.
            Assert.Single(dal.DevolveRegistos("", 6, 0, ficheiro));
        }
    }
}
