using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMotivos_Isencao_IVA_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        /// <summary>
        /// teCodigo is independent of inCodigo. The class keeps both and never derives one from the
        /// other.
        /// </summary>
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbMotivos_Isencao_IVA_Model()
        {
            inCodigo = 0;
            teCodigo = "";
            teDescricao = "";
        }

        public tbMotivos_Isencao_IVA_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teCodigo = linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
