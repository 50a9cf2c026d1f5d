/*
 * Reads, inserts, updates and deletes rows of tbWebViaturas_Modelos_Series through the shared
 * Connection wrapper. Listing loads a SQL template from a file and swaps its filter placeholders
 * for AND clauses or for empty text. It can also append an OFFSET/FETCH page, then maps each row
 * into a model. A new row gets its code from the current maximum plus one, read and inserted under
 * a static lock. Write methods catch errors from the execution step and report "OK" or "Erro - "
 * plus the exception text through an out message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWebViaturas_Modelos_Series_Dal
    {
        /// <summary>
        /// Built once per instance from the database name given to the constructor; every query of
        /// this class goes through it.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Static, so all instances in the process share this one lock; it guards the max-plus-one
        /// code generation in NovoViatura_Modelo_Serie.
        /// </summary>
        private static readonly object bloqueioNovoCodigo = new object();

        public tbWebViaturas_Modelos_Series_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the SQL template file at the given path, and DevolveRegistos
        /// then rewrites its placeholders.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());
            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Builds the listing query. A positive id or a non-blank description adds its parameter
        /// and puts the text gathered in campos where the matching placeholder stands. A zero,
        /// negative or blank value only removes the placeholder. Paging applies only when both page
        /// number and page size are positive; otherwise every matching row comes back.
        /// </summary>
        public List<Model.Zensazo.tbWebViaturas_Modelos_Series_Model> DevolveRegistos(int inCodigo, int inMarca, int inModelo, string teDescricao, string ficheiro, int numeroPagina, int numeroRegistos)
        {
            string campos = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder sb = new StringBuilder(this.QueryPrincipal(ficheiro));

            if (inCodigo > 0)
            {
                campos += @" AND tbWebViaturas_Modelos_Series.inCodigo = @inCodigo";
                sb = sb.Replace("@inCodigo", campos);
                parametros.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                sb = sb.Replace("@inCodigo", "");
            }


            if (inMarca > 0)
            {
                campos += @" AND tbWebViaturas_Modelos_Series.inMarca = @inMarca";
                sb = sb.Replace("@inMarca", campos);
                parametros.Add(new Connection.ParametrosSql("inMarca", inMarca.ToString()));
            }
            else
            {
                sb = sb.Replace("@inMarca", "");
            }

            if (inModelo > 0)
            {
                campos += @" AND tbWebViaturas_Modelos_Series.inModelo = @inModelo";
                sb = sb.Replace("@inModelo", campos);
                parametros.Add(new Connection.ParametrosSql("inModelo", inModelo.ToString()));
            }
            else
            {
                sb = sb.Replace("@inModelo", "");
            }

            // A null, empty or whitespace-only description counts as no filter; the surrounding %
            // wildcards match the value anywhere inside teDescricao.
            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                campos += @" AND tbWebViaturas_Modelos_Series.teDescricao like '%' + @teDescricao + '%'";
                sb = sb.Replace("@teDescricao", campos);
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                sb = sb.Replace("@teDescricao", "");
            }

            // Pages are numbered from 1: page 3 with 20 rows becomes @pagina 2, so the query skips
            // 2 * 20 = 40 rows and fetches the next 20. SQL Server accepts OFFSET/FETCH only after
            // an ORDER BY, so the template has to end with one.
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                numeroPagina--;
                sb.Append(" OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ");
                parametros.Add(new Connection.ParametrosSql("@pagina", numeroPagina));
                parametros.Add(new Connection.ParametrosSql("@numeroRegistos", numeroRegistos));
            }

            // Only the first result table is read, and each DataRow is handed to the model
            // constructor to fill its fields.
            return coneccao.GetRegistos(sb.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbWebViaturas_Modelos_Series_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the new code with "OK", or 0 with the error text when the insert fails. A
        /// failure while reading the maximum code is raised from GetMaxInCodigo and is not caught
        /// here.
        /// </summary>
        public Int32 NovoViatura_Modelo_Serie(Model.Zensazo.tbWebViaturas_Modelos_Series_Model viatura_Modelo_Serie, out string saiMensagem)
        {
            // Holding the lock across both the max read and the insert keeps two concurrent calls
            // in this process from computing the same code.
            lock (bloqueioNovoCodigo)
            {
            Int32 inCodigo = GetMaxInCodigo();


            StringBuilder sb = new StringBuilder();

            sb.Append("INSERT INTO tbWebViaturas_Modelos_Series");
            sb.Append("      (");
            sb.Append("           inCodigo");
            sb.Append("          ,inMarca");
            sb.Append("          ,inModelo");
            sb.Append("\t\t    ,teDescricao");
            sb.Append("\t\t    ,moValor_Estimado");
            sb.Append("\t\t    ,teCilindrada");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("\t\t        @inCodigo");
            sb.Append("             ,@inMarca");
            sb.Append("             ,@inModelo");
            sb.Append("\t\t       ,@teDescricao");
            sb.Append("\t\t       ,@moValor_Estimado");
            sb.Append("             ,@teCilindrada");

            sb.Append("         )");
            // The stored procedure runs in the same batch, right after the insert, and receives
            // this table's name.
            sb.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Modelos_Series'");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();
            lstParam.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@inMarca", viatura_Modelo_Serie.inMarca.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@inModelo", viatura_Modelo_Serie.inModelo.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@teDescricao", viatura_Modelo_Serie.teDescricao));
            lstParam.Add(new Connection.ParametrosSql("@moValor_Estimado", viatura_Modelo_Serie.moValor_Estimado));
            lstParam.Add(new Connection.ParametrosSql("@teCilindrada", viatura_Modelo_Serie.teCilindrada));

            try
            {
                coneccao.SetExecuta(sb.ToString(), lstParam);
                saiMensagem = "OK";

                return inCodigo;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return 0;
            }
            }
        }

        /// <summary>
        /// Overwrites every editable column of the row whose inCodigo matches the model. Returns
        /// true with "OK", or false with the error text if execution throws.
        /// </summary>
        public bool AtualizaViatura_Modelo_Serie(Model.Zensazo.tbWebViaturas_Modelos_Series_Model viatura_Modelo_Serie, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE tbWebViaturas_Modelos_Series");
            sb.Append("      SET");
            sb.Append("           inMarca = @inMarca");
            sb.Append("          ,inModelo = @inModelo");
            sb.Append("\t\t    ,teDescricao = @teDescricao");
            sb.Append("\t\t    ,moValor_Estimado = @moValor_Estimado");
            sb.Append("\t\t    ,teCilindrada = @teCilindrada");
            sb.Append("      WHERE");
            sb.Append("\t\t        inCodigo = @inCodigo");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();

            lstParam.Add(new Connection.ParametrosSql("@inCodigo", viatura_Modelo_Serie.inCodigo.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@inMarca", viatura_Modelo_Serie.inMarca.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@inModelo", viatura_Modelo_Serie.inModelo.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@teDescricao", viatura_Modelo_Serie.teDescricao));
            lstParam.Add(new Connection.ParametrosSql("@moValor_Estimado", viatura_Modelo_Serie.moValor_Estimado));

            lstParam.Add(new Connection.ParametrosSql("@teCilindrada", viatura_Modelo_Serie.teCilindrada));

            try
            {
                coneccao.SetExecuta(sb.ToString(), lstParam);
                saiMensagem = "OK";

                return true;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return false;
            }
        }


        /// <summary>
        /// Deletes by code and returns false with the error text if execution throws.
        /// </summary>
        public bool ApagaViatura_Modelo_Serie(int inCodigo, out string saiM)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("DELETE FROM tbWebViaturas_Modelos_Series");
            sb.Append("\t\t    WHERE inCodigo=@inCodigo");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                coneccao.SetExecuta(sb.ToString(), lstParam);
                saiM = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiM = "Erro - " + erro.Message;
                return false;
            }
        }

        /// <summary>
        /// The next code is the current maximum plus one, and ISNULL makes an empty table start at
        /// 1; a maximum of 57 gives 58. Int32.Parse throws if the returned text is not an integer.
        /// </summary>
        private Int32 GetMaxInCodigo()
        {
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWebViaturas_Modelos_Series")) + 1;
        }
    }
}
