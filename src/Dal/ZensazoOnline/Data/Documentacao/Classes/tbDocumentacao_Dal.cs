/*
 * Reads, inserts, updates and deletes documentation records, joining each one to its attachment
 * type name. The SELECT is built inline with a ##WHERE## marker, which the read methods replace
 * with zero or more AND clauses. Every statement goes through an IConnection with named
 * parameters. The writes catch any exception and turn it into false plus an Erro message, and the
 * insert also hands back the new identity.
 */
using Dal.GestocOnline.Data.Documentacao.Interfaces;
using Dal.GestocOnline.Model.Documentacao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.ZensazoOnline.Data.Documentacao.Classes
{
    public class tbDocumentacao_Dal : ItbDocumentacao_Dal
    {
        /// <summary>
        /// Either supplied by the caller or built from a database name; every statement goes
        /// through it.
        /// </summary>
        private readonly IConnection _connection;

        /// <summary>
        /// Accepts any IConnection, so another implementation can be used in place of Connection.
        /// </summary>
        public tbDocumentacao_Dal(IConnection connection)
        {
            _connection = connection;
        }
        public tbDocumentacao_Dal(string bd)
        {
            _connection = new Connection(bd);
        }

        internal string QueryPrincipal()
        {
            // The fixed Id > 0 condition lets every optional clause begin with AND. The INNER JOIN
            // drops documents whose IdTipoAnexo has no tbTipoAnexo row.
            return ""
                 + " SELECT "
                 + "      tbDocumentacao.Id, "
                 + "      tbDocumentacao.IdTipoAnexo, "
                 + "      tbDocumentacao.Designacao, "
                 + "      tbDocumentacao.Ordem, "
                 + "      tbDocumentacao.Caminho, "
                 + "      tbDocumentacao.Ativo, "
                 + "      tbDocumentacao.UtilizadorCriacao, "
                 + "      tbDocumentacao.DataCriacao, "
                 + "      tbDocumentacao.UtilizadorAlteracao, "
                 + "      tbDocumentacao.DataAlteracao, "
                 + "      tbTipoAnexo.Designacao 'nmTipoAnexo' "
                 + " FROM tbDocumentacao "
                 + "	    INNER JOIN tbTipoAnexo ON tbDocumentacao.IdTipoAnexo =tbTipoAnexo.Id"
                 + " WHERE tbDocumentacao.Id> 0 "
                 + " ##WHERE## "
                 + " ORDER BY tbDocumentacao.Id ";
        }

        public List<tbDocumentacao_Model> DevolveRegistos(int id, string nome)
        {
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal();
            string where = "";
            // Clauses build on each other. For example, id 5 and nome manual give AND Id = @Id AND
            // Designacao LIKE, while neither empties the marker and returns every row in Id order.
            // The id is sent as a string, and the name is trimmed first.
            if (id > 0)
            {
                where = " AND tbDocumentacao.Id = @Id";
                parametrosSqls.Add(new Connection.ParametrosSql("@Id", id.ToString()));
            }
            if (!string.IsNullOrEmpty(nome))
            {
                where += " AND tbDocumentacao.Designacao LIKE '%' + @Designacao + '%'";
                parametrosSqls.Add(new Connection.ParametrosSql("@Designacao", nome.Trim()));
            }
            query = query.Replace("##WHERE##", where);

            var dt = _connection.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(tabela => new tbDocumentacao_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns one record or null rather than a list, and binds the id as an int.
        /// </summary>
        public tbDocumentacao_Model DevolveRegistosPorId(int id)
        {
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal();
            string where = "";
            // An id of zero or less adds no filter, so the method returns the record with the
            // lowest Id, or null when no rows come back.
            if (id > 0)
            {
                where = " AND tbDocumentacao.Id = @Id";
                parametrosSqls.Add(new Connection.ParametrosSql("@Id", id));
            }
            query = query.Replace("##WHERE##", where);

            var dt = _connection.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(tabela => new tbDocumentacao_Model(tabela)).FirstOrDefault();
        }

        public bool NovoRegisto(tbDocumentacao_Model documentacao, out string saiMensagem, out int saiId)
        {
            string query = "";
            // Id is left out so the database generates it, and SCOPE_IDENTITY below reads it.
            query += " INSERT INTO tbDocumentacao(IdTipoAnexo, Designacao, Ordem, Caminho, Ativo, UtilizadorCriacao, DataCriacao, UtilizadorAlteracao, DataAlteracao) ";
            query += " VALUES(@IdTipoAnexo, @Designacao, @Ordem, @Caminho, @Ativo, @UtilizadorCriacao, @DataCriacao, @UtilizadorAlteracao, @DataAlteracao)  ";

            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            // Parameters are bound by name, so their order need not follow the column list.
            parametrosSqls.Add(new Connection.ParametrosSql("@IdTipoAnexo", documentacao.IdTipoAnexo));
            parametrosSqls.Add(new Connection.ParametrosSql("@Designacao", documentacao.Designacao));
            parametrosSqls.Add(new Connection.ParametrosSql("@Ordem", documentacao.Ordem));
            parametrosSqls.Add(new Connection.ParametrosSql("@Caminho", documentacao.Caminho));
            parametrosSqls.Add(new Connection.ParametrosSql("@Ativo", documentacao.Ativo));
            parametrosSqls.Add(new Connection.ParametrosSql("@DataAlteracao", documentacao.DataAlteracao));
            parametrosSqls.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", documentacao.UtilizadorAlteracao));
            parametrosSqls.Add(new Connection.ParametrosSql("@UtilizadorCriacao", documentacao.UtilizadorCriacao));
            parametrosSqls.Add(new Connection.ParametrosSql("@DataCriacao", documentacao.DataCriacao));

            try
            {
                // The identity from the insert is selected in the same batch and scope, and the
                // value SetExecuta returns is taken as the new Id.
                query += "; SELECT SCOPE_IDENTITY() AS [SCOPE_IDENTITY]; ";
                saiId = _connection.SetExecuta(query.ToString(), parametrosSqls);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // On failure saiId is 0 and saiMensagem carries the exception text prefixed with
                // Erro.
                saiId = 0;
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool AlteraRegisto(tbDocumentacao_Model documentacao, out string saiMensagem)
        {
            // The creation user and date are not in the SET list, so they keep their inserted
            // values. Only the row whose Id equals documentacao.Id changes.
            StringBuilder query = new StringBuilder();
            query.Append(" UPDATE tbDocumentacao ");
            query.Append(" SET IdTipoAnexo = @IdTipoAnexo, Designacao = @Designacao, Ordem = @Ordem, Caminho = @Caminho, Ativo = @Ativo, DataAlteracao = @DataAlteracao, UtilizadorAlteracao = @UtilizadorAlteracao");
            query.Append(" WHERE Id = @Id");

            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            parametrosSqls.Add(new Connection.ParametrosSql("@IdTipoAnexo", documentacao.IdTipoAnexo));
            parametrosSqls.Add(new Connection.ParametrosSql("@Designacao", documentacao.Designacao));
            parametrosSqls.Add(new Connection.ParametrosSql("@Ordem", documentacao.Ordem));
            parametrosSqls.Add(new Connection.ParametrosSql("@Caminho", documentacao.Caminho));
            parametrosSqls.Add(new Connection.ParametrosSql("@Ativo", documentacao.Ativo));
            parametrosSqls.Add(new Connection.ParametrosSql("@DataAlteracao", documentacao.DataAlteracao));
            parametrosSqls.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", documentacao.UtilizadorAlteracao));

            parametrosSqls.Add(new Connection.ParametrosSql("@Id", documentacao.Id));

            try
            {
                _connection.SetExecuta(query.ToString(), parametrosSqls);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by id. The result depends only on whether SetExecuta throws, since the
        /// affected-row count is not checked here.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            query.Append(" DELETE FROM tbDocumentacao");
            query.Append(" WHERE Id = @id");

            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            parametrosSqls.Add(new Connection.ParametrosSql("@id", id));
            try
            {
                _connection.SetExecuta(query.ToString(), parametrosSqls);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
