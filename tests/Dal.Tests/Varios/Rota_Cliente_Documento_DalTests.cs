/*
 * Checks that Rota_Cliente_Documento_Dal lists route documents and saves a document's state.
 * Documents can be filtered by number, types, branch, route, state and client. The constructor
 * clears and reseeds the headers before each test, so a state changed in one test is not seen by
 * another.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Rota_Cliente_Documento_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Rota_Cliente_Documento_DalTests));
        private readonly Rota_Cliente_Documento_Dal dal = new Rota_Cliente_Documento_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/PelneRex/Rota_Cliente_Documento_DevolveRegistos.sql");

        public Rota_Cliente_Documento_DalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbVendas_Cabecalhos; INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial, inRota, inEstado, inCliente, teNome, teMorada, dhData_Emissao) VALUES " +
                "('GT', 1, 1, 7, 1, 50, 'Auto Lima', 'Rua A', '2024-10-01'), ('GT', 2, 1, 7, 2, 51, 'Auto Braga', 'Rua B', '2024-10-02'), ('FT', 3, 1, 7, 1, 50, 'Auto Lima', 'Rua A', '2024-10-03'), ('GT', 4, 2, 8, 1, 52, 'Outro', '', '2024-10-04')");
        }

        [Fact]
        public void DevolveRegistos_DaRotaComOsFiltros()
        {
            // Zero values skip their filter. Branch 1, route 7 and type GT give documents 1 and 2,
            // leaving out the FT on the same route.
            var docs = dal.DevolveRegistos(0, new List<string> { "GT" }, 1, 7, 0, 0, ficheiro);
            Assert.Equal(new[] { 1, 2 }, docs.Select(x => x.inDocumento_Numero));
            Assert.Equal("Rua A", docs[0].teMorada);
            // State 2 keeps only document 2.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, new List<string> { "GT" }, 1, 7, 2, 0, ficheiro)).inDocumento_Numero);
            // With no types and client 50, both GT 1 and FT 3 match.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, new List<string>(), 0, 0, 0, 50, ficheiro).Select(x => x.inDocumento_Numero));
            // Document number 4 is found with branch 2 and route 0.
            Assert.Equal(4, Assert.Single(dal.DevolveRegistos(4, new List<string> { "GT" }, 2, 0, 0, 0, ficheiro)).inDocumento_Numero);
        }

        [Fact]
        public void AlteraRegisto_MudaOEstadoDoDocumento()
        {
            // Number 1 with type GT picks the first guide.
            var doc = dal.DevolveRegistos(1, new List<string> { "GT" }, 0, 0, 0, 0, ficheiro).Single();
            doc.inEstado = 9;
            // The message explains a failure if the save does not succeed. After saving, only GT 1
            // changes; FT 3, with the same client and state 1, stays at 1.
            Assert.True(dal.AlteraRegisto(doc, out var mensagem), mensagem);
            Assert.Equal(9, dal.DevolveRegistos(1, new List<string> { "GT" }, 0, 0, 0, 0, ficheiro).Single().inEstado);
            Assert.Equal(1, dal.DevolveRegistos(3, new List<string> { "FT" }, 0, 0, 0, 0, ficheiro).Single().inEstado);
        }
    }
}
