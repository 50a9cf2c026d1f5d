/*
 * Reads, inserts, updates and deletes rows of tbViaturas_Modelos_Series through one Connection
 * built from the bd string. Listing loads a SQL template from a file and turns each filter
 * placeholder into an AND condition or removes it. It can append OFFSET/FETCH paging, and each row
 * of the first result table becomes a model. An insert first asks GetMaxInCodigo for the next
 * code. Write methods catch every exception and report it through an out message, returning 0 or
 * false instead of throwing.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Text;

namespace Dal.Zensazo
{
    public class tbViaturas_Modelos_Series_Dal
    {
        /// <summary>
        /// Built once in the constructor and used by every query here, so one instance always works
        /// against the same bd target.
        /// </summary>
        Connection coneccao;

        public tbViaturas_Modelos_Series_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at ficheiro as the SQL template for DevolveRegistos;
        /// a relative path resolves against the process working directory, and a missing file
        /// throws before any query runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryBase = new StringBuilder();
            StreamReader leitorTexto = new StreamReader(ficheiro);
            queryBase.Append(leitorTexto.ReadToEnd());
            leitorTexto.Close();

            return queryBase.ToString();
        }

        /// <summary>
        /// A filter is active only when its value is positive, or for teDescricao not blank. An
        /// active filter replaces its placeholder in the template and adds a parameter; an inactive
        /// one deletes the placeholder. A placeholder absent from the template leaves that filter
        /// unapplied.
        /// </summary>
        public List<tbViaturas_Modelos_Series_Model> DevolveRegistos(int inCodigo, int inMarca, int inModelo, string teDescricao, string ficheiro, int numeroPagina, int numeroRegistos)
        {
            string clausula = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                clausula += " AND tbViaturas_Modelos_Series.inCodigo = @inCodigo";
                query = query.Replace("@inCodigo", clausula);
                parametros.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }
            if (inMarca > 0)
            {
                clausula += " AND tbViaturas_Modelos_Series.inMarca = @inMarca";
                query = query.Replace("@inMarca", clausula);
                parametros.Add(new ParametrosSql("inMarca", inMarca.ToString()));
            }
            else
            {
                query = query.Replace("@inMarca", "");
            }
            if (inModelo > 0)
            {
                clausula += " AND tbViaturas_Modelos_Series.inModelo = @inModelo";
                query = query.Replace("@inModelo", clausula);
                parametros.Add(new ParametrosSql("inModelo", inModelo.ToString()));
            }
            else
            {
                query = query.Replace("@inModelo", "");
            }
            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                // The LIKE has % on both sides, so the text matches anywhere in the description,
                // e.g. "Sport" matches "GT Sport Line".
                clausula += " AND tbViaturas_Modelos_Series.teDescricao like '%' + @teDescricao + '%'";
                query = query.Replace("@teDescricao", clausula);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                query = query.Replace("@teDescricao", "");
            }
            //Paginação
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                // Pages are 1-based for the caller but OFFSET counts from zero: page 3 with 20
                // records skips 2 × 20 = 40 rows and returns rows 41 to 60. When either value is 0
                // or less, no paging is added and all rows come back.
                numeroPagina--;
                // The clause goes at the very end of the template text, so in SQL Server the
                // file's query must finish with an ORDER BY for OFFSET to be accepted.
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS " +
                         "FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";

                parametros.Add(new ParametrosSql("@pagina", numeroPagina));
                parametros.Add(new ParametrosSql("@numeroRegistos", numeroRegistos));
            }

            // Each DataRow is passed to the model constructor; an empty result gives an empty
            // list.
            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable()
                                                                   .Select(tabela => new tbViaturas_Modelos_Series_Model(tabela))
                                                                   .ToList();
        }

        /// <summary>
        /// Returns the new inCodigo on success, or 0 with an "Erro - " message on any exception;
        /// since codes start at 1, 0 never matches a real code.
        /// </summary>
        public int NovoViatura_Modelo_Serie(tbViaturas_Modelos_Series_Model viatura_Modelo_Serie, out string saiMensagem)
        {
            //Código
            int max = GetMaxInCodigo();

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbViaturas_Modelos_Series");
            query.Append("      (");
            query.Append("           inCodigo");
            query.Append("          ,inMarca");
            query.Append("          ,inModelo");
            query.Append("		    ,teDescricao");
            query.Append("		    ,moValor_Estimado");
            query.Append("		    ,teCilindrada");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @inCodigo");
            query.Append("             ,@inMarca");
            query.Append("             ,@inModelo");
            query.Append("		       ,@teDescricao");
            query.Append("		       ,@moValor_Estimado");
            query.Append("             ,@teCilindrada");
            query.Append("         )");
            // The procedure runs in the same batch right after the INSERT and receives the table
            // name.
            query.Append("EXEC WebTrataCamposNulls 'tbViaturas_Modelos_Series'");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", max.ToString()));
            parametros.Add(new ParametrosSql("@inMarca", viatura_Modelo_Serie.inMarca.ToString()));
            parametros.Add(new ParametrosSql("@inModelo", viatura_Modelo_Serie.inModelo.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Modelo_Serie.teDescricao));
            parametros.Add(new ParametrosSql("@moValor_Estimado", viatura_Modelo_Serie.moValor_Estimado));
            parametros.Add(new ParametrosSql("@teCilindrada", viatura_Modelo_Serie.teCilindrada));
            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";

                return max;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every editable column of the row whose inCodigo matches the model; inCodigo
        /// itself is not changed. true means only that SetExecuta did not throw, because the number
        /// of rows changed is never read.
        /// </summary>
        public bool AtualizaViatura_Modelo_Serie(tbViaturas_Modelos_Series_Model viatura_Modelo_Serie, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbViaturas_Modelos_Series");
            query.Append("      SET");
            query.Append("           inMarca = @inMarca");
            query.Append("          ,inModelo = @inModelo");
            query.Append("		    ,teDescricao = @teDescricao");
            query.Append("		    ,moValor_Estimado = @moValor_Estimado");
            query.Append("		    ,teCilindrada = @teCilindrada");
            query.Append("      WHERE");
            query.Append("		        inCodigo = @inCodigo");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", viatura_Modelo_Serie.inCodigo.ToString()));
            parametros.Add(new ParametrosSql("@inMarca", viatura_Modelo_Serie.inMarca.ToString()));
            parametros.Add(new ParametrosSql("@inModelo", viatura_Modelo_Serie.inModelo.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Modelo_Serie.teDescricao));
            parametros.Add(new ParametrosSql("@moValor_Estimado", viatura_Modelo_Serie.moValor_Estimado));
            parametros.Add(new ParametrosSql("@teCilindrada", viatura_Modelo_Serie.teCilindrada));
            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }

        }

        /// <summary>
        /// Here the code is passed as an int parameter, not as text as in the insert and update.
        /// </summary>
        public bool ApagaViatura_Modelo_Serie(int inCodigo, out string saiM)
        {
            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM tbViaturas_Modelos_Series");
            query.Append("		    WHERE inCodigo=@inCodigo");

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", inCodigo)
            };
            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiM = "Erro - " + erro.Message;
                return false;
            }
        }

        private int GetMaxInCodigo()
        {
            // The next code is the current maximum plus one; ISNULL turns the MAX of an empty
            // table into 0, so the first row gets 1. The text from GetValor is parsed, so a
            // non-numeric value throws.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Modelos_Series")) + 1;
        }
    }
}
