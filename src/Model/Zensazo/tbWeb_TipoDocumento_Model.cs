/*
 * Holds one record of teDesignacao and teObservacao with creation and change audit fields. It
 * starts empty or is copied from a DataRow that must carry all seven columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_TipoDocumento_Model
    {
        #region Propriedades
        public int inId { get; set; }
        public string teDesignacao { get; set; }
        public string teObservacao { get; set; }
        public string teUtilizadorCriacao { get; set; }
        public DateTime dhDataCriacao { get; set; }
        public string teUtilizadorAlteracao { get; set; }
        public DateTime dhDataAlteracao { get; set; }
        #endregion

        #region Construtores
        public tbWeb_TipoDocumento_Model()
        {
            inId = 0;
            teDesignacao = "";
            teObservacao = "";
            teUtilizadorCriacao = "";
            dhDataCriacao = DateTime.Parse("1980-01-01");
            teUtilizadorAlteracao = "";
            dhDataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// Each value goes through ToString first. The text columns accept DBNull as an empty
        /// string, but a DBNull in inId or in either date makes the parse throw, so both audit
        /// dates must be filled in the row.
        /// </summary>
        public tbWeb_TipoDocumento_Model(DataRow linha)
        {
            inId = int.Parse(linha["inId"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
            teObservacao = linha["teObservacao"].ToString();
            teUtilizadorCriacao = linha["teUtilizadorCriacao"].ToString();
            // DateTime.Parse reads the text in the current culture, the same culture that ToString
            // used to write it for a DateTime column.
            dhDataCriacao = DateTime.Parse(linha["dhDataCriacao"].ToString());
            teUtilizadorAlteracao = linha["teUtilizadorAlteracao"].ToString();
            dhDataAlteracao = DateTime.Parse(linha["dhDataAlteracao"].ToString());
        }
        #endregion
    }
}
