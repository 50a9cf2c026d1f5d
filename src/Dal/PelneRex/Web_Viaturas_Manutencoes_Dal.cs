/*
 * Reads, inserts and updates maintenance records in tbWebViaturas_Manutencoes. DevolveRegistos
 * loads a SQL template from a file, fills or blanks its placeholders for register, plate and
 * dates, and orders by descending inRegisto. It can page the result, with a separate count giving
 * the total. AdicionaRegisto writes a full record under the key from GetMaxInRegisto, and
 * AtualizaRegisto later changes only four columns of an existing record. Both write methods catch
 * execution errors and report them through an out message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Web_Viaturas_Manutencoes_Dal {
        private Connection coneccao;
        public Web_Viaturas_Manutencoes_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Returns the rows of the requested page, or all matching rows when paging is off.
        /// totalRegistos is filled from the database only when paging is on.
        /// </summary>
        public List<Web_Viaturas_Manutencoes_Model> DevolveRegistos(int inRegisto,string teMatricula, int? pagina, int? numeroRegistos,DateTime dataIni,DateTime dataFim,out int totalRegistos, string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // This is the count query for paging. It receives the same filter clauses as the main
            // query, so the total counts the filtered rows. inRegisto>= 1 gives those AND clauses
            // a WHERE to follow.
            var cm = "Select Count(*) from tbWebViaturas_Manutencoes where inRegisto>= 1";
            if (inRegisto > 0) {
                parametros += " AND tbWebViaturas_Manutencoes.inRegisto = @inRegisto ";
                queryPrincipal = queryPrincipal.Replace("@inRegisto", parametros);
                param.Add(new ParametrosSql("@inRegisto", inRegisto));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@inRegisto", "");
            }
            // A null or empty plate drops the filter, and any other value must match teMatricula
            // exactly.
            if (!string.IsNullOrEmpty(teMatricula)) {
                parametros = " AND tbWebViaturas_Manutencoes.teMatricula = @teMatricula ";
                queryPrincipal = queryPrincipal.Replace("@teMatricula", parametros);
                param.Add(new ParametrosSql("@teMatricula", teMatricula));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@teMatricula", "");
            }
            // Both dates must differ from DateTime.MinValue. The range tests two columns:
            // dhDataEntrada must be on or after the start day, and dhDataSaida must be strictly
            // before the end day, both taken at midnight after .Date. A record whose dhDataSaida
            // falls on the dataFim day is therefore excluded.
            if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue) {
                parametros = "  AND tbWebViaturas_Manutencoes.dhDataEntrada>=@dataIni AND tbWebViaturas_Manutencoes.dhDataSaida<@dataFim ";
                queryPrincipal = queryPrincipal.Replace("@datas", parametros);
                param.Add(new ParametrosSql("@dataIni", dataIni.Date));
                param.Add(new ParametrosSql("@dataFim", dataFim.Date));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@datas", "");
            }
            // This must follow the template text and come before OFFSET/FETCH, which SQL Server
            // only accepts after an ORDER BY.
            queryPrincipal += " ORDER BY tbWebViaturas_Manutencoes.InRegisto DESC";
            if (pagina!=null && numeroRegistos!=null) {
                // Pages count from 1: pagina 2 with numeroRegistos 25 gives offset 25 and fetches
                // rows 26 to 50. Zero or negative values go to the else branch, which returns
                // every matching row with totalRegistos 0.
                if (pagina > 0 && numeroRegistos > 0) {
                    pagina = pagina - 1;
                    var intPagina = (int)pagina * (int)numeroRegistos;
                    queryPrincipal += String.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ",intPagina,numeroRegistos);
                    // Runs the count with the filter parameters and parses the first column of the
                    // first row as the total.
                    totalRegistos = int.Parse(coneccao.GetRegistos(cm, param).Tables[0].Rows[0].ItemArray[0].ToString());
                    queryPrincipal = queryPrincipal.Replace("@paginado","0 Total");

                } else {
                    totalRegistos = 0;
                    queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
                }
            } else {
                totalRegistos = 0;
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }

            // The same parameter list used for the count is reused here. Its values are bound to
            // the template, while the paging numbers are written into the text itself.
            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Web_Viaturas_Manutencoes_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// Writes all eleven columns, taking every value from the model except inRegisto, which
        /// GetMaxInRegisto supplies. Returns the new key, or 0 and an "Erro - " message if the
        /// execute throws.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Manutencoes_Model model,out string saiM) {
            int inRegisto = GetMaxInRegisto();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("INSERT INTO tbWebViaturas_Manutencoes");
            sb.Append("      (");
            sb.Append("           [inRegisto]");
            sb.Append("\t\t    ,[teMatricula]");
            sb.Append("          ,[dhDataSaida]");
            sb.Append("\t\t    ,[dhDataEntrada]");
            sb.Append("\t\t    ,[byOperador]");
            sb.Append("\t\t    ,[teOperador]");
            sb.Append("\t\t    ,[inKmInicio]");
            sb.Append("\t\t    ,[inKmFim]");
            sb.Append("\t\t    ,[byFilial]");
            sb.Append("\t\t    ,[teObservacoes_Manutencao]");
            sb.Append("\t\t    ,[loAtivo]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inRegisto");
            sb.Append("\t\t    ,@teMatricula");
            sb.Append("          ,@dhDataSaida");
            sb.Append("\t\t    ,@dhDataEntrada");
            sb.Append("\t\t    ,@byOperador");
            sb.Append("\t\t    ,@teOperador");
            sb.Append("\t\t    ,@inKmInicio");
            sb.Append("\t\t    ,@inKmFim");
            sb.Append("\t\t    ,@byFilial");
            sb.Append("\t\t    ,@teObservacoes_Manutencao");
            sb.Append("\t\t    ,@loAtivo");
            sb.Append("         )");
            sb.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Manutencoes'");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inRegisto", inRegisto),
                new ParametrosSql("@teMatricula", model.teMatricula),
                new ParametrosSql("@dhDataSaida", model.dhDataSaida),
                new ParametrosSql("@dhDataEntrada", model.dhDataEntrada),
                new ParametrosSql("@byOperador", model.byOperador),
                new ParametrosSql("@teOperador", model.teOperador),
                new ParametrosSql("@inKmInicio", model.inKmInicio),
                new ParametrosSql("@inKmFim", model.inKmFim),
                new ParametrosSql("@byFilial", model.byFilial),
                new ParametrosSql("@teObservacoes_Manutencao", model.teObservacoes_Manutencao),
                new ParametrosSql("@loAtivo", model.loAtivo),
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
        /// Changes only loAtivo, dhDataSaida, inKmFim and teObservacoes_Manutencao in the row whose
        /// inRegisto the model carries. teMatricula, dhDataEntrada, inKmInicio, byOperador,
        /// teOperador and byFilial keep their inserted values. Returns true when the statement ran
        /// without throwing, and false with an "Erro - " message otherwise.
        /// </summary>
        public bool AtualizaRegisto(Web_Viaturas_Manutencoes_Model model,out string saiMensagem) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("UPDATE tbWebViaturas_Manutencoes");
            sb.Append(" SET");
            sb.Append("\t\t    loAtivo = @loAtivo");
            sb.Append("\t\t    ,dhDataSaida = @dhDataSaida");
            sb.Append("\t\t    ,inKmFim = @inKmFim");
            sb.Append("\t\t    ,teObservacoes_Manutencao = @teObservacoes_Manutencao");
            sb.Append(" WHERE");
            sb.Append("\t\t     inRegisto = @inRegisto ");
            List<ParametrosSql> paramet = new List<ParametrosSql>();
            paramet.Add(new ParametrosSql("@inRegisto", model.inRegisto));
            paramet.Add(new ParametrosSql("@loAtivo", model.loAtivo));
            paramet.Add(new ParametrosSql("@dhDataSaida", model.dhDataSaida));
            paramet.Add(new ParametrosSql("@inKmFim", model.inKmFim));
            paramet.Add(new ParametrosSql("@teObservacoes_Manutencao", model.teObservacoes_Manutencao));
            try {
                coneccao.SetExecuta(sb.ToString(), paramet);
                saiMensagem = "OK";
                return true;
            } catch (Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// The next key is the maximum inRegisto plus one, or 1 for an empty table. int.Parse
        /// throws on a non-numeric result, and it does so before AdicionaRegisto enters its try
        /// block.
        /// </summary>
        private int GetMaxInRegisto() {
            string sql = "SELECT ISNULL(MAX(inRegisto),0) from tbWebViaturas_Manutencoes";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
