/*
 * Reads and writes brand rows in tbMarcas through a Connection built from the database name given
 * to the constructor. Listing loads a base SELECT from a file, appends AND filters, an ORDER BY
 * and optional paging, and fills the @paginado placeholder with a total column. Lookup by TecDoc
 * code builds its own SELECT instead. Inserts and updates catch every exception and report through
 * a bool or id plus an out message of "OK" or "Erro - " with the exception text. New codes come
 * from GetMaxInCodigo, read just before the INSERT.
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
    /// Classe para efetuar as operações com a tabela tbMarcas.
    /// </summary> 
    public class tbMarcas_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMarcas_Dal(String bd)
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
            // Loads the whole file as SQL text; a relative path resolves against the process
            // working directory, and a missing file throws before any query runs.
            StreamReader reader = new StreamReader(ficheiro);

            QueryFiltro.Append(reader.ReadToEnd());

            reader.Close();

            return QueryFiltro.ToString();
        }
        /// <summary>
        /// Método que devolve registos da tabela tbMarcas.
        /// </summary> 
        public List<tbMarcas_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, bool? tecdoc,String ficheiro)
        {
            var parametros = new List<ParametrosSql>();
            // The file text gets AND conditions and then ORDER BY appended, so it must end inside
            // a WHERE clause and contain @paginado where the total column goes.
            String Query = QueryPrincipal(ficheiro);

            // Zero or a negative id means no filter on code.
            if (id > 0)
            {
                Query += "   AND inCodigo= @inCodigo ";
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
                
            if (!String.IsNullOrEmpty(designacao))
            {
                // Contains match: designacao "ab" selects every brand whose description has "ab"
                // anywhere in it.
                Query += "   AND teDescricao like '%'+@teDescricao+'%' ";
                parametros.Add(new ParametrosSql("@teDescricao", designacao));
            }

            // Only true filters to brands with a TecDoc code; false and null add nothing.
            if (tecdoc != null && tecdoc==true)
            {
                Query += "   AND inTecdoc>0  ";
            }

            Query += " ORDER BY teDescricao ";

            // Paging needs both values above zero; otherwise every matching row is returned and
            // Total is a constant 0.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                // Pages are 1-based: pagina 3 with numeroRegistos 20 becomes 2 × 20 = 40, so rows
                // 41 to 60 are fetched.
                var offset = (int)pagina * (int)numeroRegistos;
                Query += $" OFFSET {offset} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // COUNT(*) OVER() is computed before OFFSET/FETCH, so each row of the page carries
                // the count of all matching rows, not just the page size.
                Query = Query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                Query = Query.Replace("@paginado", "0 Total");

            return coneccao.GetRegistos(Query, parametros).Tables[0]
                                             .AsEnumerable()
                                             .Select(tabela => new tbMarcas_Model(tabela))
                                             .ToList();
        }


        // <summary>
        /// Método que devolve uma marca pelo código TECTOC.
        /// </summary> 
        public tbMarcas_Model DevolveMarcaIdTecdoc(int idTecdoc)
        {
            // Uses its own SELECT rather than the file, with ISNULL defaults on each column and a
            // constant 0 Total like the unpaged listing; idTecdoc is an int written straight into
            // the text.
            var Campos = "SELECT " +
                    "    isnull(inCodigo, 0) inCodigo, " +
                    "    isnull(teDescricao, '') teDescricao, " +
                    "    isnull(loWeb, 0) loWeb , " +
                    "    isnull(inTecdoc,0) inTecdoc, " +
                    "    ISNULL(inOrdem,0) inOrdem, " +
                    "    0 Total " +
                         "FROM tbMarcas nolock  " +
                    $"WHERE teDescricao != '' AND inTecdoc={idTecdoc}";

            // Returns the first matching row, or null when no brand with a non-empty description
            // has that code.
            return coneccao.GetRegistos(Campos).Tables[0]
                                               .AsEnumerable()
                                               .Select(tabela => new tbMarcas_Model(tabela))
                                               .FirstOrDefault();
        }

        #endregion

        #endregion

        #region Private

        #region Métodos

        #region Método que devolve o máximo do ID.
        // <summary>
        /// Método que devolve o máximo do ID, para calcular o proximo valor.
        /// </summary>
        private int GetMaxInCodigo()
        {
            // Next code is the current maximum plus one: an empty table gives 0 + 1 = 1, a maximum
            // of 57 gives 58.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbMarcas")) + 1;
        }
        #endregion

        #region Método que faz o update de uma marca.
        /// <summary>
        /// Método que Altera uma marca
        /// </summary>
        public bool AlteraRegisto(tbMarcas_Model modelo, out string saiMensagem)
        {
            string Campos = "";

            // Only inOrdem, inTecdoc and teDescricao change; the row is chosen by inCodigo, and a
            // null description is stored as an empty string.
            Campos = " UPDATE tbMarcas" +
                    $"     SET inOrdem={modelo.inOrdem}," +
                    $"         inTecdoc={modelo.inTecdoc}," +
                     "         teDescricao=@teDescricao" +
                    $"    WHERE inCodigo={modelo.inCodigo}";

            try
            {
                // True means SetExecuta did not throw; it does not tell whether a row with that
                // code existed.
                coneccao.SetExecuta(Campos.ToString(), new List<ParametrosSql>() { new ParametrosSql("@teDescricao", modelo.teDescricao ?? "") });
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }

        }
        #endregion

        #region Método que adiciona uma marca à tabela tbMarcas.
        /// <summary>
        /// Método que Adiciona uma nova marca à tabela Marcas, com todos os campos, mais os passados pelo método.
        /// </summary>
        public int AdicionaRegisto(tbMarcas_Model modelo,out string saiMensagem)
        {

            saiMensagem = "0";
            var id = GetMaxInCodigo();
            StringBuilder stbSql = new StringBuilder();

            stbSql.Append($"INSERT INTO {tabela}");
            stbSql.Append("      (");
            stbSql.Append("      inCodigo, ");
            stbSql.Append("      teDescricao, ");
            stbSql.Append("      inTecdoc, ");
            stbSql.Append("      loWeb, ");
            stbSql.Append("      inOrdem ");
            stbSql.Append("      )");

            stbSql.Append("VALUES ");

            stbSql.Append("      (");
            stbSql.Append("      @inCodigo, ");
            stbSql.Append("      @teDescricao, ");
            stbSql.Append("      @inTecdoc, ");
            stbSql.Append("      @loWeb, ");
            stbSql.Append("      @inOrdem ");
            stbSql.Append("      )");
            // Runs in the same batch as the INSERT, with the table name from the tabela constant.
            stbSql.Append($"EXEC WebTrataCamposNulls '{tabela}'");

            var parametros = new List<ParametrosSql>() { new ParametrosSql("@inCodigo", id.ToString()),
                                                         new ParametrosSql("@teDescricao",modelo.teDescricao.ToString()),
                                                         new ParametrosSql("@inTecdoc",modelo.inTecdoc.ToString()),
                                                         new ParametrosSql("@loWeb",modelo.loWeb.ToString()),
                                                         new ParametrosSql("@inOrdem",modelo.inOrdem.ToString())};
            try
            {
                coneccao.SetExecuta(stbSql.ToString(), parametros);
                saiMensagem = "OK";
                // Success returns the new code; failure returns 0, which GetMaxInCodigo never
                // yields since its result is at least 1.
                return id;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }
        #endregion

        #endregion

        #region Var Globais
        /// <summary>
        /// Table name shared by the INSERT text and the WebTrataCamposNulls call.
        /// </summary>
        private const string tabela = "tbMarcas";
        #endregion

        #endregion
    }
}
