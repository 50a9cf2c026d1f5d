/*
 * Looks up sales document headers in tbVendas_Cabecalhos and maps each row to
 * tbWeb_DDocumentos_Model. Both public methods start from QueryPrincipal, which caps results at
 * ten rows and already ends in a WHERE. Each appends its optional filters with their parameters
 * and runs the query once through the Connection built in the constructor. They differ in how the
 * document number is matched: by equality in DevolveRegistos, by substring in
 * DevolveRegistos_ByNumeroDocumento, which also has no requisicao filter.
 */
using static Dal.Connection;
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Devolucoes
{
    /// <summary>
    /// Dal para os cabeçalhos dos documentos de venda
    /// </summary>
    public class tbWeb_DDocumentos_Dal
    {
        private Connection coneccao;

        /// <summary>
        /// Dal das Devoluções
        /// </summary>
        /// <param name="bd">Base de dados a utilizar</param>
        public tbWeb_DDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// TOP 10 with no ORDER BY means that, when more than ten headers match, which ten come
        /// back is not defined. isnull gives 0 for missing numeric columns.
        /// </summary>
        internal string QueryPrincipal()
        {
            string sql = "";

            sql += " SELECT TOP 10";
            sql += "       isnull(teDocumento_Tipo, '') TipoDocumento ";
            sql += "      ,isnull(inDocumento_Numero, 0) NumeroDocumento ";
            sql += "      ,isnull(byTipo, 0) ByTipo";
            sql += "      ,isnull(inEntidade, 0) Cliente";
            sql += "      ,isnull(dhData_Emissao, 0) DataEmissao";
            sql += "      ,isnull(teRequisicao, 0) Requisicao";
            sql += " FROM tbVendas_Cabecalhos (nolock) ";
            sql += " WHERE inDocumento_Numero > 0 ";

            return sql;
        }

        #region Métodos

        /// <summary>
        /// Obter registos
        /// </summary>
        public List<tbWeb_DDocumentos_Model> DevolveRegistos(List<string> tipoDocumentos, string inDocumento_Numero, string tipoDocumento, DateTime dataEmissao, int idCliente, string requisicao)
        {
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sql = QueryPrincipal();

            string s = "";
            // One @listaTipoN parameter per type inside an IN list; an empty list leaves the type
            // unfiltered.
            if (tipoDocumentos.Any())
            {
                s += " AND teDocumento_Tipo IN (";
                int i = 0;
                foreach (var item in tipoDocumentos)
                {
                    s += "@listaTipo" + i + ",";
                    p.Add(new ParametrosSql("@listaTipo" + i, item));
                    i++;
                }
                sql += s.Substring(0, s.Length - 1) + ") ";
            }

            // The number arrives as a string parameter and is compared by equality; null or empty
            // skips the filter.
            if (!string.IsNullOrEmpty(inDocumento_Numero))
            {
                p.Add(new ParametrosSql("@numeroDocumento", inDocumento_Numero));
                sql += "   AND tbVendas_Cabecalhos.inDocumento_Numero = @numeroDocumento";
            }
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                p.Add(new ParametrosSql("@tipoDocumento", tipoDocumento));
                sql += "   AND tbVendas_Cabecalhos.teDocumento_Tipo = @tipoDocumento";
            }
            if (dataEmissao != DateTime.MinValue)
            {
                // Writes the date with InvariantCulture in ISO form with a T separator, keeping
                // headers issued on or after it.
                sql += " AND tbVendas_Cabecalhos.dhData_Emissao >= '" + dataEmissao.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
            }
            if (idCliente > 0)
            {
                sql += string.Format($" AND tbVendas_Cabecalhos.inEntidade = {idCliente}");
            }
            // Requisition must match exactly; null or empty skips the filter.
            if (!string.IsNullOrEmpty(requisicao))
            {
                p.Add(new ParametrosSql("@requisicao", requisicao));
                sql += "   AND tbVendas_Cabecalhos.teRequisicao = @requisicao";
            }

            var tabela = coneccao.GetRegistos(sql, p).Tables[0];
            List<tbWeb_DDocumentos_Model> retorno = (from DataRow tabela1 in tabela.AsEnumerable() select new tbWeb_DDocumentos_Model(tabela1)).ToList();
            return retorno;
        }

        /// <summary>
        /// Obter registos
        /// </summary>
        public List<tbWeb_DDocumentos_Model> DevolveRegistos_ByNumeroDocumento(List<string> tipoDocumentos, string inDocumento_Numero, string tipoDocumento, DateTime dataEmissao, int idCliente)
        {
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sql = QueryPrincipal();

            string s = "";
            if (tipoDocumentos.Any())
            {
                s += " AND teDocumento_Tipo IN (";
                int i = 0;
                foreach (var item in tipoDocumentos)
                {
                    s += "@listaTipo" + i + ",";
                    p.Add(new ParametrosSql("@listaTipo" + i, item));
                    i++;
                }
                sql += s.Substring(0, s.Length - 1) + ") ";
            }

            if (!string.IsNullOrEmpty(inDocumento_Numero))
            {
                p.Add(new ParametrosSql("@numeroDocumento", inDocumento_Numero));
                // The number is matched as text with % on both sides, so "12" also finds 112 or
                // 1205; with the TOP 10 cap only the first ten such headers come back.
                sql += "   AND tbVendas_Cabecalhos.inDocumento_Numero like '%' + @numeroDocumento + '%'";
            }
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                p.Add(new ParametrosSql("@tipoDocumento", tipoDocumento));
                sql += "   AND tbVendas_Cabecalhos.teDocumento_Tipo = @tipoDocumento";
            }
            if (dataEmissao != DateTime.MinValue)
            {
                // Same inclusive lower bound on the issue date as in DevolveRegistos.
                sql += " AND tbVendas_Cabecalhos.dhData_Emissao >= '" + dataEmissao.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
            }
            if (idCliente > 0)
            {
                sql += string.Format($" AND tbVendas_Cabecalhos.inEntidade = {idCliente}");
            }

            var tabela = coneccao.GetRegistos(sql, p).Tables[0];
            List<tbWeb_DDocumentos_Model> retorno = (from DataRow tabela1 in tabela.AsEnumerable() select new tbWeb_DDocumentos_Model(tabela1)).ToList();
            return retorno;
        }

        #endregion
    }
}
