/*
 * Manages checklist items in tbWeb_CheckUpItem and reads the values recorded against them for a
 * document. DevolveRegistos loads a SQL template from file via QueryPrincipal and fills its @Id
 * and @Grupo markers. DevolveLinhas and GetValores build their SQL inline and left-join every item
 * to the document lines, so items without a recorded value still appear with default values.
 * AdicionaRegisto, AlteraRegisto and ApagaRegisto write single rows by Id and report errors
 * through an out message instead of throwing. All methods share the one Connection built in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.RececaoAtiva;
using System.IO;

namespace Dal.RececaoAtiva
{
    public class tbWeb_CheckUpItem_Dal
    {
        private Connection coneccao;

        public tbWeb_CheckUpItem_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query Principal em memoria
        /// </summary>
        /// <param name="ficheiro">ficheiro com o sql principal</param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Sql = new StringBuilder();
            
            // Reads the whole template; the returned text still contains the markers that
            // DevolveRegistos replaces.
            StreamReader StrdrLeitura = new StreamReader(ficheiro);
            Sql.Append(StrdrLeitura.ReadToEnd());
            StrdrLeitura.Close();

            return Sql.ToString();           
        }

        /// <summary>
        /// Devolve a lista de regitos
        /// </summary>
        /// <returns></returns>
        public List<tbWeb_CheckUpItem_Model> DevolveRegistos(int Id, int IdGrupo, string ficheiro)
        {
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            
            //query
            StringBuilder Sql = new StringBuilder();
           Sql.Append(QueryPrincipal(ficheiro));

            if (Id > 0)
            {
                // StringBuilder.Replace swaps every @Id in one pass, so the @Id inside the
                // inserted clause is not replaced again and stays as the parameter.
                Sql.Replace("@Id", " AND tbWeb_CheckUpItem.Id = @Id");
                ligacao.Add(new Connection.ParametrosSql("@Id", Id));
            }
            else
                Sql.Replace("@Id", "");

            // Zero or negative values drop a filter; with both at zero, every row the template
            // selects is returned.
            if (IdGrupo > 0)
            {
                Sql.Replace("@Grupo", " AND tbWeb_CheckUpItem.IdGrupo = @Grupo");
                ligacao.Add(new Connection.ParametrosSql("@Grupo", IdGrupo));
            }
            else
                Sql.Replace("@Grupo", "");

            // Each row of the first result table becomes a model through its DataRow constructor.
            var x = (from tabela in coneccao.GetRegistos(Sql.ToString(), ligacao).Tables[0].AsEnumerable()
                     select new tbWeb_CheckUpItem_Model(tabela)).ToList();
            return x;
        }

        /// <summary>
        /// Returns one line per checklist item, ordered by item ID, whether or not the given
        /// document has a value for it.
        /// </summary>
        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveLinhas(string docTipo, int docNum)
        {
            string Query = string.Empty;
            Query += "SELECT ";
            Query += "      tbWeb_CheckUpItem.ID IdCheckUpItem, ";
            Query += "      tbWeb_CheckUpItem.Descricao, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.DocNumero, 0) DocNumero, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.DocTipo, '')DocTipo, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.IdCheckUpItem, tbWeb_CheckUpItem.ID), ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.Valor1, 0)Valor1, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.Valor2, '')Valor2, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.UtilizadorCriacao, '')UtilizadorCriacao, ";
            // Items without a document line get 0 or empty text for their values, and GETDATE() at
            // query time for their audit dates.
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.DataCriacao, GETDATE()) DataCriacao, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.UtilizadorAlteracao, '')UtilizadorAlteracao, ";
            Query += "      ISNULL(tbWeb_DocumentoCheckUpLin.DataAlteracao, GETDATE()) DataAlteracao ";
            Query += "FROM tbWeb_CheckUpItem ";
            Query += "LEFT JOIN tbWeb_DocumentoCheckUpLin ";
            Query += "                                    ON tbWeb_CheckUpItem.Id = tbWeb_DocumentoCheckUpLin.IdCheckUpItem ";
            // The document conditions sit in the ON clause, not in a WHERE, so they limit which
            // lines match without removing items that have none.
            Query += "                                    AND tbWeb_DocumentoCheckUpLin.DocTipo = @docTipo";
            Query += "                                    AND tbWeb_DocumentoCheckUpLin.DocNumero = @docNum";
            Query += "    ORDER BY  tbWeb_CheckUpItem.ID";
            
            //parametros
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>()
            {
               new Connection.ParametrosSql("@docTipo", docTipo),
               new Connection.ParametrosSql("@docNum", docNum)
            };

            var x = (from tabela in coneccao.GetRegistos(Query, ligacao).Tables[0].AsEnumerable()
                     select new tbWeb_DocumentoCheckUpLin_Model(tabela)).ToList();
            return x;
        }

        /// <summary>
        /// Adiciona um novo registo
        /// </summary>
        /// <param name="modelo">Modelo</param>
        /// <param name="saiMensagem">mensagem de erro</param>
        /// <returns></returns>
        public int AdicionaRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            StringBuilder Query = new StringBuilder();
            Query.Append("INSERT INTO tbWeb_CheckUpItem");
            Query.Append("      (");
            Query.Append("           Ordem");
            Query.Append("          ,Descricao");
            Query.Append("          ,Ativo");
            Query.Append("\t\t    ,UtilizadorCriacao");
            Query.Append("          ,DataCriacao");
            Query.Append("\t\t    ,UtilizadorAlteracao");
            Query.Append("          ,DataAlteracao");
            Query.Append("          ,IdGrupo");
            Query.Append("\t\t)");
            Query.Append("      VALUES");
            Query.Append("         (");
            Query.Append("\t\t       @Ordem");
            Query.Append("\t\t       ,@Descricao");
            Query.Append("             ,@Ativo");
            Query.Append("             ,@UtilizadorCriacao");
            Query.Append("             ,@DataCriacao");
            Query.Append("             ,@UtilizadorAlteracao");
            Query.Append("             ,@DataAlteracao");
            Query.Append("             ,@IdGrupo");
            Query.Append("         )");
            
            //parametros
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            // Numbers and flags are passed as their ToString text and dates as yyyy-MM-dd HH:mm:ss
            // text, leaving conversion to the column types to the database.
            ligacao.Add(new Connection.ParametrosSql("@Ordem", modelo.Ordem.ToString()));
            ligacao.Add(new Connection.ParametrosSql("@Descricao", modelo.Descricao));
            ligacao.Add(new Connection.ParametrosSql("@Ativo", modelo.Ativo.ToString()));
            ligacao.Add(new Connection.ParametrosSql("@UtilizadorCriacao", modelo.UtilizadorCriacao));
            ligacao.Add(new Connection.ParametrosSql("@DataCriacao", modelo.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            ligacao.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao));
            ligacao.Add(new Connection.ParametrosSql("@DataAlteracao", modelo.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            ligacao.Add(new Connection.ParametrosSql("@IdGrupo", modelo.IdGrupo.ToString()));

            try
            {
                // SELECT SCOPE_IDENTITY() in the same batch returns the identity created by this
                // insert; its first cell is converted to int and returned. Any failure returns 0
                // with the message in saiMensagem.
                var resultado = coneccao.GetRegistos(Query.ToString() + "; SELECT SCOPE_IDENTITY()", ligacao);
                saiMensagem = "OK";
                return Convert.ToInt32(resultado.Tables[0].Rows[0][0]);
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Altera um registo
        /// </summary>
        /// <param name="modelo">Modelo</param>  
        /// <param name="saiMensagem">mensagem de erro</param>
        /// <returns></returns>
        public bool AlteraRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            // Assigned first so the out parameter is set on every path; it becomes OK or an error
            // message below.
            saiMensagem = "0";
            StringBuilder Query = new StringBuilder();
            // UtilizadorCriacao and DataCriacao are not in the SET list, so the creation audit
            // fields keep their stored values.
            Query.Append("UPDATE tbWeb_CheckUpItem");
            Query.Append("      SET");
            Query.Append("           Ordem = @Ordem");
            Query.Append("          ,Descricao = @Descricao");
            Query.Append("          ,Ativo = @Ativo");
            Query.Append("\t\t    ,UtilizadorAlteracao = @UtilizadorAlteracao");
            Query.Append("          ,DataAlteracao = @DataAlteracao");
            Query.Append("          ,IdGrupo = @IdGrupo");
            Query.Append("      WHERE Id = @Id");
       
            //parametros
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            ligacao.Add(new Connection.ParametrosSql("@Id", modelo.Id.ToString()));
            ligacao.Add(new Connection.ParametrosSql("@Ordem", modelo.Ordem.ToString()));
            ligacao.Add(new Connection.ParametrosSql("@Descricao", modelo.Descricao));
            ligacao.Add(new Connection.ParametrosSql("@Ativo", modelo.Ativo.ToString()));
            ligacao.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao));
            ligacao.Add(new Connection.ParametrosSql("@DataAlteracao", modelo.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            ligacao.Add(new Connection.ParametrosSql("@IdGrupo", modelo.IdGrupo.ToString()));
            try
            {
                coneccao.SetExecuta(Query.ToString(), ligacao);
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
        /// Apaga um registo
        /// </summary>
        ///  <param name="Id">Id do Modelo</param> 
        /// <param name="saiMensagem">mensagem de erro</param>
        /// <returns></returns>
        public bool ApagaRegisto (int Id, out string saiMensagem)
        {
            // Unlike the other write methods, success leaves the message at "0"; only a failure
            // replaces it with the error text.
            saiMensagem = "0";
           
            //parametros
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            ligacao.Add(new Connection.ParametrosSql("@Id", Id.ToString()));

            string Comando= "DELETE FROM tbWeb_CheckUpItem WHERE Id = @Id";
           
            try
            {
                coneccao.SetExecuta(Comando, ligacao);
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

		 /// <summary>
        /// Devolve os valores assoxiados ao grupo parametro
        /// </summary>
        public string GetValores (int docNumero, string docTipo, int idGrupo)
        {
			string Query = "";
			Query+="select * from (";
			// Each item row yields valor as itemId:Valor1:Valor2, falling back to the item's own
			// ID, 0 and empty text when the document has no line for it.
			Query+=" select cki.Ordem as ordem,cast(isnull(dck.IdCheckUpItem,cki.id) as nvarchar(20))+':' + cast(isnull(dck.Valor1, 0) as nvarchar(20)) + ':'+ isnull(Valor2, '') as valor, IdGrupo as Grupo";
			Query+=" from tbWeb_CheckUpItem cki left";
			// docNumero and idGrupo are ints written straight into the SQL text; only docTipo goes
			// as a parameter, with null sent as empty text.
			Query+=$" join tbWeb_DocumentoCheckUpLin dck on cki.Id=dck.IdCheckUpItem and (DocNumero={docNumero} and DocTipo=@docTipo)";
			Query+=" union";
			// The union adds one extra row with ordem A9999 and valor A9999:0: followed by the
			// header's TextoLivre, or nothing if there is no header. Its group is idGrupo, so the
			// outer filter always keeps it.
			Query+=$" select temp.ordem,temp.valor + isnull(dcc.TextoLivre ,''), {idGrupo} from (select {docNumero} as id,'A9999' as ordem,'A9999:0:' as valor) as temp";
			Query+=$" left join tbWeb_DocumentoCheckUpcab dcc on temp.id=dcc.DocNumero and dcc.DocNumero={docNumero} and dcc.DocTipo=@docTipo";
			// The outer filter keeps only rows of the requested group, sorted by ordem.
			Query+=$" ) as t Where Grupo ={idGrupo}";
			Query+=" order by ordem";

            //parametros
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>()
            {
               new Connection.ParametrosSql("@docTipo", docTipo ?? "")
            };

            var valores = from t in coneccao.GetRegistos(Query, ligacao).Tables[0].AsEnumerable() select t.Field<string>("valor");
			// Values are joined with | and wrapped in | at both ends, so the rows 5:1:x and
			// A9999:0:t give |5:1:x|A9999:0:t|.
			return "|" + String.Join("|",valores) + "|";
        }
    }
}
