/*
 * Holds a service item row: Id, group id and group text, Referencia, Designacao, ReferenciaGestoc
 * and Ativo. It can only be built from a DataRow.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_ServicoItem_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdGrupo { get; set; }
        public string Grupo { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
        public string ReferenciaGestoc { get; set; }
        public bool Ativo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// This is the only constructor. A DBNull Id or IdGrupo becomes 0, Ativo becomes false, and
        /// text columns become empty strings through ToString().
        /// </summary>
        public tbWeb_ServicoItem_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            IdGrupo = linha["IdGrupo"] is DBNull ? 0 : Convert.ToInt32(linha["IdGrupo"]);
            Grupo = linha["Grupo"].ToString();
            Referencia = linha["Referencia"].ToString();
            Designacao = linha["Designacao"].ToString();
            ReferenciaGestoc = linha["ReferenciaGestoc"].ToString();
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
        }
        #endregion
    }
}
