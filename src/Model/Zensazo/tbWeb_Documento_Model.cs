/*
 * Holds one document record: designation, notes, format and type codes, a path text, an employee
 * code, an active flag, and separate creation and change stamps. It is filled blank or from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Documento_Model
    {
        #region Propriedades
        public int inId { get; set; }
        public string teDesignacao { get; set; }
        public string teObservacao { get; set; }
        public int inFormatoDocumneto { get; set; }
        public int inTipoDocumento { get; set; }
        /// <summary>
        /// teCaminho is only text, and nothing here checks that it points to an existing file.
        /// </summary>
        public string teCaminho { get; set; }
        public int inFuncionario { get; set; }
        public bool loAtivo { get; set; }
        /// <summary>
        /// Creation and change are each kept as a user text plus a date, and the two pairs are set
        /// independently of each other.
        /// </summary>
        public string teUtilizadorCriacao { get; set; }
        public DateTime dhDataCriacao { get; set; }
        public string teUtilizadorAlteracao { get; set; }
        public DateTime dhDataAlteracao { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Documento_Model()
        {
            inId = 0;
            teDesignacao = "";
            teObservacao = "";
            inFormatoDocumneto = 0;
            inTipoDocumento = 0;
            teCaminho = "";
            inFuncionario = 0;
            loAtivo = false;
            teUtilizadorCriacao = "";
            dhDataCriacao = DateTime.Parse("1980-01-01");
            teUtilizadorAlteracao = "";
            dhDataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// inFormatoDocumneto, inTipoDocumento and inFuncionario must be non-null integers. The
        /// user and text columns turn DBNull into empty strings, while both date columns must hold
        /// parseable dates.
        /// </summary>
        public tbWeb_Documento_Model(DataRow linha)
        {
            inId = int.Parse(linha["inId"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
            teObservacao = linha["teObservacao"].ToString();
            inFormatoDocumneto = int.Parse(linha["inFormatoDocumneto"].ToString());
            inTipoDocumento = int.Parse(linha["inTipoDocumento"].ToString());
            teCaminho = linha["teCaminho"].ToString();
            inFuncionario = int.Parse(linha["inFuncionario"].ToString());
            loAtivo = Convert.ToBoolean(linha["loAtivo"]);
            teUtilizadorCriacao = linha["teUtilizadorCriacao"].ToString();
            dhDataCriacao = DateTime.Parse(linha["dhDataCriacao"].ToString());
            teUtilizadorAlteracao = linha["teUtilizadorAlteracao"].ToString();
            dhDataAlteracao = DateTime.Parse(linha["dhDataAlteracao"].ToString());
        }
        #endregion
    }
}
