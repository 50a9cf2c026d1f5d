/*
 * Reads and inserts fuel records in tbWebViaturas_Combustivel. DevolveRegistos loads a SQL
 * template file and swaps its @inCodigo, @teMatricula, @byOperador, @datas and @paginado
 * placeholders for filter text or nothing. It mirrors the same filters into a COUNT query so paged
 * callers get the total number of matching rows. AdicionaRegisto gets the next code inside its own
 * INSERT statement and hands it back to the caller.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using static Dal.Connection;
using System.Data.SqlClient;
using System.Web.UI;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWebViaturas_Combustivel_Dal
    {
        private Connection coneccao;

        public tbWebViaturas_Combustivel_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a query principal de acordo com o ficheiro recebido por parametro
        /// </summary>
        internal String QueryPrincipal(String ficheiro)
        {
            // Returns the whole text of the given file, which then serves as the main SELECT for
            // DevolveRegistos.
            StringBuilder query = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            query.Append((reader.ReadToEnd()).ToString());

            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve registos da tabela tbWebViaturas_Combustivel
        /// </summary>
        public List<tbWebViaturas_Combustivel_Model> DevolveRegistos(int Id,
                                                                    string teMatricula,
                                                                    int byOperador,
                                                                    int? pagina,
                                                                    int? numeroRegistos,
                                                                    DateTime dataIni,
                                                                    DateTime dataFim,
                                                                    out int totalRegistos,
                                                                    string ficheiro)
        {
            // Each condition added to this text also carries the earlier ones, so each later
            // placeholder receives all filters built so far.
            String condicao = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            String comando = QueryPrincipal(ficheiro);
            String comandoCount = "SELECT COUNT(*) FROM tbWebViaturas_Combustivel WHERE inCodigo > 0 ";

            // An Id of 0 or less, a null or empty plate, and an operator of 0 or less each mean no
            // filter, and that placeholder is then emptied.
            if (Id > 0)
            {
                condicao += " AND tbWebViaturas_Combustivel.inCodigo= @inCodigo ";
                comando = comando.Replace("@inCodigo", condicao);
                parametros.Add(new ParametrosSql("@inCodigo", Id));
            }
            else
            {
                comando = comando.Replace("@inCodigo", "");
            }

            if (!String.IsNullOrEmpty(teMatricula))
            {
                condicao += "   AND tbWebViaturas_Combustivel.teMatricula= @teMatricula ";
                comando = comando.Replace("@teMatricula", condicao);
                parametros.Add(new ParametrosSql("@teMatricula", teMatricula));
            }
            else
            {
                comando = comando.Replace("@teMatricula", "");
            }

            if (byOperador > 0)
            {
                condicao += "   AND tbWebViaturas_Combustivel.byOperador = @byOperador ";
                comando = comando.Replace("@byOperador", condicao);
                parametros.Add(new ParametrosSql("@byOperador", byOperador));
            }
            else
            {
                comando = comando.Replace("@byOperador", "");
            }

            // Copied here, after the three filters, so the count query shares their @ parameters
            // and the same parameter list can be passed to both queries.
            comandoCount += condicao;
            // The date filter applies only when both dates are set. The range includes dataIni and
            // excludes dataFim, and only the date part is used, so 2 Jan 15:00 as dataFim stops at
            // the start of 2 Jan.
            if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                // Dates are written into the SQL as yyyy-MM-dd text instead of parameters, and
                // this clause replaces the earlier filter text in condicao.
                condicao = "  AND tbWebViaturas_Combustivel.dhData>='" + dataIni.ToString("yyyy-MM-dd") + "' AND tbWebViaturas_Combustivel.dhData<'" + dataFim.ToString("yyyy-MM-dd") + "' ";
                comando = comando.Replace("@datas", condicao);

                comandoCount += condicao;
            }
            else
            {
                comando = comando.Replace("@datas", "");
            }

            // Newest codes come first. This clause also has to come before the OFFSET/FETCH
            // appended below, since SQL Server only accepts OFFSET after an ORDER BY.
            comando += " ORDER BY tbWebViaturas_Combustivel.inCodigo DESC";

            if (pagina.HasValue && numeroRegistos.HasValue && (pagina > 0) && (numeroRegistos > 0))
            {
                //paginas começam em 0
                pagina = pagina - 1;
                // Page 1 becomes offset 0. For example, page 4 with 25 rows per page skips 75
                // rows.
                int offSet = pagina.Value * numeroRegistos.Value;

                condicao = string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offSet, numeroRegistos);

                comando += condicao;

                comando = comando.Replace("@paginado", "Total = COUNT(*) OVER()");

                // The total only runs when paging is on. It holds the number of matching rows, not
                // the number of pages.
                totalRegistos = Int32.Parse(coneccao.GetRegistos(comandoCount, parametros).Tables[0].Rows[0].ItemArray[0].ToString());

            }
            else
            {
                // When there is no paging the count query is not run and the total is reported as
                // 0.
                totalRegistos = 0;
                comando = comando.Replace("@paginado", "0 Total");
            }


            return (from DataRow tabela in coneccao.GetRegistos(comando, parametros).Tables[0].AsEnumerable()
                    select new tbWebViaturas_Combustivel_Model(tabela)).ToList();
        }

        /// <summary>
        /// Adiciona registo na tabela tbWebViaturas_Combustivel
        /// </summary>
        public int AdicionaRegisto(tbWebViaturas_Combustivel_Model model, out string saiMensagem)
        {
            // Stays 0 when the insert fails, which is also the value returned from the catch.
            int codigoNovoRegisto = 0;

            StringBuilder sql = new StringBuilder();

            sql.Append(" INSERT INTO tbWebViaturas_Combustivel");
            sql.Append(" (");
            sql.Append("          inCodigo");
            sql.Append("          ,teMatricula");
            sql.Append(" 		    ,byOperador");
            sql.Append(" 		    ,teLocal");
            sql.Append(" 		    ,moLitros");
            sql.Append(" 		    ,moPreco_Litro");
            sql.Append(" 		    ,dhData");
            sql.Append(" )");
            // OUTPUT returns the code that was just inserted as a one-row result set, so the
            // insert runs through GetRegistos to read it back.
            sql.Append(" OUTPUT INSERTED.inCodigo");
            sql.Append(" SELECT");
            // The new code is the largest existing code plus 1. An empty table gives
            // ISNULL(NULL,0) + 1 = 1.
            sql.Append("          ISNULL(MAX(inCodigo),0) + 1");
            sql.Append("          ,@teMatricula");
            sql.Append(" 		    ,@byOperador");
            sql.Append(" 		    ,@teLocal");
            sql.Append(" 		    ,@moLitros");
            sql.Append(" 		    ,@moPreco_Litro");
            sql.Append(" 		    ,@dhData");
            // The MAX read and the insert are one statement, and UPDLOCK with HOLDLOCK keeps the
            // scanned range locked until it ends, so two concurrent inserts cannot read the same
            // maximum.
            sql.Append(" FROM tbWebViaturas_Combustivel WITH (UPDLOCK, HOLDLOCK)");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@teMatricula", model.teMatricula));
            parametros.Add(new ParametrosSql("@byOperador", model.byOperador));
            parametros.Add(new ParametrosSql("@teLocal", model.teLocal));
            parametros.Add(new ParametrosSql("@moLitros", model.moLitros));
            parametros.Add(new ParametrosSql("@moPreco_Litro", model.moPreco_Litro));
            parametros.Add(new ParametrosSql("@dhData", model.dhData));

            try
            {
                // The first column of the first row is the OUTPUT value, parsed back to int.
                codigoNovoRegisto = Int32.Parse(coneccao.GetRegistos(sql.ToString(), parametros).Tables[0].Rows[0].ItemArray[0].ToString());

                saiMensagem = "OK";

                return codigoNovoRegisto;
            }
            catch (Exception e)
            {

                saiMensagem = "Erro - " + e.Message;

                return 0;

            }
        }
    }
}
