/*
 * Holds one restriction record for an entity: suspension and credit flags, a payment condition
 * code, a money limit and a day limit. It is built either with defaults or from a DataRow with
 * matching column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbRestricoes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int byTipo { get; set; }
        public string teEntidade_Tipo { get; set; }
        public int inEntidade { get; set; }
        public bool loSuspenso { get; set; }
        public bool loCredito { get; set; }
        public int byCondicao_Pagamento { get; set; }
        public decimal moLimite_Dinheiro { get; set; }
        public int inLimite_Dias { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Starts with empty text, zero codes and limits, and both flags false.
        /// </summary>
        public tbRestricoes_Model()
        {
            inCodigo = 0;
            byTipo = 0;
            teEntidade_Tipo = "";
            inEntidade = 0;
            loSuspenso = false;
            loCredito = false;
            byCondicao_Pagamento = 0;
            moLimite_Dinheiro = 0;
            inLimite_Dias = 0;
        }

        /// <summary>
        /// Convert.ToBoolean passes a bool column unchanged and reads a numeric value as true when
        /// it is non-zero, but throws on DBNull. The integer conversions also throw on DBNull, and
        /// they round a decimal tie to the even integer, so 2.5 becomes 2.
        /// </summary>
        public tbRestricoes_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            byTipo = Convert.ToInt32(linha["byTipo"]);
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            inEntidade = Convert.ToInt32(linha["inEntidade"]);
            loSuspenso = Convert.ToBoolean(linha["loSuspenso"]);
            loCredito = Convert.ToBoolean(linha["loCredito"]);
            byCondicao_Pagamento = Convert.ToInt32(linha["byCondicao_Pagamento"]);
            moLimite_Dinheiro = Convert.ToDecimal(linha["moLimite_Dinheiro"]);
            inLimite_Dias = Convert.ToInt32(linha["inLimite_Dias"]);
        }
        #endregion
    }
}
