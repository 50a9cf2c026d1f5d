using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbSeguradoras_Dal
    {


        #region Variaveis

        Connection coneccao;

        #endregion

        #region Construtores

        /// <summary>
        /// Inicialização de componentes
        /// </summary>
        public tbSeguradoras_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Método que vai buscar o ficheiro SQL com a query para ser alterado conforme o método
        /// </summary>
        /// <param name="ficheiro">Caminho do ficheiro</param>
        /// <returns>Devolve uma string com a Query</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryString = new StringBuilder();
            StreamReader querySql = new StreamReader(ficheiro);
            queryString.Append(querySql.ReadToEnd());
            querySql.Close();
            return queryString.ToString();
        }

        #endregion

        #region Métodos Públicos     




        /// <summary>
        ///  Método devolve uma lista de registos da base de dados 
        /// </summary>
        /// <param name="id">id modelo a devolver</param>
        /// <param name="ficheiro">Ficheiro com a Query SQL</param>
        /// <returns>Lista de Modelos</returns>
        public List<tbSeguradoras_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos,
            string ficheiro)
        {
            string nomeCampo = "";
            List<ParametrosSql> list = new List<ParametrosSql>();
            string sb;
            sb = QueryPrincipal(ficheiro);

            // The query file must contain the markers @inCodigo, @teDescricao and @paginado. Each
            // is replaced or removed below.
            if (id > 0)
            {
                nomeCampo = "   AND tbSeguradoras.inCodigo = @inCodigo ";
                sb = sb.Replace("@inCodigo", nomeCampo);
                list.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                sb = sb.Replace("@inCodigo", "");
            }
            if (!string.IsNullOrEmpty(designacao))
            {
                // The '%' wildcards are joined on the server while the text stays a parameter. A
                // row matches if the text appears anywhere in teDescricao.
                nomeCampo = "   AND tbSeguradoras.teDescricao LIKE '%'+@teDescricao+'%' ";
                sb = sb.Replace("@teDescricao", nomeCampo);

                list.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
                sb = sb.Replace("@teDescricao", "");

            // order by
            sb += "  ORDER BY tbSeguradoras.inCodigo   ";

            // Paging applies only when both values are positive, and pages start at 1. For
            // example, pagina 3 with 20 records gives OFFSET 40 ROWS FETCH NEXT 20. OFFSET needs
            // the ORDER BY appended just above.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int inicio = (pagina.Value) * numeroRegistos.Value;
                sb += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inicio, numeroRegistos);
                // COUNT(*) OVER() is evaluated before OFFSET/FETCH, so Total is the size of the
                // whole filtered set. An unpaged query reports Total as 0.
                sb = sb.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                sb = sb.Replace("@paginado", "0 Total");

            return coneccao.GetRegistos(sb, list).Tables[0].AsEnumerable().Select(tabela => new tbSeguradoras_Model(tabela)).ToList();
        }


        #endregion
    }
}
