/*
 * Holds one timed entry: inFuncionario, a document number and type, inArtigo, inOperacao, start
 * and end instants, a decimal nuTempo, an integration code, a loServico_Linha flag and an
 * occupation reason code. nuTempo is stored on its own and is never derived from dhInicio and
 * dhFim, so whoever fills the record must keep the three consistent. It is built either with
 * defaults or from a DataRow with matching column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTempos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inFuncionario { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inArtigo { get; set; }
        public int inOperacao { get; set; }
        public DateTime dhInicio { get; set; }
        public DateTime dhFim { get; set; }
        public decimal nuTempo { get; set; }
        public int inIntegracao { get; set; }
        public string teDocumento_Tipo { get; set; }
        public bool loServico_Linha { get; set; }
        public int inMotivo_Ocupacao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Both instants start at the same fixed date and nuTempo at zero, so an unfilled entry
        /// describes a zero-length interval.
        /// </summary>
        public tbTempos_Model()
        {
            inCodigo = 0;
            inFuncionario = 0;
            inDocumento_Numero = 0;
            inArtigo = 0;
            inOperacao = 0;
            dhInicio = DateTime.Parse("1980-01-01");
            dhFim = DateTime.Parse("1980-01-01");
            nuTempo = 0;
            inIntegracao = 0;
            teDocumento_Tipo = "";
            loServico_Linha = false;
            inMotivo_Ocupacao = 0;
        }

        /// <summary>
        /// dhInicio and dhFim go through Convert.ToDateTime, which passes a DateTime column value
        /// unchanged and throws on DBNull, so a row with a null dhFim cannot be loaded through this
        /// constructor.
        /// </summary>
        public tbTempos_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inFuncionario = Convert.ToInt32(linha["inFuncionario"]);
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            inArtigo = Convert.ToInt32(linha["inArtigo"]);
            inOperacao = Convert.ToInt32(linha["inOperacao"]);
            dhInicio = Convert.ToDateTime(linha["dhInicio"]);
            dhFim = Convert.ToDateTime(linha["dhFim"]);
            nuTempo = Convert.ToDecimal(linha["nuTempo"]);
            inIntegracao = Convert.ToInt32(linha["inIntegracao"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            // A bool column value passes unchanged, and a numeric value reads as true when it is
            // non-zero.
            loServico_Linha = Convert.ToBoolean(linha["loServico_Linha"]);
            inMotivo_Ocupacao = Convert.ToInt32(linha["inMotivo_Ocupacao"]);
        }
        #endregion
    }
}
