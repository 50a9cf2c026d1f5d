/*
 * Builds a small record of three numbers and a flag, either empty by default or read from a
 * DataRow, with DBNull columns mapped to 0 or false.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbArtigoStock_Model
    {
        #region Propriedades
        public int inNumero { get; set; }
        public double nuRequisicoes { get; set; }
        public double nuStock_Real { get; set; }
        public bool loStock { get; set; }
        #endregion

        #region Construtores
        public tbArtigoStock_Model()
        {
            inNumero = 0;
            nuRequisicoes = 0;
            nuStock_Real = 0;
            loStock = false;
        }

        public tbArtigoStock_Model(DataRow linha)
        {
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero"]);
            nuRequisicoes = linha["nuRequisicoes"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuRequisicoes"]);
            nuStock_Real = linha["nuStock_Real"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Real"]);
            // Convert.ToBoolean treats any nonzero number as true and accepts the strings True or
            // False in any case; a string such as 1 throws FormatException.
            loStock = linha["loStock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loStock"]);
        }
        #endregion
    }
}
