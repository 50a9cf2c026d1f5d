/*
 * Checks that Web_Viaturas_Incidencias_Conteudo_Dal stores photo records for incidents and returns
 * their numbers. DevolveRegistos finds a photo by its own number, by its parent inIncidencia, or
 * returns all photos when both are 0. Incident 8 gets two photos and incident 9 gets one.
 */
using System.Linq;
using Dal.PelneRex;
using Model.RotaMais;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viaturas_Incidencias_Conteudo_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viaturas_Incidencias_Conteudo_DalTests));

        [Fact]
        public void AdicionaRegisto_ELista_PeloRegistoOuPeloPai()
        {
            var dal = new Web_Viaturas_Incidencias_Conteudo_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viaturas_Incidencias_Conteudo_DevolveRegistos.sql");
            var foto = dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Conteudo_Model { inIncidencia = 8, teCaminho = "/fotos/a.jpg", teDesignacao = "Frente" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var outra = dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Conteudo_Model { inIncidencia = 8, teCaminho = "/fotos/b.jpg", teDesignacao = "Tras" }, out mensagem);
            dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Conteudo_Model { inIncidencia = 9, teCaminho = "/fotos/c.jpg", teDesignacao = "Lado" }, out mensagem);

            // Numbers come one after another, so the second photo's number is the first's plus
            // one.
            Assert.Equal(foto + 1, outra);
            var registo = Assert.Single(dal.DevolveRegistos(outra, 0, ficheiro));
            Assert.Equal("/fotos/b.jpg", registo.teCaminho);
            Assert.Equal(8, registo.inIncidencia);
            // Filtering by parent 8 returns its two photos in insertion order.
            Assert.Equal(new[] { "Frente", "Tras" }, dal.DevolveRegistos(0, 8, ficheiro).Select(x => x.teDesignacao));
            // With both keys 0, all three photos are returned.
            Assert.Equal(3, dal.DevolveRegistos(0, 0, ficheiro).Count);
        }
    }
}
