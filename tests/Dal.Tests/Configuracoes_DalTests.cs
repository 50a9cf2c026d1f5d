/*
 * Exercises the XML-backed settings and printer stores against a temporary file. Each test
 * instance writes a fresh file holding two Configuracao elements, and the tests read, change and
 * filter it through the DAL classes. Dispose deletes the file afterwards. Because xUnit builds a
 * new instance for every test, each test starts from the same two-entry file.
 */
using System;
using System.IO;
using Dal.GestocOnline.Model.Configuracoes;
using Dal.ZensazoOnline.Data.Configuracoes.Classes;
using Xunit;

namespace Dal.Tests
{
    public class Configuracoes_DalTests : IDisposable
    {
        /// <summary>
        /// The GUID-named file in the temp folder keeps reruns and parallel test classes from
        /// colliding on one path.
        /// </summary>
        private readonly string ficheiro = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public Configuracoes_DalTests()
        {
            File.WriteAllText(ficheiro,
                "<Configuracoes>" +
                "<Configuracao id=\"Global_GuardaQueryExecutadas\" designacao=\"Guarda as querys\">false</Configuracao>" +
                "<Configuracao id=\"Global_Empresa\" designacao=\"Empresa\">Oficina</Configuracao>" +
                "</Configuracoes>");
        }

        public void Dispose() => File.Delete(ficheiro);

        [Fact]
        public void Configuracoes_LeAlteraEFiltra()
        {
            var dal = new Configuracoes_Dal();
            Assert.Equal(2, dal.DevolveRegistos(ficheiro).Count);
            // A lower-case id still finds Global_Empresa, so the single-record lookup is expected
            // to ignore case.
            Assert.Equal("Oficina", dal.DevolveRegistoUnico(ficheiro, "global_empresa").Valor);

            dal.AlteraRegisto(ficheiro, new Configuracoes_Model { Id = "Global_Empresa", Valor = "Pecas" });
            Assert.Equal("Pecas", dal.DevolveRegistoUnico(ficheiro, "Global_Empresa").Valor);
            // The filter "Guarda" is expected to match only the Global_GuardaQueryExecutadas
            // entry.
            Assert.Single(dal.DevolveRegistos(ficheiro, "Guarda"));
        }

        [Fact]
        public void Configuracoes_CaminhoVazioOuInexistente_DevolveVazio()
        {
            var dal = new Configuracoes_Dal();
            Assert.Empty(dal.DevolveRegistos(""));
            // An empty path or a path to a missing file gives an empty list, or a record whose
            // Valor is empty, rather than an exception.
            Assert.Equal("", dal.DevolveRegistoUnico("", "Global_Empresa").Valor);
            Assert.Equal("", dal.DevolveRegistoUnico(ficheiro + ".nao", "Global_Empresa").Valor);
        }

        [Fact]
        public void Impressoras_AdicionaAlteraELe()
        {
            // Overwrites the file with an empty root so the printer DAL starts with no entries;
            // Dispose still removes it.
            File.WriteAllText(ficheiro, "<Configuracoes></Configuracoes>");
            var dal = new Impressoras_Dal();
            dal.AdicionaRegisto(ficheiro, new Impressoras_Model { Id = "Faturas", NomeImpressora = "HP1" });
            dal.AdicionaRegisto(ficheiro, new Impressoras_Model { Id = "Guias", NomeImpressora = "HP2" });
            dal.AlteraRegisto(ficheiro, new Impressoras_Model { Id = "Guias", NomeImpressora = "Epson" });

            Assert.Equal(2, dal.DevolveRegistos(ficheiro).Count);
            // The change replaced HP2 with Epson under Guias without adding a third entry, and the
            // lookup again ignores case.
            Assert.Equal("Epson", dal.DevolveRegistoUnico(ficheiro, "guias").NomeImpressora);
            // The partial filter "Fat" matches only the Faturas entry.
            Assert.Equal("HP1", Assert.Single(dal.DevolveRegistos(ficheiro, "Fat")).NomeImpressora);
        }
    }
}
