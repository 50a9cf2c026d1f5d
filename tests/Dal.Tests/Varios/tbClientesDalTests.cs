/*
 * Tests the client data access class in three ways: searching with several filters and paging,
 * recording consent together with contact details, and copying an image file into tbTemp_Clientes.
 * The constructor clears tbClientes and reseeds it. xUnit builds a new instance for each test, so
 * every test starts from the same three clients. Client 1 is active, created now and without
 * consent. Client 2 has consent. Client 3 is inactive.
 */
using System;
using System.Linq;
using Dal.TrasmissaoDados;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbClientesDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbClientesDalTests));
        /// <summary>
        /// The static connection string is ready before these instance fields are set, and they are
        /// set before the constructor body runs.
        /// </summary>
        private readonly tbClientesDal dal = new tbClientesDal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/TransmissaoDados/tbClientes_DevolveRegistos.sql");

        public tbClientesDalTests()
        {
            // Client 1 gets the current timestamp as its creation time, while the other two get a
            // fixed past date.
            new Connection(cs).SetExecuta("DELETE FROM tbClientes; INSERT INTO tbClientes (inCodigo, teNome, teContribuinte, teTelefone, loInactivo, loAutorizo_Transmissao_Dados, dhData_Criacao) VALUES " +
                $"(1, 'Maria Silva', '123456789', '253 000 111', 0, 0, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}'), (2, 'Jose Costa', '987654321', '', 0, 1, '2020-01-01'), (3, 'Ana Silva', '555', '', 1, 0, '2020-01-01')");
        }

        [Fact]
        public void DevolveRegistos_PesquisaFiltrosEPaginacao()
        {
            // The lowercase text finds both clients whose names contain it, so the match ignores
            // case here.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos("silva", 0, "", null, null, null, "", "", null, ficheiro).Select(x => x.inCodigo));
            // Search text without spaces finds client 1, whose phone is stored with spaces.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos("253000", 0, "", null, null, null, "", "", null, ficheiro)).inCodigo);
            Assert.Equal("Jose Costa", Assert.Single(dal.DevolveRegistos("", 2, "", null, null, null, "", "", null, ficheiro)).teNome);
            // The sixth argument set to true narrows the name match to the inactive client 3.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos("silva", 0, "", null, null, true, "", "", null, ficheiro)).inCodigo);
            // The third argument matches the tax number.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos("silva", 0, "555", null, null, null, "", "", null, ficheiro)).inCodigo);

            // The text "s" matches all three names. Ordered by teNome, page 2 of size 1 is the
            // second of three rows, and Total still counts all three matches.
            var pagina = dal.DevolveRegistos("s", 0, "", 2, 1, null, "", "teNome", null, ficheiro);
            Assert.Equal("Jose Costa", Assert.Single(pagina).teNome);
            Assert.Equal(3, pagina[0].Total);

            // A false value in the last filter leaves only client 1.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos("", 0, "", null, null, null, "", "", false, ficheiro)).inCodigo);
        }

        [Fact]
        public void AlteraRegisto_AutorizaATransmissao()
        {
            // Altering client 3 must also set its consent flag, which the seed left off. The
            // fourth argument is null and nothing is checked for it.
            Assert.True(dal.AlteraRegisto(3, "ana@mail.pt", "912000000", null, "/img/3.png", out var mensagem), mensagem);
            var cliente = Assert.Single(dal.DevolveRegistos("", 3, "", null, null, null, "", "", null, ficheiro));
            Assert.True(cliente.loAutorizo_Transmissao_Dados);
            Assert.Equal("ana@mail.pt", cliente.teMail);
            Assert.Equal("912000000", cliente.teSMS);
            Assert.Equal("/img/3.png", cliente.teCaminho_Imagem);
        }

        [Fact]
        public void CriaRegistoTemporario_GuardaAImagemDoFicheiro()
        {
            var imagem = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(imagem, new byte[] { 137, 80, 78, 71 });
            // The call is made twice for the same client. Both calls succeed, and the single-row
            // check below shows that no duplicate is left.
            Assert.True(dal.CriaRegistoTemporario(2, imagem, out var mensagem), mensagem);
            Assert.True(dal.CriaRegistoTemporario(2, imagem, out mensagem), mensagem);

            // Reads the stored bytes straight from the table to compare them with the bytes
            // written to the file.
            var linhas = new Connection(cs).GetRegistos("SELECT imImagem FROM tbTemp_Clientes WHERE inCodigo = 2").Tables[0].Rows;
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, Assert.Single(linhas.Cast<System.Data.DataRow>())["imImagem"]);

            // A path that does not exist makes the call return false with an "Erro - " message
            // instead of throwing.
            Assert.False(dal.CriaRegistoTemporario(2, imagem + ".nao", out mensagem));
            Assert.StartsWith("Erro - ", mensagem);
            // The temporary file is removed only if every assertion above passed.
            System.IO.File.Delete(imagem);
        }
    }
}
