/*
 * Builds an object from a DataRow with three text columns, an integer byFilial and a boolean
 * loInterna.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Viatura_Model
    {
        #region Propriedades
        public string teMatricula { get; set; }
        public string teMarca { get; set; }
        public string teModelo { get; set; }
        public int byFilial { get; set; }
        public bool loInterna { get; set; }
        #endregion

        #region Construtores
        public Viatura_Model(DataRow linha)
        {
            teMatricula = linha["teMatricula"].ToString();
            teMarca = linha["teMarca"].ToString();
            teModelo = linha["teModelo"].ToString();
            byFilial = int.Parse(linha["byFilial"].ToString());
            // loInterna is converted from the boxed value, so a bit or numeric column works and
            // non-zero is true. DBNull throws InvalidCastException.
            loInterna = Convert.ToBoolean(linha["loInterna"]);
        }
        #endregion
    }
}
