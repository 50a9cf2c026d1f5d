/*
 * Builds an employee time report from a SQL template file. It replaces tokens for the document
 * types, the branch, the morning and afternoon time windows and the employee code, then maps each
 * row to OfiTemposFuncionarios_Model. The document, branch and employee filters disappear when
 * their input is empty or below 1. The four window bounds always receive a value: either the
 * caller's string in quotes or a fixed default.
 */
using Model.OfiMaster;
using System.IO;
using System.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dal.OfiMaster
{
    public class OfiTemposFuncionarios_Dal
    {
        Connection coneccao;

        public OfiTemposFuncionarios_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Ler o Ficheiro e retornar o conteudo do ficheiro
        /// </summary>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder consultaSql = new StringBuilder();

            System.IO.StreamReader arqLayout = new System.IO.StreamReader(ficheiro);

            consultaSql.Append(arqLayout.ReadToEnd());
            arqLayout.Close();

            return consultaSql.ToString();
        }

        public List<OfiTemposFuncionarios_Model> DevolveRegistos(List<string> documentos, int filial, String dataInicioManha, String dataFimManha, String dataInicioTarde, String dataFimTarde, int byCodigoFuncionario, String ficheiro)
        {
            string parametros = "";
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            //parametro do documento 
            if (documentos.Any())
            {
                parametros = " AND teDocumento_Tipo IN (";
                foreach (var doc in documentos)
                {
                    parametros += "'" + doc?.Replace("'", "''") + "',";
                }
                parametros = parametros.Substring(0, parametros.Length - 1) + ") ";
                SQLQuery = SQLQuery.Replace("@documentos", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@documentos", "");

            //parametro da filial
            if (filial >= 1)
            {
                parametros = String.Format(" AND byFilial = {0} ", filial);
                SQLQuery = SQLQuery.Replace("@filial", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@filial", "");

            //parametro da data inicio manha
            if (!string.IsNullOrEmpty(dataInicioManha))
            {
                // The caller's text is inserted as a quoted literal without any check of its
                // format, so the template decides how it is compared. Quotes are doubled to keep
                // it one literal.
                parametros = "'" + dataInicioManha.Replace("'", "''") + "'";
                SQLQuery = SQLQuery.Replace("@dataInicioManha", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@dataInicioManha", "'09:00'");

            //parametro da data fim manha
            if (!string.IsNullOrEmpty(dataFimManha))
            {
                parametros = "'" + dataFimManha.Replace("'", "''") + "'";
                SQLQuery = SQLQuery.Replace("@dataFimManha", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@dataFimManha", "'13:00'");

            //parametro da data inicio tarde
            if (!string.IsNullOrEmpty(dataInicioTarde))
            {
                parametros = "'" + dataInicioTarde.Replace("'", "''") + "'";
                SQLQuery = SQLQuery.Replace("@dataInicioTarde", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@dataInicioTarde", "'13:01'");

            //parametro da data fim da tarde
            if (!string.IsNullOrEmpty(dataFimTarde))
            {
                parametros = "'" + dataFimTarde.Replace("'", "''") + "'";
                SQLQuery = SQLQuery.Replace("@dataFimTarde", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@dataFimTarde", "'19:00'");

            //parametro do funcionario
            if (byCodigoFuncionario >= 1)
            {
                parametros = String.Format(" AND byCodigo = {0} ", byCodigoFuncionario);
                SQLQuery = SQLQuery.Replace("@byFuncionario", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@byFuncionario", "");

            // Every value is already written into the text, so the parameter list stays empty.
            List<OfiTemposFuncionarios_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiTemposFuncionarios_Model(tabela)).ToList();

            return returnData;
        }
    }
}
