/*
 * Holds one check-up document line, keyed by DocNumero and DocTipo, with an item id, a
 * description, an int Valor1, a string Valor2 and audit fields. It can be built empty, or from a
 * DataRow where each DBNull becomes 0, empty text or DateTime.MinValue.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpLin_Model
    {
        #region Propriedades
        public int DocNumero { get; set; }
        public string DocTipo { get; set; }
        public int IdCheckUpItem { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Valor1 is an int and Valor2 is a string. They are filled separately, and neither is
        /// derived from the other.
        /// </summary>
        public int Valor1 { get; set; }
        public string Valor2 { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// DocNumero, IdCheckUpItem and Valor1 are left at 0 because they are not assigned.
        /// </summary>
        public tbWeb_DocumentoCheckUpLin_Model()
        {
            DocTipo = "";
            Descricao = "";
            Valor2 = "";
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        public tbWeb_DocumentoCheckUpLin_Model(DataRow linha)
        {
            DocNumero = linha["DocNumero"] is DBNull ? 0 : Convert.ToInt32(linha["DocNumero"]);
            DocTipo = linha["DocTipo"].ToString();
            IdCheckUpItem = linha["IdCheckUpItem"] is DBNull ? 0 : Convert.ToInt32(linha["IdCheckUpItem"]);
            Descricao = linha["Descricao"].ToString();
            // A DBNull Valor1 and a stored 0 both give 0 here, so the two cannot be told apart
            // afterwards.
            Valor1 = linha["Valor1"] is DBNull ? 0 : Convert.ToInt32(linha["Valor1"]);
            Valor2 = linha["Valor2"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            // A DBNull date becomes DateTime.MinValue, while the empty constructor uses 1 January
            // 1980.
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
