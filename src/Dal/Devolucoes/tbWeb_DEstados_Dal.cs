/*
 * Reads and writes rows of tbWeb_DEstados, the list of estados with their Ativo and Operacional
 * flags. DevolveRegistos appends optional filters to a base SELECT and maps each row to
 * tbWeb_DEstados_Model. NovoEstado, AlteraEstado and ApagaEstado build parameterised SQL, run it
 * through the shared Connection and report failure as false plus an "Erro - " message. NovoEstado
 * takes its id from GetMaxInRegisto.
 */
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes {

    public class tbWeb_DEstados_Dal {
        /// <summary>
        /// Created from the bd name in the constructor and shared by every read, write and id
        /// lookup.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DEstados_Dal(string bd) {
            coneccao = new Connection(bd);
        }

        #region Queryes

        /// <summary>
        /// Base SELECT with isnull defaults; null dates come back as GETDATE(). The open WHERE lets
        /// DevolveRegistos append conditions that begin with " AND ".
        /// </summary>
        internal string QueryPrincipal() {
            string query = "";

            query = query + " SELECT ";
            query = query + "       isnull(Id, 0) Id ";
            query = query + "      ,isnull(Descricao, '') Descricao ";
            query = query + "      ,isnull(Ativo, 0) Ativo ";
            query = query + "      ,isnull(Operacional, 0) Operacional ";
            query = query + "      ,isnull(UtilizadorCriacao, 0) UtilizadorCriacao ";
            query = query + "      ,isnull(DataCriacao, GETDATE()) DataCriacao ";
            query = query + "      ,isnull(UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            query = query + "      ,isnull(DataAlteracao, GETDATE()) DataAlteracao ";
            query = query + " FROM tbWeb_DEstados (nolock) ";
            // The appended filters name the table as tbWeb_DEstados, which resolves because the
            // FROM clause uses the table without an alias.
            query = query + " WHERE Id > 0 ";

            return query;
        }

        /*
        Onde Id -> 0 -> ignora parametro
                 -> > 0 -> considera parametro

        Onde Operacional -> null -> ignora parametro
                       -> 0 -> considera parametro
                       -> 1 -> considera parametro
        */
        public List<tbWeb_DEstados_Model> DevolveRegistos(int id, bool? operacional) {
            // id filters only when greater than 0; operacional filters only when not null. No
            // paging or ORDER BY is applied.
            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal();

            if (id > 0) {
                query += " AND tbWeb_DEstados.Id = @id";
                listaPar.Add(item: new Connection.ParametrosSql("@id", id.ToString()));
            }
            
            if (operacional != null) {

                query += "   AND tbWeb_DEstados.Operacional like '%'+@Operacional+'%' ";
                // true is bound as "1" and false as "0", and the value is matched with LIKE
                // wrapped in '%' against the Operacional column.
                listaPar.Add(item: new Connection.ParametrosSql("@Operacional", operacional == true ? "1" : "0"));
            }

            // Reads the first result table and builds one model per row through its DataRow
            // constructor.
            DataTable registos = coneccao.GetRegistos(query, listaPar).Tables[0];

            return registos.AsEnumerable().Select(tabela => {
                return new tbWeb_DEstados_Model(tabela);
            }).ToList();
        }

        #endregion Queryes

        #region Metodos

        /// <summary>
        /// Inserts with id MAX(Id)+1 from GetMaxInRegisto, which runs before the try, so its
        /// exceptions propagate. Ativo and Operacional are stored as "1" when true and "0"
        /// otherwise. Dates are sent as "yyyy-MM-dd HH:mm:ss" text.
        /// </summary>
        public bool NovoEstado(tbWeb_DEstados_Model estado, out string saiMensagem) {

            int MaxInRegisto = GetMaxInRegisto();

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbWeb_DEstados");
            query.Append("      (");
            query.Append("          Id");
            query.Append("          ,Descricao");
            query.Append("          ,Ativo");
            query.Append("          ,Operacional");
            query.Append("          ,UtilizadorCriacao");
            query.Append("          ,DataCriacao");
            query.Append("          ,UtilizadorAlteracao");
            query.Append("          ,DataAlteracao");
            query.Append("\t\t)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("          @Id");
            query.Append("          ,@Descricao");
            query.Append("          ,@Ativo");
            query.Append("          ,@Operacional");
            query.Append("          ,@UtilizadorCriacao");
            query.Append("          ,@DataCriacao");
            query.Append("          ,@UtilizadorAlteracao");
            query.Append("          ,@DataAlteracao");
            query.Append("         )");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: MaxInRegisto));
            cmd.Add(item: new Connection.ParametrosSql("@Descricao", value: estado.Descricao));
            cmd.Add(item: new Connection.ParametrosSql("@Ativo", value: estado.Ativo == true ? "1" : "0"));
            cmd.Add(item: new Connection.ParametrosSql("@Operacional", value: estado.Operacional == true ? "1" : "0"));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorCriacao", value: estado.UtilizadorCriacao));
            cmd.Add(item: new Connection.ParametrosSql("@DataCriacao", value: estado.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorAlteracao", value: estado.UtilizadorAlteracao));
            cmd.Add(item: new Connection.ParametrosSql("@DataAlteracao", value: estado.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        /// <summary>
        /// Updates the row matching estado.Id and overwrites all columns, creation user and date
        /// included, so the caller must supply the existing creation values.
        /// </summary>
        public bool AlteraEstado(tbWeb_DEstados_Model estado, out string saiMensagem) {

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_DEstados");
            query.Append("       SET ");
            query.Append("          Descricao = @Descricao");
            query.Append("          ,Ativo = @Ativo");
            query.Append("          ,Operacional = @Operacional");
            query.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            query.Append("          ,DataCriacao =  @DataCriacao");
            query.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            query.Append("          ,DataAlteracao =  @DataAlteracao");
            query.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: estado.Id.ToString()));
            cmd.Add(item: new Connection.ParametrosSql("@Descricao", value: estado.Descricao));
            cmd.Add(item: new Connection.ParametrosSql("@Ativo", value: estado.Ativo == true ? "1" : "0"));
            cmd.Add(item: new Connection.ParametrosSql("@Operacional", value: estado.Operacional == true ? "1" : "0"));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorCriacao", value: estado.UtilizadorCriacao));
            cmd.Add(item: new Connection.ParametrosSql("@DataCriacao", value: estado.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorAlteracao", value: estado.UtilizadorAlteracao));
            cmd.Add(item: new Connection.ParametrosSql("@DataAlteracao", value: estado.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by id; the return is true and "OK" whenever SetExecuta does not throw, with no
        /// check on how many rows were removed.
        /// </summary>
        public bool ApagaEstado(int id, out string saiMensagem) {

            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM tbWeb_DEstados");
            query.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: id.ToString()));
            
            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        #endregion Metodos

        #region Metodos Auxiliares

        /// <summary>
        /// Example: with no rows, ISNULL gives 0 and the new id is 1; with a maximum Id of 12, it
        /// is 13.
        /// </summary>
        private int GetMaxInRegisto() {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(Id),0) from tbWeb_DEstados")) + 1;
        }
        
        #endregion Metodos Auxiliares
    }
}
