/*
 * Maps an operator row into four properties, accepting rows that lack columns or hold nulls.
 */
using System;
using System.Data;

namespace Model.GestocSistema
{
    public class tbOperadores_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public int byNumero { get; set; }
        public string teNome { get; set; }
        public string teChave { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The ints keep their default 0 here; only the strings are set, so neither is null.
        /// </summary>
        public tbOperadores_Model()
        {
            teNome = "";
            teChave = "";
        }

        public tbOperadores_Model(DataRow linha)
        {
            // Contains is tested first, so an absent column never reaches the indexer. An absent
            // column or DBNull gives 0; otherwise Convert.ToInt32 must succeed.
            byCodigo = !linha.Table.Columns.Contains("byCodigo") || linha["byCodigo"] is DBNull ? 0 : Convert.ToInt32(linha["byCodigo"]);
            byNumero = !linha.Table.Columns.Contains("byNumero") || linha["byNumero"] is DBNull ? 0 : Convert.ToInt32(linha["byNumero"]);
            teNome = linha.Table.Columns.Contains("teNome") ? linha["teNome"].ToString() : "";
            teChave = linha.Table.Columns.Contains("teChave") ? linha["teChave"].ToString() : "";
        }
        #endregion
    }
}
