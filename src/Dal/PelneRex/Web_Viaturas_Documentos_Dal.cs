/*
 * Lists, inserts and updates document links in tbWeb_Viaturas_Documentos, keyed by inCodigo.
 * DevolveRegistos fills a file-loaded SQL template with optional filters on the code and on
 * byRegisto_Viatura. AdicionaRegisto picks the next inCodigo with GetMaxInCodigo before inserting,
 * and AlteraRegisto changes two columns of an existing row. Both write methods report their
 * outcome through an out message instead of throwing execution errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Web_Viaturas_Documentos_Dal {
        private Connection coneccao;
        public Web_Viaturas_Documentos_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        public List<Web_Viatura_Documentos_Model> DevolveRegistos(int inCodigo, int byRegisto_Viatura, string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // Each filter applies only when its value is positive. Otherwise its placeholder is
            // erased so the template text no longer holds the token.
            if (inCodigo > 0) {
                parametros += " AND tbWeb_Viaturas_Documentos.inCodigo = @inCodigo ";
                queryPrincipal = queryPrincipal.Replace("@inCodigo", parametros);
                param.Add(new ParametrosSql("@inCodigo", inCodigo));
            } else {
                queryPrincipal = queryPrincipal.Replace("@inCodigo", "");
            }
            if (byRegisto_Viatura > 0) {
                parametros = " AND tbWeb_Viaturas_Documentos.byRegisto_Viatura = @byRegisto_Viatura ";
                queryPrincipal = queryPrincipal.Replace("@byRegisto_Viatura", parametros);
                param.Add(new ParametrosSql("@byRegisto_Viatura", byRegisto_Viatura));
            } else {
                queryPrincipal = queryPrincipal.Replace("@byRegisto_Viatura", "");
            }

            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Web_Viatura_Documentos_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// Writes all five columns. inCodigo comes from GetMaxInCodigo, not from the model, so any
        /// inCodigo already on the model is ignored. Returns the new code, or 0 with an "Erro - "
        /// message if the execute throws.
        /// </summary>
        public int AdicionaRegisto(Web_Viatura_Documentos_Model model,out string saiM) {
            int inCodigo = GetMaxInCodigo();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("INSERT INTO tbWeb_Viaturas_Documentos");
            sb.Append("      (");
            sb.Append("           [inCodigo]");
            sb.Append("\t\t    ,[byRegisto_Viatura]");
            sb.Append("          ,[inDocumento_Numero]");
            sb.Append("\t\t    ,[teDocumento_Tipo]");
            sb.Append("\t\t    ,[teMatricula_Transbordo]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inCodigo");
            sb.Append("\t\t    ,@byRegisto_Viatura");
            sb.Append("          ,@inDocumento_Numero");
            sb.Append("\t\t    ,@teDocumento_Tipo");
            sb.Append("\t\t    ,@teMatricula_Transbordo");
            sb.Append("         )");
            // Runs in the same batch right after the INSERT, passing this table's name.
            sb.Append("EXEC WebTrataCamposNulls 'tbWeb_Viaturas_Documentos'");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inCodigo", inCodigo),
                new ParametrosSql("@byRegisto_Viatura", model.byRegisto_Viatura),
                new ParametrosSql("@inDocumento_Numero", model.inDocumento_Numero),
                new ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo),
                new ParametrosSql("@teMatricula_Transbordo", model.teMatricula_Transbordo),
            };
            try {
                 coneccao.SetExecuta(sb.ToString(), paramet);
                saiM = "OK";
                return inCodigo;
            } catch (Exception ex) {
                saiM = "Erro - "+ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Only teMatricula_Transbordo and byRegisto_Viatura change, so inDocumento_Numero and
        /// teDocumento_Tipo keep their stored values. True only means the statement ran without
        /// throwing. The number of rows matched by inCodigo is not checked, so a code that matches
        /// no row still returns true.
        /// </summary>
        public bool AlteraRegisto(Web_Viatura_Documentos_Model model,out string saiM) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("UPDATE tbWeb_Viaturas_Documentos");
            sb.Append("\t\t    SET teMatricula_Transbordo = @teMatricula_Transbordo");
            sb.Append("\t\t    ,byRegisto_Viatura = @byRegisto_Viatura");
            sb.Append("\t\t    WHERE inCodigo=@inCodigo");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inCodigo", model.inCodigo),
                new ParametrosSql("@teMatricula_Transbordo", model.teMatricula_Transbordo),
                new ParametrosSql("@byRegisto_Viatura", model.byRegisto_Viatura),
            };
            try {
                coneccao.SetExecuta(sb.ToString(), paramet);
                saiM = "OK";
                return true;
            } catch (Exception ex) {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Same next-key rule as for inserts elsewhere: the maximum inCodigo plus one, or 1 when
        /// the table is empty.
        /// </summary>
        private int GetMaxInCodigo() {
            string sql = "SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Viaturas_Documentos";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
