/*
 * Holds one period row for inFuncionario: start and end dates, inAno, proposed dates, approval and
 * rejection flags, a rejection date, two note fields and a creation date. Both constructors set
 * every property, using 0, false, an empty string or 1 January 1900, and the DataRow constructor
 * turns DBNull cells into those same values. Its proposal, approval, rejection and inUtilizador
 * properties have the same names and defaults as in tbFuncionarios_Ausencias_Model.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Ferias_Model
    {
        #region Propriedades
        public int inFuncionario { get; set; }
        public int inPeriodo { get; set; }
        public bool loAlterado { get; set; }
        public DateTime dhInicio { get; set; }
        public DateTime dhFim { get; set; }
        public int inAno { get; set; }
        public int byOperador { get; set; }
        public string teObservacoes { get; set; }
        public bool loAprovado { get; set; }
        public DateTime dhData_Inicio_Proposta { get; set; }
        public DateTime dhData_Fim_Proposta { get; set; }
        public string teObservacoesGestor { get; set; }
        public bool loRejeitado { get; set; }
        public DateTime dhData_Rejeitado { get; set; }
        public int inUtilizador { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Ferias_Model()
        {
            inFuncionario = 0;
            inPeriodo = 0;
            loAlterado = false;
            // dhInicio and dhFim both start at 1 January 1900, so the period of a new object has
            // zero length until both are set.
            dhInicio = new DateTime(1900, 1, 1);
            dhFim = new DateTime(1900, 1, 1);
            inAno = 0;
            byOperador = 0;
            teObservacoes = "";
            loAprovado = false;
            dhData_Inicio_Proposta = new DateTime(1900, 1, 1);
            dhData_Fim_Proposta = new DateTime(1900, 1, 1);
            teObservacoesGestor = "";
            loRejeitado = false;
            dhData_Rejeitado = new DateTime(1900, 1, 1);
            inUtilizador = 0;
            dhData_Criacao = new DateTime(1900, 1, 1);
            inCodigo = 0;
        }

        /// <summary>
        /// Each column is read by name. A missing column throws ArgumentException from the indexer,
        /// and a DBNull cell gets the constructor default. A value Convert cannot handle, such as
        /// non-numeric text in inAno, throws FormatException.
        /// </summary>
        public tbFuncionarios_Ferias_Model(DataRow linha)
        {
            inFuncionario = linha["inFuncionario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFuncionario"]);
            inPeriodo = linha["inPeriodo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPeriodo"]);
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            dhInicio = linha["dhInicio"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhInicio"]);
            dhFim = linha["dhFim"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhFim"]);
            // inAno is read independently of dhInicio, so nothing here keeps it equal to that
            // date's year; a DBNull year gives 0.
            inAno = linha["inAno"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAno"]);
            byOperador = linha["byOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador"]);
            teObservacoes = linha["teObservacoes"].ToString();
            loAprovado = linha["loAprovado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAprovado"]);
            dhData_Inicio_Proposta = linha["dhData_Inicio_Proposta"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Inicio_Proposta"]);
            dhData_Fim_Proposta = linha["dhData_Fim_Proposta"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Fim_Proposta"]);
            teObservacoesGestor = linha["teObservacoesGestor"].ToString();
            // As with loAprovado, loRejeitado is read on its own, so both flags may come back
            // true.
            loRejeitado = linha["loRejeitado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loRejeitado"]);
            dhData_Rejeitado = linha["dhData_Rejeitado"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Rejeitado"]);
            inUtilizador = linha["inUtilizador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inUtilizador"]);
            dhData_Criacao = linha["dhData_Criacao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Criacao"]);
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
