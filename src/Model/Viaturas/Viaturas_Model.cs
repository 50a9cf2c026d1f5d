/*
 * Represents one vehicle row with a code, registration, state, linked article, make and model as
 * both id and name, chassis, displacement, type, fuel, branch, sale price, real stock and a Total.
 * Integer and decimal columns are parsed from text with no DBNull guard. Text columns take
 * ToString, which turns DBNull into an empty string. A single null numeric column therefore aborts
 * construction with FormatException.
 */
using System;
using System.Data;

namespace Model.Viaturas
{
    public class Viaturas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        /// <summary>
        /// inEstado is an integer code, and its values are not interpreted in this class.
        /// </summary>
        public int inEstado { get; set; }
        public int inArtigo { get; set; }
        public int inMarca { get; set; }
        public string teMarca { get; set; }
        public int inModelo { get; set; }
        public string teModelo { get; set; }
        public string teChassi { get; set; }
        public string teCilindrada { get; set; }
        public string teTipo { get; set; }
        public string teCombustivel { get; set; }
        public int byFilial { get; set; }
        public decimal moPreco_Venda { get; set; }
        public decimal nuStock_Real { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public Viaturas_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            inEstado = int.Parse(linha["inEstado"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            // The make and model ids are kept beside the teMarca and teModelo names, so both forms
            // come from the same row.
            inMarca = int.Parse(linha["inMarca"].ToString());
            teMarca = linha["teMarca"].ToString();
            inModelo = int.Parse(linha["inModelo"].ToString());
            teModelo = linha["teModelo"].ToString();
            teChassi = linha["teChassi"].ToString();
            teCilindrada = linha["teCilindrada"].ToString();
            teTipo = linha["teTipo"].ToString();
            teCombustivel = linha["teCombustivel"].ToString();
            byFilial = int.Parse(linha["byFilial"].ToString());
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
            nuStock_Real = decimal.Parse(linha["nuStock_Real"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
