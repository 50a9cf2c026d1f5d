using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMarcas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public bool loWeb { get; set; }
        public int inTecdoc { get; set; }
        /// <summary>
        /// inOrdem is only stored here. No sorting by it happens in this class.
        /// </summary>
        public int inOrdem { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbMarcas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            loWeb = false;
            inTecdoc = 0;
            inOrdem = 0;
            Total = 0;
        }

        public tbMarcas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // Convert.ToBoolean turns a numeric 0 into false and any nonzero value into true.
            // DBNull throws InvalidCastException.
            loWeb = Convert.ToBoolean(linha["loWeb"]);
            inTecdoc = Convert.ToInt32(linha["inTecdoc"]);
            inOrdem = Convert.ToInt32(linha["inOrdem"]);
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
