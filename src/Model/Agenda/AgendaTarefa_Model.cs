/*
 * Maps one agenda task row from a DataRow into properties, one column per property with the same
 * name.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class AgendaTarefa_Model
    {
        #region Propriedades
        public int Codigo { get; set; }
        public int Funcionario { get; set; }
        public string NomeFuncionario { get; set; }
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public string Matricula { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Descricao { get; set; }
        public bool Concluido { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// NULL numbers become 0, NULL dates become DateTime.MinValue and a NULL Concluido becomes
        /// false, so a missing completion flag reads as not completed; text columns turn NULL into
        /// empty strings.
        /// </summary>
        public AgendaTarefa_Model(DataRow linha)
        {
            Codigo = linha["Codigo"] is DBNull ? 0 : Convert.ToInt32(linha["Codigo"]);
            Funcionario = linha["Funcionario"] is DBNull ? 0 : Convert.ToInt32(linha["Funcionario"]);
            NomeFuncionario = linha["NomeFuncionario"].ToString();
            TipoDocumento = linha["TipoDocumento"].ToString();
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            Matricula = linha["Matricula"].ToString();
            DataInicio = linha["DataInicio"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataInicio"]);
            DataFim = linha["DataFim"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataFim"]);
            Descricao = linha["Descricao"].ToString();
            // Convert.ToBoolean accepts a bool, any number (non-zero is true) or the text
            // "True"/"False" in any case; other text throws FormatException.
            Concluido = linha["Concluido"] is DBNull ? false : Convert.ToBoolean(linha["Concluido"]);
        }
        #endregion
    }
}
