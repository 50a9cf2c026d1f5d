/*
 * Reads, inserts and deletes rows of tbWeb_DEstadosIncidenciaFlow, each linking an incidence type
 * and a state to a flow state. Descriptions are joined in from tbWeb_DEstados (twice) and
 * tbWeb_DTiposIncidencia. DevolveRegistos builds on QueryPrincipal and appends optional filters,
 * including one by user group through tbWeb_DEstadosGruposUtilizador; when paging, it also runs a
 * matching count query. NovoRegisto gets its key from GetMaxInRegisto before the insert, and the
 * write methods report failures as false with a message. Every query goes through the single
 * Connection made from the database name passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_Dal
    {
        /// <summary>
        /// Shared by every query of the instance; set once in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DEstadosIncidenciaFlow_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal()
        {
            return " SELECT " +
                "       isnull(tbWeb_DEstadosIncidenciaFlow.Id, 0) Id " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.TipoIncidencia, 0) TipoIncidencia" +
                "      ,TiposIncidencia.Descricao 'DescricaoTipoIncidencia' " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.Estado , 0) Estado  " +
                "      ,Estados.Descricao 'DescricaoEstado' " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.EstadoFlow , 0) EstadoFlow " +
                "      ,EstadosFlow.Descricao 'DescricaoEstadoFlow' " + 
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.UtilizadorCriacao, 0) UtilizadorCriacao " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.DataCriacao, GETDATE()) DataCriacao " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.UtilizadorAlteracao, 0) UtilizadorAlteracao " +
                "      ,isnull(tbWeb_DEstadosIncidenciaFlow.DataAlteracao, GETDATE()) DataAlteracao " +
                " FROM tbWeb_DEstadosIncidenciaFlow (nolock) " +
                "       LEFT JOIN tbWeb_DEstados Estados on tbWeb_DEstadosIncidenciaFlow.Estado = Estados.Id" +
                "       LEFT JOIN tbWeb_DEstados EstadosFlow on tbWeb_DEstadosIncidenciaFlow.EstadoFlow = EstadosFlow.Id" +
                "       LEFT JOIN tbWeb_DTiposIncidencia TiposIncidencia on tbWeb_DEstadosIncidenciaFlow.TipoIncidencia = TiposIncidencia.Id" +
                "       LEFT JOIN  tbWeb_DEstadosGruposUtilizador on tbWeb_DEstadosIncidenciaFlow.EstadoFlow = tbWeb_DEstadosGruposUtilizador.Estado AND @grupoUtilizador > 0 AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador " +
                " WHERE tbWeb_DEstadosIncidenciaFlow.Id > 0 ";
        }

        //Get registos paginado
        public List<Model.Devolucoes.tbWeb_DEstadosIncidenciaFlow_Model> DevolveRegistos(int id, int estado, int tipoIncidencia, int flow, int grupoUtilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Shared by the page query and the count query, so parameter names must match in both
            // statements.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string strOrdem = "";
            string strSqlPrincipal = QueryPrincipal();
            //selet do total
            string somatorio = "Select Count(*) from tbWeb_DEstadosIncidenciaFlow LEFT JOIN  tbWeb_DEstadosGruposUtilizador on tbWeb_DEstadosIncidenciaFlow.EstadoFlow = tbWeb_DEstadosGruposUtilizador.Estado AND @grupoUtilizador > 0 AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador where tbWeb_DEstadosIncidenciaFlow.Id >= 1";

            // Filter values of 0 or less mean no filter; each positive value adds an AND condition
            // and its parameter.
            if (id > 0)
            {
                strOrdem += " AND tbWeb_DEstadosIncidenciaFlow.Id = @id";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@id", id.ToString()));
            }
            if (estado > 0)
            {
                strOrdem += " AND tbWeb_DEstadosIncidenciaFlow.Estado = @estado";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@estado", estado.ToString()));
            }
            if (tipoIncidencia > 0)
            {
                strOrdem += " AND tbWeb_DEstadosIncidenciaFlow.TipoIncidencia = @tipoIncidencia";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@tipoIncidencia", tipoIncidencia.ToString()));
            }
            if (flow > 0)
            {
                strOrdem += " AND tbWeb_DEstadosIncidenciaFlow.EstadoFlow = @flow";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@flow", flow.ToString()));
            }
            // The group filter tests the joined column. With a positive group, only flows whose
            // EstadoFlow is linked to that group survive, because unmatched left-join rows carry
            // null there. Example: group 4 keeps a flow with EstadoFlow 9 only if
            // tbWeb_DEstadosGruposUtilizador has a row with Estado 9 and GruposUtilizador 4.
            if (grupoUtilizador > 0)
            {
                strSqlPrincipal += " AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador";
                somatorio += " AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador";
            }
            // Added unconditionally, because both the base query and the count query reference
            // @grupoUtilizador in their join even when no group filter is applied.
            parametros.Add(new Connection.ParametrosSql("@grupoUtilizador", grupoUtilizador.ToString()));

            // Paging needs both values present and positive. The count query repeats the group
            // join, so the total reflects the same group filter as the page.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina--;
                // With the 1-based page number, pagina 1 with 10 rows becomes 0 and nlinhas is 0,
                // giving rows 1 to 10; pagina 2 gives OFFSET 10.
                int nlinhas = pagina.Value * numeroRegistos.Value;

                // SQL Server requires ORDER BY before OFFSET/FETCH; rows are ordered by incidence
                // type, then state.
                strSqlPrincipal += " ORDER BY tbWeb_DEstadosIncidenciaFlow.TipoIncidencia ASC, tbWeb_DEstadosIncidenciaFlow.Estado ASC ";
                strSqlPrincipal += " OFFSET " + nlinhas + " ROWS ";
                strSqlPrincipal += " FETCH NEXT " + numeroRegistos + " ROWS ONLY ";

                //Calcular total do resultado da pesquisa
                totalRegistos = int.Parse(this.coneccao.GetRegistos(somatorio, parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                strSqlPrincipal = strSqlPrincipal.Replace("@paginado", "0 Total");
            }
            else
            {
                // Without paging, all matching rows are returned and the total is left at 0
                // instead of being counted.
                totalRegistos = 0;
            }

            // Each row of the first result table becomes one model; query errors are not caught
            // here.
            List<Model.Devolucoes.tbWeb_DEstadosIncidenciaFlow_Model> lstRegistos =
                 (this.coneccao.GetRegistos(strSqlPrincipal, parametros).Tables[0].AsEnumerable().
                 Select(tabela => new Model.Devolucoes.tbWeb_DEstadosIncidenciaFlow_Model(tabela))).ToList<Model.Devolucoes.tbWeb_DEstadosIncidenciaFlow_Model>();
            return lstRegistos;
        }

        /// <summary>
        /// Inserts one flow row with a key computed here. Returns true and OK on success, or false
        /// with the database error text when execution throws.
        /// </summary>
        public bool NovoRegisto(Model.Devolucoes.tbWeb_DEstadosIncidenciaFlow_Model model, out string saiMensagem)
        {
            // Called outside the try, so an error while reading the maximum Id propagates as an
            // exception.
            int id = GetMaxInRegisto();

            StringBuilder strSql = new StringBuilder();

            strSql.Append("INSERT INTO tbWeb_DEstadosIncidenciaFlow");
            strSql.Append("      (");
            strSql.Append("          Id");
            strSql.Append("          ,TipoIncidencia");
            strSql.Append("          ,Estado");
            strSql.Append("          ,EstadoFlow");
            strSql.Append("          ,UtilizadorCriacao");
            strSql.Append("          ,DataCriacao");
            strSql.Append("          ,UtilizadorAlteracao");
            strSql.Append("          ,DataAlteracao");
            strSql.Append("		)");
            strSql.Append("      VALUES");
            strSql.Append("         (");
            strSql.Append("          @Id");
            strSql.Append("          ,@TipoIncidencia");
            strSql.Append("          ,@Estado");
            strSql.Append("          ,@EstadoFlow");
            strSql.Append("          ,@UtilizadorCriacao");
            strSql.Append("          ,@DataCriacao");
            strSql.Append("          ,@UtilizadorAlteracao");
            strSql.Append("          ,@DataAlteracao");
            strSql.Append("         )");

            List<Connection.ParametrosSql> paramentros = new List<Connection.ParametrosSql>();

            paramentros.Add(new Connection.ParametrosSql("@Id", id));
            paramentros.Add(new Connection.ParametrosSql("@TipoIncidencia", model.TipoIncidencia));
            paramentros.Add(new Connection.ParametrosSql("@Estado", model.Estado));
            paramentros.Add(new Connection.ParametrosSql("@EstadoFlow", model.EstadoFlow));
            paramentros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // Dates are sent as text down to whole seconds.
            paramentros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            paramentros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            paramentros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                this.coneccao.SetExecuta(strSql.ToString(), paramentros);
                saiMensagem = "OK";
                return true; ;
            }
            catch (Exception e)
            { 
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by Id and reports true whenever execution does not throw, even if no row
        /// matched.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("DELETE FROM tbWeb_DEstadosIncidenciaFlow");
            strSql.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> paramentros = new List<Connection.ParametrosSql>();

            paramentros.Add(new Connection.ParametrosSql("@Id", id.ToString()));

            try
            {
                this.coneccao.SetExecuta(strSql.ToString(), paramentros);
                saiMensagem = "OK";
                return true; ;
            }
            catch (Exception e)
            { 
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the current highest Id plus one, or 1 for an empty table because ISNULL turns
        /// the missing maximum into 0.
        /// </summary>
        private int GetMaxInRegisto()
        {
            int id = 0;

            string strMax = "SELECT ISNULL(MAX(Id),0) from tbWeb_DEstadosIncidenciaFlow";

            id = int.Parse(this.coneccao.GetValor(strMax));
            id += 1;

            return id;
        }
    }
}
