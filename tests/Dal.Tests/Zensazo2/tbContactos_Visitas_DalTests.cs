/*
 * Seeds visits for two contacts out of code order. It checks that reading by contact returns only
 * that contact's visits, sorted, with date and notes intact, and that contact 0 returns every
 * visit.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbContactos_Visitas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbContactos_Visitas_DalTests));

        [Fact]
        public void ContactosVisitas_ListaPorContactoOrdenadas()
        {
            // Code 2 is inserted before code 1, so the ordering check cannot pass through
            // insertion order alone.
            new Connection(cs).SetExecuta("INSERT INTO tbContactos_Visitas (inCodigo, inContacto, dhData, teObservacoes) VALUES " +
                "(2, 5, '2024-02-01', 'Segunda visita'), (1, 5, '2024-01-10', 'Primeira visita'), (3, 6, '2024-01-11', 'Outro contacto')");
            var dal = new tbContactos_Visitas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbContactos_Visitas_DevolveRegistos.sql");

            var visitas = dal.DevolveRegistos(5, ficheiro);
            // Contact 5 has codes 1 and 2, and the earlier visit, code 1, comes first.
            Assert.Equal(new[] { 1, 2 }, visitas.Select(v => v.inCodigo));
            Assert.Equal(new DateTime(2024, 1, 10), visitas[0].dhData);
            Assert.Equal("Primeira visita", visitas[0].teObservacoes);
            Assert.Equal(3, dal.DevolveRegistos(0, ficheiro).Count);
        }
    }
}
