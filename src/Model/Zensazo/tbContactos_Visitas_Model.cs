/*
 * Carries one visit row with a code, a contact id, a date and notes, either blank or read from a
 * DataRow with matching column names; an unset date is 1 January 1900 in both cases.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbContactos_Visitas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inContacto { get; set; }
        public DateTime dhData { get; set; }
        public string teObservacoes { get; set; }
        #endregion

        #region Construtores
        public tbContactos_Visitas_Model()
        {
            inCodigo = 0;
            inContacto = 0;
            dhData = new DateTime(1900, 1, 1);
            teObservacoes = "";
        }

        public tbContactos_Visitas_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inContacto = linha["inContacto"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inContacto"]);
            dhData = linha["dhData"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData"]);
            // No DBNull check is needed here, because DBNull.Value.ToString() returns an empty
            // string, so a null note ends up equal to the default.
            teObservacoes = linha["teObservacoes"].ToString();
        }
        #endregion
    }
}
