/*
 * Holds a record with a teMatricula, two dates, an operator id and name, start and end kilometre
 * counts, byFilial, observations and a loAtivo flag. The parameterless constructor gives zeros,
 * empty strings, 1980-01-01 dates and loAtivo false. The DataRow constructor parses each number
 * and date from the column text and converts loAtivo from the boxed value.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Web_Viaturas_Manutencoes_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public string teMatricula { get; set; }
        public DateTime dhDataSaida { get; set; }
        public DateTime dhDataEntrada { get; set; }
        public int byOperador { get; set; }
        public string teOperador { get; set; }
        public int inKmInicio { get; set; }
        public int inKmFim { get; set; }
        public int byFilial { get; set; }
        public string teObservacoes_Manutencao { get; set; }
        public bool loAtivo { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Manutencoes_Model()
        {
            inRegisto = 0;
            teMatricula = "";
            // dhDataSaida and dhDataEntrada both start at midnight on 1980-01-01, so a new object
            // has two equal dates.
            dhDataSaida = DateTime.Parse("1980-01-01");
            dhDataEntrada = DateTime.Parse("1980-01-01");
            byOperador = 0;
            teOperador = "";
            inKmInicio = 0;
            inKmFim = 0;
            byFilial = 0;
            teObservacoes_Manutencao = "";
            loAtivo = false;
        }

        public Web_Viaturas_Manutencoes_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            dhDataSaida = DateTime.Parse(linha["dhDataSaida"].ToString());
            dhDataEntrada = DateTime.Parse(linha["dhDataEntrada"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            teOperador = linha["teOperador"].ToString();
            // inKmInicio and inKmFim are read independently, and nothing checks that inKmFim is at
            // least inKmInicio. For example, 1200 and 1000 are both accepted.
            inKmInicio = int.Parse(linha["inKmInicio"].ToString());
            inKmFim = int.Parse(linha["inKmFim"].ToString());
            byFilial = int.Parse(linha["byFilial"].ToString());
            teObservacoes_Manutencao = linha["teObservacoes_Manutencao"].ToString();
            // Convert.ToBoolean throws InvalidCastException on DBNull, so loAtivo must be
            // non-null.
            loAtivo = Convert.ToBoolean(linha["loAtivo"]);
        }
        #endregion
    }
}
