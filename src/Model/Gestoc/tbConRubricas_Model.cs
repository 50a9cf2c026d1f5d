/*
 * Holds one record of 18 typed properties, given fixed fallbacks by the parameterless constructor
 * or copied from a DataRow by the second constructor. Numeric and flag columns are checked against
 * DBNull.Value before Convert is called. The six text columns are read with ToString alone, which
 * still yields an empty string for a null because DBNull.ToString returns one. As a result,
 * neither constructor leaves a string null for a database null.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbConRubricas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int byFamilia { get; set; }
        public string teFamDescricao { get; set; }
        public bool loCredito { get; set; }
        public bool loDebito { get; set; }
        public string teEntidade_Tipo { get; set; }
        public int inEntidade_Numero { get; set; }
        public int byEntidade_Pendente { get; set; }
        public int byFuncionario_Pendente { get; set; }
        public int byLiquidacao { get; set; }
        /// <summary>
        /// nuIva_Taxa is a decimal that falls back to 0 when the column is null, the same as a
        /// stored zero.
        /// </summary>
        public decimal nuIva_Taxa { get; set; }
        public string teConta { get; set; }
        public bool loResumo_Nao_Aparece { get; set; }
        public int inGrupo { get; set; }
        public bool loInterna { get; set; }
        /// <summary>
        /// tePrefixo and teSufixo are held exactly as loaded; nothing here combines them with other
        /// values.
        /// </summary>
        public string tePrefixo { get; set; }
        public string teSufixo { get; set; }
        #endregion

        #region Construtores
        public tbConRubricas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            byFamilia = 0;
            teFamDescricao = "";
            loCredito = false;
            loDebito = false;
            teEntidade_Tipo = "";
            inEntidade_Numero = 0;
            byEntidade_Pendente = 0;
            byFuncionario_Pendente = 0;
            byLiquidacao = 0;
            nuIva_Taxa = 0;
            teConta = "";
            loResumo_Nao_Aparece = false;
            inGrupo = 0;
            loInterna = false;
            tePrefixo = "";
            teSufixo = "";
        }

        public tbConRubricas_Model(DataRow linha)
        {
            // Convert.ToInt32 throws InvalidCastException on DBNull.Value, which is why each int
            // and flag column is tested first. Fractional values round half to even, so 2.5 gives
            // 2.
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            byFamilia = linha["byFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFamilia"]);
            teFamDescricao = linha["teFamDescricao"].ToString();
            // loCredito and loDebito are read independently, so the model allows both to be true
            // or both to be false.
            loCredito = linha["loCredito"] == DBNull.Value ? false : Convert.ToBoolean(linha["loCredito"]);
            loDebito = linha["loDebito"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDebito"]);
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            inEntidade_Numero = linha["inEntidade_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntidade_Numero"]);
            byEntidade_Pendente = linha["byEntidade_Pendente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byEntidade_Pendente"]);
            byFuncionario_Pendente = linha["byFuncionario_Pendente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFuncionario_Pendente"]);
            byLiquidacao = linha["byLiquidacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byLiquidacao"]);
            nuIva_Taxa = linha["nuIva_Taxa"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuIva_Taxa"]);
            teConta = linha["teConta"].ToString();
            loResumo_Nao_Aparece = linha["loResumo_Nao_Aparece"] == DBNull.Value ? false : Convert.ToBoolean(linha["loResumo_Nao_Aparece"]);
            inGrupo = linha["inGrupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGrupo"]);
            loInterna = linha["loInterna"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInterna"]);
            tePrefixo = linha["tePrefixo"].ToString();
            teSufixo = linha["teSufixo"].ToString();
        }
        #endregion
    }
}
