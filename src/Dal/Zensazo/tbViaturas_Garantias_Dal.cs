/*
 * Reads, adds and deletes vehicle warranty rows in tbViaturas_Garantias through one Connection per
 * instance. Searches load a SQL template from a file and replace its @teMatricula token with a
 * WHERE clause or with nothing. Inserts and deletes send fixed parameterised commands. A row is
 * identified by its inEntidade, inPeriodo and teMatricula together, and the write methods report
 * the outcome through a bool plus an out message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dal.Connection;
using System.IO;
using Model.Zensazo;
using System.Data;

namespace Dal.Zensazo
{
    public class tbViaturas_Garantias_Dal
    {
        private Connection coneccao;


        public tbViaturas_Garantias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #region "métodos"   
        /// <summary>
        /// Returns the full text of the template file whose path callers pass as ficheiro.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader ficheiroLe = new StreamReader(ficheiro);
            texto.Append(ficheiroLe.ReadToEnd());
            ficheiroLe.Close();
            return texto.ToString();
        }

        /// <summary>
        /// Este método pesquisa e devolve os registos que 
        /// obedecem aos critérios de pesquisa
        /// </summary>
        public List<tbViaturas_Garantias_Model> DevolveRegistos(string teMatricula,
                                                                string ficheiro)
        {
            string clausulaWhere = "";
            List<ParametrosSql> Param = new List<ParametrosSql>();
            string q = QueryPrincipal(ficheiro);

            // The fragment starts with Where, not AND, so the token must sit in the template where
            // a WHERE clause can begin. A string made only of spaces still counts as a plate here
            // and is used as a filter.
            if (!string.IsNullOrEmpty(teMatricula))
            {
                clausulaWhere = "   Where tbViaturas_Garantias.teMatricula = @teMatricula ";
                q = q.Replace("@teMatricula", clausulaWhere);
                Param.Add(new ParametrosSql("@teMatricula", teMatricula));
            }
            else
            {
                q = q.Replace("@teMatricula", "");
            }
            
            // Tables[0] is the first result set, and each of its DataRows is handed to the model
            // constructor.
            return coneccao.GetRegistos(q, Param).Tables[0].AsEnumerable()
                            .Select(tabela => new tbViaturas_Garantias_Model(tabela)).ToList();
        }

        #endregion

        public bool InsereRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            StringBuilder SQL = new StringBuilder();
            SQL.Append("INSERT INTO tbViaturas_Garantias");
            SQL.Append("      (");
            SQL.Append("           inEntidade");
            SQL.Append("		    ,inPeriodo");
            SQL.Append("          ,teMatricula");
            SQL.Append("		)");
            SQL.Append("      VALUES");
            SQL.Append("         (");
            SQL.Append("		        @inEntidade");
            SQL.Append("		       ,@inPeriodo");
            SQL.Append("             ,@teMatricula");           
            SQL.Append("         )");

            var Param = new List<ParametrosSql>{new ParametrosSql("@inEntidade", modelo.inEntidade.ToString()),
                                                new ParametrosSql("@inPeriodo", modelo.inPeriodo.ToString()),
                                                new ParametrosSql("@teMatricula", modelo.teMatricula)};

            // Any exception from the command is caught and turned into false, with "Erro - " plus
            // the exception message. Callers must therefore check the return value and
            // saiMensagem.
            try
            {
                coneccao.SetExecuta(SQL.ToString(), Param);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool ApagaRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            // All three key columns must match, so only the row for that entity, period and plate
            // is removed.
            string SQL = "DELETE FROM tbViaturas_Garantias WHERE inEntidade = @inEntidade AND inPeriodo = @inPeriodo AND teMatricula = @teMatricula";

            var Param = new List<ParametrosSql>(){new ParametrosSql("@inEntidade", modelo.inEntidade), new ParametrosSql("@inPeriodo", modelo.inPeriodo),new ParametrosSql("@teMatricula",modelo.teMatricula)};
            
            try
            {
                coneccao.SetExecuta(SQL, Param);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
