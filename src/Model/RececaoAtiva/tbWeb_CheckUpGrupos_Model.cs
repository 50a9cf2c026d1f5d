/*
 * Holds a check-up group row (Id, Descricao, Ordem, Ativo). It can only be built from a DataRow.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_CheckUpGrupos_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public string Descricao { get; set; }
        public int Ordem { get; set; }
        public bool Ativo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// This is the only constructor, so every instance comes from a row. A DBNull Id or Ordem
        /// becomes 0, Ativo becomes false and Descricao becomes empty.
        /// </summary>
        public tbWeb_CheckUpGrupos_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Descricao = linha["Descricao"].ToString();
            Ordem = linha["Ordem"] is DBNull ? 0 : Convert.ToInt32(linha["Ordem"]);
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
        }
        #endregion
    }
}
