/*
 * Supplies the sales analysis reports, each built from a SQL template file read by QueryPrincipal
 * and run through the Connection created in the constructor. GetAnaliseVendas and the two cost
 * reports fill #DATADE#/#DATAATE# with bare date strings. The two group reports replace @DataDe,
 * @DataAte, @Documentos, @Filial and @Cliente with whole SQL condition fragments, so those
 * templates hold only the marker names where the conditions belong. GetAnaliseVendasGrupoPorGrupo
 * also pages its result and runs a separate count of the unpaged rows.
 */
namespace Dal.PortalGestao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using Model.PortalGestao;
    using System.IO;



    public class AnaliseVendasDal
    {
        private Connection coneccao;

        public AnaliseVendasDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sbQueryTransacao = new StringBuilder();
            StreamReader sqlReader = new StreamReader(ficheiro);
            sbQueryTransacao.Append(sqlReader.ReadToEnd());
            sqlReader.Close();

            return sbQueryTransacao.ToString();
        }

        /// <summary>
        /// The end date gets 23:59:59 appended, so sales from any time on the final day fall inside
        /// the range when the template compares against #DATAATE#.
        /// </summary>
        public List<AnaliseVendasModel> GetAnaliseVendas(DateTime dataDe, DateTime dataAte, List<string> documentos, int idFilial, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd 23:59:59"));

            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            if (documentos.Any())
            {
                consulta = consulta.Replace("@documentos", documentosSeparados);
            }
            else
            {
                consulta = consulta.Replace("@documentos", "");
            }
            // A zero or negative idFilial keeps sales from every branch; a positive value adds a
            // condition on tbVendas_Linhas.byFilial.
            if (idFilial > 0)
            {
                consulta = consulta.Replace("@idFilial", " AND tbVendas_Linhas.byFilial=" + idFilial.ToString());
            }
            else
            {
                consulta = consulta.Replace("@idFilial", "");
            }

            var res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseVendasModel(tabela)).ToList();
            return res;
        }

        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupo(DateTime dataDe, DateTime dataAte, List<string> documentos, int idFilial, int idCliente, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            // @DataDe receives the opening condition with no leading AND, so the template must
            // place it first in its condition list. @DataAte supplies its own AND.
            consulta = consulta.Replace("@DataDe", "  tbVendas_Cabecalhos.dhData_Emissao>= '" + dataDe.ToString("yyyy-MM-dd") + "'");
            consulta = consulta.Replace("@DataAte", " AND  tbVendas_Cabecalhos.dhData_Emissao<= '" + dataAte.ToString("yyyy-MM-dd 23:59:59") + "'");

            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            // With codes, @Documentos becomes a full IN condition, such as AND
            // tbVendas_Linhas.teDocumento_Tipo in ('FT','NC'). With none, the marker disappears
            // and no document filter applies.
            if (documentos.Any())
            {
                consulta = consulta.Replace("@Documentos", "AND  tbVendas_Linhas.teDocumento_Tipo in (" + documentosSeparados + ") ");
            }
            else
            {
                consulta = consulta.Replace("@Documentos", "");
            }
            if (idFilial > 0)
            {
                consulta = consulta.Replace("@Filial", " AND tbVendas_Linhas.byFilial=" + idFilial.ToString());
            }
            else
            {
                consulta = consulta.Replace("@Filial", "");
            }
            // A positive idCliente restricts the result to one customer through
            // tbVendas_Cabecalhos.inCliente; zero or less keeps all customers.
            if (idCliente > 0)
            {
                consulta = consulta.Replace("@Cliente", " AND tbVendas_Cabecalhos.inCliente=" + idCliente.ToString());
            }
            else
            {
                consulta = consulta.Replace("@Cliente", "");
            }
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();

            var res = coneccao.GetRegistos(consulta, param).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseVendasGrupoModel(tabela)).ToList();
            return res;
        }

        /// <summary>
        /// pagina counts from 1. Paging applies only when both pagina and numeroRegistos are
        /// positive; otherwise all rows are returned and totalRegistos stays 0.
        /// </summary>
        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupoPorGrupo(DateTime dataDe, DateTime dataAte, List<string> documentos, int idFilial, string grupo, string ficheiro, int pagina, int numeroRegistos, out int totalRegistos)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("@DataDe", "  tbVendas_Cabecalhos.dhData_Emissao>= '" + dataDe.ToString("yyyy-MM-dd") + "'");
            consulta = consulta.Replace("@DataAte", " AND  tbVendas_Cabecalhos.dhData_Emissao<= '" + dataAte.ToString("yyyy-MM-dd 23:59:59") + "'");

            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            if (documentos.Any())
            {
                consulta = consulta.Replace("@Documentos", "AND  tbVendas_Linhas.teDocumento_Tipo in (" + documentosSeparados + ") ");
            }
            else
            {
                consulta = consulta.Replace("@Documentos", "");
            }
            if (idFilial > 0)
            {
                consulta = consulta.Replace("@Filial", " AND tbVendas_Linhas.byFilial=" + idFilial.ToString());
            }
            else
            {
                consulta = consulta.Replace("@Filial", "");
            }
            // In this method the @Cliente marker carries a filter on tbArtigos_Grupos.teDescricao,
            // with quotes in the group name doubled.
            if (!string.IsNullOrEmpty(grupo))
            {
                consulta = consulta.Replace("@Cliente", " AND tbArtigos_Grupos.teDescricao='" + grupo.Replace("'", "''") + "'");
            }
            else
            {
                consulta = consulta.Replace("@Cliente", "");
            }

            // The count wraps the text before ORDER BY is added, because SQL Server rejects ORDER
            // BY inside a derived table without TOP or OFFSET. The count therefore matches the
            // filtered, unpaged row set.
            string consultaContagem = "SELECT COUNT(*) FROM (" + consulta + ") AS CountQuery";

            // OFFSET and FETCH below require this ORDER BY, and t3.Data must be a column the
            // template exposes.
            consulta += "ORDER BY t3.Data ";
            
            totalRegistos = 0;
            if (pagina > 0 && numeroRegistos > 0)
            {
                // Converts the 1-based page to a row offset. Page 3 with 20 rows gives pagina 2
                // and offset 40, producing OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY.
                pagina--;
                int offset = pagina * numeroRegistos;

                consulta += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);

                // Runs the count through the single-argument GetRegistos overload and parses the
                // first cell of the first row as the total.
                DataSet resTotal = coneccao.GetRegistos(consultaContagem);
                totalRegistos = int.Parse(resTotal.Tables[0].Rows[0].ItemArray[0].ToString());

            }

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();

            var res = coneccao.GetRegistos(consulta, param).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseVendasGrupoModel(tabela)).ToList();

            return res;
        }

        /// <summary>
        /// Builds the cost report over the date range, with the end date extended to 23:59:59. No
        /// document or branch filter is applied.
        /// </summary>
        public List<AnaliseVendasCustoModel> GetAnaliseVendasCustos(DateTime dataDe, DateTime dataAte, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd 23:59:59"));

            var res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseVendasCustoModel(tabela)).ToList();
            return res;
        }

        /// <summary>
        /// Uses the same substitutions as GetAnaliseVendasCustos, mapped to
        /// AnaliseVendasSubFamiliasModel.
        /// </summary>
        public List<AnaliseVendasSubFamiliasModel> GetAnaliseVendasSubFamiliasCustos(DateTime dataDe, DateTime dataAte, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd 23:59:59"));

            var res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseVendasSubFamiliasModel(tabela)).ToList();
            return res;
        }
    }
}
