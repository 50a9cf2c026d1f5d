/*
 * Adds two contents to dossier 8, lists and filters them, then deletes one by code.
 * NovoDossier_Conteudo returns the new code, which is positive on success, while the message
 * explains a failure.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDossier_Conteudo_DalTests
    {
        private readonly tbDossier_Conteudo_Dal dal = new tbDossier_Conteudo_Dal(StandIn.ConnectionString(nameof(tbDossier_Conteudo_DalTests)));

        [Fact]
        public void DossierConteudo_NovoListaApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbDossier_Conteudo_DevolveRegistos.sql");
            var foto = dal.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 8, teTipo = "IMG", teChave = "f1.jpg", teDesignacao = "Frente", teOrigem = "RECECAO", inParte = 1 }, out var mensagem);
            Assert.True(foto > 0, mensagem);
            var nota = dal.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 8, teTipo = "TXT", teDesignacao = "Nota", teOrigem = "OFICINA", inParte = 2 }, out mensagem);

            var conteudos = dal.DevolveRegistos(0, 8, 0, "", ficheiro);
            // The contents of dossier 8 are listed by code in creation order.
            Assert.Equal(new[] { foto, nota }, conteudos.Select(c => c.inCodigo));
            // The second content's inProgenitor is one more than the first's, so the insert
            // assigns it in sequence.
            Assert.Equal(conteudos[0].inProgenitor + 1, conteudos[1].inProgenitor);
            // Part 1 with origin RECECAO matches only the photo.
            var frente = Assert.Single(dal.DevolveRegistos(0, 8, 1, "RECECAO", ficheiro));
            Assert.Equal("f1.jpg", frente.teChave);

            Assert.True(dal.Apaga_Dossier_Conteudo(foto, out mensagem), mensagem);
            // Only the note remains after the photo is deleted.
            Assert.Equal(nota, Assert.Single(dal.DevolveRegistos(0, 8, 0, "", ficheiro)).inCodigo);
        }
    }
}
