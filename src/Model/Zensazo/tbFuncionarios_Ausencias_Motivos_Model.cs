/*
 * Holds a code, teDescricao and teCor, built blank or from a DataRow with those three columns;
 * DBNull yields 0 or an empty string.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Ausencias_Motivos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCor { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Ausencias_Motivos_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teCor = "";
        }

        public tbFuncionarios_Ausencias_Motivos_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            teCor = linha["teCor"].ToString();
        }
        #endregion
    }
}
