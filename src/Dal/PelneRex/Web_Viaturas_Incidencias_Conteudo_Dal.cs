/*
 * Reads and adds rows of tbWebViaturas_Incidencias_Conteudo. DevolveRegistos fills the @inRegisto
 * and @inIncidencia tokens of a SQL template file with filter clauses, or removes them when the
 * argument is zero or less, and maps each row to Web_Viaturas_Incidencias_Conteudo_Model.
 * AdicionaRegisto takes the current maximum inRegisto plus one as the new key and inserts the row,
 * holding a static lock across both steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Text;
using System;
using Dal.PelneRex;
using Model.RotaMais;


namespace Dal.PelneRex
{
	public class Web_Viaturas_Incidencias_Conteudo_Dal
    {
        private Connection coneccao;
        /// <summary>
        /// Static, so all instances in the process share it, and two threads cannot read the same
        /// maximum and insert the same inRegisto.
        /// </summary>
        private static readonly object bloqueioRegisto = new object();

        public Web_Viaturas_Incidencias_Conteudo_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole template file on every call; a missing file throws before any query
        /// runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();
            using (var reader = new StreamReader(ficheiro))
            {
                sb.Append(reader.ReadToEnd());
                reader.Close();
            }

            return sb.ToString();
        }

        public List<Web_Viaturas_Incidencias_Conteudo_Model> DevolveRegistos(int inRegisto, int inIncidencia, string ficheiro)
        {
            var restricoes = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = QueryPrincipal(ficheiro);
            
            //inRegisto
            if (inRegisto > 0)
            {
                restricoes += " AND tbWebViaturas_Incidencias_Conteudo.inRegisto = @inRegisto ";
                query = query.Replace("@inRegisto", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inRegisto", inRegisto));
            }
            else
            {
                query = query.Replace("@inRegisto", "");
            }

            //inIncidencia
            if (inIncidencia > 0)
            {
                restricoes += " AND tbWebViaturas_Incidencias_Conteudo.inIncidencia = @inIncidencia ";
                query = query.Replace("@inIncidencia", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inIncidencia", inIncidencia));
            }
            else
            {
                query = query.Replace("@inIncidencia", "");
            }


            // Tables[0] is read without a check; a result with no table throws, and no rows gives
            // an empty list.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new Web_Viaturas_Incidencias_Conteudo_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Returns the new inRegisto with OK, or 0 with 'Erro - ' and the message when the insert
        /// throws; numbering starts at 1, so 0 marks failure. GetMaxInRegisto is called outside the
        /// try, so its errors propagate to the caller.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Incidencias_Conteudo_Model model, out string saiM)
        {
            lock (bloqueioRegisto)
            {
            var inRegisto = GetMaxInRegisto();

            var query = new StringBuilder();
            query.Append("INSERT INTO tbWebViaturas_Incidencias_Conteudo");
            query.Append("      (");
            query.Append("           [inRegisto]");
            query.Append("\t\t    ,[inIncidencia]");
            query.Append("          ,[teCaminho]");
            query.Append("\t\t    ,[teDesignacao]");
            query.Append("\t\t)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("           @inRegisto");
            query.Append("\t\t    ,@inIncidencia");
            query.Append("          ,@teCaminho");
            query.Append("\t\t    ,@teDesignacao");
            query.Append("         )");
            // WebTrataCamposNulls runs for this table in the same command text, after the INSERT.
            query.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Incidencias_Conteudo'");

            var parametros = new List<Connection.ParametrosSql>()
                {
					new Connection.ParametrosSql("@inRegisto", inRegisto),
					new Connection.ParametrosSql("@inIncidencia", model.inIncidencia),
					new Connection.ParametrosSql("@teCaminho", model.teCaminho),
					new Connection.ParametrosSql("@teDesignacao", model.teDesignacao)
                };

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiM = "OK";
                return inRegisto;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return 0;
            }
            }
        }

        /// <summary>
        /// No rows gives 0 + 1 = 1; a maximum of 15 gives 16. int.Parse throws on text that is not
        /// a whole number.
        /// </summary>
        private int GetMaxInRegisto()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inRegisto),0) from tbWebViaturas_Incidencias_Conteudo")) + 1;
        }
	}
}
