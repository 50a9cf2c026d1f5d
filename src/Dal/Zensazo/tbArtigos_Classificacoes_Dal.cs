/*
 * Lists article classifications from file-based SQL with optional code and text filters and
 * optional page slicing, and offers a fixed lookup query for autocomplete. DevolveRegistos reads
 * the file through QueryPrincipal and replaces the @inCodigo, @teDesignacao and @paginado
 * placeholders. It then appends ordering and paging and maps each row to a model.
 * DevolveRegistosAutoComplete runs an inline query with no parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Model;

namespace Dal.Zensazo
{
    public class tbArtigos_Classificacoes_Dal
    {
        private Connection coneccao;
        public tbArtigos_Classificacoes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro) 
        {
            StringBuilder query = new StringBuilder();

            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            query.Append(file.ReadToEnd());
            file.Close();

            return  query.ToString();
        }

        /// <summary>
        /// Obtem os Classificacoes
        /// </summary>
        /// <param name="id"></param>
        /// <param name="designacao"></param>
        /// <param name="pagina"></param>
        /// <param name="numeroRegistos"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<Model.Gestoc.tbArtigos_Classificacoes_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string filtro = "";
            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);
            if (id > 0)
            {
                filtro = "   AND tbArtigos_Classificacoes.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", filtro);
                parms.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                query = query.Replace("@inCodigo", "");

            // Matches any designation containing the given text anywhere, since the value is
            // wrapped in % wildcards on the server side.
            if (!string.IsNullOrEmpty(designacao))
            {
                filtro = "   AND tbArtigos_Classificacoes.teDesignacao LIKE '%'+@teDesignacao+'%' ";
                query = query.Replace("@teDesignacao", filtro);
                parms.Add(new Connection.ParametrosSql("@teDesignacao", designacao));
            }
            else
                query = query.Replace("@teDesignacao", "");

            // This clause is appended with no leading space, so the file's query text must end in
            // whitespace. The OFFSET/FETCH clause added below is only valid after this ORDER BY.
            query += "ORDER BY inCodigo";

            // Paging applies only when both values are positive. For example, page 3 of 20 becomes
            // pagina 2 and inicio 40, giving OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY. In that case
            // @paginado becomes a windowed COUNT(*), so each row carries the total before slicing;
            // otherwise every row is returned and Total is 0.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1; // Para fazer a paginação na base de dados começa no 0
                int inicio = (int)pagina * (int)numeroRegistos; // Calcular a partir de que registo que vai listar
                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inicio, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                query = query.Replace("@paginado", "0 Total");


            List<Model.Gestoc.tbArtigos_Classificacoes_Model> tsk = (from tabela in coneccao.GetRegistos(query, parms).Tables[0].AsEnumerable()
             select new Model.Gestoc.tbArtigos_Classificacoes_Model(tabela)).ToList();

            return tsk;
        }

        public List<Model.Gestoc.tbArtigos_Classificacoes_ModelAutoComplete> DevolveRegistosAutoComplete()
        {
            // ISNULL gives 0 and empty-string defaults for null columns, and rows with an inCodigo
            // of zero or less are left out.
            string strQry = "SELECT     ISNULL(inCodigo, 0) inCodigo,     ISNULL(teDesignacao, '') teDesignacao FROM tbArtigos_Classificacoes WHERE inCodigo>0 ";

            List<Model.Gestoc.tbArtigos_Classificacoes_ModelAutoComplete> tsk = (from tabela in coneccao.GetRegistos(strQry).Tables[0].AsEnumerable()
                                                       select new Model.Gestoc.tbArtigos_Classificacoes_ModelAutoComplete(tabela)).ToList();

            return tsk;
        }
    }
}
