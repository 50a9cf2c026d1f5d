/*
 * Lists tbMarcas_Descontos rows by code and brand, using a SELECT read from a file that holds the
 * placeholders @teCodigo, @inMarca and @paginado. Each filter placeholder is swapped for an AND
 * clause when its filter is given, or for an empty string. ORDER BY and optional paging are then
 * appended, and the rows become tbMarcas_Descontos_Model objects.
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
    /// Classe para efetuar as operações com a tabela tbMarcas_Descontos.
    /// </summary> 
    public class tbMarcas_Descontos_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMarcas_Descontos_Dal(String bd)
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
        public List<tbMarcas_Descontos_Model> DevolveRegistos(string teCodigo, int inMarca, int? pagina, int? numeroRegistos, bool? teCodigoContido, string ficheiro)
        {
            string Campos = "";
            var parametros = new List<ParametrosSql>();
            String Query = QueryPrincipal(ficheiro);

            if (!string.IsNullOrEmpty(teCodigo))
            {
                // True gives a contains match; false or null gives an exact match.
                if (teCodigoContido == true)
                {
                    Campos = "   AND tbMarcas_Descontos.teCodigo LIKE '%'+@teCodigo+'%' ";
                    // string.Replace makes a single pass, so the @teCodigo inside the inserted
                    // clause stays as the SQL parameter instead of being replaced again; every
                    // placeholder occurrence in the file gets the clause.
                    Query = Query.Replace("@teCodigo", Campos);
                    parametros.Add(new ParametrosSql("@teCodigo", teCodigo));
                }
                else
                {
                    Campos = "   AND tbMarcas_Descontos.teCodigo = @teCodigo ";
                    Query = Query.Replace("@teCodigo", Campos);
                    parametros.Add(new ParametrosSql("@teCodigo", teCodigo));
                }
            }
            else
                Query = Query.Replace("@teCodigo", "");

            // Zero or a negative brand drops the brand filter.
            if (inMarca > 0)
            {
                Campos = "   AND tbMarcas_Descontos.inMarca = @inMarca ";
                Query = Query.Replace("@inMarca", Campos);
                parametros.Add(new ParametrosSql("@inMarca", inMarca.ToString()));
            }
            else
                Query = Query.Replace("@inMarca", "");





            // Appended after the placeholders are filled, so the file text must end where ORDER BY
            // can follow.
            Query += "    ORDER BY tbMarcas_Descontos.teCodigo   ";

            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                // Pages are 1-based: pagina 2 with 50 rows per page gives offset 50, rows 51 to
                // 100.
                var offset = (int)pagina * (int)numeroRegistos;
                Query += $" OFFSET {offset} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // Each row carries the count of all matching rows, taken before OFFSET/FETCH;
                // unpaged results get a constant 0.
                Query = Query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                Query = Query.Replace("@paginado", "0 Total");

            return coneccao.GetRegistos(Query, parametros).Tables[0]
                                             .AsEnumerable()
                                             .Select(tabela => new tbMarcas_Descontos_Model(tabela))
                                             .ToList();
    }

    #endregion

    #endregion

    #region Private

    #region Métodos

    #endregion

    #endregion
    }
}
