/*
 * Holds a short vehicle description: registration, make, model, year, displacement, power, a
 * complementary text field and colour. Only inAno is numeric; it is 0 when the column is DBNull
 * and otherwise parsed with int.Parse.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ViaturasModel
    {
        #region Propriedades
        public string teMatricula { get; set; }
        public string teMarca { get; set; }
        public string teModelo { get; set; }
        public int inAno { get; set; }
        public string teCilindrada { get; set; }
        public string tePotencia { get; set; }
        public string teComplementar_2 { get; set; }
        public string teCor { get; set; }
        #endregion

        #region Construtores
        public ViaturasModel(DataRow linha)
        {
            teMatricula = linha["teMatricula"].ToString();
            teMarca = linha["teMarca"].ToString();
            teModelo = linha["teModelo"].ToString();
            // A year stored as text with extra characters, such as 2004/05, makes int.Parse throw
            // FormatException.
            inAno = linha["inAno"] == DBNull.Value ? 0 : int.Parse(linha["inAno"].ToString());
            teCilindrada = linha["teCilindrada"].ToString();
            tePotencia = linha["tePotencia"].ToString();
            teComplementar_2 = linha["teComplementar_2"].ToString();
            teCor = linha["teCor"].ToString();
        }
        #endregion
    }
}
