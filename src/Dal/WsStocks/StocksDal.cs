/*
 * Reads sale and purchase document lines for a date range and a set of document type codes, and
 * returns them as StocksModel objects. The codes and dates are written straight into one SQL text
 * of four selects joined by UNION ALL. It runs through Connection.GetRegistos with no parameters,
 * and each row of the first table becomes one model. Literal columns mark each row: DocVenda is
 * '1' for sale rows and '0' for purchase rows, and Apgado is '0' for rows from the first database
 * and '1' for rows from the second.
 */
using Model.WsStocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Dal.WsStocks
{
    public class StocksDal
    {
      
        /// <summary>
        /// Built from the connection string given to the constructor and used for every query of
        /// this instance.
        /// </summary>
        Connection coneccao;
        public StocksDal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<StocksModel> DevolveRegistos(DateTime dataInicial, DateTime dataFinal, List<string> docsVenda, List<string> docsCompra)
        {
            // Single quotes are doubled and null codes become empty, then the codes are joined
            // with "','". Example: FT and O'X give FT','O''X, which the next lines wrap as
            // 'FT','O''X'. An empty list gives '', which only matches an empty code.
            var docvendaarray = string.Join("','", docsVenda.Select(d => (d ?? "").Replace("'", "''")));
            var doccompraarray = string.Join("','", docsCompra.Select(d => (d ?? "").Replace("'", "''")));
            docvendaarray = "'"+ docvendaarray + "'";
            doccompraarray = "'" + doccompraarray + "'";

            // All four selects return the same columns in the same order, which UNION ALL
            // requires. Purchase rows put '' in the column sale rows fill from teRequisicao.
            // Article numbers -1 and -2 are excluded, and BETWEEN includes both bounds, formatted
            // to the second. The two selects on the second database take headers and lines from
            // it, but still join the document type and article tables of the first database, so
            // nuStock_Real is read from the first.
            string sql =
     @"select tbVendas_Cabecalhos.teDocumento_Tipo,tbVendas_Cabecalhos.inDocumento_Numero, tbVendas_Cabecalhos.teRequisicao,
           tbCCCliDocumentos.inResumo_Sinal, tbArtigos.nuStock_Real ,
          tbVendas_Linhas.inArtigo, tbVendas_Linhas.teReferencia,tbVendas_Linhas.teDescricao,tbVendas_Linhas.nuQuantidade , '1' DocVenda, '0' Apgado
     from Gestoc.dbo.tbVendas_Cabecalhos
        inner join Gestoc.dbo.tbVendas_Linhas on tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inDocumento_Numero AND 
		                              tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
        inner join Gestoc.dbo.tbCCCliDocumentos on tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliDocumentos.teCodigo
        inner join Gestoc.dbo.tbArtigos on tbVendas_Linhas.inArtigo=tbArtigos.inNumero
    where tbVendas_Linhas.inArtigo !=-1 and tbVendas_Linhas.inArtigo!=-2 AND
        tbCCCliDocumentos.teCodigo  in (" + docvendaarray + @") AND 
         tbVendas_Cabecalhos.dhData_Execucao between  '" + dataInicial.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + dataFinal.ToString("yyyy-MM-dd HH:mm:ss") + @"'
    union all
    select tbCompras_Cabecalhos.teDocumento_Tipo,tbCompras_Cabecalhos.inDocumento_Numero, '',
           tbCCForDocumentos.inResumo_Sinal,tbArtigos.nuStock_Real , 
           tbCompras_Linhas.inArtigo, tbCompras_Linhas.teReferencia,tbCompras_Linhas.teDescricao,tbCompras_Linhas.nuQuantidade,'0' DocVenda, '0' Apgado
    from Gestoc.dbo.tbCompras_Cabecalhos
        inner join Gestoc.dbo.tbCompras_Linhas on tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Linhas.inDocumento_Numero AND 
		                              tbCompras_Cabecalhos.teDocumento_Tipo = tbCompras_Linhas.teDocumento_Tipo
        inner join Gestoc.dbo.tbCCForDocumentos on tbCompras_Cabecalhos.teDocumento_Tipo = tbCCForDocumentos.teCodigo
        inner join Gestoc.dbo.tbArtigos on tbCompras_Linhas.inArtigo=tbArtigos.inNumero
    where tbCompras_Linhas.inArtigo !=-1 and tbCompras_Linhas.inArtigo!=-2 AND
        tbCCForDocumentos.teCodigo  in (" + doccompraarray + @") AND 
         tbCompras_Cabecalhos.dhData_Execucao between  '" + dataInicial.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + dataFinal.ToString("yyyy-MM-dd HH:mm:ss") + @"'
    UNION all
    select tbVendas_Cabecalhos.teDocumento_Tipo,tbVendas_Cabecalhos.inDocumento_Numero, tbVendas_Cabecalhos.teRequisicao,
           tbCCCliDocumentos.inResumo_Sinal,tbArtigos.nuStock_Real , 
          tbVendas_Linhas.inArtigo, tbVendas_Linhas.teReferencia,tbVendas_Linhas.teDescricao,tbVendas_Linhas.nuQuantidade , '1' DocVenda, '1' Apgado
    from Gestoc_Historico.dbo.tbVendas_Cabecalhos
        inner join Gestoc_Historico.dbo.tbVendas_Linhas on tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inDocumento_Numero AND 
		                              tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
        inner join Gestoc.dbo.tbCCCliDocumentos on tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliDocumentos.teCodigo
        inner join Gestoc.dbo.tbArtigos on tbVendas_Linhas.inArtigo=tbArtigos.inNumero
    where tbVendas_Linhas.inArtigo !=-1 and tbVendas_Linhas.inArtigo!=-2 AND
        tbCCCliDocumentos.teCodigo  in (" + docvendaarray + @") AND 
         tbVendas_Cabecalhos.dhData_Execucao between  '" + dataInicial.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + dataFinal.ToString("yyyy-MM-dd HH:mm:ss") + @"'
    UNION all
    select tbCompras_Cabecalhos.teDocumento_Tipo,tbCompras_Cabecalhos.inDocumento_Numero, '',
           tbCCForDocumentos.inResumo_Sinal,tbArtigos.nuStock_Real , 
           tbCompras_Linhas.inArtigo, tbCompras_Linhas.teReferencia,tbCompras_Linhas.teDescricao,tbCompras_Linhas.nuQuantidade,'0' DocVenda, '1' Apgado
    from Gestoc_Historico.dbo.tbCompras_Cabecalhos
        inner join Gestoc_Historico.dbo.tbCompras_Linhas on tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Linhas.inDocumento_Numero AND 
		                              tbCompras_Cabecalhos.teDocumento_Tipo = tbCompras_Linhas.teDocumento_Tipo
        inner join Gestoc.dbo.tbCCForDocumentos on tbCompras_Cabecalhos.teDocumento_Tipo = tbCCForDocumentos.teCodigo
        inner join Gestoc.dbo.tbArtigos on tbCompras_Linhas.inArtigo=tbArtigos.inNumero
    where tbCompras_Linhas.inArtigo !=-1 and tbCompras_Linhas.inArtigo!=-2 AND
        tbCCForDocumentos.teCodigo  in (" + doccompraarray + @") AND 
         tbCompras_Cabecalhos.dhData_Execucao between  '" + dataInicial.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + dataFinal.ToString("yyyy-MM-dd HH:mm:ss") + "' ";


            // The query has no placeholders, so the overload without parameters is used. It may
            // also write the SQL text to a file, as that method allows.
            DataSet ds = coneccao.GetRegistos(sql);

            // Only the first table is read. Each DataRow goes to the StocksModel constructor, and
            // no rows give an empty list.
            return ds.Tables[0].AsEnumerable().Select(tabela => new StocksModel(tabela)).ToList();


        }



    }
}
