/*
 * Reads vehicle records. A SQL template is loaded from a file whose path the caller passes in. Its
 * placeholder tokens are either replaced by optional filter clauses or removed. The finished text
 * runs through this instance's own Connection, and each row of the first result table becomes one
 * Viatura_Model through its DataRow constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Viatura_Dal {
        private Connection coneccao;
        public Viatura_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the whole file content unchanged, and the caller does all placeholder
        /// substitution on the returned string.
        /// </summary>
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        public List<Viatura_Model> DevolveRegistos(short byFilial, string matricula, bool? loInterna, string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // The placeholder is replaced by a clause that reuses the same name as a real SQL
            // parameter, so the template must contain @byFilial at the spot where an AND clause
            // may go. A value of zero or less only removes the placeholder and adds no filter.
            if (byFilial>0) {
                parametros += " AND tbViaturas.byFilial = @byFilial ";
                queryPrincipal = queryPrincipal.Replace("@byFilial", parametros);
                param.Add(new ParametrosSql("@byFilial",byFilial));
            } else {
                queryPrincipal = queryPrincipal.Replace("@byFilial", "");
            }

            // The plate filter is an exact match, and a null or empty matricula leaves every plate
            // in.
            if (!string.IsNullOrEmpty(matricula)) {
                parametros = " AND tbViaturas.teMatricula = @matricula ";
                queryPrincipal = queryPrincipal.Replace("@matricula", parametros);
                param.Add(new ParametrosSql("@matricula", matricula));
            } else {
                queryPrincipal = queryPrincipal.Replace("@matricula", "");
            }

            // Null means no filter on loInterna, true is sent as the string "1" and false as "0".
            if (loInterna!= null) {
                parametros = "   AND tbViaturas.loInterna like '%'+@loInterna+'%' ";
                queryPrincipal = queryPrincipal.Replace("@loInterna", parametros);
                param.Add(new ParametrosSql("@loInterna", (bool)loInterna ? "1" : "0"));
            } else {
                queryPrincipal = queryPrincipal.Replace("@loInterna", "");
            }
          
            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Viatura_Model(tabela);
            }).ToList();
        }
    }
}
