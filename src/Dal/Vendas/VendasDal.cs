/*
 * Lists the sales documents tied to a vehicle registration, with an optional page and the overall
 * total. One query unions invoice lines, guide lines and order lines, each joined to
 * tbVendas_Cabecalhos on number and type and matched on teProcesso with hyphens removed. A second
 * query wraps the same union in COUNT(*) to fill totalRegistos. Both run on one Connection with
 * one shared parameter list, count first, then the list newest first.
 */
namespace Dal.Vendas
{
    using Model.Vendas;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    
    public class VendasDal
    {
        private Connection coneccao;

        public VendasDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        public List<VendasModel> DevolveRegistosMatricula(string matricula, int pagina, int nRegistos, out int totalRegistos)
        {   
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Hyphens are removed from the input here and from teProcesso in SQL, so "AA-00-BB"
            // and "AA00BB" match the same rows. A null matricula throws here.
            parametros.Add(new Connection.ParametrosSql("@matricula", matricula.Replace("-", "")));

            // GROUP BY reduces many lines to one row per document, and UNION removes rows repeated
            // across branches. Column names come from the first branch, and the final ORDER BY
            // sorts the whole union by dhData_Emissao.
            string query = @"SELECT
    tbVendas_Linhas.inDocumento_Numero,
    tbVendas_Linhas.teDocumento_Tipo,
    tbVendas_Cabecalhos.dhData_Emissao,
    tbVendas_Cabecalhos.byTipo,
    tbVendas_Cabecalhos.teNome
FROM tbVendas_Linhas
    INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inDocumento_Numero
        AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Linhas.teDocumento_Tipo
WHERE REPLACE(tbVendas_Linhas.teProcesso, '-', '')=@matricula
GROUP BY tbVendas_Linhas.inDocumento_Numero, tbVendas_Linhas.teDocumento_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
UNION
(
    SELECT 
        tbVendas_Guias_Linhas.inGuia_Numero,
        tbVendas_Guias_Linhas.teGuia_Tipo,
        tbVendas_Cabecalhos.dhData_Emissao,
        tbVendas_Cabecalhos.byTipo,
        tbVendas_Cabecalhos.teNome
    FROM tbVendas_Guias_Linhas
        INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Guias_Linhas.inGuia_Numero
            AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Guias_Linhas.teGuia_Tipo
    WHERE REPLACE(tbVendas_Guias_Linhas.teProcesso, '-', '')=@matricula
    GROUP BY tbVendas_Guias_Linhas.inGuia_Numero, tbVendas_Guias_Linhas.teGuia_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
 )
UNION 
(
    SELECT 
        tbVendas_Encomendas_Linhas.inEncomenda_Numero,
        tbVendas_Encomendas_Linhas.teEncomenda_Tipo,
        tbVendas_Cabecalhos.dhData_Emissao,
        tbVendas_Cabecalhos.byTipo,
        tbVendas_Cabecalhos.teNome
    FROM tbVendas_Encomendas_Linhas
        INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Encomendas_Linhas.inEncomenda_Numero
            AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Encomendas_Linhas.teEncomenda_Tipo
    WHERE REPLACE(tbVendas_Encomendas_Linhas.teProcesso, '-', '')=@matricula
    GROUP BY tbVendas_Encomendas_Linhas.inEncomenda_Numero, tbVendas_Encomendas_Linhas.teEncomenda_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
)
ORDER BY dhData_Emissao DESC ";

            // This must repeat the main query's union exactly. It counts the same distinct rows,
            // so the total matches what paging walks through.
            var queryCount = @"SELECT COUNT(*) FROM (
    SELECT
        tbVendas_Linhas.inDocumento_Numero,
        tbVendas_Linhas.teDocumento_Tipo,
        tbVendas_Cabecalhos.dhData_Emissao,
        tbVendas_Cabecalhos.byTipo,
        tbVendas_Cabecalhos.teNome
    FROM tbVendas_Linhas
        INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inDocumento_Numero
            AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Linhas.teDocumento_Tipo
    WHERE REPLACE(tbVendas_Linhas.teProcesso, '-', '')=@matricula
    GROUP BY tbVendas_Linhas.inDocumento_Numero, tbVendas_Linhas.teDocumento_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
    UNION
    (
        SELECT 
            tbVendas_Guias_Linhas.inGuia_Numero,
            tbVendas_Guias_Linhas.teGuia_Tipo,
            tbVendas_Cabecalhos.dhData_Emissao,
            tbVendas_Cabecalhos.byTipo,
            tbVendas_Cabecalhos.teNome
        FROM tbVendas_Guias_Linhas
            INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Guias_Linhas.inGuia_Numero
                AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Guias_Linhas.teGuia_Tipo
        WHERE REPLACE(tbVendas_Guias_Linhas.teProcesso, '-', '')=@matricula
        GROUP BY tbVendas_Guias_Linhas.inGuia_Numero, tbVendas_Guias_Linhas.teGuia_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
     )
    UNION 
    (
        SELECT 
            tbVendas_Encomendas_Linhas.inEncomenda_Numero,
            tbVendas_Encomendas_Linhas.teEncomenda_Tipo,
            tbVendas_Cabecalhos.dhData_Emissao,
            tbVendas_Cabecalhos.byTipo,
            tbVendas_Cabecalhos.teNome
        FROM tbVendas_Encomendas_Linhas
            INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Encomendas_Linhas.inEncomenda_Numero
                AND tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Encomendas_Linhas.teEncomenda_Tipo
        WHERE REPLACE(tbVendas_Encomendas_Linhas.teProcesso, '-', '')=@matricula
        GROUP BY tbVendas_Encomendas_Linhas.inEncomenda_Numero, tbVendas_Encomendas_Linhas.teEncomenda_Tipo, tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.byTipo, tbVendas_Cabecalhos.teNome
    )
) AS TotalCount";
            // Pages start at 1, so page 2 with 10 rows gives OFFSET 10 ROWS FETCH NEXT 10 ROWS
            // ONLY. A zero or negative value for either argument returns every row.
            if (pagina > 0 && nRegistos > 0)
            {
                // pagina is a by-value int, so the decrement does not reach the caller.
                pagina--;
                var rowsExclude = pagina * nRegistos;
                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", rowsExclude, nRegistos);
            }

            var registos = coneccao.GetRegistos(queryCount, parametros);
            // The total ignores paging and always counts every matching document.
            totalRegistos = int.Parse(registos.Tables[0].Rows[0].ItemArray[0].ToString());
            var tabelaReturn = this.coneccao.GetRegistos(query.ToString(), parametros);

            // Each row of the first result table becomes one VendasModel, in date order.
            return tabelaReturn.Tables[0]
                .AsEnumerable()
                .Select(tabela => new VendasModel(tabela)).ToList();
        }
    }
}
