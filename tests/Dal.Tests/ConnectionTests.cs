/*
 * Checks two Connection helpers without querying a database. ParametrosSql turns a value into its
 * text form. QueryBuilder replaces @name placeholders in a query with AND clauses on the given
 * table and returns the parameters those clauses need. As the assertions show, the column prefix
 * and an optional |modifier in each name pick the clause form, and empty or zero values drop their
 * placeholder.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Dal.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ParametrosSql_ConverteValoresParaTexto()
        {
            // Booleans become 1 and 0, decimals use a dot separator, and dates use the yyyy-MM-dd
            // HH:mm:ss form; a null string gives empty text.
            Assert.Equal("1", new Connection.ParametrosSql("@p", (object)true).Valor);
            Assert.Equal("0", new Connection.ParametrosSql("@p", (object)false).Valor);
            Assert.Equal("12.5", new Connection.ParametrosSql("@p", (object)12.5m).Valor);
            Assert.Equal("2024-03-01 10:20:30", new Connection.ParametrosSql("@p", (object)new DateTime(2024, 3, 1, 10, 20, 30)).Valor);
            Assert.Equal("", new Connection.ParametrosSql("@p", (string)null).Valor);
        }

        [Fact]
        public void QueryBuilder_MontaAsClausulas()
        {
            var query = "SELECT * FROM tbArtigos WHERE 1=1 @teCodigo @teMarca @teDescricao @inQtd @dhData @dhFim @teVazio @inZero";
            // The query is passed by ref and is rewritten in place, while the parameters come back
            // as the result.
            var p = new Connection("").QueryBuilder("tbArtigos", new List<(string parametros, object valor)>
            {
                ("teCodigo", "A1"),
                ("teMarca|LISTA", "BOSCH;O'NEIL"),
                ("teDescricao|CONTIDA", "filtro"),
                ("inQtd", 3),
                ("dhData|MAIOR", new DateTime(2024, 1, 1)),
                ("dhFim", new DateTime(2024, 2, 1)),
                ("teVazio", ""),
                ("inZero", 0),
            }, ref query);

            Assert.Contains(" AND tbArtigos.teCodigo  = @teCodigo", query);
            // LISTA splits the value on ';' and inlines each item as a quoted literal, doubling
            // the apostrophe in O'NEIL, so no @teMarca parameter is produced.
            Assert.Contains(" AND tbArtigos.teMarca IN ('BOSCH','O''NEIL') ", query);
            Assert.Contains(" AND tbArtigos.teDescricao  LIKE '%' +@teDescricao+'%'", query);
            Assert.Contains(" AND tbArtigos.inQtd = @inQtd", query);
            // A dh column compares with >= under MAIOR and with <= without a modifier.
            Assert.Contains(" AND tbArtigos.dhData >= @dhData ", query);
            Assert.Contains(" AND tbArtigos.dhFim <= @dhFim ", query);
            // The empty string and the zero int remove their placeholders entirely and add no
            // parameter.
            Assert.DoesNotContain("Vazio", query);
            Assert.DoesNotContain("Zero", query);
            // The parameters keep the input order minus the dropped and inlined entries, so index
            // 2 is @inQtd, whose 3 is held as text.
            Assert.Equal(new[] { "@teCodigo", "@teDescricao", "@inQtd", "@dhData", "@dhFim" }, p.ConvertAll(x => x.Parametro));
            Assert.Equal("3", p[2].Valor);
        }

        [Fact]
        public void QueryBuilder_FiltraBoolComoNumero()
        {
            var query = "SELECT * FROM tbArtigos WHERE 1=1 @loInactivo @loVendedor";
            var p = new Connection("").QueryBuilder("tbArtigos", new List<(string parametros, object valor)> { ("loInactivo", true), ("loVendedor", false) }, ref query);
            // true yields a clause with value 1, while false drops its placeholder like an empty
            // filter, so a bool filter can only ask for true.
            Assert.Equal("SELECT * FROM tbArtigos WHERE 1=1  AND tbArtigos.loInactivo = @loInactivo ", query);
            Assert.Equal("1", Assert.Single(p).Valor);
        }
    }
}
