/*
 * Drives tbTempos_Ocupacoes_Motivos_Dal through add, filter by occupation, edit and delete.
 * AdicionaRegisto returns the new code and sets the message to OK. Codes from successive adds are
 * expected to be consecutive, and later assertions rely on that for ordering.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTempos_Ocupacoes_Motivos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTempos_Ocupacoes_Motivos_DalTests));

        [Fact]
        public void Motivos_AdicionaFiltraPorOcupacaoAlteraApaga()
        {
            var dal = new tbTempos_Ocupacoes_Motivos_Dal(cs);
            var f = Bd.Q("tbTempos_Ocupacoes_Motivos_DevolveRegistos");
            var id = dal.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 2, teDescricao = "Curso Bosch" }, out var msg);
            Assert.Equal("OK", msg);
            var id2 = dal.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 2, teDescricao = "Curso Delphi" }, out msg);
            var id3 = dal.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 3, teDescricao = "Consulta médica" }, out msg);
            Assert.Equal(new[] { id + 1, id + 2 }, new[] { id2, id3 });

            // Filtering by occupation 2 returns its motives in code order, while 0 returns all
            // motives.
            Assert.Equal(new[] { id, id2 }, dal.DevolveRegistos(2, f).Select(x => x.inCodigo));
            Assert.Equal(3, dal.DevolveRegistos(0, f).Count);
            var motivo = Assert.Single(dal.DevolveRegistos(3, f));
            motivo.inOcupacao = 2;
            motivo.teDescricao = "Curso Febi";
            Assert.True(dal.AlteraRegisto(motivo, out msg), msg);
            // Moving the third motive to occupation 2 makes it the third row there, at index 2,
            // because its code is the highest.
            Assert.Equal("Curso Febi", dal.DevolveRegistos(2, f)[2].teDescricao);
            Assert.True(dal.ApagaRegisto(id, out msg), msg);
            Assert.Equal(new[] { id2, id3 }, dal.DevolveRegistos(0, f).Select(x => x.inCodigo));
        }
    }
}
