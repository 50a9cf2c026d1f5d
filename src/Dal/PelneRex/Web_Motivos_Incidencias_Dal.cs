/*
 * Reads and inserts incident reasons in tbWeb_Motivos_Incidecias. Reads load a SQL template from a
 * file and fill or blank its @inRegisto placeholder. Inserts first compute the next key with
 * GetMaxInRegisto, then run an INSERT followed in the same batch by the WebTrataCamposNulls
 * procedure for the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Web_Motivos_Incidencias_Dal {
        private Connection coneccao;
        public Web_Motivos_Incidencias_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        public List<Web_Motivos_Incidencias_Model> DevolveRegistos(int inRegisto, string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // An inRegisto of zero or less erases the placeholder, so all reasons are returned.
            if (inRegisto > 0) {
                parametros += " AND tbWeb_Motivos_Incidecias.inRegisto = @inRegisto ";
                queryPrincipal = queryPrincipal.Replace("@inRegisto", parametros);
                param.Add(new ParametrosSql("@inRegisto", inRegisto));
            } else {
                queryPrincipal = queryPrincipal.Replace("@inRegisto", "");
            }

            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Web_Motivos_Incidencias_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// Returns the new key and sets saiM to "OK". If the execute throws, it returns 0 with saiM
        /// set to "Erro - " plus the exception message. 0 is never a generated key, because
        /// GetMaxInRegisto returns at least 1. A failure inside GetMaxInRegisto happens before the
        /// try, so it is not caught here.
        /// </summary>
        public int AdicionaRegisto(Web_Motivos_Incidencias_Model model, out string saiM) {
            int inRegisto = GetMaxInRegisto();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("INSERT INTO tbWeb_Motivos_Incidecias");
            sb.Append("      (");
            sb.Append("           [inRegisto]");
            sb.Append("\t\t    ,[teDescricao]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inRegisto");
            sb.Append("\t\t    ,@teDescricao");
            sb.Append("         )");
            // The procedure call is appended to the same command text, so it runs right after the
            // INSERT with the table name as its argument.
            sb.Append("EXEC WebTrataCamposNulls 'tbWeb_Motivos_Incidecias'");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inRegisto", inRegisto),
                new ParametrosSql("@teDescricao", model.teDescricao),

            };
            try {
                coneccao.SetExecuta(sb.ToString(), paramet);
                saiM = "OK";
                return inRegisto;
            } catch (Exception ex) {
                saiM = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// The next key is the table's current maximum plus one. An empty table gives
        /// ISNULL(NULL,0)+1 = 1, and a maximum of 7 gives 8. int.Parse throws if the returned text
        /// is not an integer.
        /// </summary>
        private int GetMaxInRegisto() {
            string sql = "SELECT ISNULL(MAX(inRegisto),0) from tbWeb_Motivos_Incidecias";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
