/*
 * Seeds three standard families and checks filtering by code, by two text arguments and by user.
 * Paging is reported both in each row's Total and in the totalPaginas out parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_FamiliasStd_DalTests
    {
        [Fact]
        public void FamiliasStd_FiltraEPagina()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_FamiliasStd");
            new Connection(cs).SetExecuta("INSERT INTO tbWebS_FamiliasStd (inCodigo, teCodigo, teDescricao, teUtilizador, dhData) VALUES " +
                "(1, 'MOT', 'Motor', 'ana', '2024-01-01'), (2, 'TRV', 'Travagem', 'ana', '2024-01-02'), (3, 'SUS', 'Suspensão', 'rui', '2024-01-03')",
                new List<Connection.ParametrosSql>());
            var dal = new tbWebS_FamiliasStd_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbWebS_FamiliasStd_DevolveRegistos.sql");

            // The unfiltered list comes back sorted by description, and with null paging
            // everything fits on one page.
            Assert.Equal(new[] { "Motor", "Suspensão", "Travagem" }, dal.DevolveRegistos(0, "", "", "", null, null, out var totalPaginas, ficheiro).Select(f => f.teDescricao));
            Assert.Equal(1, totalPaginas);
            Assert.Equal("TRV", Assert.Single(dal.DevolveRegistos(2, "", "", "", null, null, out totalPaginas, ficheiro)).teCodigo);
            // A third argument of "SU" narrows the list to code 3 alone.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, "", "SU", "", null, null, out totalPaginas, ficheiro)).inCodigo);

            // The fourth argument filters by user. ana owns two families, so page 2 of size 1 is
            // Travagem, and both Total and totalPaginas are 2.
            var pagina = dal.DevolveRegistos(0, "", "", "ana", 2, 1, out totalPaginas, ficheiro);
            Assert.Equal("Travagem", Assert.Single(pagina).teDescricao);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, totalPaginas);
        }
    }
}
