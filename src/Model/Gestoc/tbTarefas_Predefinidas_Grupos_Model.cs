/*
 * Pairs a task code with a group code and carries the group's description alongside, created empty
 * or from a DataRow with matching column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTarefas_Predefinidas_Grupos_Model
    {
        #region Propriedades
        public int inTarefa { get; set; }
        public int inGrupo { get; set; }
        public string teDescricao_Grupo { get; set; }
        #endregion

        #region Construtores
        public tbTarefas_Predefinidas_Grupos_Model()
        {
            inTarefa = 0;
            inGrupo = 0;
            teDescricao_Grupo = "";
        }

        public tbTarefas_Predefinidas_Grupos_Model(DataRow linha)
        {
            // Both integer columns must be non-null. Only teDescricao_Grupo tolerates DBNull,
            // which ToString turns into an empty string.
            inTarefa = Convert.ToInt32(linha["inTarefa"]);
            inGrupo = Convert.ToInt32(linha["inGrupo"]);
            teDescricao_Grupo = linha["teDescricao_Grupo"].ToString();
        }
        #endregion
    }
}
