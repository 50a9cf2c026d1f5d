using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMarcas_Descontos_Model
    {
        #region Propriedades
        /// <summary>
        /// The code here is text rather than an integer. An empty teCodigo is what the
        /// parameterless constructor produces.
        /// </summary>
        public string teCodigo { get; set; }
        public int inMarca { get; set; }
        public string teMarca { get; set; }
        public decimal nuDesconto { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbMarcas_Descontos_Model()
        {
            teCodigo = "";
            inMarca = 0;
            teMarca = "";
            nuDesconto = 0;
            Total = 0;
        }

        public tbMarcas_Descontos_Model(DataRow linha)
        {
            teCodigo = linha["teCodigo"].ToString();
            inMarca = Convert.ToInt32(linha["inMarca"]);
            teMarca = linha["teMarca"].ToString();
            nuDesconto = Convert.ToDecimal(linha["nuDesconto"]);
            // The Total column must be present in the row and non-null; the other text fields
            // would tolerate DBNull.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
