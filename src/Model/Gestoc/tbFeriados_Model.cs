/*
 * Holds a dated entry with a description and a code, built either with defaults or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFeriados_Model
    {
        #region Propriedades
        public DateTime dhData_Feriado { get; set; }
        public string teDescricao { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        public tbFeriados_Model()
        {
            // 1900-01-01 is the date used here and also by the DataRow constructor for a null
            // column. Both paths therefore give the same value when no date is known.
            dhData_Feriado = new DateTime(1900, 1, 1);
            teDescricao = "";
            inCodigo = 0;
        }

        public tbFeriados_Model(DataRow linha)
        {
            dhData_Feriado = linha["dhData_Feriado"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Feriado"]);
            teDescricao = linha["teDescricao"].ToString();
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
