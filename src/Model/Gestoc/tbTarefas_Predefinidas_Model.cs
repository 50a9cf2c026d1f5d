/*
 * Holds a code, a description and a decimal nuTempo, either zeroed or read from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTarefas_Predefinidas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public decimal nuTempo { get; set; }
        #endregion

        #region Construtores
        public tbTarefas_Predefinidas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            nuTempo = 0;
        }

        public tbTarefas_Predefinidas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // nuTempo is a decimal, so a fraction such as 1.5 is kept exactly, and a DBNull throws
            // instead of reading as zero.
            nuTempo = Convert.ToDecimal(linha["nuTempo"]);
        }
        #endregion
    }
}
