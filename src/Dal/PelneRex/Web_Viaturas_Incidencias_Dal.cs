/*
 * Reads and inserts vehicle incidents in tbWebViaturas_Incidencias. DevolveRegistos loads a SQL
 * template from a file and fills or blanks its placeholders for register, reason, plate and date
 * range. It always orders by descending register and can page the result, running a separate count
 * query only when paging. AdicionaRegisto assigns the next inRegisto and inserts the row,
 * reporting errors through an out message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.PelneRex;

namespace Dal.PelneRex {
    public class Web_Viaturas_Incidencias_Dal {
        private Connection coneccao;
        public Web_Viaturas_Incidencias_Dal(string bd) {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader streamReader = new System.IO.StreamReader(ficheiro);
            sb.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sb.ToString();
        }

        public List<Web_Viaturas_Incidencias_Model> DevolveRegistos(int inRegisto, int inMotivo,string viatura,int? pagina, int? numeroRegistos,DateTime dataIni,DateTime dataFim,out int totalRegistos,string ficheiro) {
            string parametros = "";
            List<ParametrosSql> param = new List<ParametrosSql>();
            var queryPrincipal = QueryPrincipal(ficheiro);
            // This count query is executed only on the paging path. The condition inRegisto >= 1
            // gives the appended AND clauses a WHERE to follow.
            var cm = "Select Count(*) from tbWebViaturas_Incidencias where inRegisto >= 1";
            if (inRegisto > 0) {
                parametros += " AND tbWebViaturas_Incidencias.inRegisto = @inRegisto ";
                queryPrincipal = queryPrincipal.Replace("@inRegisto", parametros);
                param.Add(new ParametrosSql("@inRegisto", inRegisto));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@inRegisto", "");
            }
            if (inMotivo > 0) {
                parametros += " AND tbWebViaturas_Incidencias.inMotivo = @inMotivo ";
                queryPrincipal = queryPrincipal.Replace("@inMotivo", parametros);
                param.Add(new ParametrosSql("@inMotivo", inMotivo));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@inMotivo", "");
            }
            // A blank or whitespace-only plate is treated as no filter.
            if (!string.IsNullOrWhiteSpace(viatura)) {
                parametros += " AND tbWebViaturas_Incidencias.teMatricula = @teMatricula ";
                queryPrincipal = queryPrincipal.Replace("@teMatricula", parametros);
                param.Add(new ParametrosSql("@teMatricula", viatura));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@teMatricula", "");
            }
            // Both bounds must be set, since DateTime.MinValue on either one turns the date filter
            // off. Times are dropped with .Date and the upper bound is strict, so rows on the
            // dataFim day itself fall outside. With dataIni and dataFim on the same day, nothing
            // matches.
            if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue) {
                parametros = "  AND tbWebViaturas_Incidencias.dhData>=@dataIni AND tbWebViaturas_Incidencias.dhData<@dataFim ";
                queryPrincipal = queryPrincipal.Replace("@datas", parametros);
                param.Add(new ParametrosSql("@dataIni", dataIni.Date));
                param.Add(new ParametrosSql("@dataFim", dataFim.Date));
                cm += parametros;
            } else {
                queryPrincipal = queryPrincipal.Replace("@datas", "");
            }
            // Appended after the template text, so the file must end where an ORDER BY can follow.
            // SQL Server requires this ORDER BY for the OFFSET/FETCH added below.
            queryPrincipal += " ORDER BY tbWebViaturas_Incidencias.inRegisto DESC";
            // Paging needs both values present and positive. Pages count from 1: pagina 3 with
            // numeroRegistos 20 becomes offset (3-1)*20 = 40 and fetches rows 41 to 60. Only on
            // this path does totalRegistos come from the count query, which runs with the same
            // parameter list. In every other case totalRegistos is 0 and all matching rows are
            // returned.
            if (pagina != null && numeroRegistos != null) {
                if (pagina > 0 && numeroRegistos > 0) {
                    pagina = pagina - 1;
                    var intPagina = (int)pagina * (int)numeroRegistos;
                    queryPrincipal += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", intPagina, numeroRegistos);
                    totalRegistos = int.Parse(coneccao.GetRegistos(cm, param).Tables[0].Rows[0].ItemArray[0].ToString());
                    // @paginado is replaced by the text "0 Total" on every path, paged or not.
                    queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");

                } else {
                    totalRegistos = 0;
                    queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
                }
            } else {
                totalRegistos = 0;
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(queryPrincipal, param).Tables[0].AsEnumerable().Select(tabela => {
                return new Web_Viaturas_Incidencias_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// Returns the new inRegisto, or 0 with an "Erro - " message when the execute throws.
        /// dhData is stored as the model gives it and is not set here.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Incidencias_Model model,out string saiM) {
            int inRegisto = GetMaxInRegisto();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("INSERT INTO tbWebViaturas_Incidencias");
            sb.Append("      (");
            sb.Append("           [inRegisto]");
            sb.Append("\t\t    ,[teMatricula]");
            sb.Append("          ,[inMotivo]");
            sb.Append("\t\t    ,[teObservacoes]");
            sb.Append("\t\t    ,[byOperador]");
            sb.Append("\t\t    ,[dhData]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inRegisto");
            sb.Append("\t\t    ,@teMatricula");
            sb.Append("          ,@inMotivo");
            sb.Append("\t\t    ,@teObservacoes");
            sb.Append("\t\t    ,@byOperador");
            sb.Append("\t\t    ,@dhData");
            sb.Append("         )");
            sb.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Incidencias'");
            var paramet = new List<ParametrosSql>() {
                new ParametrosSql("@inRegisto", inRegisto),
                new ParametrosSql("@teMatricula", model.teMatricula),
                new ParametrosSql("@inMotivo", model.inMotivo),
                new ParametrosSql("@teObservacoes", model.teObservacoes),
                new ParametrosSql("@byOperador", model.byOperador),
                new ParametrosSql("@dhData", model.dhData),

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
        /// The next key is the maximum inRegisto plus one, so an empty table starts at 1. This call
        /// sits outside the caller's try block.
        /// </summary>
        private int GetMaxInRegisto() {
            string sql = "SELECT ISNULL(MAX(inRegisto),0) from tbWebViaturas_Incidencias";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
