using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using System.Text;
using Dal.GestocOnline.Data.TipoAnexos.Interfaces;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Dal.GestocOnline.Data.TipoAnexos.Classes {
    /// <summary>
    /// Data access for tbTipoAnexo. The table and the model use the singular name, unlike this
    /// class. Write methods report failure through a bool and an out message. Read methods let
    /// exceptions from the connection reach the caller.
    /// </summary>
    public class tbTipoAnexos_Dal : ItbTipoAnexos_Dal {
        private readonly IConnection _connection;

        /// <summary>
        /// Ligação à base de dados.
        /// </summary>
        /// <param name="connection">IConnection Ligação à base de dados</param>
        public tbTipoAnexos_Dal(IConnection connection) {
            _connection = connection;
        }

        /// <summary>
        /// Ligação à base de dados.
        /// </summary>
        /// <param name="bd">string Nome da base de dados</param>
        public tbTipoAnexos_Dal(string bd) {
            // Each instance built this way creates its own Connection for the named database.
            _connection = new Connection(bd);
        }

        /// <summary>
        /// Query para devolução de informação.
        /// </summary>
        /// <returns>string</returns>
        internal string QueryPrincipal() {
            // The fixed Id > 0 condition lets every fragment put in place of ##WHERE## start with
            // AND. Rows with an Id of zero or less never come back.
            var mySql = "";
            //O ORDER BY é inserido nas querys para fazer a paginação.
            //Tem de ter o ORDER BY com o nome no campo inicial. ( tabela.campo - tbtabela.tbCampo ) e na Qyuery tem que ter ORDER BY tabela.campo
            mySql = @"" +
                     @" SELECT " +
                     @"      tbTipoAnexo.Id, " +
                     @"      tbTipoAnexo.Designacao, " +
                     @"      tbTipoAnexo.Ativo, " +
                     @"      tbTipoAnexo.UtilizadorCriacao, " +
                     @"      tbTipoAnexo.DataCriacao, " +
                     @"      tbTipoAnexo.UtilizadorAlteracao, " +
                     @"      tbTipoAnexo.DataAlteracao " +
                     @" FROM tbTipoAnexo " +
                     @" WHERE tbTipoAnexo.Id> 0 " +
                     @" ##WHERE## " +
                     @" ORDER BY tbTipoAnexo.Id ";

            // The ##WHERE## marker must be replaced before running the query, with an empty string
            // when no filter applies.
            return mySql;
        }

        /// <summary>
        /// Devolucao de registos da Base de dados.
        /// Não tem fetch de outre tabelas, utilizar o do model ou do bll
        /// </summary>
        /// <param name="id">int id a pesquisar</param>
        /// <param name="nome">string nome a pesquisar</param>
        /// <returns>List<tbTipoAnexo_Model> lista com valores da query</returns>
        public List<tbTipoAnexo_Model> DevolveRegistos(int id, string nome) {
            // An id of zero or less and a null or empty name add no filter, so every row with Id >
            // 0 is returned, ordered by Id.
            var parametros = new List<Connection.ParametrosSql>();
            var mySql = QueryPrincipal();
            var aux = string.Empty;
            if(id > 0) {
                aux += " AND Id = @Id";
                parametros.Add(new Connection.ParametrosSql("@Id", id + ""));
            }

            // A name of only spaces passes this check and trims to empty, giving '%%', which
            // matches every non-null Designacao.
            if(!string.IsNullOrEmpty(nome)) {
                // The name matches anywhere inside Designacao. Any % or _ it contains still acts
                // as a wildcard.
                aux += " AND Designacao LIKE '%' + @Designacao + '%'";
                parametros.Add(new Connection.ParametrosSql(@"@Designacao", nome.Trim()));
            }
            mySql = mySql.Replace("##WHERE##", aux);

            // Only the first result table is mapped to models.
            var consultaSql = _connection.GetRegistos(mySql, parametros);
            return consultaSql.Tables[0].AsEnumerable().Select(tabela => {
                return new tbTipoAnexo_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolucao de registos da Base de dados.
        /// Não tem fetch de outre tabelas, utilizar o do model ou do bll
        /// </summary>
        /// <param name="id">int id a pesquisar</param>
        /// <returns>tbTipoAnexo_Model Com a informação da coluna da BD</returns>
        public tbTipoAnexo_Model DevolveRegistosPorId(int id) {
            // With an id of zero or less no filter is added, so the row with the lowest Id is
            // returned. FirstOrDefault gives the default value when nothing matches.
            var parametros = new List<Connection.ParametrosSql>();
            var mySql = QueryPrincipal();
            var aux = string.Empty;
            if(id > 0) {
                aux += " AND tbTipoAnexo.Id = @Id";
                parametros.Add(new Connection.ParametrosSql("@Id", id));
            }
            mySql = mySql.Replace("##WHERE##", aux);

            var consultaSql = _connection.GetRegistos(mySql, parametros);
            return consultaSql.Tables[0].AsEnumerable().Select(tabela => {
                return new tbTipoAnexo_Model(tabela);
            }).FirstOrDefault();
        }


        /// <summary>
        /// Novo registo na Base de dados.
        /// Não tem autocarregamento de Eventos, utilize o do bll.
        /// </summary>
        /// <param name="documentacao">tbTipoAnexo_Model</param>
        /// <param name="saiMensagem">string De saida com o resultado do processamento</param>
        /// <param name="saiId">int De saida com o id do novo registo</param>
        /// <returns>bool</returns>
        public bool NovoRegisto(tbTipoAnexo_Model documentacao, out string saiMensagem, out int saiId) {
            // Audit users and dates come from the model as given. Nothing here sets them.
            var mySql = "";
            mySql += " INSERT INTO tbTipoAnexo( Designacao, Ativo, UtilizadorCriacao, DataCriacao, UtilizadorAlteracao, DataAlteracao) ";
            mySql += " VALUES(@Designacao, @Ativo, @UtilizadorCriacao, @DataCriacao, @UtilizadorAlteracao, @DataAlteracao)  ";

            // Each @name in the statement needs a matching entry in this list.
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql(@"@Designacao", documentacao.Designacao));
            parametros.Add(new Connection.ParametrosSql(@"@Ativo", documentacao.Ativo));
            parametros.Add(new Connection.ParametrosSql(@"@DataAlteracao", documentacao.DataAlteracao));
            parametros.Add(new Connection.ParametrosSql(@"@UtilizadorAlteracao", documentacao.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql(@"@UtilizadorCriacao", documentacao.UtilizadorCriacao));
            parametros.Add(new Connection.ParametrosSql(@"@DataCriacao", documentacao.DataCriacao));
            try {
                // SCOPE_IDENTITY() returns the identity made by this INSERT in this batch, not one
                // from triggers or other sessions. saiId is whatever SetExecuta returns.
                mySql += "; SELECT SCOPE_IDENTITY() AS [SCOPE_IDENTITY]; ";
                saiId = _connection.SetExecuta(mySql, parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex) {
                // An out parameter must be assigned on every path. The value 0 is never read back,
                // because QueryPrincipal filters Id > 0.
                saiId = 0;
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Atualizar um registo na Base de dados.
        /// Não tem autocarregamento de Eventos, utilize o do bll.
        /// </summary>
        /// <param name="documentacao">tbTipoAnexo_Model</param>
        /// <param name="saiMensagem">string De saida com o resultado do processamento</param>
        /// <returns>bool</returns>
        public bool AlteraRegisto(tbTipoAnexo_Model documentacao, out string saiMensagem) {
            // The creation user and date are left out of SET, so they keep their stored values. An
            // Id with no row updates nothing and still gives OK if no exception is raised.
            var mySql = new StringBuilder();
            mySql.Append(@" UPDATE tbTipoAnexo ");
            mySql.Append(@" SET Designacao = @Designacao, Ativo = @Ativo, DataAlteracao = @DataAlteracao, UtilizadorAlteracao = @UtilizadorAlteracao");
            mySql.Append(@" WHERE Id = @Id");

            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql(@"@Designacao", documentacao.Designacao));
            parametros.Add(new Connection.ParametrosSql(@"@Ativo", documentacao.Ativo));
            parametros.Add(new Connection.ParametrosSql(@"@DataAlteracao", documentacao.DataAlteracao));
            parametros.Add(new Connection.ParametrosSql(@"@UtilizadorAlteracao", documentacao.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql(@"@Id", documentacao.Id));
            try {
                _connection.SetExecuta(mySql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Apagar um registo da Base de dados.
        /// </summary>
        /// <param name="id">int Com o valor que queremos apagar</param>
        /// <param name="saiMensagem">string De saida com o resultado do processamento</param>
        /// <returns>bool</returns>
        public bool ApagaRegisto(int id, out string saiMensagem) {
            // Deleting an Id that does not exist is not an SQL error, so true only means no
            // exception was raised.
            var mySql = new StringBuilder();
            mySql.Append(@" DELETE FROM tbTipoAnexo");
            mySql.Append(@" WHERE Id = @id");
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@id", id));
            try {
                _connection.SetExecuta(mySql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
