/*
 * Tests tbViaturas_Dal over two separate databases, each keyed with the test's own name. The first
 * test walks vehicles through insert, search with paging and an inactive flag, edit, plate change,
 * autocomplete, deactivation and deletion. The second seeds a locality and a postal code, then
 * checks the simplified paged listing and the owner data joined to them. Plates are stored with
 * hyphens, but several lookups pass them without, and those are expected to match.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_DalTests
    {
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViaturas_DevolveRegistos.sql");

        /// <summary>
        /// Each test calls this with its own suffix, so the two tests never see each other's
        /// vehicles.
        /// </summary>
        private static tbViaturas_Dal Dal(string teste) => new tbViaturas_Dal(StandIn.ConnectionString("Z5_Viaturas_" + teste));

        [Fact]
        public void Viaturas_NovaListaAlteraInativaApaga()
        {
            var dal = Dal("Lista");
            Assert.True(dal.NovaViatura(new tbViaturas_Model
            {
                teMatricula = "AA-11-BB", teMarca = "Renault", teModelo = "Clio", teNome = "Rui Costa", inProprietario = 7,
                moPreco_Venda = 1234.5m, loAutorizo_Transmissao_Dados = true, dhData_Matricula = new DateTime(2015, 3, 4)
            }, out var mensagem), mensagem);
            Assert.True(dal.NovaViatura(new tbViaturas_Model { teMatricula = "CC-22-DD", teMarca = "Opel", teNome = "Ana", loInactivo = true }, out mensagem), mensagem);
            // A second insert of an existing plate is expected to fail with an Erro - message.
            Assert.False(dal.NovaViatura(new tbViaturas_Model { teMatricula = "CC-22-DD" }, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);

            // Plate fragment AA11 and brand fragment Ren are expected to find the stored AA-11-BB
            // Renault; page and size 0 are used for unpaged reads, and total receives the match
            // count.
            var v = Assert.Single(dal.DevolveRegistos("AA11", "Ren", "", "", 0, 0, false, ficheiro, out var total));
            Assert.Equal(1, total);
            Assert.Equal("Rui Costa", v.teNome);
            Assert.Equal(1234.5m, v.moPreco_Venda);
            Assert.True(v.loAutorizo_Transmissao_Dados);
            Assert.Equal(new DateTime(2015, 3, 4), v.dhData_Matricula);
            // With inactive vehicles excluded, only AA-11-BB is listed, because CC-22-DD was
            // inserted with loInactivo.
            Assert.Single(dal.DevolveRegistos("", "", "", "", 0, 0, false, ficheiro, out total));
            // Including inactive ones gives two matches. Page 2 of size 1 holds CC-22-DD, and both
            // the out total and the row's Total report 2.
            var pagina = dal.DevolveRegistos("", "", "", "", 2, 1, true, ficheiro, out total);
            Assert.Equal("CC-22-DD", Assert.Single(pagina).teMatricula);
            Assert.Equal(2, total);
            Assert.Equal(2, pagina[0].Total);
            // The fourth text argument matches teNome, so Ana finds only CC-22-DD.
            Assert.Equal("CC-22-DD", Assert.Single(dal.DevolveRegistos("", "", "", "Ana", 0, 0, true, ficheiro, out total)).teMatricula);
            Assert.Equal("AA-11-BB", Assert.Single(dal.DevolveRegistosByProprietario(7, ficheiro)).teMatricula);

            v.teModelo = "Clio IV";
            Assert.True(dal.UpdateViatura(v, out mensagem), mensagem);
            // Saving a changed plate through UpdateViatura_Gestoc is expected to move the existing
            // record to AA-11-BC. The old plate then no longer exists, and the model edit made
            // just before is still there.
            v.teMatricula = "AA-11-BC";
            Assert.True(dal.UpdateViatura_Gestoc(v, out mensagem), mensagem);
            Assert.Equal("Clio IV", dal.DevolveViaturaMatricula("AA11BC").teModelo);
            Assert.False(dal.VerificaExisteRegisto("AA-11-BB"));
            // Both autocomplete methods are expected to return the new plate, one from its start
            // and one from a fragment in its middle.
            Assert.Equal(new List<string> { "AA-11-BC" }, dal.Viaturas_AutoCompleteMatricula("AA"));
            Assert.Equal(new List<string> { "AA-11-BC" }, dal.DevolveViaturasAutocomplete("11-BC"));

            // After deactivation the active-only list is empty, yet ExisteViatura still finds the
            // plate; only ApagaViatura removes CC-22-DD.
            Assert.True(dal.Inativa_Viatura("AA-11-BC", out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos("", "", "", "", 0, 0, false, ficheiro, out total));
            Assert.True(dal.ApagaViatura("CC-22-DD", out mensagem), mensagem);
            Assert.False(dal.ExisteViatura("CC-22-DD", out mensagem));
            Assert.True(dal.ExisteViatura("AA-11-BC", out mensagem));
        }

        [Fact]
        public void Viaturas_SimplificadoPaginadoEProprietario()
        {
            var dal = Dal("Proprietario");
            // Seeds locality 3 and postal code 4, which the owner lookup is expected to resolve
            // into their descriptions; SetExecuta is called with an empty parameter list.
            new Connection(StandIn.ConnectionString("Z5_Viaturas_Proprietario")).SetExecuta(
                "INSERT INTO tbLocalidades (inCodigo, teDescricao) VALUES (3, 'Braga'); " +
                "INSERT INTO tbCodigos_Postais (inCodigo, teDescricao) VALUES (4, '4700-001 Braga')", new List<Connection.ParametrosSql>());
            foreach (var matricula in new[] { "10-AA-10", "20-BB-20", "30-CC-30" })
                Assert.True(dal.NovaViatura(new tbViaturas_Model { teMatricula = matricula, teMarca = "Fiat", teModelo = "Punto", teNome = "Dono " + matricula, inLocalidade = 3, inCodigo_Postal = 4 }, out var mensagem), mensagem);

            // With three vehicles, page 2 of size 2 leaves only the third, 30-CC-30, and total
            // still counts all 3.
            var pagina = dal.DevolveViaturasSimplificado("", 2, 2, out var total);
            Assert.Equal(3, total);
            Assert.Equal("30-CC-30", Assert.Single(pagina).teMatricula);
            Assert.Equal("Punto", Assert.Single(dal.DevolveViaturasSimplificado("20BB20", 0, 0, out total)).teModelo);

            var dono = dal.DevolveDadosProprietarioByMatricula("20BB20");
            Assert.Equal("Dono 20-BB-20", dono.teNome);
            Assert.Equal("Braga", dono.Localidade);
            Assert.Equal("4700-001 Braga", dono.CodigoPostal);
            // An unknown plate is expected to return null rather than an empty owner.
            Assert.Null(dal.DevolveDadosProprietarioByMatricula("99ZZ99"));
        }
    }
}
