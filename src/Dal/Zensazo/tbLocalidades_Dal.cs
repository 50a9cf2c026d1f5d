/*
 * Reads and inserts rows of tbLocalidades. Listing loads a SQL template from a file into a
 * StringBuilder, replaces its @inCodigo, @teDescricao and @paginado tokens in place, sorts by code
 * and optionally pages the result; each row becomes a tbLocalidades_Model. Inserting first asks
 * GetMaxInCodigo for the next code across the whole table, then writes the row with that code and
 * returns it. A failing insert statement is reported through the out message.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Gestão de Localidades
    /// </summary>
    public class tbLocalidades_Dal
    {
        private Connection coneccao;


        public tbLocalidades_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            // Reads the whole file at the given path as the SQL template whose tokens
            // DevolveRegistos replaces.
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());

            sr.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Obtem registos da tbLocalidades
        /// </summary>
        /// <param name="inCodigo">Código</param>
        /// <param name="teDescricao">Descrição</param>
        /// <param name="pagina">Número de página</param>
        /// <param name="numeroRegistos">Número de registos por página</param>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>Lista de tbLocalidades_Model</returns>
        public List<tbLocalidades_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            StringBuilder sql = new StringBuilder();

            sql.Append(QueryPrincipal(ficheiro));
            // A code of 0 or less drops the filter. When it is kept, the value is bound as text
            // from ToString rather than as an int.
            if (inCodigo > 0)
            {
                // StringBuilder.Replace changes every occurrence in place, and the clause keeps
                // the @inCodigo name so the parameter added next binds to it.
                sql.Replace("@inCodigo", " AND tbLocalidades.inCodigo = @inCodigo");
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                sql.Replace("@inCodigo", "");
            }
            // A description made only of spaces also counts as absent here. Otherwise it matches
            // anywhere in teDescricao through % wildcards joined to the bound value.
            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                sql.Replace("@teDescricao", " AND tbLocalidades.teDescricao LIKE '%'+@teDescricao+'%' ");
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao.ToString()));
            }
            else
            {
                sql.Replace("@teDescricao", "");
            }

            // ORDER BY must precede OFFSET ... FETCH, which SQL Server accepts only after an ORDER
            // BY.
            sql.Append(" ORDER BY tbLocalidades.inCodigo");
            // Pages count from 1: page 2 of 50 makes pagina 1 and num 50, skipping the first 50
            // rows. With paging, @paginado becomes a window count so every row carries the total
            // before paging; otherwise it becomes 0 Total.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int num = (int)pagina * (int)numeroRegistos;
                sql.Append($" OFFSET {num} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
                sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                sql = sql.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(sql.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbLocalidades_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Adiciona registo tbLocalidades
        /// </summary>
        /// <param name="modelo">Modelo tbLocalidades_Model</param>
        /// <param name="saiMensagem">Ok - Sucesso senão Erro</param>
        /// <returns>int</returns>
        public int NovaLocalidade(tbLocalidades_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            // The code is computed before the insert and outside the try block, so an exception
            // from that lookup leaves the method instead of becoming a message.
            int localidadeID = GetMaxInCodigo();

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO tbLocalidades");
            sb.Append("      (");
            sb.Append("          inCodigo");
            sb.Append("		    ,teDescricao");
            sb.Append("          ,teConta");
            sb.Append("		    ,teImportacao");
            sb.Append("		)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("		        @inCodigo");
            sb.Append("		       ,@teDescricao");
            sb.Append("             ,@teConta");
            sb.Append("		       ,@teImportacao");
            sb.Append("         )");
            // Runs in the same command right after the INSERT, with the table name as its
            // argument.
            sb.Append("EXEC WebTrataCamposNulls 'tbLocalidades'");

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
            new ParametrosSql("@inCodigo", localidadeID.ToString()),
            new ParametrosSql("@teDescricao", modelo.teDescricao),
            new ParametrosSql("@teConta", modelo.teConta),
            new ParametrosSql("@teImportacao", modelo.teImportacao)
            };

            // On success the caller gets the computed code and "OK"; on an exception it gets 0 and
            // the message after "Erro - ".
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";

                return localidadeID;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }


        /// <summary>
        /// Obtém o próximo inCodigo
        /// </summary>
        /// <returns>int</returns>
        private int GetMaxInCodigo()
        {
            // Returns the highest code in the whole table plus one, or 1 when the table is empty
            // because ISNULL turns the missing maximum into 0; codes 1, 2 and 7 give 8. The NOLOCK
            // hint reads without waiting on locks held by other transactions, so uncommitted rows
            // are counted too.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbLocalidades(NOLOCK)")) + 1;
        }
    }
}
