/*
 * Reads, adds, changes and deletes rows of the tbViatura_Propostas_Estados table through one
 * Connection built from a database name. The listing query is loaded as text from a file and holds
 * the tokens @inCodigo and @loInterno, which DevolveRegistos replaces with AND filters or removes
 * before it runs the query. Inserts take their code from GetMaxInCodigo, which returns one above
 * the largest stored code. Updates and deletes find the row by inCodigo. The write methods report
 * the outcome through saiMensagem instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Dal.Zensazo
{
    public class tbViatura_Propostas_Estados_Dal
    {
        /// <summary>
        /// Built once in the constructor from the database name. Every query and command of this
        /// instance uses it.
        /// </summary>
        private Connection coneccao;

        public tbViatura_Propostas_Estados_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        public List<Model.Zensazo.tbViatura_Propostas_Estados_Model> DevolveRegistos(int inCodigo, bool? loInterno, string ficheiro)
        {
            string paramentros = "";
            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                paramentros = @" AND tbViatura_Propostas_Estados.inCodigo = @inCodigo";
                // Replace makes one pass, so the @inCodigo inside the inserted fragment is not
                // replaced again and remains the SQL parameter. With inCodigo 5 the token becomes
                // a filter on code 5, and zero or a negative value lists every code.
                query = query.Replace("@inCodigo", paramentros);
                listSql.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            // A null loInterno drops this filter. True is sent as "1" and false as "0".
            if (loInterno != null)
            {
                paramentros = @"   AND tbViatura_Propostas_Estados.loInterno like '%'+@loInterno+'%' ";
                query = query.Replace("@loInterno", paramentros);
                listSql.Add(new Connection.ParametrosSql("@loInterno", loInterno.Value == true ? "1" : "0"));
            }
            else
            {
                query = query.Replace("@loInterno", "");
            }


            return coneccao.GetRegistos(query, listSql).Tables[0].AsEnumerable().Select
              (
              tabela => new Model.Zensazo.tbViatura_Propostas_Estados_Model(tabela)
            ).ToList();
        }


        /// <summary>
        /// The code comes from GetMaxInCodigo before the insert, and any inCodigo set on the model
        /// is ignored. Both branches return the same code, so a caller can tell success only by
        /// saiMensagem being "OK" rather than the exception message.
        /// </summary>
        public int AdicionaRegisto(Model.Zensazo.tbViatura_Propostas_Estados_Model model, out string saiMensagem)
        {
            saiMensagem = "";
            string query = "";
            int codigo = GetMaxInCodigo();

            query = @"INSERT INTO tbViatura_Propostas_Estados
                     (
                         inCodigo
                        ,teDescricao
                        ,teCor
                        ,loInterno
                     )
                  VALUES
                     (
                         @inCodigo
                        ,@teDescricao
                        ,@teCor
                        ,@loInterno
                     )";


            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>{ new Connection.ParametrosSql("@inCodigo", codigo),
 new Connection.ParametrosSql("@teDescricao", model.teDescricao), new Connection.ParametrosSql("@teCor", model.teCor), new Connection.ParametrosSql("@loInterno", model.loInterno)};

            try
            {
                coneccao.SetExecuta(query, listSql);
                saiMensagem = "OK";
                return codigo;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return codigo;
            }
        }

        /// <summary>
        /// Only teDescricao and teCor change on the row whose inCodigo matches the model, and
        /// loInterno keeps its stored value. Each appended piece starts with spaces or tabs, which
        /// keeps the SQL keywords apart once the pieces are joined.
        /// </summary>
        public bool AlteraRegisto(Model.Zensazo.tbViatura_Propostas_Estados_Model model, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbViatura_Propostas_Estados");
            query.Append("      SET");
            query.Append("\t\t     teDescricao = @teDescricao");
            query.Append("\t\t    ,teCor = @teCor");
            query.Append("      WHERE");
            query.Append("\t\t        inCodigo = @inCodigo");


            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>{ new Connection.ParametrosSql("@inCodigo", model.inCodigo),
 new Connection.ParametrosSql("@teDescricao", model.teDescricao), new Connection.ParametrosSql("@teCor", model.teCor)};

            try
            {
                coneccao.SetExecuta(query.ToString(), listSql);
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
        /// The row to delete is found by its key. True means only that the command ran without
        /// throwing.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            string query = @"DELETE FROM tbViatura_Propostas_Estados WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>{ new Connection.ParametrosSql("@inCodigo", inCodigo),
};
            try
            {
                coneccao.SetExecuta(query, listSql);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #region Metodos internos

        /// <summary>
        /// Função que efetua a procura do maior código.
        /// </summary>
        /// <returns>Retorna o 1º campo disponível.</returns>
        private int GetMaxInCodigo()
        {
            string query = "SELECT ISNULL(MAX(inCodigo),0) from tbViatura_Propostas_Estados";
            // On an empty table ISNULL turns the missing maximum into 0, so the first code is 1.
            // If the largest code is 7, the next one is 8.
            return int.Parse(coneccao.GetValor(query)) + 1;
        }

        /// <summary>
        /// Le o ficheiro e devolve a string nele contida.
        /// </summary>
        /// <param name="ficheiro">Ficheiro com a Query pretendida.</param>
        /// <returns>Retorna a string da Query.</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder parametro = new StringBuilder();

            // The whole file text is returned unchanged. DevolveRegistos then replaces its filter
            // tokens.
            var sr = new System.IO.StreamReader(ficheiro);
            parametro.Append(sr.ReadToEnd());
            sr.Close();

            return parametro.ToString();
        }
        #endregion
    }
}
