/*
 * Holds one absence row for inFuncionario with start, end and insertion dates, proposed dates,
 * approval and rejection flags, a rejection date, two note fields and Total. Both constructors set
 * every property, using 0, false, an empty string or 1 January 1900. The DataRow constructor maps
 * DBNull cells to those same values.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Ausencias_Model
    {
        #region Propriedades
        public int inFuncionario { get; set; }
        public int inMotivo { get; set; }
        public int inOperador { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public DateTime dhData_Insercao { get; set; }
        public string teObservacao { get; set; }
        public bool loAprovado { get; set; }
        public DateTime dhData_Inicio_Proposta { get; set; }
        public DateTime dhData_Fim_Proposta { get; set; }
        public string teObservacoesGestor { get; set; }
        public bool loRejeitado { get; set; }
        public DateTime dhData_Rejeitado { get; set; }
        public int inUtilizador { get; set; }
        public int inCodigo { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Ausencias_Model()
        {
            inFuncionario = 0;
            inMotivo = 0;
            inOperador = 0;
            // Each DateTime property starts at 1 January 1900, the same value a DBNull cell yields
            // on loading, so an unset date reads the same whether the object was built new or
            // loaded.
            dhData_Inicio = new DateTime(1900, 1, 1);
            dhData_Fim = new DateTime(1900, 1, 1);
            dhData_Insercao = new DateTime(1900, 1, 1);
            teObservacao = "";
            loAprovado = false;
            dhData_Inicio_Proposta = new DateTime(1900, 1, 1);
            dhData_Fim_Proposta = new DateTime(1900, 1, 1);
            teObservacoesGestor = "";
            loRejeitado = false;
            dhData_Rejeitado = new DateTime(1900, 1, 1);
            inUtilizador = 0;
            inCodigo = 0;
            Total = 0;
        }

        /// <summary>
        /// Reads each column by name from the row. Integers, flags and dates go through Convert
        /// after a reference check against DBNull.Value, and text goes through ToString, which
        /// already turns DBNull into an empty string.
        /// </summary>
        public tbFuncionarios_Ausencias_Model(DataRow linha)
        {
            inFuncionario = linha["inFuncionario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFuncionario"]);
            inMotivo = linha["inMotivo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo"]);
            inOperador = linha["inOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inOperador"]);
            dhData_Inicio = linha["dhData_Inicio"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Inicio"]);
            dhData_Fim = linha["dhData_Fim"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Fim"]);
            dhData_Insercao = linha["dhData_Insercao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Insercao"]);
            teObservacao = linha["teObservacao"].ToString();
            // loAprovado and loRejeitado are read independently, so nothing here stops both from
            // being true; a DBNull cell gives false for either.
            loAprovado = linha["loAprovado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAprovado"]);
            dhData_Inicio_Proposta = linha["dhData_Inicio_Proposta"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Inicio_Proposta"]);
            dhData_Fim_Proposta = linha["dhData_Fim_Proposta"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Fim_Proposta"]);
            teObservacoesGestor = linha["teObservacoesGestor"].ToString();
            loRejeitado = linha["loRejeitado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loRejeitado"]);
            dhData_Rejeitado = linha["dhData_Rejeitado"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Rejeitado"]);
            inUtilizador = linha["inUtilizador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inUtilizador"]);
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            // The Total column must be present in the row's table, since the indexer throws
            // ArgumentException for an unknown column name.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
