/*
 * Lists sales document headers by appending filter, ordering and paging clauses to the end of a
 * SQL template file, then running the result through the Connection created in the constructor.
 * The template must end at a point where further AND conditions are valid, and its rows must carry
 * an integer Total column that becomes totalRegistos. Each filter applies only when its argument
 * is set: a non-empty list, a positive number, a non-empty string, both dates of a pair not
 * MinValue, or a non-null fechado.
 */
namespace Dal.PortalGestao
{
    using Model.PortalGestao;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class VendasCabecalhosDal
    {
        private Connection coneccao;
        public VendasCabecalhosDal(string bd)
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

        public List<VendasCabecalhosModel> DevolveRegistos(int numeroDocumento, List<string> tipoDocumento, string matricula, int filial, int estado, out int totalRegistos, DateTime dataDe, DateTime dataAte, DateTime dataInicio, DateTime dataFim, int inCanalVenda, bool? fechado, int idPagina, int nRegistos, string ficheiro)
        {
            string consulta = QueryPrincipal(ficheiro);
     
          

            if (tipoDocumento.Any())
            {
                // Codes become 'A','B', with inner quotes doubled, before they go into the IN
                // list.
                var ficheiro_recolhido = "'" + string.Join("','", tipoDocumento.Select(d => (d ?? "").Replace("'", "''"))) + "'";
                consulta += string.Format("      AND tbVendas_Cabecalhos.teDocumento_Tipo in ( {0} )", ficheiro_recolhido);
            }
            if (numeroDocumento > 0)
            {
                consulta += string.Format("      AND inDocumento_Numero = {0}", numeroDocumento);
            }
            if (!string.IsNullOrEmpty(matricula))
            {
                consulta += string.Format(" AND teProcesso = '{0}'", matricula.Replace("'", "''"));
            }
            // Filters on issue date over whole days, from 00:00:00 of dataDe to 23:59:59 of
            // dataAte.
            if (dataDe != DateTime.MinValue && dataAte != DateTime.MinValue)
            {
                consulta += string.Format(" AND tbVendas_Cabecalhos.dhData_Emissao between '" + dataDe.ToString("yyyy-MM-dd") + " 00:00:00' and '" + dataAte.ToString("yyyy-MM-dd") + " 23:59:59' ");
            }
            // Unlike the issue-date range, this pair bounds two columns: dhData_Inicio from
            // dataInicio and dhData_Fim up to dataFim.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                consulta += string.Format(" AND tbVendas_Cabecalhos.dhData_Inicio >= '" + dataInicio.ToString("yyyy-MM-dd") + " 00:00:00' and tbVendas_Cabecalhos.dhData_Fim <= '" + dataFim.ToString("yyyy-MM-dd") + " 23:59:59' ");
            }
            if (filial > 0)
            {
                consulta += string.Format(" AND tbVendas_Cabecalhos.byFilial ={0} ", filial);
            }
            if (inCanalVenda > 0)
            {
                consulta += string.Format(" AND tbVendas_Cabecalhos.inCanal_Venda ={0} ", inCanalVenda);
            }
            if (estado > 0)
            {
                consulta += string.Format(" AND tbVendas_Cabecalhos.inestado ={0} ", estado);
            }
            // A null value applies no closing filter. True keeps headers with a non-empty
            // teFecho_Tipo, and false keeps those with an empty one.
            if (fechado != null)
            {
                if (fechado.Value)
                {
                    consulta += string.Format(" AND tbVendas_Cabecalhos.teFecho_Tipo != '' ");
                }
                else
                {
                    consulta += string.Format(" AND tbVendas_Cabecalhos.teFecho_Tipo = '' ");
                }

            }

            // Sorts ascending by start date and then descending by document number, since DESC
            // applies only to inDocumento_Numero. The OFFSET clause below requires this ordering.
            consulta += "ORDER BY tbVendas_Cabecalhos.dhdata_Inicio,inDocumento_Numero DESC ";

            // idPagina counts from 1, and SQL Server computes the offset. idPagina 3 with
            // nRegistos 25 writes OFFSET 2*25 ROWS, skipping 50 rows. Unless both values are
            // positive, all rows are returned.
            if (idPagina > 0 && nRegistos > 0)
            {
                consulta += string.Format(" OFFSET {0}*{1} ROWS FETCH NEXT {1} ROWS ONLY", idPagina - 1, nRegistos);
            }

           
            DataSet res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>());
            // Total is read from the first returned row, so a page past the end yields 0.
            // Field<int> throws if that column is null or not an int.
            totalRegistos = res.Tables[0].Rows.Count > 0 ? int.Parse(res.Tables[0].Rows[0].Field<int>("Total").ToString()) : 0;

            return res.Tables[0].AsEnumerable().Select(tabela => new VendasCabecalhosModel(tabela)).ToList();

        }

    }
}
