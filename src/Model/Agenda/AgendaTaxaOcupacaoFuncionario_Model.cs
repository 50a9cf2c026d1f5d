/*
 * Carries one employee's occupied minutes, available minutes and rate, all read from a DataRow;
 * the rate is taken as stored and is not computed from the minutes here.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class AgendaTaxaOcupacaoFuncionario_Model
    {
        #region Propriedades
        public int Funcionario { get; set; }
        public string NomeFuncionario { get; set; }
        public int MinutosOcupados { get; set; }
        public int MinutosDisponiveis { get; set; }
        public decimal Taxa { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Each NULL numeric column becomes 0, and Taxa is read as a decimal, so a stored value
        /// such as 0.75 keeps its fractional digits.
        /// </summary>
        public AgendaTaxaOcupacaoFuncionario_Model(DataRow linha)
        {
            Funcionario = linha["Funcionario"] is DBNull ? 0 : Convert.ToInt32(linha["Funcionario"]);
            NomeFuncionario = linha["NomeFuncionario"].ToString();
            MinutosOcupados = linha["MinutosOcupados"] is DBNull ? 0 : Convert.ToInt32(linha["MinutosOcupados"]);
            MinutosDisponiveis = linha["MinutosDisponiveis"] is DBNull ? 0 : Convert.ToInt32(linha["MinutosDisponiveis"]);
            Taxa = linha["Taxa"] is DBNull ? 0 : Convert.ToDecimal(linha["Taxa"]);
        }
        #endregion
    }
}
