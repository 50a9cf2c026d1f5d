/*
 * Totals the net value of the sales headers issued on one calendar day. The totals are grouped by
 * document type code and description, and each group becomes a VendasDocumentoModel.
 */
using Model.Notificacoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Notificacoes
{
    public class VendasDal
    {
        //FAZER A LIGAÇÃO A BASE DE DADOS
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public VendasDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }


        public List<VendasDocumentoModel> DevolveVendasDocumento(DateTime data)
        {
            string SQLQuery = "";

            SQLQuery = "select " +
                 "     tbCCCliDocumentos.teCodigo, " +
                 "     tbCCCliDocumentos.teDescricao, " +
                 "     SUM(tbVendas_Cabecalhos.moTotal_Liquido) 'Total' " +
                 " from tbVendas_Cabecalhos " +
                 "     inner join tbCCCliDocumentos on tbVendas_Cabecalhos.teDocumento_Tipo= tbCCCliDocumentos.teCodigo " +
                 " where dhData_Emissao>='" + data.ToString("yyyy-MM-dd") + "' and dhData_Emissao<='" + data.ToString("yyyy-MM-dd") + " 23:59:59' " +
                 " group by tbCCCliDocumentos.teCodigo,tbCCCliDocumentos.teDescricao";

            List<VendasDocumentoModel> returnData = coneccao.GetRegistos(SQLQuery, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable().Select(tabela => new VendasDocumentoModel(tabela)).ToList();

            return returnData;
        }

    }
}
