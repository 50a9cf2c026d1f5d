/*
 * Copies the teCodigo, teDescricao and Total columns of a DataRow into an object whose property
 * names drop the te prefix.
 */
using System;
using System.Data;

namespace Model.Notificacoes
{
    public class VendasDocumentoModel
    {
        #region Propriedades
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public VendasDocumentoModel(DataRow linha)
        {
            Codigo = linha["teCodigo"].ToString();
            Descricao = linha["teDescricao"].ToString();
            // A null Total becomes 0 instead of throwing in Convert.ToDecimal.
            Total = linha["Total"] is DBNull ? 0 : Convert.ToDecimal(linha["Total"]);
        }
        #endregion
    }
}
