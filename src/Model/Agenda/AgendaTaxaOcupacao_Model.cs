/*
 * Carries one group's occupancy figures from a DataRow: the employee count, the occupied and
 * available minutes, and a rate taken as stored rather than derived here.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class AgendaTaxaOcupacao_Model
    {
        #region Propriedades
        public int Grupo { get; set; }
        public string DescricaoGrupo { get; set; }
        public int Funcionarios { get; set; }
        public int MinutosOcupados { get; set; }
        public int MinutosDisponiveis { get; set; }
        public decimal Taxa { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// NULL numeric columns become 0 and a NULL DescricaoGrupo becomes an empty string;
        /// Convert.ToInt32 rounds a fractional minute count such as 90.5 to 90.
        /// </summary>
        public AgendaTaxaOcupacao_Model(DataRow linha)
        {
            Grupo = linha["Grupo"] is DBNull ? 0 : Convert.ToInt32(linha["Grupo"]);
            DescricaoGrupo = linha["DescricaoGrupo"].ToString();
            Funcionarios = linha["Funcionarios"] is DBNull ? 0 : Convert.ToInt32(linha["Funcionarios"]);
            MinutosOcupados = linha["MinutosOcupados"] is DBNull ? 0 : Convert.ToInt32(linha["MinutosOcupados"]);
            MinutosDisponiveis = linha["MinutosDisponiveis"] is DBNull ? 0 : Convert.ToInt32(linha["MinutosDisponiveis"]);
            Taxa = linha["Taxa"] is DBNull ? 0 : Convert.ToDecimal(linha["Taxa"]);
        }
        #endregion
    }
}
