/*
 * Reads sales headers that are due for integration and checks whether a given header already
 * exists. Both methods query tbVendas_Cabecalhos through a single Connection created from the
 * database name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.Tornevan;

namespace Dal.Tornevan
{
    public class tbVendasCabecalhos_Dal
    {
        private Connection coneccao;

        public tbVendasCabecalhos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Selects headers of type OR that have non-empty signature data and whose
        /// teCodigo_Identificacao_AT equals today's date as yyyy-MM-dd. Today's date comes from the
        /// local clock at the moment of the call and is written into the text as a literal.
        /// </summary>
        public List<tbVendasCabecalhos_Model> DevolveDocumentosIntegrar()
        {
            //1- query
            string query = "select inDocumento_Numero,teDocumento_Tipo,teProcesso,teAssinatura_Dados,byFilial,byArmazem " +
                 "from tbVendas_Cabecalhos where teDocumento_Tipo='OR' and teAssinatura_Dados!='' and " +
                 "teCodigo_Identificacao_AT='" + DateTime.Now.ToString("yyyy-MM-dd") + "'";

            //2- retorna registos
            return coneccao.GetRegistos(query, new List<ParametrosSql>()).Tables[0].AsEnumerable()
               .Select(tabela => new tbVendasCabecalhos_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns true when at least one header has the given type and a teRequisicao equal to
        /// documento. The match is on the requisition field, not on the document number.
        /// </summary>
        public bool VerificaExite(string tipoDocumento, string documento)
        {
            string query = "select COUNT(*) from tbVendas_Cabecalhos where teDocumento_Tipo=@teDocumento_Tipo" + 
                           " and teRequisicao=@teRequisicao";
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@teDocumento_Tipo", tipoDocumento),
                new ParametrosSql("@teRequisicao", documento)
            };
            return Int32.Parse(coneccao.GetRegistos(query, parametros).Tables[0].Rows[0].ItemArray[0].ToString()) > 0;
        }
    }
}
