/*
 * Reads, inserts and deletes rows of tbWeb_DHistoricoIncidencias in the same style as the other
 * data classes. Reads join tbWeb_DEstados to add the state's description and can filter by record
 * Id, by IdIncidencia, or by both. Inserts compute the new Id inside the INSERT statement itself.
 * All database access goes through the Connection set by the constructor that takes bd.
 */
using static Dal.Connection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_Dal
    {
        private Connection coneccao;

        public tbWeb_DHistoricoIncidencias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// This constructor leaves coneccao null. DevolveRegistos then throws, while NovoRegisto
        /// and ApagaRegisto catch the failure inside their try blocks and return false with an
        /// "Erro - " message.
        /// </summary>
        public tbWeb_DHistoricoIncidencias_Dal()
        {}


        /// <summary>
        /// The columns are table-qualified because both tables have an Id column. The left join
        /// keeps history rows whose Estado has no match in tbWeb_DEstados, and for those rows
        /// DescricaoEstado becomes ''. The (nolock) hint applies only to the history table, not to
        /// the joined one.
        /// </summary>
        internal string QueryPrincipal()
        {

            string sql = "";
            sql += " SELECT ";            
            sql += "       isnull(tbWeb_DHistoricoIncidencias.Id, 0) Id ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.IdIncidencia, 0) IdIncidencia ";
            sql += "      ,isnull(Estado.Descricao, '') DescricaoEstado ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.Estado, 0) Estado ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.UtilizadorCriacao, 0) UtilizadorCriacao ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.DataCriacao, GETDATE()) DataCriacao ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            sql += "      ,isnull(tbWeb_DHistoricoIncidencias.DataAlteracao, GETDATE()) DataAlteracao ";
            sql += " FROM tbWeb_DHistoricoIncidencias (nolock) ";
            sql += "       left join tbWeb_DEstados Estado on tbWeb_DHistoricoIncidencias.Estado=Estado.Id ";
            sql += " WHERE tbWeb_DHistoricoIncidencias.Id > 0 ";          

            return sql;

        }

        /// <summary>
        /// The two filters are independent and combine with AND. For example, id 0 with
        /// idIncidencia 5 returns all history of incident 5, and both at 0 return every row with a
        /// positive Id.
        /// </summary>
        public List<Model.Devolucoes.tbWeb_DHistoricoIncidencias_Model> DevolveRegistos(int id, int idIncidencia)
        {
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            string sql = QueryPrincipal();

            if (id > 0)
            {
                sql += " AND tbWeb_DHistoricoIncidencias.Id = @id";
                lstParametros.Add(new ParametrosSql("@id", id.ToString()));
            }


            if (idIncidencia > 0)
            {
                sql += " AND tbWeb_DHistoricoIncidencias.IdIncidencia = @idIncidencia";
                lstParametros.Add(new ParametrosSql("@idIncidencia", idIncidencia.ToString()));
            }


            //BD
            return coneccao.GetRegistos(sql, lstParametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => {
                    return new Model.Devolucoes.tbWeb_DHistoricoIncidencias_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// The model's Id is not used. The new Id is computed as MAX(Id) + 1 in the same statement,
        /// and 1 when the table is empty. UPDLOCK and HOLDLOCK keep the read rows locked until the
        /// transaction ends, so concurrent inserts wait rather than read the same maximum.
        /// </summary>
        public bool NovoRegisto(Model.Devolucoes.tbWeb_DHistoricoIncidencias_Model model, out string saiMensagem)
        {

            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbWeb_DHistoricoIncidencias");
            sql.Append("      (");
            sql.Append("          Id");
            sql.Append("          ,IdIncidencia");
            sql.Append("          ,Estado");
            sql.Append("          ,UtilizadorCriacao");
            sql.Append("          ,DataCriacao");
            sql.Append("          ,UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao");
            sql.Append("		)");
            // INSERT ... SELECT with no FROM clause produces exactly one row built from the
            // subquery and the parameters.
            sql.Append("      SELECT");
            sql.Append("          (SELECT ISNULL(MAX(Id),0) + 1 FROM tbWeb_DHistoricoIncidencias WITH (UPDLOCK, HOLDLOCK))");
            sql.Append("          ,@IdIncidencia");
            sql.Append("          ,@Estado");
            sql.Append("          ,@UtilizadorCriacao");
            sql.Append("          ,@DataCriacao");
            sql.Append("          ,@UtilizadorAlteracao");
            sql.Append("          ,@DataAlteracao");
            //Efetua o insert
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@IdIncidencia", model.IdIncidencia));
            lstParametros.Add(new ParametrosSql("@Estado", model.Estado));
            lstParametros.Add(new ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // Both dates are sent as text with seconds precision, so any milliseconds are dropped.
            lstParametros.Add(new ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            lstParametros.Add(new ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            lstParametros.Add(new ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }


        }

        /// <summary>
        /// Deletes by record Id only; removing all history of one incident would need a separate
        /// statement filtered on IdIncidencia.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE FROM tbWeb_DHistoricoIncidencias");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@Id", id.ToString()));
            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }


        }
    }
}
