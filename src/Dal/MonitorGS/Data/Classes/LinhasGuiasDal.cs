/*
 * Builds and runs filtered queries over document lines taken from SQL template files, and updates
 * single lines to record collection or separation. DevolveLinhas and DevolveFornecedor follow the
 * same sequence: read the template with QueryPrincipal, replace each @-token with either a filter
 * clause or an empty string, gather the matching parameters in listaParam, then pass both to the
 * shared Connection. DevolveLinhas adds collected, separated and ordering options and returns
 * LinhasGuiasModel rows, while DevolveFornecedor returns only each row's ReferenciaFornecedor. The
 * two Altera methods pick the table and key columns from nivelDocumento and run an UPDATE built by
 * string formatting.
 */
using Dal.MonitorGS.Data.Interfaces;
using Dal.MonitorGS.Model;
using Model.MonitorGuias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.MonitorGS.Data.Classes
{
    public class LinhasGuiasDal : ILinhasGuiasDal
    {
        /// <summary>
        /// Created once in the constructor from the bd name; every read and update in this class
        /// goes through it.
        /// </summary>
        private Connection coneccao;

        public LinhasGuiasDal(string bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the raw text of the template file at ficheiro; the callers replace its @-tokens
        /// before running it.
        /// </summary>
        private string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sql.Append(sr.ReadToEnd());
            sr.Close();

            return sql.ToString();
        }
        /// <summary>
        /// Every optional filter follows one pattern: a null, empty or non-positive argument
        /// replaces its token with an empty string, which drops the filter. A set value inserts an
        /// AND clause and, when that clause uses a parameter, adds the parameter to listaParam.
        /// </summary>
        public List<LinhasGuiasModel> DevolveLinhas(List<string> tiposDocumento, int numeroDocumento, string ficheiro, string fornecedor,List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            //Ir à bd buscar as linhas
            string queryWhere = "";
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);
            //lista de tipos
            queryWhere = " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (";
            int indice = 0;
            // Numbered parameters for the type list, e.g. ["FT","GR"] gives IN
            // (@tipoDocumento0,@tipoDocumento1) with the two values bound in order.
            foreach (var item in tiposDocumento)
            {
                string nomeParametro = "@tipoDocumento" + indice++;
                queryWhere += nomeParametro;
                listaParam.Add(new Connection.ParametrosSql(nomeParametro, item));
                if (item == tiposDocumento.Last())
                {
                    queryWhere += ") ";
                    break;
                }
                queryWhere += ",";
            }
            // Uses @Documento with a capital D; Replace is ordinal and case-sensitive, and
            // "@numeroDocumento" does not contain "@Documento", so that token is left for the next
            // step.
            query = query.Replace("@Documento", queryWhere);

            //lista de documentos
            if (numeroDocumento > 0)

            {
                // The number is an int and is concatenated straight into the text. @WHERE is
                // emptied, so a specific document returns its lines even when they have no
                // supplier part.
                query = query.Replace("@numeroDocumento", " AND tbVendas_Cabecalhos.inDocumento_Numero=" + numeroDocumento);
                query = query.Replace("@WHERE", "");
            }
            else
            {
                // With no document number, @WHERE becomes a filter on the supplier part of
                // ReferenciaFornecedor, the text before the first '|'. For 'ABC|123', CHARINDEX
                // gives 4 and SUBSTRING from 0 for 4 characters gives 'ABC'. A value with no '|'
                // gives '' and its line is left out.
                query = query.Replace("@numeroDocumento", "");
                //não dar linhas sem fornecedo
                query = query.Replace("@WHERE", "WHERE SUBSTRING(T1.ReferenciaFornecedor, 0, CAST(CHARINDEX('|', T1.ReferenciaFornecedor) AS INT)) != ''");
            }

            //filtro fornecedores
            if (!string.IsNullOrEmpty(fornecedor))
            {
                // Matches the supplier part anywhere by LIKE with % on both sides, and the value
                // is bound as @ReferenciaFornecedor. Replace scans the template once, so the
                // parameter name it inserts is not replaced again.
                query = query.Replace("@ReferenciaFornecedor", " AND SUBSTRING(T1.ReferenciaFornecedor,0,CAST(CHARINDEX('|',T1.ReferenciaFornecedor) AS INT)) LIKE '%' + @ReferenciaFornecedor + '%'");
                listaParam.Add(new Connection.ParametrosSql() { Parametro = "@ReferenciaFornecedor", Valor = fornecedor });
            }
            else
            {
                query = query.Replace("@ReferenciaFornecedor", "");
            }

            //lista de Fornecedores a excluir;
            if(fornecedoresExcluir != null && fornecedoresExcluir.Any())
            {
                // Same numbering scheme as the type list, restarted at 0 with the prefix
                // @fornecedorExcluir. For example, two suppliers give NOT IN
                // (@fornecedorExcluir0,@fornecedorExcluir1).
                queryWhere = " AND SUBSTRING(T1.ReferenciaFornecedor,0,CAST(CHARINDEX('|',T1.ReferenciaFornecedor) AS INT)) NOT IN (";
                indice = 0;
                foreach (var item in fornecedoresExcluir)
                {
                    string nomeParametro = "@fornecedorExcluir" + indice++;
                    queryWhere += nomeParametro;
                    listaParam.Add(new Connection.ParametrosSql(nomeParametro, item));
                    if (item == fornecedoresExcluir.Last())
                    {
                        queryWhere += ") ";
                        break;
                    }
                    queryWhere += ",";
                }
                query = query.Replace("@FornecedoresExcluir", queryWhere);

            }
            else
            {
                query = query.Replace("@FornecedoresExcluir", "");
            }
            //filtrar fornecedores externos
            if (fornecedoresExternos.HasValue)
            {
                // Only a non-null flag filters; null keeps lines from both external and other
                // suppliers. The token @FornecedoresExternos and the parameter
                // @fornecedoresExternos differ in case, which keeps them apart for Replace.
                query = query.Replace("@FornecedoresExternos", " AND t1.FornecedorExterno = @fornecedoresExternos");
                listaParam.Add(new Connection.ParametrosSql("@fornecedoresExternos", fornecedoresExternos));
            }
            else
            {
                query = query.Replace("@FornecedoresExternos", "");
            }

            //filtrar se a linha está ou não recolhido
            
            if (recolhida.HasValue)
            {
                // null keeps both collected and uncollected lines; true or false keeps only the
                // lines whose Recolhida matches it.
                query = query.Replace("@LinhaRecolhida", " AND t1.Recolhida = @recolhida");
                listaParam.Add(new Connection.ParametrosSql("@recolhida", recolhida));
            }
            else
            {
                query = query.Replace("@LinhaRecolhida", "");
            }
            //filtar para se a linha está separada ou não
            if (separada.HasValue)

            {
                // No parameter is needed. true keeps lines with SeparadosQuantidade >= Quantidade,
                // e.g. 5 of 5, and false keeps lines still short, e.g. 3 of 5.
                if (separada == true)
                {
                    query = query.Replace("@LinhaSeparada", " AND t1.SeparadosQuantidade >= t1.Quantidade");

                }
                else
                {
                    query = query.Replace("@LinhaSeparada", " AND t1.SeparadosQuantidade < t1.Quantidade");

                }
            }
            else
            {
                query = query.Replace("@LinhaSeparada", "");

            }

            //filtrar pelo fB
            listaParam.Add( new Connection.ParametrosSql("@byFilial", byFilial));

            //ordenação
            if (!string.IsNullOrEmpty(order))
            {
                // order is appended as given, after a space, to the end of the filled template, so
                // it must be a complete clause such as ORDER BY. null or empty leaves the text as
                // it is.
                query = query + " "+ order +" " ;
            }

            List<LinhasGuiasModel> linhas =new List<LinhasGuiasModel>();
            // Takes the first table of the result and builds one LinhasGuiasModel per row through
            // its DataRow constructor; this replaces the empty list created on the line above.
            linhas = coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select(tabela => new LinhasGuiasModel(tabela)).ToList();

            return linhas;
        }
        /// <summary>
        /// Applies the same document, supplier, exclusion, external and branch filters as
        /// DevolveLinhas, but has no collected, separated or order options, and it returns strings
        /// instead of models.
        /// </summary>
        public List< string >DevolveFornecedor(List<string> tiposDocumento, int numeroDocumento, string ficheiro, string fornecedor, 
            List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            //Ir à bd buscar as linhas
            string queryWhere = "";
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);
            //lista de tipos
            queryWhere = " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (";
            int indice = 0;
            foreach (var item in tiposDocumento)
            {
                string nomeParametro = "@tipoDocumento" + indice++;
                queryWhere += nomeParametro;
                listaParam.Add(new Connection.ParametrosSql(nomeParametro, item));
                if (item == tiposDocumento.Last())
                {
                    queryWhere += ") ";
                    break;
                }
                queryWhere += ",";
            }
            query = query.Replace("@Documento", queryWhere);

            //lista de documentos
            if (numeroDocumento > 0)

            {
                query = query.Replace("@numeroDocumento", " AND tbVendas_Cabecalhos.inDocumento_Numero=" + numeroDocumento);
                query = query.Replace("@WHERE", "");
            }
            else
            {
                query = query.Replace("@numeroDocumento", "");
                //não dar linhas sem fornecedo
                query = query.Replace("@WHERE", "WHERE SUBSTRING(T1.ReferenciaFornecedor, 0, CAST(CHARINDEX('|', T1.ReferenciaFornecedor) AS INT)) != ''");

            }

            //filtro fornecedores
            if (!string.IsNullOrEmpty(fornecedor))
            {
                query = query.Replace("@ReferenciaFornecedor", " AND SUBSTRING(T1.ReferenciaFornecedor,0,CAST(CHARINDEX('|',T1.ReferenciaFornecedor) AS INT)) LIKE '%' + @ReferenciaFornecedor + '%'");
                listaParam.Add(new Connection.ParametrosSql() { Parametro = "@ReferenciaFornecedor", Valor = fornecedor });
            }
            else
            {
                query = query.Replace("@ReferenciaFornecedor", "");
            }

            //lista de Fornecedores a excluir;
            if (fornecedoresExcluir != null && fornecedoresExcluir.Any())
            {
                queryWhere = " AND SUBSTRING(T1.ReferenciaFornecedor,0,CAST(CHARINDEX('|',T1.ReferenciaFornecedor) AS INT)) NOT IN (";
                indice = 0;
                foreach (var item in fornecedoresExcluir)
                {
                    string nomeParametro = "@fornecedorExcluir" + indice++;
                    queryWhere += nomeParametro;
                    listaParam.Add(new Connection.ParametrosSql(nomeParametro, item));
                    if (item == fornecedoresExcluir.Last())
                    {
                        queryWhere += ") ";
                        break;
                    }
                    queryWhere += ",";
                }
                query = query.Replace("@FornecedoresExcluir", queryWhere);

            }
            else
            {
                query = query.Replace("@FornecedoresExcluir", "");
            }
            //filtrar fornecedores externos
            if (fornecedoresExternos.HasValue)
            {
                query = query.Replace("@FornecedoresExternos", " AND t1.FornecedorExterno = @fornecedoresExternos");
                listaParam.Add(new Connection.ParametrosSql("@fornecedoresExternos", fornecedoresExternos));
            }
            else
            {
                query = query.Replace("@FornecedoresExternos", "");
            }

            
            //filtrar pelo fB
            listaParam.Add(new Connection.ParametrosSql("@byFilial", byFilial));

           
            // Each row passes through Fornecedor_Model and only its ReferenciaFornecedor is kept;
            // the list follows row order and keeps duplicates.
            return coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select(tabela => new Fornecedor_Model(tabela)).Select(x=> x.ReferenciaFornecedor).ToList();
        }

        /// <summary>
        /// Marks one line as collected. Three parallel switches on nivelDocumento choose the table
        /// and key column names: 0 for tbVendas_Linhas, 1 for tbVendas_Guias_Linhas and 2 for
        /// tbVendas_Encomendas_Linhas. The line is then located by document number, document type
        /// and inNumero_Linha.
        /// </summary>
        public bool AlteraLinhaRecolhida(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int operador)
        {
            
            string tabela;
            switch (nivelDocumento)
            {
                case 0:
                    tabela = "tbVendas_Linhas";

                    break;
                case 1:
                    tabela = "tbVendas_Guias_Linhas";
                    break;
                case 2:
                    tabela = "tbVendas_Encomendas_Linhas";
                    break;
                default:
                    tabela = "";
                    break;
            }

            string numeroC;
            switch (nivelDocumento)
            {
                case 0:
                    numeroC = "inDocumento_Numero";

                    break;
                case 1:
                    numeroC = "inGuia_Numero";
                    break;
                case 2:
                    numeroC = "inEncomenda_Numero";
                    break;
                default:
                    numeroC = "";
                    break;
            }

            string tipoC;
            switch (nivelDocumento)
            {
                case 0:
                    tipoC = "teDocumento_Tipo";

                    break;
                case 1:
                    tipoC = "teGuia_Tipo";
                    break;
                case 2:
                    tipoC = "teEncomenda_Tipo";
                    break;
                default:
                    tipoC = "";
                    break;
            }
            // null becomes an empty string and each single quote is doubled, so the value stays
            // inside the quoted literal it is written into, e.g. O'X becomes O''X.
            string tipoSeguro = (tipoDocumento ?? "").Replace("'", "''");
            // Sets loRequisitar to 1, stores operador in inProduzido and writes the local time to
            // dhData_Hora as yyyy-MM-dd HH:mm, which drops the seconds.
            string sql = string.Format("UPDATE {0} SET loRequisitar=1, inProduzido={1},dhData_Hora='{2}' WHERE {3}={4} AND {5}='{6}' AND inNumero_Linha={7}", tabela,operador,DateTime.Now.ToString("yyyy-MM-dd HH:mm") ,numeroC ,numeroDocumento, tipoC , tipoSeguro, numeroLinha);
            coneccao.SetExecuta(sql);
            // Returns true once SetExecuta returns; the number of rows changed is not checked.
            return true;
        }
        /// <summary>
        /// Uses the same level-to-table mapping as AlteraLinhaRecolhida, but records the employee
        /// who separated the line instead of collection data.
        /// </summary>
        public bool AlteraLinhaFuncionario(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int inFuncionario)
        {

            string tabela;
            switch (nivelDocumento)
            {
                case 0:
                    tabela = "tbVendas_Linhas";

                    break;
                case 1:
                    tabela = "tbVendas_Guias_Linhas";
                    break;
                case 2:
                    tabela = "tbVendas_Encomendas_Linhas";
                    break;
                default:
                    tabela = "";
                    break;
            }

            string numeroC;
            switch (nivelDocumento)
            {
                case 0:
                    numeroC = "inDocumento_Numero";

                    break;
                case 1:
                    numeroC = "inGuia_Numero";
                    break;
                case 2:
                    numeroC = "inEncomenda_Numero";
                    break;
                default:
                    numeroC = "";
                    break;
            }

            string tipoC;
            switch (nivelDocumento)
            {
                case 0:
                    tipoC = "teDocumento_Tipo";

                    break;
                case 1:
                    tipoC = "teGuia_Tipo";
                    break;
                case 2:
                    tipoC = "teEncomenda_Tipo";
                    break;
                default:
                    tipoC = "";
                    break;
            }

            string tipoSeguro = (tipoDocumento ?? "").Replace("'", "''");
            // Sets loSeparados to 1 and copies nuQuantidade into nuSeparados_Quantidade, so the
            // whole line quantity counts as separated in one step.
            string sql = string.Format("UPDATE {0} SET inFuncionario={1}, loSeparados = 1, nuSeparados_Quantidade = nuQuantidade WHERE {2}={3} AND {4}='{5}' AND inNumero_Linha={6}", tabela, inFuncionario, numeroC, numeroDocumento, tipoC, tipoSeguro, numeroLinha);
            coneccao.SetExecuta(sql);
            // Always true after the UPDATE runs, whatever the number of rows it changed.
            return true;
        }
    }
}
