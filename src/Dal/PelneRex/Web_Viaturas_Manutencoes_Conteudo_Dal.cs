/*
 * Reads and inserts entries in tbWebViaturas_Manutencoes_Conteudo, each holding a teCaminho and a
 * teDesignacao linked by inManutencao. Reads fill a file-loaded SQL template with optional filters
 * on the entry key and on inManutencao. Inserts take the next inRegisto from GetMaxInRegisto and
 * run the INSERT together with WebTrataCamposNulls for the table in one batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Web_Viaturas_Manutencoes_Conteudo_Dal {
        private Connection coneccao;
        public Web_Viaturas_Manutencoes_Conteudo_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        public List<Web_Viaturas_Manutencoes_Conteudo_Model> DevolveRegistos(int inRegisto, int inManutencao, string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // A positive inRegisto selects one entry, and a positive inManutencao selects the
            // entries for that value. Zero or less on either one erases that placeholder and drops
            // the filter.
            if (inRegisto > 0) {
                parametros += " AND tbWebViaturas_Manutencoes_Conteudo.inRegisto = @inRegisto ";
                queryPrincipal = queryPrincipal.Replace("@inRegisto", parametros);
                param.Add(new ParametrosSql("@inRegisto", inRegisto));
            } else {
                queryPrincipal = queryPrincipal.Replace("@inRegisto", "");
            }
            if (inManutencao > 0) {
                parametros += " AND tbWebViaturas_Manutencoes_Conteudo.inManutencao = @inManutencao ";
                queryPrincipal = queryPrincipal.Replace("@inManutencao", parametros);
                param.Add(new ParametrosSql("@inManutencao", inManutencao));
            } else {
                queryPrincipal = queryPrincipal.Replace("@inManutencao", "");
            }

            // Each row of the first result table is passed to the model's DataRow constructor, and
            // the list keeps the query's row order.
            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Web_Viaturas_Manutencoes_Conteudo_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// The model supplies inManutencao, teCaminho and teDesignacao, and the key is generated
        /// here. Returns the key, or 0 with saiM set to "Erro - " plus the exception message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Manutencoes_Conteudo_Model model, out string saiM) {
            int inRegisto = GetMaxInRegisto();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("INSERT INTO tbWebViaturas_Manutencoes_Conteudo");
            sb.Append("      (");
            sb.Append("           [inRegisto]");
            sb.Append("\t\t    ,[inManutencao]");
            sb.Append("          ,[teCaminho]");
            sb.Append("\t\t    ,[teDesignacao]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inRegisto");
            sb.Append("\t\t    ,@inManutencao");
            sb.Append("          ,@teCaminho");
            sb.Append("\t\t    ,@teDesignacao");
            sb.Append("         )");
            sb.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Manutencoes_Conteudo'");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inRegisto", inRegisto),
                new ParametrosSql("@inManutencao", model.inManutencao),
                new ParametrosSql("@teCaminho", model.teCaminho),
                new ParametrosSql("@teDesignacao", model.teDesignacao),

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
        /// The next key is the maximum inRegisto plus one, starting at 1 on an empty table.
        /// int.Parse throws if the scalar text is not an integer.
        /// </summary>
        private int GetMaxInRegisto() {
            string sql = "SELECT ISNULL(MAX(inRegisto),0) from tbWebViaturas_Manutencoes_Conteudo";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
