/*
 * Lists activities from a SQL template read from a file. Before the query runs, the text markers
 * @inCodigo, @teDescricao and @paginado are replaced with optional conditions or a total-count
 * column. QueryPrincipal only loads the file; DevolveRegistos fills the markers, adds paging and
 * maps the rows to tbActividades_Model.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using System.IO;
using System.Text;

namespace Dal.Zensazo

{
    public class tbActividades_Dal
    {
        private Connection coneccao;

        public tbActividades_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        
        /// <summary>
        /// Returns the file's text unchanged, reading it again on every call.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            return cmdSql.ToString();
        }
        
        public List<tbActividades_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string wheres = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string sqlInstrucao = QueryPrincipal(ficheiro);

            if (id > 0)
            {
                // The marker is replaced with a condition that itself uses @inCodigo, now as a
                // real parameter. Replace makes a single pass, so the inserted text is not
                // replaced again. When there is no id, the marker is simply removed.
                wheres = "   AND tbActividades.inCodigo = @inCodigo ";
                sqlInstrucao = sqlInstrucao.Replace("@inCodigo", wheres);

                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                sqlInstrucao = sqlInstrucao.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(designacao))
            {
                // The description marker works the same way and gives way to a LIKE that matches
                // the text anywhere; for example, "port" finds "Transportes".
                wheres = "   AND tbActividades.teDescricao LIKE '%'+@teDescricao+'%' ";
                sqlInstrucao = sqlInstrucao.Replace("@teDescricao", wheres);

                parametros.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
            {
                sqlInstrucao = sqlInstrucao.Replace("@teDescricao", "");
            }

            if (pagina != null && numeroRegistos != null)
            {
                if (pagina > 0 && numeroRegistos > 0)
                {
                    pagina = pagina - 1;
                    int linha = (int)pagina * (int)numeroRegistos;

                    // OFFSET/FETCH is appended at the very end of the file's text, so SQL Server
                    // needs the template to end in an ORDER BY. Example: pagina 2 with
                    // numeroRegistos 10 gives linha 10, so rows 11 to 20 are fetched.
                    sqlInstrucao += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linha, numeroRegistos);
                    // COUNT(*) OVER() is evaluated before OFFSET/FETCH, so every returned row
                    // carries, in column Total, the number of all matching rows.
                    sqlInstrucao = sqlInstrucao.Replace("@paginado", "Total = COUNT(*) OVER()");
                }
                else
                {
                    // Without valid paging, every row gets Total 0 and all matching rows are
                    // returned.
                    sqlInstrucao = sqlInstrucao.Replace("@paginado", "0 Total");
                }
            }
            else
            {
                sqlInstrucao = sqlInstrucao.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(sqlInstrucao, parametros).Tables[0].AsEnumerable()
                                                    .Select(tabela => new tbActividades_Model(tabela))
                                                    .ToList();
        }
    }
}
