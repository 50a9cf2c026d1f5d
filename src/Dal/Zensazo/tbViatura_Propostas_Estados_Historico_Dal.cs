/*
 * Lists the state history kept in tbViatura_Propostas_Estados_Historico and adds new entries to
 * it, using one Connection built from a database name. The listing query is read from a file whose
 * tokens @inDoc_Numero, @teDoc_Tipo and @intEstado are replaced with AND filters or removed,
 * depending on the arguments. A new entry takes the code after the current maximum from
 * GetMaxInCodigo. It is inserted in the same batch as a call to the WebTrataCamposNulls procedure,
 * and the outcome is returned as a flag plus a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Dal.Zensazo
{
    public class tbViatura_Propostas_Estados_Historico_Dal
    {
        /// <summary>
        /// Created in the constructor and shared by the listing, insert and code lookup.
        /// </summary>
        private Connection coneccao;

        public tbViatura_Propostas_Estados_Historico_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// The inCodigo argument filters on inDocumento_Numero, not on the history code. The tokens
        /// in the file differ from the SQL parameter names they bring in, so a later Replace call
        /// never touches a parameter that an earlier one inserted. All values are passed as
        /// strings.
        /// </summary>
        public List<Model.Zensazo.tbViatura_Propostas_Estados_Historico_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inEstado, string ficheiro)
        {
            string paramentros = "";
            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                paramentros += @" AND tbViatura_Propostas_Estados_Historico.inDocumento_Numero = @inDocumento_Numero";
                query = query.Replace("@inDoc_Numero", paramentros);
                // With inCodigo 12 the query keeps only history entries of document number 12.
                // Zero or a negative value removes the token.
                listSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@inDoc_Numero", "");
            }

            // Null, empty or whitespace-only text skips this filter. Otherwise LIKE with % on both
            // sides matches the text anywhere in teDocumento_Tipo, so "Prop" also matches longer
            // types that contain it.
            if (!string.IsNullOrWhiteSpace(teDocumento_Tipo))
            {
                paramentros += @" AND tbViatura_Propostas_Estados_Historico.teDocumento_Tipo like '%' + @teDocumento_Tipo + '%'";
                query = query.Replace("@teDoc_Tipo", paramentros);
                listSql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                query = query.Replace("@teDoc_Tipo", "");
            }

            // Zero or a negative inEstado means no filter on state.
            if (inEstado > 0)
            {
                paramentros += @" AND tbViatura_Propostas_Estados_Historico.inEstado = @inEstado";
                query = query.Replace("@intEstado", paramentros);
                listSql.Add(new Connection.ParametrosSql("@inEstado", inEstado.ToString()));
            }
            else
            {
                query = query.Replace("@intEstado", "");
            }


            return coneccao.GetRegistos(query, listSql).Tables[0].AsEnumerable().Select
              (
              tabela => new Model.Zensazo.tbViatura_Propostas_Estados_Historico_Model(tabela)
            ).ToList();
        }

        /// <summary>
        /// Le o ficheiro e devolve a string nele contida.
        /// </summary>
        /// <param name="ficheiro">Ficheiro com a Query pretendida.</param>
        /// <returns>Retorna a string da Query.</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder parametro = new StringBuilder();

            var sr = new System.IO.StreamReader(ficheiro);
            parametro.Append(sr.ReadToEnd());
            sr.Close();

            return parametro.ToString();
        }

        /// <summary>
        /// Cria novo registo.
        /// </summary>
        /// <param name="viatura_Proposta_Estado">Model para Inserir.</param>
        /// <param name="saiMensagem">Out para mensagem.</param>
        /// <returns>Devolve true ou false de acordo com o resultado.</returns>
        public bool NovaViatura_Propostas_Estados_Historico(Model.Zensazo.tbViatura_Propostas_Estados_Historico_Model viatura_Proposta_Estado, out string saiMensagem)
        {
            // The code is computed here, and any inCodigo set on the model is not used.
            int codigo = GetMaxInCodigo();
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO tbViatura_Propostas_Estados_Historico");
            sql.Append("      (");
            sql.Append("           [inCodigo]");
            sql.Append("          ,[inDocumento_Numero]");
            sql.Append("\t\t    ,[teDocumento_Tipo]");
            sql.Append("\t\t    ,[inEstado]");
            sql.Append("\t\t    ,[dhData]");
            sql.Append("          ,[byOperador]");
            sql.Append("          ,[teObservacoes]");
            sql.Append("\t\t)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("\t\t        @inCodigo");
            sql.Append("\t\t       ,@inDocumento_Numero");
            sql.Append("\t\t       ,@teDocumento_Tipo");
            sql.Append("\t\t       ,@inEstado");
            sql.Append("             ,@dhData");
            sql.Append("             ,@byOperador");
            sql.Append("             ,@teObservacoes");           
            sql.Append("         )");
            // This call runs in the same command text right after the insert and passes the table
            // name to WebTrataCamposNulls.
            sql.Append("EXEC WebTrataCamposNulls 'tbViatura_Propostas_Estados_Historico'");

            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();
            listSql.Add(new Connection.ParametrosSql("@inCodigo", codigo.ToString()));
            listSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", viatura_Proposta_Estado.inDocumento_Numero.ToString()));
            listSql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", viatura_Proposta_Estado.teDocumento_Tipo));
            listSql.Add(new Connection.ParametrosSql("@inEstado", viatura_Proposta_Estado.inEstado.ToString()));
            // The date is sent as text with whole seconds, so a time of 14:05:09.750 is stored as
            // 14:05:09.
            listSql.Add(new Connection.ParametrosSql("@dhData", viatura_Proposta_Estado.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
            listSql.Add(new Connection.ParametrosSql("@byOperador", viatura_Proposta_Estado.byOperador.ToString()));
            listSql.Add(new Connection.ParametrosSql("@teObservacoes", viatura_Proposta_Estado.teObservacoes));
            try
            {
                coneccao.SetExecuta(sql.ToString(), listSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // On failure the message starts with "Erro - " followed by the exception text, and
                // false is returned.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Função que efetua a procura do maior código.
        /// </summary>
        /// <returns>Retorna o 1º campo disponível.</returns>
        private int GetMaxInCodigo()
        {
            string query = "SELECT ISNULL(MAX(inCodigo),0) from tbViatura_Propostas_Estados_Historico";
            // An empty history gives 1. Otherwise the result is one above the largest stored code,
            // for example 41 after 40.
            return int.Parse(coneccao.GetValor(query)) + 1;
        }
    }
}
