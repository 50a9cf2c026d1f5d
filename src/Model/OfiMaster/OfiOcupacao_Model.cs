/*
 * Copies inCodigo, teDescricao, teCor and webOrdem from a DataRow, parsing the two integers from
 * text.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiOcupacao_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCor { get; set; }
        public int webOrdem { get; set; }
        #endregion

        #region Construtores
        public OfiOcupacao_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            teCor = linha["teCor"].ToString();
            // webOrdem must hold a whole number, because DBNull or a fractional text such as 2.5
            // makes int.Parse throw FormatException.
            webOrdem = int.Parse(linha["webOrdem"].ToString());
        }
        #endregion
    }
}
