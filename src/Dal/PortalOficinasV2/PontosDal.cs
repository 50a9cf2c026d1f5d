/*
 * Reads one customer's points statement from SQL Server and returns it as a page of PontosModel
 * rows, along with the total row count. The only query method builds two SQL texts around the same
 * derived table. One wraps it in COUNT(*); the other adds ordering and OFFSET/FETCH paging. Any
 * change to the inner query has to be made in both texts. Document-type codes are quoted through
 * TrataTexto and placed in IN lists, and the connection held in _con runs the count first and then
 * the page.
 */
using System;
using System.Collections.Generic;
using Model.PortalOficinasV2;
using PortalDasOficinas.Dal.AdoNet;

namespace Dal.PortalOficinasV2
{
    /// <summary>
    ///     Accessor class for the points of the table tbPontos
    /// </summary>
    public class PontosDal
    {
        /// <summary>
        /// Connection set by either constructor and kept for the object's lifetime. Both the count
        /// query and the page query run through it.
        /// </summary>
        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        #region Instancia da conecção


        /// <summary>
        /// Builds the connection without an explicit string, so Connection decides which database
        /// is reached.
        /// </summary>
        public PontosDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        /// <summary>
        /// Targets the database named in connectionString.
        /// </summary>
        public PontosDal(string connectionString)
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection(connectionString);
        }

        #endregion

        #region Get Registos

        /// <summary>
        /// Returns page pagina (1-based) of numeroRegistos rows for customer idCliente. Sales and
        /// settlement movements are limited to the document types in listaDocumentos. totalRegistos
        /// receives the unpaged row count. Example: pagina 3 with numeroRegistos 20 becomes OFFSET
        /// (40) ROWS FETCH NEXT (20) ROWS ONLY.
        /// </summary>
        public List<PontosModel> DevolveTodos(int pagina, int numeroRegistos, int idCliente, List<string> listaDocumentos, out int totalRegistos)
        {
            // Converts the page to 0-based so the offset is pagina * numeroRegistos. Page 1 gives
            // offset 0; page 0 would give a negative offset.
            pagina--;

            // Accumulates a quoted, comma-separated list. For example, the codes FT and NC become
            // 'FT','NC', with a trailing comma removed below.
            string idslist = "";
            foreach (var item in listaDocumentos)
            {
                // TrataTexto doubles any single quote in the code before the code is wrapped in
                // quotes.
                idslist += "'" + TrataTexto(item) + "'" + ",";
            }
            // Drops the trailing comma. An empty listaDocumentos leaves idslist empty, and
            // Substring(0, -1) then throws ArgumentOutOfRangeException, so callers must pass at
            // least one code.
            idslist = idslist.Substring(0, idslist.Length - 1);

            // Counts the rows of the derived table Valores. Each tbPontos row of an active
            // customer (loInactivo = 0) is LEFT JOINed to a union of three sources: an opening
            // balance row 'Saldo Inicial' (Tipo 1), sales documents (Tipo 2, value signed by
            // inResumo_Sinal) and settlement movements (Tipo 3, value negated). The result is
            // filtered to customer idCliente. Pontos_Documento is non-zero only for movements
            // dated inside the tbPontos start/end window. Inside it, the opening balance keeps its
            // value, Tipo 3 gives 0 and sales give Valor * 0.1 cast to numeric(12,2).
            string sqlCount = "SELECT COUNT(*) " +
                                " FROM ( " +
                                "		SELECT tbPontos.inCodigo AS Pontos_Codigo, Clientes.Cliente AS Entidade, Clientes.Nome Nome, " +
                                "				Valor, Documento, ISNULL(nuPontos,0) AS Pontos, Data, " +
                                "				CASE WHEN cast(Data as datetime) between cast(dhData_Inicio as datetime) and cast(dhData_Fim as datetime) " +
                                "		        THEN " +
                                "		          CASE WHEN Documento = 'Saldo Inicial' THEN Valor " +
                                "                      WHEN Tipo = 3 THEN 0 " +
                                "		              ELSE " +
                                "		                CASE WHEN '0.1' = '' THEN 0 ELSE CAST(Valor * (0.1) as numeric(12,2)) END " +
                                "		          END " +
                                "		        ELSE 0 " +
                                "			END Pontos_Documento,  " +
                                "			Pontos_Usados   " +
                                "   	FROM tbPontos with (nolock ) " +
                                "	INNER JOIN ( " +
                                "   				SELECT inCodigo Cliente, teNome as Nome, nuPontos " +
                                "					FROM tbClientes with (nolock ) " +
                                "   				WHERE loInactivo = 0 " +
                                "   			  ) AS Clientes " +
                                "   	ON tbPontos.inCliente = Clientes.Cliente " +
                                "   	LEFT JOIN ( " +
                                "				    SELECT dhData_Inicio AS Data, inCliente AS Cliente, " +
                                "						   'Saldo Inicial' AS Documento, " +
                                "						   inPontos_Inicial AS Valor, 0 AS Pontos_Usados, 1 AS Tipo " +
                                "				    FROM tbPontos Saldo with (nolock)" +
                                "            UNION ALL " +
                                "				    SELECT dhData_Emissao AS Data, inCliente AS Cliente, " +
                                "						   teDocumento_Tipo + ' ' + Cast(inDocumento_Numero as nvarchar(100)) AS Documento, " +
                                "						   (moTotal_Liquido * inResumo_Sinal) AS Valor, nuPontos_Usados AS Pontos_Usados, 2 AS Tipo " +
                                "                     FROM tbVendas_Cabecalhos Cabecalhos with (nolock)" +
                                "				    INNER JOIN tbCCCliDocumentos Documentos with (nolock)" +
                                "				    ON Documentos.teCodigo = Cabecalhos.teDocumento_Tipo " +
                                "				    WHERE   Cabecalhos.teDocumento_Tipo IN ( " + idslist + " ) " +
                                "            UNION ALL " +
                                "				    SELECT dhData_Execucao AS Data, inCliente AS Cliente, " +
                                "						    Movimentos.teDescricao AS Documento, " +
                                "						    ((-1) * moTotal) AS Valor, nuPontos_Usados AS Pontos_Usados, 3 AS Tipo " +
                                "				    FROM tbCCCliHistorico Movimentos with (nolock)" +
                                "				    INNER JOIN tbCCCliDocumentos Documentos with (nolock)" +
                                "				    ON Documentos.teCodigo = Movimentos.teDocTipo " +
                                "				    WHERE Documentos.loLiquidacao = 1 " +
                                "				    AND  teDocTipo IN (" + idslist + " )  " +
                                "          			) AS Documentos " +
                                "   ON tbPontos.inCliente = Documentos.Cliente " + String.Format("       WHERE Clientes.Cliente={0} ", idCliente) +
                                "  ) AS Valores ";


            // Uses the same derived table as sqlCount. The outer SELECT floors Pontos_Documento to
            // whole points and turns null Valor, Pontos_Usados and Pontos into 0; that matters for
            // customers whose LEFT JOIN found no movement. Example: a sale of 123.45 inside the
            // window gives 12.35 in the inner query and PontosDocumento 12 here. Rows are ordered
            // by Entidade then Data, which OFFSET/FETCH requires.
            string sqlSelect = "SELECT Entidade, Nome," +
                                "         Pontos_Codigo, Documento, Data, ISNULL(Valor,0) Valor," +
                                "         FLOOR(Pontos_Documento) PontosDocumento, Isnull(Pontos_Usados,0) PontosUsados , ISNULL(Pontos,0) Pontos " +
                                " FROM ( " +
                                "		SELECT tbPontos.inCodigo AS Pontos_Codigo, Clientes.Cliente AS Entidade, Clientes.Nome Nome, " +
                                "				Valor, Documento, ISNULL(nuPontos,0) AS Pontos, Data, " +
                                "				CASE WHEN cast(Data as datetime) between cast(dhData_Inicio as datetime) and cast(dhData_Fim as datetime) " +
                                "		        THEN " +
                                "		          CASE WHEN Documento = 'Saldo Inicial' THEN Valor " +
                                "                      WHEN Tipo = 3 THEN 0 " +
                                "		              ELSE " +
                                "		                CASE WHEN '0.1' = '' THEN 0 ELSE CAST(Valor * (0.1) as numeric(12,2)) END " +
                                "		          END " +
                                "		        ELSE 0 " +
                                "			END Pontos_Documento,  " +
                                "			Pontos_Usados   " +
                                "   	FROM tbPontos with (nolock ) " +
                                "	INNER JOIN ( " +
                                "   				SELECT inCodigo Cliente, teNome as Nome, nuPontos " +
                                "					FROM tbClientes with (nolock ) "+
                                "   				WHERE loInactivo = 0 " +
                                "   			  ) AS Clientes " +
                                "   	ON tbPontos.inCliente = Clientes.Cliente " +
                                "   	LEFT JOIN ( " +
                                "				    SELECT dhData_Inicio AS Data, inCliente AS Cliente, " +
                                "						   'Saldo Inicial' AS Documento, " +
                                "						   inPontos_Inicial AS Valor, 0 AS Pontos_Usados, 1 AS Tipo " +
                                "				    FROM tbPontos Saldo with (nolock)" +
                                "            UNION ALL " +
                                "				    SELECT dhData_Emissao AS Data, inCliente AS Cliente, " +
                                "						   teDocumento_Tipo + ' ' + Cast(inDocumento_Numero as nvarchar(100)) AS Documento, " +
                                "						   (moTotal_Liquido * inResumo_Sinal) AS Valor, nuPontos_Usados AS Pontos_Usados, 2 AS Tipo " +
                                "                     FROM tbVendas_Cabecalhos Cabecalhos with (nolock)" +
                                "				    INNER JOIN tbCCCliDocumentos Documentos with (nolock)" +
                                "				    ON Documentos.teCodigo = Cabecalhos.teDocumento_Tipo " +
                                "				    WHERE   Cabecalhos.teDocumento_Tipo IN ( " + idslist + " ) " +
                                "            UNION ALL " +
                                "				    SELECT dhData_Execucao AS Data, inCliente AS Cliente, " +
                                "						    Movimentos.teDescricao AS Documento, " +
                                "						    ((-1) * moTotal) AS Valor, nuPontos_Usados AS Pontos_Usados, 3 AS Tipo " +
                                "				    FROM tbCCCliHistorico Movimentos with (nolock)" +
                                "				    INNER JOIN tbCCCliDocumentos Documentos with (nolock)" +
                                "				    ON Documentos.teCodigo = Movimentos.teDocTipo " +
                                "				    WHERE Documentos.loLiquidacao = 1 " +
                                "				    AND  teDocTipo IN (" + idslist + " )  " +
                                "          			) AS Documentos " +
                                "   ON tbPontos.inCliente = Documentos.Cliente " + String.Format("       WHERE Clientes.Cliente={0} ", idCliente) +
                                "  ) AS Valores " + " ORDER BY Entidade, Data " + String.Format(" OFFSET ({0}) ROWS FETCH NEXT ({1}) ROWS ONLY", (pagina * numeroRegistos), numeroRegistos);

            // Runs the count before the page. The scalar arrives as a string, and int.Parse throws
            // if it is null or not numeric.
            totalRegistos = int.Parse(_con.GetValue(sqlCount));

            // Takes the first table of the returned DataSet and maps its rows to PontosModel with
            // DataTableToEntityList. The rows carry the column aliases set in sqlSelect into that
            // mapping.
            return _con.GetRecordsDs(sqlSelect).Tables[0].DataTableToEntityList<PontosModel>();
        }


        #endregion

        #region Apoio

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example,
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string TrataTexto(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        #endregion

    }
}
