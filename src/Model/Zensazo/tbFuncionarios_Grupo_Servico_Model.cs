/*
 * Holds one pairing of inGrupo with inServico plus both description texts, built blank or from a
 * DataRow with those four columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Grupo_Servico_Model
    {
        #region Propriedades
        public int inGrupo { get; set; }
        public string teDescricaoGrupo { get; set; }
        public int inServico { get; set; }
        public string teDescricaoServico { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Grupo_Servico_Model()
        {
            inGrupo = 0;
            teDescricaoGrupo = "";
            inServico = 0;
            teDescricaoServico = "";
        }

        public tbFuncionarios_Grupo_Servico_Model(DataRow linha)
        {
            // The ids are converted without a DBNull check, so a null inGrupo or inServico cell
            // throws InvalidCastException, while a null description becomes an empty string.
            inGrupo = Convert.ToInt32(linha["inGrupo"]);
            teDescricaoGrupo = linha["teDescricaoGrupo"].ToString();
            inServico = Convert.ToInt32(linha["inServico"]);
            teDescricaoServico = linha["teDescricaoServico"].ToString();
        }
        #endregion
    }
}
