/*
 * Maps one DataRow with the columns inNumerador, teCodigo, teFiliais_Numeradores, teNumExterno and
 * teDescricao into a plain object. A database NULL becomes 0 or an empty string, so these
 * properties never hold DBNull or null after construction.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliDocumentos_Model
    {
        #region Propriedades
        public int inNumerador { get; set; }
        public string teCodigo { get; set; }
        public string teFiliais_Numeradores { get; set; }
        public string teNumExterno { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Gives the same values an all-NULL row would produce, so a blank instance matches one
        /// loaded from empty columns.
        /// </summary>
        public tbCCCliDocumentos_Model()
        {
            inNumerador = 0;
            teCodigo = "";
            teFiliais_Numeradores = "";
            teNumExterno = "";
            teDescricao = "";
        }

        /// <summary>
        /// The DataRow indexer throws ArgumentException if any of the five columns is missing from
        /// the row's table.
        /// </summary>
        public tbCCCliDocumentos_Model(DataRow linha)
        {
            inNumerador = linha["inNumerador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumerador"]);
            teCodigo = linha["teCodigo"] == DBNull.Value ? "" : linha["teCodigo"].ToString();
            teFiliais_Numeradores = linha["teFiliais_Numeradores"] == DBNull.Value ? "" : linha["teFiliais_Numeradores"].ToString();
            teNumExterno = linha["teNumExterno"] == DBNull.Value ? "" : linha["teNumExterno"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
        }
        #endregion
    }
}
