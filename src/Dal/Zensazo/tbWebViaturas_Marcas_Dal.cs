/*
 * Reads, inserts and updates vehicle brands in tbWebViaturas_Marcas. Reads load a SQL template
 * file, fill its @inCodigo and @teDescricao placeholders, and can page through OFFSET/FETCH using
 * parameters. A new brand gets its code as the largest existing code plus 1, and that lookup and
 * the insert run together under a lock shared by all instances in the process. Write methods
 * return the new code or a bool, plus an out message, instead of throwing.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Web.UI;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWebViaturas_Marcas_Dal
    {
        private Connection coneccao;

        /// <summary>
        /// Static, so every instance of this class in the process waits on the same object while it
        /// takes a new code and inserts with it.
        /// </summary>
        private static readonly object bloqueioNovoCodigo = new object();

        public tbWebViaturas_Marcas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Devolve a query principal de acordo com o ficheiro recebido por parametro
        /// </summary>
        internal String QueryPrincipal(String ficheiro)
        {
            // Returns the file's full text, which is the SELECT whose placeholders DevolveRegistos
            // fills in.
            StringBuilder query = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            query.Append((reader.ReadToEnd()).ToString());

            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve os registos na tabela tbWebViaturas_Marcas
        /// </summary>
        public List<tbWebViaturas_Marcas_Model> DevolveRegistos(int inCodigo,
                                                                string teDescricao,
                                                                string ficheiro,
                                                                int numeroPagina,
                                                                int numeroRegistos)
        {
            // Filter text builds up step by step, so the @teDescricao placeholder receives both
            // the code filter and the description filter when both are set.
            String condicao = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            String comando = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                condicao += " AND tbWebViaturas_Marcas.inCodigo = @inCodigo";
                comando = comando.Replace("@inCodigo", condicao);
                parametros.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                comando = comando.Replace("@inCodigo", "");
            }

            // Unlike the null-or-empty checks elsewhere, a description made only of spaces also
            // counts as no filter.
            if (!String.IsNullOrWhiteSpace(teDescricao))
            {
                condicao += " AND tbWebViaturas_Marcas.teDescricao like '%' + @teDescricao + '%'";
                comando = comando.Replace("@teDescricao", condicao);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                comando = comando.Replace("@teDescricao", "");
            }

            // Paging needs both values to be positive. Otherwise every matching row is returned.
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                // Moves to 0-based pages. For example, page 2 with 10 rows per page becomes
                // @pagina = 1, which gives OFFSET 1 * 10 = 10.
                numeroPagina--;

                // Appended after the template text, so the file has to end with an ORDER BY for
                // SQL Server to accept OFFSET.
                comando += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                parametros.Add(new ParametrosSql("@pagina", numeroPagina));
                parametros.Add(new ParametrosSql("@numeroRegistos", numeroRegistos));
            }

            return (from DataRow tabela in coneccao.GetRegistos(comando, parametros).Tables[0].AsEnumerable()
                    select new tbWebViaturas_Marcas_Model(tabela)).ToList();
        }

        /// <summary>
        /// Função que grava nova Viatura_Marca na tabela tbWebViaturas_Marcas
        /// </summary>
        public int NovaViatura_Marca(tbWebViaturas_Marcas_Model viatura_Marca, out string saiMensagem)
        {
            // Returned as 0 when anything in the try fails.
            int codigoNovoRegisto = 0;

            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbWebViaturas_Marcas");
            sql.Append("      (");
            sql.Append("           [inCodigo]");
            sql.Append("		    ,[teDescricao]");
            sql.Append("          ,[teCodigo_TORNEVAN]");
            sql.Append("		    ,[teCatalogo]");
            sql.Append("		    ,[loAlterado]");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		        @inCodigo");
            sql.Append("		       ,@teDescricao");
            sql.Append("		       ,@teCodigo_TORNEVAN");
            sql.Append("             ,@teCatalogo");
            sql.Append("             ,@loAlterado");
            sql.Append("         )");
            // Runs in the same batch right after the insert, passing the table name.
            sql.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Marcas'");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            // Holds 0 for now. Entry 0 is replaced inside the lock once the real code is known, so
            // @inCodigo has to stay the first parameter added.
            parametros.Add(new ParametrosSql("@inCodigo", codigoNovoRegisto.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Marca.teDescricao));
            parametros.Add(new ParametrosSql("@teCodigo_TORNEVAN", viatura_Marca.teCodigo_TORNEVAN));
            parametros.Add(new ParametrosSql("@teCatalogo", viatura_Marca.teCatalogo));
            parametros.Add(new ParametrosSql("@loAlterado", viatura_Marca.loAlterado));

            try
            {
                // The code lookup and the insert share one lock so that two calls in this process
                // cannot take the same maximum. Writers outside this process are not covered by
                // the lock.
                lock (bloqueioNovoCodigo)
                {
                    codigoNovoRegisto = GetMaxInCodigo();
                    parametros[0] = new ParametrosSql("@inCodigo", codigoNovoRegisto.ToString());
                    coneccao.SetExecuta(sql.ToString(), parametros);
                }

                saiMensagem = "OK";

                // Returns the code computed under the lock. For example, with existing codes 1 to
                // 7 it returns 8.
                return codigoNovoRegisto;
            }
            catch (Exception e)
            {

                saiMensagem = "Erro - " + e.Message;

                return 0;

            }
        }

        /// <summary>
        /// Função que atualiza Viatura_Marca na tabela tbWebViaturas_Marcas
        /// </summary>
        public bool AtualizaViatura_Marca(tbWebViaturas_Marcas_Model viatura_Marca, out string saiMensagem)
        {
            // Both the success path and the catch overwrite this value, so callers only see "OK"
            // or "Erro - " followed by the exception message.
            saiMensagem = "0";

            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbWebViaturas_Marcas");
            sql.Append("      SET");
            sql.Append("		    teDescricao = @teDescricao");
            sql.Append("          ,teCodigo_TORNEVAN = @teCodigo_TORNEVAN");
            sql.Append("		    ,teCatalogo = @teCatalogo");
            sql.Append("		    ,loAlterado = @loAlterado");
            sql.Append("      WHERE");
            sql.Append("		        inCodigo = @inCodigo ");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", viatura_Marca.inCodigo.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Marca.teDescricao));
            parametros.Add(new ParametrosSql("@teCodigo_TORNEVAN", viatura_Marca.teCodigo_TORNEVAN));
            parametros.Add(new ParametrosSql("@teCatalogo", viatura_Marca.teCatalogo));
            parametros.Add(new ParametrosSql("@loAlterado", viatura_Marca.loAlterado));

            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);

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
        /// Returns the highest code plus 1, or 1 when the table is empty. It only becomes the new
        /// code when it is called together with the insert under bloqueioNovoCodigo.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return (Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWebViaturas_Marcas")) + 1);
        }


    }
}
