/*
 * Seeds three standard subfamilies under two standard families. It checks filtering by standard
 * family, by code or description text and by user, and paging with totalPaginas.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_SubFamiliasStd_DalTests
    {
        [Fact]
        public void SubFamiliasStd_FiltraEPagina()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_SubFamiliasStd");
            new Connection(cs).SetExecuta("INSERT INTO tbWebS_SubFamiliasStd (inCodigo, inFamiliaStd, teCodigo, teDescricao, teUtilizador, dhData) VALUES " +
                "(1, 1, 'FO', 'Filtros de óleo', 'ana', '2024-01-01'), (2, 1, 'FA', 'Filtros de ar', 'rui', '2024-01-01'), (3, 2, 'PA', 'Pastilhas', 'ana', '2024-01-01')",
                new List<Connection.ParametrosSql>());
            var dal = new tbWebS_SubFamiliasStd_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbWebS_SubFamiliasStd_DevolveRegistos.sql");

            // Standard family 1 holds codes 1 and 2, which are expected as 2 then 1, not in code
            // order.
            Assert.Equal(new[] { 2, 1 }, dal.DevolveRegistos(0, 1, "", "", "", null, null, out var totalPaginas, ficheiro).Select(s => s.inCodigo));
            // "Past" matches only Pastilhas.
            Assert.Equal("PA", Assert.Single(dal.DevolveRegistos(0, 0, "Past", "", "", null, null, out totalPaginas, ficheiro)).teCodigo);
            // The fifth argument filters by user; rui owns only code 2.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 0, "", "", "rui", null, null, out totalPaginas, ficheiro)).inCodigo);

            // "Filtros" matches codes 1 and 2. Page 1 of size 1 holds the same first row as above,
            // and two pages are reported.
            var pagina = dal.DevolveRegistos(0, 0, "Filtros", "", "", 1, 1, out totalPaginas, ficheiro);
            Assert.Equal("Filtros de ar", Assert.Single(pagina).teDescricao);
            Assert.Equal(1, pagina[0].inFamiliaStd);
            Assert.Equal(2, totalPaginas);
        }
    }
}
