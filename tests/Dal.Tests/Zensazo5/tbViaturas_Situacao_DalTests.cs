/*
 * Seeds three vehicle states with fixed codes, then checks filtering by code and by designation
 * text, and paging with Total. Null page number and size return every match.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Situacao_DalTests
    {
        [Fact]
        public void Situacao_FiltraEPagina()
        {
            var cs = StandIn.ConnectionString("Z5_Viaturas_Situacao");
            new Connection(cs).SetExecuta("INSERT INTO tbViaturas_Situacao (inCodigo, teDesignacao) VALUES (1, 'Ativa'), (2, 'Vendida'), (3, 'Abatida')",
                new List<Connection.ParametrosSql>());
            var dal = new tbViaturas_Situacao_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Situacao_DevolveRegistos.sql");

            Assert.Equal(3, dal.DevolveRegistos(0, "", null, null, ficheiro).Count);
            Assert.Equal("Vendida", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDesignacao);
            // "Abat" matches part of a designation, leaving only code 3.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, "Abat", null, null, ficheiro)).inCodigo);
            // Page 2 of size 2 over three rows holds only the third row, and that row carries the
            // unpaged Total of 3.
            var pagina = dal.DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
