using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Tarefas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inFuncionario { get; set; }
        /// <summary>
        /// teNome_Funcionario is stored alongside inFuncionario as a separate text. The class does
        /// not check that the two agree.
        /// </summary>
        public string teNome_Funcionario { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public string teDescricao { get; set; }
        public bool loConcluido { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Tarefas_Model()
        {
            inCodigo = 0;
            inFuncionario = 0;
            teNome_Funcionario = "";
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Fim = DateTime.Parse("1980-01-01");
            teDescricao = "";
            loConcluido = false;
        }

        /// <summary>
        /// The text columns turn DBNull into "" through ToString. inFuncionario,
        /// inDocumento_Numero, both dates and loConcluido throw on DBNull. Any absent column throws
        /// ArgumentException from the indexer.
        /// </summary>
        public tbFuncionarios_Tarefas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inFuncionario = Convert.ToInt32(linha["inFuncionario"]);
            teNome_Funcionario = linha["teNome_Funcionario"].ToString();
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            dhData_Inicio = Convert.ToDateTime(linha["dhData_Inicio"]);
            dhData_Fim = Convert.ToDateTime(linha["dhData_Fim"]);
            teDescricao = linha["teDescricao"].ToString();
            loConcluido = Convert.ToBoolean(linha["loConcluido"]);
        }
        #endregion
    }
}
