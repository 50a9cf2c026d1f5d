/*
 * Maps one time-record row from a DataRow, pairing an employee, a document and a vehicle plate
 * with a start, an end, a decimal time value and an occupation reason code.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class Agenda_Tempos_Model
    {
        #region Propriedades
        public int Total { get; set; }
        public int Funcionario { get; set; }
        public string NomeFuncionario { get; set; }
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public string Matricula { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public decimal Tempo { get; set; }
        public int MotivoOcupacao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Total, Funcionario, NumeroDocumento, MotivoOcupacao and Tempo become 0 when NULL, and
        /// the dates become DateTime.MinValue; every column named here must exist, or the DataRow
        /// indexer throws ArgumentException.
        /// </summary>
        public Agenda_Tempos_Model(DataRow linha)
        {
            Total = linha["Total"] is DBNull ? 0 : Convert.ToInt32(linha["Total"]);
            Funcionario = linha["Funcionario"] is DBNull ? 0 : Convert.ToInt32(linha["Funcionario"]);
            NomeFuncionario = linha["NomeFuncionario"].ToString();
            TipoDocumento = linha["TipoDocumento"].ToString();
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            Matricula = linha["Matricula"].ToString();
            DataInicio = linha["DataInicio"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataInicio"]);
            DataFim = linha["DataFim"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataFim"]);
            // Tempo is read from its own column; the constructor does not derive it from
            // DataInicio and DataFim.
            Tempo = linha["Tempo"] is DBNull ? 0 : Convert.ToDecimal(linha["Tempo"]);
            MotivoOcupacao = linha["MotivoOcupacao"] is DBNull ? 0 : Convert.ToInt32(linha["MotivoOcupacao"]);
        }
        #endregion
    }
}
