/*
 * Checks tbViatura_Propostas_Estados_Dal by adding one external and one internal state, reading
 * them with the internal flag set to true, false or null, renaming one and deleting the other. The
 * boolean argument of DevolveRegistos selects internal or external states, and null is expected to
 * return both.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViatura_Propostas_Estados_DalTests
    {
        private readonly tbViatura_Propostas_Estados_Dal dal = new tbViatura_Propostas_Estados_Dal(StandIn.ConnectionString(nameof(tbViatura_Propostas_Estados_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViatura_Propostas_Estados_DevolveRegistos.sql");

        [Fact]
        public void Estados_AdicionaFiltraAlteraApaga()
        {
            var aberta = dal.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Aberta", teCor = "#00FF00", loInterno = false }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var interna = dal.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Em análise", teCor = "#FFAA00", loInterno = true }, out mensagem);

            // Only the Em análise state has loInterno set, so filtering on true returns just that
            // one.
            var e = Assert.Single(dal.DevolveRegistos(0, true, ficheiro));
            Assert.Equal(interna, e.inCodigo);
            Assert.Equal("#FFAA00", e.teCor);
            Assert.Equal(aberta, Assert.Single(dal.DevolveRegistos(0, false, ficheiro)).inCodigo);
            Assert.Equal(2, dal.DevolveRegistos(0, null, ficheiro).Count);

            e.teDescricao = "Em aprovação";
            Assert.True(dal.AlteraRegisto(e, out mensagem), mensagem);
            // A code argument other than 0 restricts the read to that one state.
            Assert.Equal("Em aprovação", Assert.Single(dal.DevolveRegistos(interna, null, ficheiro)).teDescricao);

            Assert.True(dal.ApagaRegisto(aberta, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(aberta, null, ficheiro));
        }
    }
}
