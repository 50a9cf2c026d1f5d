/*
 * Reads and updates rows of tbConDocumentos through a Connection bound to the database name given
 * to the constructor. DevolveRegistos loads a SQL text from a file, turns its placeholder tokens
 * into optional filters and maps each returned row to a model. AtualizaRegisto writes a new
 * inNumerador for one code and number pair and reports the outcome through a bool and a message.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbConDocumentos_Dal
    {
        private Connection coneccao;
        public tbConDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path. A missing or unreadable file
        /// throws, and DevolveRegistos lets that exception reach its caller.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder resposta = new StringBuilder();
            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            resposta.Append(file.ReadToEnd());
            file.Close();
            return resposta.ToString();
        }

        public List<tbConDocumentos_Model> DevolveRegistos(string teCodigo, int byNumero, string ficheiro)
        {
            string componenteDaQuery = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            // Each filter is optional. The file's literal token is replaced either by an AND
            // clause that reuses the same name as a parameter, or by nothing. Example: teCodigo
            // "FT" with byNumero 0 leaves one clause and one parameter.
            if (!string.IsNullOrEmpty(teCodigo))
            {
                componenteDaQuery = " AND tbConDocumentos.teCodigo = @teCodigo ";
                query = query.Replace("@teCodigo", componenteDaQuery);
                parametros.Add(new ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                query = query.Replace("@teCodigo", "");
            }
            if (byNumero > 0)
            {
                componenteDaQuery = " AND tbConDocumentos.byNumero = @byNumero ";
                query = query.Replace("@byNumero", componenteDaQuery);
                parametros.Add(new ParametrosSql("@byNumero", byNumero));
            }
            else
            {
                query = query.Replace("@byNumero", "");
            }

            return coneccao.GetRegistos(query,parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbConDocumentos_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Sets only inNumerador, on rows matching both teCodigo and byNumero. A database error is
        /// returned as false, with "Erro - " plus the exception text, instead of being thrown.
        /// </summary>
        public bool AtualizaRegisto(tbConDocumentos_Model model, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbConDocumentos");
            query.Append(" SET");
            query.Append("\t\t    inNumerador = @inNumerador");
            query.Append(" WHERE");
            query.Append("\t\t     teCodigo = @teCodigo ");
            query.Append(" AND");
            query.Append("\t\t     byNumero = @byNumero ");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@teCodigo", model.teCodigo));
            parametros.Add(new ParametrosSql("@byNumero", model.byNumero));
            parametros.Add(new ParametrosSql("@inNumerador", model.inNumerador));
            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }
    }
}
