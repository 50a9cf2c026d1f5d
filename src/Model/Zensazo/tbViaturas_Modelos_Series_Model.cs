/*
 * Holds a code tied to inMarca and inModelo codes, with a description, a decimal value and
 * teCilindrada text, parsed straight from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Modelos_Series_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inMarca { get; set; }
        public int inModelo { get; set; }
        public string teDescricao { get; set; }
        public decimal moValor_Estimado { get; set; }
        public string teCilindrada { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Modelos_Series_Model()
        {
            inCodigo = 0;
            inMarca = 0;
            inModelo = 0;
            teDescricao = "";
            moValor_Estimado = 0;
            teCilindrada = "";
        }

        /// <summary>
        /// inMarca and inModelo are copied as given; nothing checks that they match an existing
        /// pair.
        /// </summary>
        public tbViaturas_Modelos_Series_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inMarca = int.Parse(linha["inMarca"].ToString());
            inModelo = int.Parse(linha["inModelo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            // Parsed from its current-culture text form; a NULL value throws FormatException,
            // while a NULL teCilindrada simply becomes empty.
            moValor_Estimado = decimal.Parse(linha["moValor_Estimado"].ToString());
            teCilindrada = linha["teCilindrada"].ToString();
        }
        #endregion
    }
}
