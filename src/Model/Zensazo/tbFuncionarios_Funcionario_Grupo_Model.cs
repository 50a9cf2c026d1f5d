/*
 * Holds one pairing of inFuncionario with inGrupo together with their two texts, created blank or
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Funcionario_Grupo_Model
    {
        #region Propriedades
        public int inFuncionario { get; set; }
        public int inGrupo { get; set; }
        public string teNome_Funcionario { get; set; }
        public string teDescricao_Grupo { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Funcionario_Grupo_Model()
        {
            inFuncionario = 0;
            inGrupo = 0;
            teNome_Funcionario = "";
            teDescricao_Grupo = "";
        }

        public tbFuncionarios_Funcionario_Grupo_Model(DataRow linha)
        {
            // Unlike most constructors in these models, the two integer columns have no DBNull
            // fallback. Convert.ToInt32(DBNull.Value) throws InvalidCastException, so the row must
            // carry both ids.
            inFuncionario = Convert.ToInt32(linha["inFuncionario"]);
            inGrupo = Convert.ToInt32(linha["inGrupo"]);
            teNome_Funcionario = linha["teNome_Funcionario"].ToString();
            teDescricao_Grupo = linha["teDescricao_Grupo"].ToString();
        }
        #endregion
    }
}
