/*
 * Lists every page, ordered by OrdemMenu, with a Seleccionado flag that shows whether the page is
 * linked in tbGruposUtilizadoresPaginas. The group filter sits in the LEFT JOIN's ON clause rather
 * than in a WHERE, so pages without a link still come back, with the flag at 0.
 */
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    public class tbPaginas_Dal : ItbPaginas_Dal
    {
        private readonly Connection _coneccao;

        public tbPaginas_Dal(string bd)
        {
            this._coneccao = new Connection(bd);
        }

        internal string QueryPrincipal()
        {
            return "" + " SELECT " + "       tbPaginas.Controller " + "      ,tbPaginas.Pagina " + "      ,tbPaginas.DesignacaoPagina " + "      ,tbPaginas.Menu " + "      ,tbPaginas.TextoMenu " + "      ,tbPaginas.OrdemMenu " + "      ,CASE WHEN tbGruposUtilizadoresPaginas.PaginaController IS NULL THEN 0 " + "      ELSE 1 " + "      END Seleccionado " + " FROM tbPaginas (nolock) " + " LEFT JOIN tbGruposUtilizadoresPaginas (nolock) " + "        ON tbPaginas.Controller = tbGruposUtilizadoresPaginas.PaginaController " + "       AND tbPaginas.Pagina = tbGruposUtilizadoresPaginas.PaginaPagina " + "       ##IDGRUPOUTILIZADOR##  " + " ##WHERE## " + " ORDER BY tbPaginas.OrdemMenu ";
        }

        public List<tbPaginas_Model> DevolveRegistos(int idGrupoUtilizador)
        {
            List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();
            string str = this.QueryPrincipal();
            // With an id of zero or less the join has no group condition. A page is then flagged
            // when any group links it, and a page linked by several groups comes back once per
            // link.
            if (idGrupoUtilizador > 0)
            {
                str = str.Replace("##IDGRUPOUTILIZADOR##", " AND tbGruposUtilizadoresPaginas.IdGrupoUtilizador = @IdGrupoUtilizador");
                p.Add(new Connection.ParametrosSql("@IdGrupoUtilizador", (object)idGrupoUtilizador));
            }
            else
                str = str.Replace("##IDGRUPOUTILIZADOR##", " ");
            // ##WHERE## is always emptied here, so no row filter applies.
            string Replace = "";
            string Query = str.Replace("##WHERE##", Replace);
            return this._coneccao.GetRegistos(Query, p).Tables[0].AsEnumerable().Select<DataRow, tbPaginas_Model>((tabela => new tbPaginas_Model(tabela))).ToList<tbPaginas_Model>();
        }
    }
}
