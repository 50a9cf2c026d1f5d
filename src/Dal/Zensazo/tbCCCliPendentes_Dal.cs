/*
 * Reads and writes pending customer current-account entries in tbCCCliPendentes through a
 * Connection built from the database name given to the constructor. The two paged readers load a
 * SQL template file with QueryPrincipal, then swap placeholder tokens (@inCliente, @byFilial,
 * @byTipo, @teDocTipo, @dataInicio, @dataFim, @paginado) for filter clauses or empty text, collect
 * matching parameters, add ORDER BY and optional OFFSET/FETCH, and map the first result table to
 * models. DevolveAcumulados builds its totals query inline rather than from a file. The insert
 * methods send fixed parameterised INSERT statements and report the outcome through a bool and an
 * out message, and GetMaxInCodigo computes the next inOrdem.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace Dal.Zensazo
{
    public class tbCCCliPendentes_Dal
    {
        #region Campos privados

        /// <summary>
        /// Created once per instance and shared by every query and insert of that instance.
        /// </summary>
        Connection coneccao;

        #endregion

        #region Construtores

        public tbCCCliPendentes_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        #endregion

        #region Metodos Private

        /// <summary>
        /// Returns the whole template file as one string; a missing or unreadable path throws from
        /// the StreamReader to the caller, before any SQL is built.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();

            using (System.IO.StreamReader sr = new System.IO.StreamReader(ficheiro))
            {
                texto.Append(sr.ReadToEnd());
                sr.Close();
                return texto.ToString();
            }
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Each filter argument at or below zero, null, empty or DateTime.MinValue means "no
        /// filter", and its token in the template is replaced by empty text. tiposDoc must not be
        /// null, since Any is called on it. pagina is one-based and paging only applies when both
        /// pagina and numeroRegistos are above zero.
        /// </summary>
        public List<Model.Zensazo.tbCCCliPendentes_Model> DevolveRegistos(int inCliente, int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string comando = "";

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();

            string sql = QueryPrincipal(ficheiro);

            // The inserted clause itself contains @inCliente twice; string.Replace does not rescan
            // its own output, so the token becomes a clause that refers to one real SQL parameter,
            // added just below. The same customer number is tested against both the entity column
            // and the order column of the joined sales header.
            if (inCliente > 0)
            {
                comando = "   AND (tbCCCliPendentes.inEntidade = @inCliente OR tbVendas_Cabecalhos.teEncomenda = @inCliente)";
                sql = sql.Replace("@inCliente", comando);
                param.Add(new Connection.ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                sql = sql.Replace("@inCliente", "");
            }
            if (idFilial > 0)
            {
                comando = "   AND tbCCCliPendentes.byFilial = @byFilial ";
                sql = sql.Replace("@byFilial", comando);
                param.Add(new Connection.ParametrosSql("@byFilial", idFilial));
            }
            else
            {
                sql = sql.Replace("@byFilial", "");
            }
            if (byTipo > 0)
            {
                comando = "   AND tbCCCliPendentes.byTipo = @byTipo ";
                sql = sql.Replace("@byTipo", comando);
                param.Add(new Connection.ParametrosSql("@byTipo", byTipo));
            }
            else
            {
                sql = sql.Replace("@byTipo", "");
            }
            // Each type gets its own numbered parameter rather than being written into the SQL.
            // For tiposDoc ["A","B"] the builder yields " AND tbCCCliPendentes.teDocTipo IN
            // (@tiposDoc0,@tiposDoc1,", and the trailing comma is cut and ") " added, giving "...
            // IN (@tiposDoc0,@tiposDoc1) ".
            if (tiposDoc.Any())
            {
                comando = " AND tbCCCliPendentes.teDocTipo IN (";
                StringBuilder buildercomando = new StringBuilder();
                buildercomando.Append(comando);
                int indice = 0;
                foreach (var item in tiposDoc)
                {
                    string nomeParametro = "@tiposDoc" + indice;
                    buildercomando.Append(nomeParametro + ",");
                    param.Add(new Connection.ParametrosSql(nomeParametro, item));
                    indice++;
                }
                comando = buildercomando.ToString();
                comando = comando.Substring(0,comando.Length - 1) + ") ";
                sql = sql.Replace("@teDocTipo", comando);
            }
            else
            {
                sql = sql.Replace("@teDocTipo", "");
            }
            // DateTime.MinValue is treated the same as null, so callers that pass default dates
            // get no lower bound instead of a filter from year one.
            if (dataInicio != null && dataInicio != DateTime.MinValue)
            {
                comando = "   AND tbCCCliPendentes.dhDatEmissao >= @dataInicio ";
                sql = sql.Replace("@dataInicio", comando);
                param.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
            }
            else
            {
                sql = sql.Replace("@dataInicio", "");
            }
            // The upper bound uses <=, so when dhDatEmissao carries a time of day, rows later than
            // the exact dataFim instant on that day are left out.
            if (dataFim != null && dataFim != DateTime.MinValue)
            {
                comando = "   AND tbCCCliPendentes.dhDatEmissao <= @dataFim ";
                sql = sql.Replace("@dataFim", comando);
                param.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                sql = sql.Replace("@dataFim", "");
            }

            // Appended to the very end of the template text, so the template must end where an
            // ORDER BY can follow. SQL Server also requires this ORDER BY for the OFFSET/FETCH
            // added below.
            sql += " ORDER BY tbCCCliPendentes.dhData_Execucao DESC";

            // Turns the one-based page into a skip count. For pagina 3 and numeroRegistos 20,
            // pagina becomes 2, 40 rows are skipped and the next 20 fetched. The numbers are
            // written straight into the SQL, as both are int values.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var linhasParaIgnorar = pagina * numeroRegistos;

                sql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhasParaIgnorar, numeroRegistos);
                // COUNT(*) OVER() is evaluated before OFFSET/FETCH, so every returned row carries
                // the total number of matching rows across all pages; without paging the column is
                // the constant 0.
                sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                sql = sql.Replace("@paginado", "0 Total");
            }



            return coneccao.GetRegistos(sql, param).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbCCCliPendentes_Model(tabela)).ToList();
        }


        /// <summary>
        /// Shares the template format with DevolveRegistos, but only the customer filter and paging
        /// come from the caller. The other optional tokens are cleared, and the document type token
        /// is replaced by a fixed subquery.
        /// </summary>
        public List<Model.Zensazo.tbCCCliPendentes_Model> DevolveRegistosIdClienteDocs(int inCliente, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string comando = "";

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();

            string sql = QueryPrincipal(ficheiro);

            if (inCliente > 0)
            {
                comando = "   AND (tbCCCliPendentes.inEntidade = @inCliente OR tbVendas_Cabecalhos.teEncomenda = @inCliente)";
                sql = sql.Replace("@inCliente", comando);
                param.Add(new Connection.ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                sql = sql.Replace("@inCliente", "");
            }

            // Every token the template holds must be replaced, or it would stay in the SQL as an
            // undeclared parameter name, so the unused filters are blanked explicitly.
            sql = sql.Replace("@byFilial", "");
            sql = sql.Replace("@byTipo", "");
            sql = sql.Replace("@dataInicio", "");
            sql = sql.Replace("@dataFim", "");

            // Keeps only document types from tbCCCliDocumentos with loCredito_Limite = 1 whose
            // semicolon-separated teTipo_Conta list lacks the entry 4, and only rows with
            // moPendente above zero. Wrapping the list in ';' lets an exact entry be matched.
            // "2;4" becomes ";2;4;" and is excluded, while "14" becomes ";14;" and is kept.
            comando = " AND tbCCCliPendentes.teDocTipo IN (SELECT    teCodigo FROM tbCCCliDocumentos WHERE loCredito_Limite = 1    AND ';' + teTipo_Conta + ';'  NOT LIKE '%;4;%')  AND moPendente > 0";
            sql = sql.Replace("@teDocTipo", comando);

            // Ordering and paging follow the same rules and arithmetic as DevolveRegistos,
            // including the Total column.
            sql += " ORDER BY tbCCCliPendentes.dhData_Execucao DESC";

            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var linhasParaIgnorar = pagina * numeroRegistos;

                sql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhasParaIgnorar, numeroRegistos);
                sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                sql = sql.Replace("@paginado", "0 Total");
            }



            return coneccao.GetRegistos(sql, param).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbCCCliPendentes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the aggregate over all given customers together: without GROUP BY the query
        /// yields a single row. ISNULL makes inEntidade and Acumulado 0 when nothing matches.
        /// </summary>
        public List<Model.Zensazo.tbCCCliPendentesAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
        {

            // The ids are written into the SQL twice: as numbers for inEntidade and as quoted text
            // for teEncomenda. For [5,7] this gives " (5,7)" and " ('5','7')".
            string idClientes = " (" + string.Join(",", idCliente) + ")";
            string tipoDoc = " AND tbCCCliPendentes.teDocTipo IN (";
            string idClienteAjustado = " ('"+ string.Join("','", idCliente) +"')";

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            int indice = 0;
            // Document types are passed as numbered parameters @tipoDoc0, @tipoDoc1, and so on,
            // like the type list in DevolveRegistos.
            foreach (string item in tipoDocumentos)
            {
                string nomeParametro = "@tipoDoc" + indice;
                tipoDoc += nomeParametro + "," ;
                param.Add(new Connection.ParametrosSql(nomeParametro, item));
                indice++;
            }
            // Removes the trailing comma before closing the list. With an empty list the removed
            // character is the opening parenthesis instead, but the clause is then discarded just
            // below, so no type filter applies.
            tipoDoc = tipoDoc.Remove(tipoDoc.Length-1) + ")";

            if (!tipoDocumentos.Any())
            {
                tipoDoc = "";
            }

            // ##Vencido## and ##IdFilial## use a marker syntax that cannot be confused with SQL
            // parameter names, and both are replaced before the query runs.
            string sql = "SELECT  ISNULL(max(tbCCCliPendentes.inEntidade),0) inEntidade , ISNULL(SUM(moPendente),0) AS Acumulado  FROM tbCCCliPendentes  LEFT JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliPendentes.teDocTipo AND tbVendas_Cabecalhos.inDocumento_Numero = tbCCCliPendentes.inDocNumero WHERE (tbCCCliPendentes.inEntidade IN " + idClientes + " OR tbVendas_Cabecalhos.teEncomenda IN "+ idClienteAjustado +") "+ tipoDoc + " ##Vencido##  ##IdFilial## ";

            // Overdue means a due date strictly before the database server's current date and
            // time, not the application's clock.
            if (vencido == true)
            {
                sql = sql.Replace("##Vencido##", " AND tbCCCliPendentes.dhDatVencimento<GETDATE()");
            }
            else
            {
                sql = sql.Replace("##Vencido##", "");
            }
            // The branch number is an int written directly into the SQL; zero or less drops the
            // branch filter.
            if (idFilial > 0)
            {
                sql = sql.Replace("##IdFilial##", " AND tbCCCliPendentes.byFilial=" + idFilial.ToString());
            }
            else
            {
                sql = sql.Replace("##IdFilial##", "");
            }

            return coneccao.GetRegistos(sql, param).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbCCCliPendentesAcumulados_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts every column including inOrdem, so the caller supplies the ordering number. Any
        /// exception from the execution is caught and turned into false with "Erro - " and the
        /// exception message, and success gives true with "OK". Callers must check the return value
        /// rather than expect an exception.
        /// </summary>
        public bool AdicionaRegisto(Model.Zensazo.tbCCCliPendentes_Model model, out string saiMensagem)
        {
            #region "QUERY"
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbCCCliPendentes");
            query.Append(" (");
            query.Append("          teDocTipo");
            query.Append("          ,inDocNumero");
            query.Append(" 		    ,teDocNumExterno");
            query.Append(" 		    ,teConta");
            query.Append(" 		    ,bySeccao");
            query.Append(" 		    ,inCliente");
            query.Append(" 		    ,inEntidade");
            query.Append(" 		    ,dhDatEmissao");
            query.Append(" 		    ,dhDatVencimento");
            query.Append(" 		    ,teDescricao");
            query.Append(" 		    ,moValor");
            query.Append(" 		    ,moLiquido");
            query.Append(" 		    ,moPendente");
            query.Append(" 		    ,inOrdem");
            query.Append(" 		    ,teDocumentos_Liquidacao");
            query.Append(" 		    ,loLetras");
            query.Append(" 		    ,moPago");
            query.Append(" 		    ,loSeleccionado");
            query.Append(" 		    ,byFilial");
            query.Append(" 		    ,dhData_Execucao");
            query.Append(" 		    ,loPredatados");
            query.Append(" 		    ,byTipo");
            query.Append(" 		    ,inMoeda");
            query.Append(" 		    ,nuCambio");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append("          @teDocTipo");
            query.Append("          ,@inDocNumero");
            query.Append(" 		    ,@teDocNumExterno");
            query.Append(" 		    ,@teConta");
            query.Append(" 		    ,@bySeccao");
            query.Append(" 		    ,@inCliente");
            query.Append(" 		    ,@inEntidade");
            query.Append(" 		    ,@dhDatEmissao");
            query.Append(" 		    ,@dhDatVencimento");
            query.Append(" 		    ,@teDescricao");
            query.Append(" 		    ,@moValor");
            query.Append(" 		    ,@moLiquido");
            query.Append(" 		    ,@moPendente");
            query.Append(" 		    ,@inOrdem");
            query.Append(" 		    ,@teDocumentos_Liquidacao");
            query.Append(" 		    ,@loLetras");
            query.Append(" 		    ,@moPago");
            query.Append(" 		    ,@loSeleccionado");
            query.Append(" 		    ,@byFilial");
            query.Append(" 		    ,@dhData_Execucao");
            query.Append(" 		    ,@loPredatados");
            query.Append(" 		    ,@byTipo");
            query.Append(" 		    ,@inMoeda");
            query.Append(" 		    ,@nuCambio");
            query.Append(" )");
            #endregion
            #region "Parametros"
            List < Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
            parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
            parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
            parametros.Add(new Connection.ParametrosSql("@teConta", model.teConta));
            parametros.Add(new Connection.ParametrosSql("@bySeccao", model.bySeccao));
            parametros.Add(new Connection.ParametrosSql("@inCliente", model.inCliente));
            parametros.Add(new Connection.ParametrosSql("@inEntidade", model.inEntidade));
            parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
            parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
            parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new Connection.ParametrosSql("@moValor", model.moValor));
            parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
            parametros.Add(new Connection.ParametrosSql("@moPendente", model.moPendente));
            parametros.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem));
            parametros.Add(new Connection.ParametrosSql("@teDocumentos_Liquidacao", model.teDocumentos_Liquidacao));
            parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
            parametros.Add(new Connection.ParametrosSql("@moPago", model.moPago));
            parametros.Add(new Connection.ParametrosSql("@loSeleccionado", model.loSeleccionado));
            parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
            parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
            parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
            parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
            parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Same insert and error reporting as AdicionaRegisto, except that inOrdem is neither
        /// listed nor sent, so its value comes from the table itself rather than from the model.
        /// </summary>
        public bool AdicionaRegistoV2(Model.Zensazo.tbCCCliPendentes_Model model, out string saiMensagem)
        {
            #region "QUERY"
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbCCCliPendentes");
            query.Append(" (");
            query.Append("          teDocTipo");
            query.Append("          ,inDocNumero");
            query.Append(" 		    ,teDocNumExterno");
            query.Append(" 		    ,teConta");
            query.Append(" 		    ,bySeccao");
            query.Append(" 		    ,inCliente");
            query.Append(" 		    ,inEntidade");
            query.Append(" 		    ,dhDatEmissao");
            query.Append(" 		    ,dhDatVencimento");
            query.Append(" 		    ,teDescricao");
            query.Append(" 		    ,moValor");
            query.Append(" 		    ,moLiquido");
            query.Append(" 		    ,moPendente");
            query.Append(" 		    ,teDocumentos_Liquidacao");
            query.Append(" 		    ,loLetras");
            query.Append(" 		    ,moPago");
            query.Append(" 		    ,loSeleccionado");
            query.Append(" 		    ,byFilial");
            query.Append(" 		    ,dhData_Execucao");
            query.Append(" 		    ,loPredatados");
            query.Append(" 		    ,byTipo");
            query.Append(" 		    ,inMoeda");
            query.Append(" 		    ,nuCambio");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append("          @teDocTipo");
            query.Append("          ,@inDocNumero");
            query.Append(" 		    ,@teDocNumExterno");
            query.Append(" 		    ,@teConta");
            query.Append(" 		    ,@bySeccao");
            query.Append(" 		    ,@inCliente");
            query.Append(" 		    ,@inEntidade");
            query.Append(" 		    ,@dhDatEmissao");
            query.Append(" 		    ,@dhDatVencimento");
            query.Append(" 		    ,@teDescricao");
            query.Append(" 		    ,@moValor");
            query.Append(" 		    ,@moLiquido");
            query.Append(" 		    ,@moPendente");
            query.Append(" 		    ,@teDocumentos_Liquidacao");
            query.Append(" 		    ,@loLetras");
            query.Append(" 		    ,@moPago");
            query.Append(" 		    ,@loSeleccionado");
            query.Append(" 		    ,@byFilial");
            query.Append(" 		    ,@dhData_Execucao");
            query.Append(" 		    ,@loPredatados");
            query.Append(" 		    ,@byTipo");
            query.Append(" 		    ,@inMoeda");
            query.Append(" 		    ,@nuCambio");
            query.Append(" )");
            #endregion
            #region "Parametros"
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
            parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
            parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
            parametros.Add(new Connection.ParametrosSql("@teConta", model.teConta));
            parametros.Add(new Connection.ParametrosSql("@bySeccao", model.bySeccao));
            parametros.Add(new Connection.ParametrosSql("@inCliente", model.inCliente));
            parametros.Add(new Connection.ParametrosSql("@inEntidade", model.inEntidade));
            parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
            parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
            parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new Connection.ParametrosSql("@moValor", model.moValor));
            parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
            parametros.Add(new Connection.ParametrosSql("@moPendente", model.moPendente));
            parametros.Add(new Connection.ParametrosSql("@teDocumentos_Liquidacao", model.teDocumentos_Liquidacao));
            parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
            parametros.Add(new Connection.ParametrosSql("@moPago", model.moPago));
            parametros.Add(new Connection.ParametrosSql("@loSeleccionado", model.loSeleccionado));
            parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
            parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
            parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
            parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
            parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }
        /// <summary>
        /// Gives the next inOrdem after the current highest one: ISNULL turns an empty table into
        /// 0, so the first value is 1, and a highest value of 41 gives 42. The result is computed
        /// at call time, so two callers reading before either inserts get the same number.
        /// </summary>
        public int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inOrdem),0) from tbCCCliPendentes")) + 1;
        }

        #endregion

    }
}
