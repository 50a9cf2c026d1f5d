/*
 * Holds a check-up document header, keyed by DocNumero and DocTipo. It carries Matricula, free
 * text, repair notices, teEncomenda, teQuilometros and meTrabalhos_Efectuar text, plus creation
 * and change audit fields. Build it empty, with all strings blank and dates at 1 January 1980, or
 * from a DataRow. In the row case each DBNull becomes 0, empty text or DateTime.MinValue.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpcab_Model
    {
        #region Propriedades
        public int DocNumero { get; set; }
        public string DocTipo { get; set; }
        public string Matricula { get; set; }
        public string TextoLivre { get; set; }
        public string AvisosReparacao { get; set; }
        public string teEncomenda { get; set; }
        /// <summary>
        /// teQuilometros is text, so numeric checks on it need a parse.
        /// </summary>
        public string teQuilometros { get; set; }
        public string meTrabalhos_Efectuar { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// DocNumero is not assigned and stays 0.
        /// </summary>
        public tbWeb_DocumentoCheckUpcab_Model()
        {
            DocTipo = "";
            Matricula = "";
            TextoLivre = "";
            AvisosReparacao = "";
            teEncomenda = "";
            teQuilometros = "";
            meTrabalhos_Efectuar = "";
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        public tbWeb_DocumentoCheckUpcab_Model(DataRow linha)
        {
            // A DBNull DocNumero becomes 0, the same value as the empty constructor leaves. Each
            // text column goes through ToString(), so a DBNull gives an empty string.
            DocNumero = linha["DocNumero"] is DBNull ? 0 : Convert.ToInt32(linha["DocNumero"]);
            DocTipo = linha["DocTipo"].ToString();
            Matricula = linha["Matricula"].ToString();
            TextoLivre = linha["TextoLivre"].ToString();
            AvisosReparacao = linha["AvisosReparacao"].ToString();
            teEncomenda = linha["teEncomenda"].ToString();
            teQuilometros = linha["teQuilometros"].ToString();
            meTrabalhos_Efectuar = linha["meTrabalhos_Efectuar"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            // DBNull dates become DateTime.MinValue, not the 1 January 1980 used by the empty
            // constructor. Code that checks for an unset date must handle both.
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
