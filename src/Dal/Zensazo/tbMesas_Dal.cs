/*
 * Lists tbMesas rows from a file-based SELECT whose placeholders @inCodigo, @teDescricao,
 * @inFilial and @inZona become AND clauses or empty strings. It also switches a table's active
 * flag by code. The update reports through a bool and an out message of "OK" or "Erro - " plus the
 * exception text, without rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe para efetuar as operações com a tabela tbMesas.
    /// </summary> 
    public class tbMesas_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMesas_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos

        // <summary>
        /// Método para devolver o Query principal.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var QueryFiltro = new StringBuilder();
            // Reads the whole file; a relative path resolves against the working directory.
            StreamReader reader = new StreamReader(ficheiro);

            QueryFiltro.Append(reader.ReadToEnd());

            reader.Close();

            return QueryFiltro.ToString();
        }
        public List<tbMesas_Model> DevolveRegistos(int inCodigo,string teDescricao,int inFilial,int inZona,string ficheiro)
        {
            string Campos = "";
            var parametros = new List<ParametrosSql>();
            String Query = QueryPrincipal(ficheiro);

            // Each numeric filter applies only above zero; the int goes to ParametrosSql as is,
            // not as a string.
            if (inCodigo>0)
            {
                Campos = "   AND tbMesas.inCodigo = @inCodigo ";
                Query = Query.Replace("@inCodigo", Campos);
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
                Query = Query.Replace("@inCodigo", "");

            // Exact description match; null or empty leaves it out.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                Campos = "   AND tbMesas.teDescricao = @teDescricao ";
                Query = Query.Replace("@teDescricao", Campos);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
                Query = Query.Replace("@teDescricao", "");

            if (inFilial > 0)
            {
                Campos = "   AND tbMesas.inFilial = @inFilial ";
                Query = Query.Replace("@inFilial", Campos);
                parametros.Add(new ParametrosSql("@inFilial", inFilial));
            }
            else
                Query = Query.Replace("@inFilial", "");

            if (inZona > 0)
            {
                Campos = "   AND tbMesas.inZona = @inZona ";
                Query = Query.Replace("@inZona", Campos);
                parametros.Add(new ParametrosSql("@inZona", inZona));
            }
            else
                Query = Query.Replace("@inZona", "");



            // Filters combine with AND; with none set, the file's SELECT runs with its
            // placeholders removed.
            return coneccao.GetRegistos(Query, parametros).Tables[0].AsEnumerable().Select(linha => new tbMesas_Model(linha)).ToList();
        }

        /// <summary>
        /// Método que Atualiza uma Mesa
        /// </summary>
        public bool AtualizaRegisto(tbMesas_Model model, out string saiMensagem)
        {
            // Replaced by "OK" or the error text on both paths.
            saiMensagem = "0";

            StringBuilder stbSql = new StringBuilder();
            // Pieces are joined with no separator, so each begins with a space or tabs, giving
            // "UPDATE tbMesas SET\t\t loAtivo = @loAtivo WHERE\t\t inCodigo = @inCodigo ".
            stbSql.Append($"UPDATE tbMesas");
            stbSql.Append($" SET");
            stbSql.Append("\t\t    loAtivo = @loAtivo");
            stbSql.Append($" WHERE");
            stbSql.Append("\t\t     inCodigo = @inCodigo ");

            var parametros = new List<ParametrosSql>();
            // Only loAtivo is written; inCodigo picks the row.
            parametros.Add(new ParametrosSql(@"@inCodigo", model.inCodigo));
            parametros.Add(new ParametrosSql(@"@loAtivo", model.loAtivo));

            try
            {
                coneccao.SetExecuta(stbSql.ToString(), parametros);
                saiMensagem = "OK";
                // True means SetExecuta did not throw, whether or not a row had that code.
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #endregion

        #endregion
    }
}
