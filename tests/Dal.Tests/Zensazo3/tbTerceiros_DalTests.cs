/*
 * Tests tbTerceiros_Dal. Two third parties are added, then found by partial name, by partial tax
 * number, by page and by code, and the first is finally updated with AtualizaRegisto. Codes
 * returned by successive adds are expected to be consecutive.
 */
using System;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTerceiros_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTerceiros_DalTests));

        [Fact]
        public void Terceiros_AdicionaFiltraPaginaAtualiza()
        {
            var dal = new tbTerceiros_Dal(cs);
            var f = Bd.Q("tbTerceiros_DevolveRegistos");
            var id = dal.AdicionaRegisto(new tbTerceiros_Model { teNome = "Transportes Lda", teContribuinte = "501234567", teMorada = "Rua X", byMoeda = 1, dhDatCriacao = new DateTime(2024, 1, 2), dhDatEntrada = new DateTime(2024, 1, 3), inLocalidade = 4 }, out var msg);
            Assert.Equal("OK", msg);
            var id2 = dal.AdicionaRegisto(new tbTerceiros_Model { teNome = "Seguros SA", teContribuinte = "509876543" }, out msg);
            Assert.Equal(id + 1, id2);

            // The name and tax-number filters match on a fragment, so Transp finds the first
            // record and 9876 finds the second.
            var terceiro = Assert.Single(dal.DevolveRegistos(0, "Transp", null, null, null, f));
            Assert.Equal("501234567", terceiro.teContribuinte);
            Assert.Equal(new DateTime(2024, 1, 3), terceiro.dhDatEntrada);
            Assert.Equal(id2, Assert.Single(dal.DevolveRegistos(0, null, "9876", null, null, f)).inCodigo);
            // Page 2 with one row per page returns the second record, while Total still counts
            // both matching rows.
            var pagina = Assert.Single(dal.DevolveRegistos(0, null, null, 2, 1, f));
            Assert.Equal(id2, pagina.inCodigo);
            Assert.Equal(2, pagina.Total);

            terceiro.loSuspenso = true;
            terceiro.teTelefone = "220000000";
            Assert.True(dal.AtualizaRegisto(terceiro, out msg), msg);
            // A non-zero code as the first argument reads that single record back.
            var lido = Assert.Single(dal.DevolveRegistos(id, null, null, null, null, f));
            Assert.True(lido.loSuspenso);
            Assert.Equal("220000000", lido.teTelefone);
        }
    }
}
