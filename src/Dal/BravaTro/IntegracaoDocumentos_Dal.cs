/*
 * Looks up rows in three tbVendas line tables that point at a given document type and number, and
 * lists the inCodigo values of three tbCompras line tables whose teVenda_Tipo and inVenda_Numero
 * point at a given sale. Every method sends its text through the one Connection built from bd in
 * the constructor. The type goes in as the @tipoDocIntegracao parameter, with null turned into an
 * empty string, and the int number is written straight into the SQL text. The three tbVendas
 * lookups share one column list and the tePosicao test, and differ only in the table and in which
 * two of the Documento, Guia and Encomenda type/number pairs they also check.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.BravaTro;

namespace Dal.BravaTro
{
    public class IntegracaoDocumentos_Dal
    {
        private Connection coneccao;

        public IntegracaoDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns every tbVendas_Linhas row that names the document either inside tePosicao or
        /// through the teGuia_Tipo/inGuia_Numero or teEncomenda_Tipo/inEncomenda_Numero pair; the
        /// three tests are joined by OR, so any one of them is enough. ISNULL gives each column 0
        /// or '' instead of NULL before the row is handed to IntegracaoDocumentos_Model.
        /// </summary>
        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            // tePosicao is matched as text: for type FT and number 12 the patterns are '%FT;12;%'
            // and '%FT;12', so 'FT;12;' anywhere or 'FT;12' at the very end matches, while
            // 'FT;123' matches neither, because the first pattern needs a ';' right after 12 and
            // the second needs the string to end there.
            var query = @"SELECT 
                            ISNULL(inCodigo,0) inCodigo,
                            ISNULL(teDocumento_Tipo,'') teDocumento_Tipo,
                            ISNULL(inDocumento_Numero,0) inDocumento_Numero,
                            ISNULL(tePosicao,'') tePosicao,
                            ISNULL(teGuia_Tipo,'') teGuia_Tipo,
                            ISNULL(inGuia_Numero,0) inGuia_Numero,
                            ISNULL(teEncomenda_Tipo,'') teEncomenda_Tipo,
                            ISNULL(inEncomenda_Numero,0) inEncomenda_Numero
                        FROM tbVendas_Linhas (NOLOCK) " +
                        $"WHERE (tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao};%' OR tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao}') " +
                        $"    OR (teGuia_Tipo=@tipoDocIntegracao AND inGuia_Numero={nrDocIntegracao}) " +
                        $"    OR (teEncomenda_Tipo=@tipoDocIntegracao AND inEncomenda_Numero={nrDocIntegracao})";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            // Tables[0] is read without a check, so a result with no table throws here, while an
            // empty table just gives an empty list.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new IntegracaoDocumentos_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Same lookup on tbVendas_Guias_Linhas; here the pairs tested beside tePosicao are
        /// teDocumento_Tipo/inDocumento_Numero and teEncomenda_Tipo/inEncomenda_Numero.
        /// </summary>
        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasGuiasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            var query = @"SELECT 
                            ISNULL(inCodigo,0) inCodigo,
                            ISNULL(teDocumento_Tipo,'') teDocumento_Tipo,
                            ISNULL(inDocumento_Numero,0) inDocumento_Numero,
                            ISNULL(tePosicao,'') tePosicao,
                            ISNULL(teGuia_Tipo,'') teGuia_Tipo,
                            ISNULL(inGuia_Numero,0) inGuia_Numero,
                            ISNULL(teEncomenda_Tipo,'') teEncomenda_Tipo,
                            ISNULL(inEncomenda_Numero,0) inEncomenda_Numero
                        FROM tbVendas_Guias_Linhas (NOLOCK) " +
                        $"WHERE (tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao};%' OR tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao}') " +
                        $"    OR (teDocumento_Tipo=@tipoDocIntegracao AND inDocumento_Numero={nrDocIntegracao}) " +
                        $"    OR (teEncomenda_Tipo=@tipoDocIntegracao AND inEncomenda_Numero={nrDocIntegracao})";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new IntegracaoDocumentos_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Same lookup on tbVendas_Encomendas_Linhas, testing the Guia and Documento pairs beside
        /// tePosicao.
        /// </summary>
        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasEncomendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            var query = @"SELECT 
                            ISNULL(inCodigo,0) inCodigo,
                            ISNULL(teDocumento_Tipo,'') teDocumento_Tipo,
                            ISNULL(inDocumento_Numero,0) inDocumento_Numero,
                            ISNULL(tePosicao,'') tePosicao,
                            ISNULL(teGuia_Tipo,'') teGuia_Tipo,
                            ISNULL(inGuia_Numero,0) inGuia_Numero,
                            ISNULL(teEncomenda_Tipo,'') teEncomenda_Tipo,
                            ISNULL(inEncomenda_Numero,0) inEncomenda_Numero
                        FROM tbVendas_Encomendas_Linhas (NOLOCK) " +
                        $"WHERE (tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao};%' OR tePosicao LIKE '%'+@tipoDocIntegracao+';{nrDocIntegracao}') " +
                        $"    OR (teGuia_Tipo=@tipoDocIntegracao AND inGuia_Numero={nrDocIntegracao}) " +
                        $"    OR (teDocumento_Tipo=@tipoDocIntegracao AND inDocumento_Numero={nrDocIntegracao})";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new IntegracaoDocumentos_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Returns the inCodigo of each tbCompras_Linhas row whose teVenda_Tipo and inVenda_Numero
        /// equal the given type and number.
        /// </summary>
        public List<int> DevolveLinhasComprasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            var query = @"SELECT ISNULL(inCodigo,0) inCodigo FROM tbCompras_Linhas (NOLOCK) " +
                        $"WHERE teVenda_Tipo=@tipoDocIntegracao AND inVenda_Numero={nrDocIntegracao}";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            var ds = coneccao.GetRegistos(query, parametros);
            // Unlike the tbVendas lookups, a result with no table or no rows gives an empty list
            // instead of failing on Tables[0]; ISNULL means a NULL inCodigo comes back as 0.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                return ds.Tables[0].AsEnumerable().Select(row => row.Field<int>("inCodigo")).ToList();
            }

            return new List<int>();
        }

        /// <summary>
        /// Same as DevolveLinhasComprasLinhasIntegradasVendas, but reading tbCompras_Guias_Linhas.
        /// </summary>
        public List<int> DevolveLinhasComprasGuiasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            var query = @"SELECT ISNULL(inCodigo,0) inCodigo FROM tbCompras_Guias_Linhas (NOLOCK) " +
                        $"WHERE teVenda_Tipo=@tipoDocIntegracao AND inVenda_Numero={nrDocIntegracao}";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            var ds2 = coneccao.GetRegistos(query, parametros);
            if(ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0) {
                return ds2.Tables[0].AsEnumerable().Select(row => row.Field<int>("inCodigo")).ToList();
            }
            return new List<int>();
        }

        /// <summary>
        /// Same again for tbCompras_Encomendas_Linhas.
        /// </summary>
        public List<int> DevolveLinhasComprasEncomendasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            var query = @"SELECT ISNULL(inCodigo,0) inCodigo FROM tbCompras_Encomendas_Linhas (NOLOCK) " +
                        $"WHERE teVenda_Tipo=@tipoDocIntegracao AND inVenda_Numero={nrDocIntegracao}";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@tipoDocIntegracao", tipoDocIntegracao ?? "")
            };

            var ds2 = coneccao.GetRegistos(query, parametros);
            if (ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0) {
                return ds2.Tables[0].AsEnumerable().Select(row => row.Field<int>("inCodigo")).ToList();
            }

            return new List<int>();
        }
    }
}
