/*
 * Seeds two VAT exemption reasons whose codes are inserted out of order and checks ordering and
 * filtering in tbMotivos_Isencao_IVA_Dal.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMotivos_Isencao_IVA_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMotivos_Isencao_IVA_DalTests));

        [Fact]
        public void MotivosIsencao_OrdenaPorCodigoEFiltra()
        {
            Bd.Sql(cs, "INSERT INTO tbMotivos_Isencao_IVA (inCodigo, teCodigo, teDescricao) VALUES (1, 'M07', 'Isento artigo 9.º'), (2, 'M01', 'Artigo 16.º n.º 6')");
            var dal = new tbMotivos_Isencao_IVA_Dal(cs);
            var f = Bd.Q("tbMotivos_Isencao_IVA_DevolveRegistos");

            // Rows come back ordered by teCodigo, not by inCodigo, so M01 (inCodigo 2) comes
            // before M07 (inCodigo 1).
            Assert.Equal(new[] { "M01", "M07" }, dal.DevolveRegistos(0, null, f).Select(x => x.teCodigo));
            // "M07" is found although no description contains it, so the text is matched against
            // teCodigo.
            Assert.Equal("Isento artigo 9.º", Assert.Single(dal.DevolveRegistos(0, "M07", f)).teDescricao);
            Assert.Equal("M01", Assert.Single(dal.DevolveRegistos(2, null, f)).teCodigo);
        }
    }
}
