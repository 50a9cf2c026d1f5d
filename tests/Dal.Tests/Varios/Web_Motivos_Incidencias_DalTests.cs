/*
 * Checks that Web_Motivos_Incidencias_Dal.AdicionaRegisto returns each new record's number and
 * 'OK', and that DevolveRegistos finds one record by number or all of them when given 0.
 */
using System.Linq;
using Dal.PelneRex;
using Model.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Motivos_Incidencias_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Motivos_Incidencias_DalTests));

        [Fact]
        public void AdicionaRegisto_ComONumeroSeguinte_ELista()
        {
            var dal = new Web_Motivos_Incidencias_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Motivos_Incidencias_DevolveRegistos.sql");
            var primeiro = dal.AdicionaRegisto(new Web_Motivos_Incidencias_Model { teDescricao = "Pneu furado" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var segundo = dal.AdicionaRegisto(new Web_Motivos_Incidencias_Model { teDescricao = "Avaria" }, out mensagem);
            // Numbers are handed out one after another, so the second insert gets the first number
            // plus one.
            Assert.Equal(primeiro + 1, segundo);

            Assert.Equal("Avaria", Assert.Single(dal.DevolveRegistos(segundo, ficheiro)).teDescricao);
            // Passing 0 lists every reason in insertion order.
            Assert.Equal(new[] { "Pneu furado", "Avaria" }, dal.DevolveRegistos(0, ficheiro).Select(x => x.teDescricao));
        }
    }
}
