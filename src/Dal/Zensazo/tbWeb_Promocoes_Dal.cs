/*
 * Reads, pages, inserts, updates and deletes rows of tbWeb_Promocoes through one Connection built
 * from the database name given to the constructor. DevolveRegistos loads a SQL template with
 * QueryPrincipal. It swaps the template's @-tokens for optional filter fragments or for empty
 * text. When paging is requested, it also runs a count query that uses the same filters and
 * parameters. AdicionaRegisto gets the next inCodigo from GetMaxInCodigo before inserting, so the
 * key is assigned here and not by the database.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_Promocoes_Dal
    {
        /// <summary>
        /// Shared by every method; each call sends its SQL and parameter list through this one
        /// instance.
        /// </summary>
        private Connection coneccao;

        public tbWeb_Promocoes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's whole text unchanged. A relative path is resolved against
        /// the process's current directory, and a file that can't be opened throws straight out of
        /// DevolveRegistos, which does not catch it.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder querySelect = new StringBuilder();

            StreamReader ler = new StreamReader(ficheiro);
            querySelect.Append(ler.ReadToEnd());
            ler.Close();

            return querySelect.ToString();
        }

        /// <summary>
        /// DevolveRegistos
        /// </summary>  
        public List<tbWeb_Promocoes_Model> DevolveRegistos(int inCodigo, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            #region querySelect

            string sWhere = "";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();

            // The template must hold the tokens @inCodigo, @dataIni, @dataFim and @paginado. Each
            // one is replaced below by a filter fragment or by empty text, so a token missing from
            // the file drops that filter from the list query.
            var querySelect = QueryPrincipal(ficheiro);
            // The count query gets the same fragments, so the page count matches the filtered
            // list. The condition inCodigo > 0 gives it a WHERE clause that the AND fragments can
            // be appended to.
            var queryCount = "SELECT COUNT(*) FROM tbWeb_Promocoes WHERE inCodigo> 0";

            if (inCodigo > 0)
            {
                sWhere = "   AND tbWeb_Promocoes.inCodigo= @inCodigo ";
                // Replace makes a single pass, so the @inCodigo inside the inserted fragment is
                // not replaced again and stays as the real SQL parameter reference.
                querySelect = querySelect.Replace("@inCodigo", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                queryCount += sWhere;
            }
            else
                querySelect = querySelect.Replace("@inCodigo", "");

            // DateTime.MinValue means no filter for either date. Any other value bounds
            // dhDataInicio from below or dhDataFim from above, with both bounds inclusive.
            if (dataIni != DateTime.MinValue)
            {
                sWhere = "   AND tbWeb_Promocoes.dhDataInicio  >= @dataIni ";

                queryCount += sWhere;

                querySelect = querySelect.Replace("@dataIni", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@dataIni", dataIni));
            }
            else
                querySelect = querySelect.Replace("@dataIni", "");
            if (dataFim != DateTime.MinValue)
            {
                sWhere = "   AND tbWeb_Promocoes.dhDataFim  <= @dataFim ";

                queryCount += sWhere;

                querySelect = querySelect.Replace("@dataFim", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
                querySelect = querySelect.Replace("@dataFim", "");


            int totalRegistos = 0;

            // Paging applies only when both values are present and positive; otherwise a single
            // page holding every matching row is returned.
            if (pagina != null && pagina > 0 && numeroRegistos != null && numeroRegistos > 0)
            {
                #region Paginado

                pagina = pagina - 1;
                // Pages are 1-based: pagina 3 with numeroRegistos 20 becomes 2, skips 40 rows and
                // fetches rows 41 to 60. SQL Server accepts OFFSET/FETCH only after ORDER BY, so
                // the template must end with one.
                int registosSaltar = (pagina.Value) * (numeroRegistos.Value);
                querySelect += $" OFFSET {registosSaltar} ROWS " +
                                 $"FETCH NEXT {numeroRegistos} ROWS ONLY ";

                // COUNT(*) OVER() is evaluated before OFFSET/FETCH, so every returned row carries
                // the total of all filtered rows, not just the rows on this page.
                querySelect = querySelect.Replace("@paginado", "Total = COUNT(*) OVER()");

                // Runs the count before the list and reads its single scalar cell. With 45 matches
                // and 20 per page, 45/20 = 2.25 rounds up to 3 pages; with no matches,
                // totalPaginas is 0.
                totalRegistos = int.Parse(coneccao.GetRegistos(queryCount, ListaSqlParametros).Tables[0].Rows[0].ItemArray[0].ToString());
                totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)numeroRegistos.Value);

                #endregion
            }
            else
            {
                totalPaginas = 1;
                // Keeps the template's column list valid with a constant Total of 0, while
                // totalRegistos also stays 0 for the models.
                querySelect = querySelect.Replace("@paginado", "0 Total");
            }

            #endregion

            //Ligação à base de dados via connection
            var tabela = coneccao.GetRegistos(querySelect.ToString(), ListaSqlParametros).Tables[0].AsEnumerable()
                   .Select(tabela1 => new tbWeb_Promocoes_Model(tabela1, totalRegistos));

            // Maps every DataRow now, passing the same totalRegistos to each model.
            return tabela.ToList();
        }

        /// <summary>
        /// AdicionaRegisto
        /// </summary>
        public int AdicionaRegisto(tbWeb_Promocoes_Model model, out string saiMensagem)
        {
            //Guarda o registo novo
            var inCodigo = GetMaxInCodigo();

            #region query

            // Six columns, each bound to a parameter of the same name. inCodigo comes from
            // GetMaxInCodigo and not from the model.
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbWeb_Promocoes");
            query.Append(" (");
            query.Append("          inCodigo");
            query.Append("          ,tePromocao_Assunto");
            query.Append(" 		    ,tePromocao");
            query.Append(" 		    ,dhDataInicio");
            query.Append(" 		    ,dhDataFim");
            query.Append(" 		    ,byOperador");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append(" 		        @inCodigo");
            query.Append(" 		       ,@tePromocao_Assunto");
            query.Append(" 		       ,@tePromocao");
            query.Append(" 		       ,@dhDataInicio");
            query.Append(" 		       ,@dhDataFim");
            query.Append(" 		       ,@byOperador");
            query.Append(" )");
            // T-SQL needs no separator before EXEC, so the procedure runs in the same batch right
            // after the insert, and an error from either statement reaches the catch below.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_Promocoes'");

            #endregion
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@tePromocao_Assunto", model.tePromocao_Assunto));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@tePromocao", model.tePromocao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataInicio", model.dhDataInicio));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataFim", model.dhDataFim));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@byOperador", model.byOperador.ToString()));

            try
            {
                coneccao.SetExecuta(query.ToString(), ListaSqlParametros);
                saiMensagem = "OK";
                // On success the new code is returned, which is at least 1; 0 signals failure,
                // with the reason in saiMensagem.
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// AtualizaRegisto
        /// </summary>
        public bool AtualizaRegisto(tbWeb_Promocoes_Model model, out string saiMensagem)
        {
            // ATUALIZA
            saiMensagem = "0";

            // Only the subject, text and two date columns change. byOperador keeps its stored
            // value, and the row is chosen by model.inCodigo.
            StringBuilder queryUpdate = new StringBuilder();
            queryUpdate.Append("UPDATE tbWeb_Promocoes");
            queryUpdate.Append(" SET");
            queryUpdate.Append("		    tePromocao_Assunto = @tePromocao_Assunto");
            queryUpdate.Append("		    ,tePromocao = @tePromocao");
            queryUpdate.Append("		    ,dhDataInicio = @dhDataInicio");
            queryUpdate.Append("		    ,dhDataFim = @dhDataFim");
            queryUpdate.Append(" WHERE");
            queryUpdate.Append("		     inCodigo = @inCodigo ");

            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@tePromocao_Assunto", model.tePromocao_Assunto));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@tePromocao", model.tePromocao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataInicio", model.dhDataInicio));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataFim", model.dhDataFim));

            try
            {
                // true only means the statement ran without throwing; an inCodigo that matches no
                // row still yields true.
                coneccao.SetExecuta(queryUpdate.ToString(), ListaSqlParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// ApagaRegisto
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            var query = "DELETE FROM tbWeb_Promocoes WHERE inCodigo = @inCodigo";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inCodigo", inCodigo)
                };
            try
            {
                // As with the update, true is returned even when no row had this inCodigo.
                coneccao.SetExecuta(query, ListaSqlParametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }


        private int GetMaxInCodigo()
        {
            // Reads the highest existing code and adds one. ISNULL turns an empty table's NULL
            // into 0, so the first row gets code 1.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Promocoes")) + 1;
        }
    }
}
