/*
 * Maps one row of a code, description, colour text and flag into a plain object, starting from
 * fixed defaults and overwriting each field only when the row supplies a non-null value.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViatura_Propostas_Estados_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCor { get; set; }
        public bool loInterno { get; set; }
        #endregion

        #region Construtores
        public tbViatura_Propostas_Estados_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teCor = "";
            loInterno = false;
        }

        /// <summary>
        /// Chaining to this() means a column absent from the table or holding DBNull keeps its
        /// default instead of throwing.
        /// </summary>
        public tbViatura_Propostas_Estados_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
            if (linha.Table.Columns.Contains("teDescricao") && linha["teDescricao"] != DBNull.Value) teDescricao = linha["teDescricao"].ToString();
            if (linha.Table.Columns.Contains("teCor") && linha["teCor"] != DBNull.Value) teCor = linha["teCor"].ToString();
            // Convert.ToBoolean turns a bit value 1 into true and 0 into false.
            if (linha.Table.Columns.Contains("loInterno") && linha["loInterno"] != DBNull.Value) loInterno = Convert.ToBoolean(linha["loInterno"]);
        }
        #endregion
    }
}
