/*
 * Checks that tbCabecalhos_Servicos_Dal.DevolveRegistos narrows rows by document type, document
 * number and service, where an empty string or zero means no filter. Four rows are inserted
 * directly with Connection.SetExecuta and then read back through the SQL file path from
 * StandIn.Ficheiro.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCabecalhos_Servicos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCabecalhos_Servicos_DalTests));

        [Fact]
        public void DevolveRegistos_FiltraPorDocumentoEServico()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCabecalhos_Servicos (teDocumento_Tipo, inDocumento_Numero, inServico, teDescricao) VALUES " +
                "('FO', 1, 10, 'Revisão'), ('FO', 1, 11, 'Alinhamento'), ('FO', 2, 10, 'Revisão'), ('OR', 1, 10, 'Revisão')");
            var dal = new tbCabecalhos_Servicos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCabecalhos_Servicos_DevolveRegistos.sql");

            // Type FO with number 1 matches two rows, expected in service order 10 then 11.
            Assert.Equal(new[] { 10, 11 }, dal.DevolveRegistos("FO", 1, 0, ficheiro).Select(s => s.inServico));
            Assert.Equal("Alinhamento", Assert.Single(dal.DevolveRegistos("FO", 0, 11, ficheiro)).teDescricao);
            // An empty type and number zero leave only the service filter, and three of the four
            // rows have service 10.
            Assert.Equal(3, dal.DevolveRegistos("", 0, 10, ficheiro).Count);
        }
    }
}
