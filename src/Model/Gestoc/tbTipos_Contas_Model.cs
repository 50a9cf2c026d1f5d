/*
 * Holds a code, a description and a Total count, either zeroed or read from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTipos_Contas_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbTipos_Contas_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            Total = 0;
        }

        public tbTipos_Contas_Model(DataRow linha)
        {
            byCodigo = Convert.ToInt32(linha["byCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // The row must carry a Total column, and a null there throws rather than reading as
            // zero.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
