/*
 * Holds a guide number, an article code, a description and a decimal quantity, created empty or
 * from a DataRow with the same column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTemposHorasTrabalhadas_Model
    {
        #region Propriedades
        public int inGuia_Numero { get; set; }
        public int inArtigo { get; set; }
        public string teDescricao { get; set; }
        public decimal nuQuantidade { get; set; }
        #endregion

        #region Construtores
        public tbTemposHorasTrabalhadas_Model()
        {
            inGuia_Numero = 0;
            inArtigo = 0;
            teDescricao = "";
            nuQuantidade = 0;
        }

        /// <summary>
        /// Only teDescricao survives a DBNull. The three numeric columns throw from Convert when
        /// null, and an integer value beyond the int range throws OverflowException.
        /// </summary>
        public tbTemposHorasTrabalhadas_Model(DataRow linha)
        {
            inGuia_Numero = Convert.ToInt32(linha["inGuia_Numero"]);
            inArtigo = Convert.ToInt32(linha["inArtigo"]);
            teDescricao = linha["teDescricao"].ToString();
            nuQuantidade = Convert.ToDecimal(linha["nuQuantidade"]);
        }
        #endregion
    }
}
