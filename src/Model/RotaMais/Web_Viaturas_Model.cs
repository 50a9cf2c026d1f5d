/*
 * Carries one record with a registration text, two timestamps, an operator id and name, a time and
 * two kilometre counts, a branch number and three observation texts. The parameterless constructor
 * fills neutral defaults. The DataRow constructor parses each typed column from its text form, so
 * every numeric and date column must be non-null.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Web_Viaturas_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public string teMatricula { get; set; }
        public DateTime dhDataSaida { get; set; }
        public DateTime dhDataEntrada { get; set; }
        public int byOperador { get; set; }
        public string teOperador { get; set; }
        public int inTempo { get; set; }
        public int inKmInicio { get; set; }
        public int inKmFim { get; set; }
        /// <summary>
        /// byFilial is a short, so short.Parse throws OverflowException for a value outside
        /// -32768..32767, such as 40000.
        /// </summary>
        public short byFilial { get; set; }
        public string teObservacoesIniciais { get; set; }
        public string teObservacoesFinais { get; set; }
        public string teObservacoes_Resumo { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Model()
        {
            inRegisto = 0;
            teMatricula = "";
            // Both dates default to 1980-01-01, the same fallback date the Sucata models use for
            // null dates.
            dhDataSaida = DateTime.Parse("1980-01-01");
            dhDataEntrada = DateTime.Parse("1980-01-01");
            byOperador = 0;
            teOperador = "";
            inTempo = 0;
            inKmInicio = 0;
            inKmFim = 0;
            byFilial = 0;
            teObservacoesIniciais = "";
            teObservacoesFinais = "";
            teObservacoes_Resumo = "";
        }

        public Web_Viaturas_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            // DateTime.Parse reads the text that the value's ToString produced in the current
            // culture, so the round trip keeps whole seconds but drops fractional seconds.
            dhDataSaida = DateTime.Parse(linha["dhDataSaida"].ToString());
            dhDataEntrada = DateTime.Parse(linha["dhDataEntrada"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            teOperador = linha["teOperador"].ToString();
            inTempo = int.Parse(linha["inTempo"].ToString());
            inKmInicio = int.Parse(linha["inKmInicio"].ToString());
            inKmFim = int.Parse(linha["inKmFim"].ToString());
            byFilial = short.Parse(linha["byFilial"].ToString());
            // The first two observation columns carry an underscore (teObservacoes_Iniciais) that
            // their property names lack; renaming either side must keep this mapping.
            teObservacoesIniciais = linha["teObservacoes_Iniciais"].ToString();
            teObservacoesFinais = linha["teObservacoes_Finais"].ToString();
            teObservacoes_Resumo = linha["teObservacoes_Resumo"].ToString();
        }
        #endregion
    }
}
