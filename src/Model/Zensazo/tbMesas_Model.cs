using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMesas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inFilial { get; set; }
        public int inZona { get; set; }
        public bool loAtivo { get; set; }
        #endregion

        #region Construtores
        public tbMesas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            inFilial = 0;
            inZona = 0;
            loAtivo = false;
        }

        /// <summary>
        /// Only teDescricao survives DBNull, as "". The three integers and loAtivo throw on it, and
        /// any missing column throws ArgumentException.
        /// </summary>
        public tbMesas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            inFilial = Convert.ToInt32(linha["inFilial"]);
            inZona = Convert.ToInt32(linha["inZona"]);
            loAtivo = Convert.ToBoolean(linha["loAtivo"]);
        }
        #endregion
    }
}
