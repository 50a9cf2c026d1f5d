/*
 * Builds and runs the agenda's task and occupancy queries. Each method loads a SQL template from
 * the ficheiro path. It then either fills the template's placeholder tokens with optional filter
 * fragments or empty strings, or runs the text unchanged with a fixed set of parameters.
 * DevolveRegistos first passes simple filters to Connection.QueryBuilder, which rewrites the
 * template by reference and returns the starting parameter list; it then adds its own fragments
 * and parameters on top. Results come back as models built row by row, or as one scalar parsed
 * from text.
 */
using static Dal.Connection;
using Model.Agenda;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Agenda
{
    public class AgendaTarefas_Dal
    {
        private Connection coneccao;

        public AgendaTarefas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #region Leitura ApoioAgenda
        /// <summary>
        /// Reads the whole template file at ficheiro into one string; a path that cannot be opened
        /// throws.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            stringBuilder.Append(streamReader.ReadToEnd());
            streamReader.Close();

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the tasks that match the filters, ordered by task code. Every placeholder this
        /// method knows is replaced in one branch or the other, so none is left in the text that
        /// reaches the server.
        /// </summary>
        public List<AgendaTarefa_Model> DevolveRegistos(
            int inCodigo, int inFuncionario, List<string> teDocumento_Tipo, int inDocumento_Numero, DateTime dhData_Inicio, DateTime dhData_Fim,
            string teDescricao, string matricula, int inGrupo, bool excluiDocumentosFechados, List<string> fechoTipoExcluidos, int filial, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);
            string query = string.Empty;

            // Name/value pairs handed to QueryBuilder. The suffixes after | (MAIOR, MENOR,
            // CONTIDA) are part of the keys it receives.
            List<(string parametro, object valor)> parametrosAFiltrar = new List<(string parametro, object valor)>
            {
                ("inCodigo", inCodigo),
                ("inFuncionario", inFuncionario),
                ("inDocumento_Numero", inDocumento_Numero),
                //DataInicio
                ("dhData_Inicio|MAIOR", dhData_Inicio),
                //DataFim
                ("dhData_Fim|MENOR", dhData_Fim),
                ("teDescricao|CONTIDA", teDescricao)
            };

            // This assignment replaces the list created above, so every parameter added by hand
            // must come after this call.
            parametros = coneccao.QueryBuilder("Tarefas", parametrosAFiltrar, ref queryPrincipal);

            if (teDocumento_Tipo.Any())
            {
                query = " AND Tarefas.teDocumento_Tipo IN (";
                int indice = 0;
                foreach (string doc in teDocumento_Tipo)
                {
                    // For example, ["A","B"] gives " AND Tarefas.teDocumento_Tipo IN
                    // (@documentoTipo0,@documentoTipo1) ".
                    string nomeParametro = "@documentoTipo" + indice++;
                    query += nomeParametro + ",";
                    parametros.Add(new ParametrosSql(nomeParametro, doc));
                }
                query = query.Substring(0, query.Length - 1) + ") ";

                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", query);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", "");
            }

            // A plate that is only whitespace counts as absent here. Hyphens are stripped from
            // both the column and the argument before they are compared.
            if (!String.IsNullOrWhiteSpace(matricula))
            {
                queryPrincipal = queryPrincipal.Replace("@matricula", " AND REPLACE(Cabecalho.teProcesso,'-','') = @matricula");
                parametros.Add(new ParametrosSql("@matricula", matricula.Replace("-", "")));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@matricula", string.Empty);
            }

            if (inGrupo > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@inGrupo", " AND tbFuncionarios_Funcionario_Grupo.inGrupo = @inGrupo");
                parametros.Add(new ParametrosSql("@inGrupo", inGrupo));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inGrupo", string.Empty);
            }

            if (excluiDocumentosFechados)
            {
                // Here a document counts as closed only through inEstado 2; teFecho_Tipo is
                // handled by the separate exclusion list below.
                queryPrincipal = queryPrincipal.Replace("@docsFechados", " AND Cabecalho.inEstado != 2");
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@docsFechados", string.Empty);
            }

            // A null list, an empty list, or a list of only blank entries skips this filter. Blank
            // entries are dropped before numbering, so the indexes stay contiguous: ["", "X"]
            // yields only @fechoTipo0 = "X".
            if (fechoTipoExcluidos != null && fechoTipoExcluidos.Any(x => !String.IsNullOrEmpty(x)))
            {
                query = " AND Cabecalho.teFecho_Tipo NOT IN (";
                int indice = 0;
                foreach (string fecho in fechoTipoExcluidos.Where(x => !String.IsNullOrEmpty(x)))
                {
                    string nomeParametro = "@fechoTipo" + indice++;
                    query += nomeParametro + ",";
                    parametros.Add(new ParametrosSql(nomeParametro, fecho));
                }
                query = query.Substring(0, query.Length - 1) + ") ";

                queryPrincipal = queryPrincipal.Replace("@teFechoTipo", query);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teFechoTipo", string.Empty);
            }

            if (filial > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", " AND Funcionarios.byFilial = @byFilial");
                parametros.Add(new ParametrosSql("@byFilial", filial));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", string.Empty);
            }

            // Appended after every substitution, so the ordering always ends the query text.
            queryPrincipal += " ORDER BY Tarefas.inCodigo ";

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AgendaTarefa_Model(tabela)).ToList();
        }

        /// <summary>
        /// Runs the occupancy template with a fixed parameter set. Each row of the first result
        /// table becomes one AgendaTaxaOcupacao_Model, and the rows are returned together with the
        /// requested day.
        /// </summary>
        public AgendaResumoOcupacoes_Model DevolveResumoOcupacoes(DateTime dia, DateTime dataInicio, DateTime dataFim, int filial, string documentoFecho, string ficheiro)
        {
            string queryPrincipal = QueryPrincipal(ficheiro);
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@dataSqlParameter", dia),
                new ParametrosSql("@dataInicio", dataInicio),
                new ParametrosSql("@dataFim", dataFim),
                new ParametrosSql("@documentoFecho", documentoFecho),
                new ParametrosSql("@byFilial", filial)
            };

            DataSet ds = coneccao.GetRegistos(queryPrincipal, parametros);

            return new AgendaResumoOcupacoes_Model
            {
                Dia = dia,
                TaxasOcupacao = ds.Tables[0].AsEnumerable().Select(tabela => new AgendaTaxaOcupacao_Model(tabela)).ToList()
            };
        }

        public List<AgendaTaxaOcupacaoFuncionario_Model> DevolveTaxaFuncionarios(DateTime dia, DateTime dataInicio, DateTime dataFim,int inGrupo, int filial, string documentoFecho, string ficheiro)
        {
            string queryPrincipal = QueryPrincipal(ficheiro);
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@dataSqlParameter", dia),
                new ParametrosSql("@dataInicio", dataInicio),
                new ParametrosSql("@dataFim", dataFim),
                new ParametrosSql("@byFilial", filial),
                new ParametrosSql("@documentoFecho", documentoFecho)
            };

            if (inGrupo > 0)
            {                
                parametros.Add(new ParametrosSql("@inGrupo", inGrupo));
                queryPrincipal = queryPrincipal.Replace("@inGrupo", " AND tbFuncionarios_Funcionario_Grupo.inGrupo = @inGrupo");
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inGrupo", string.Empty);
            }

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AgendaTaxaOcupacaoFuncionario_Model(tabela)).ToList();
        }

        /// <summary>
        /// The scalar text goes through int.Parse, so the template must return a single integer;
        /// any other text makes the call throw.
        /// </summary>
        public int DevolveTotalTarefasDia(DateTime dia, int filial, string ficheiro)
        {
            string queryPrincipal = QueryPrincipal(ficheiro);
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@dia", dia),
                new ParametrosSql("@byFilial", filial)
            };

            return int.Parse(coneccao.GetValor(queryPrincipal, parametros));
        }

        /// <summary>
        /// decimal.Parse uses the current culture, so the decimal separator in the returned text
        /// must match that culture.
        /// </summary>
        public decimal DevolveTaxaTotalDia(DateTime dia, int filial, string ficheiro)
        {
            string queryPrincipal = QueryPrincipal(ficheiro);
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@dataSqlParameter", dia),
                new ParametrosSql("@byFilial", filial)
            };

            return decimal.Parse(coneccao.GetValor(queryPrincipal, parametros));
        }
        #endregion
    }
}
