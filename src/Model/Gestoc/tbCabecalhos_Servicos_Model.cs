/*
 * Copies four columns of a DataRow into typed properties, turning a database null into 0 or an
 * empty string. There is no parameterless constructor, so every instance needs a row that carries
 * all four columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCabecalhos_Servicos_Model
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inServico { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbCabecalhos_Servicos_Model(DataRow linha)
        {
            // A column name missing from the row's table throws ArgumentException here, before any
            // property is set.
            teDocumento_Tipo = linha["teDocumento_Tipo"] == DBNull.Value ? "" : linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            inServico = linha["inServico"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inServico"]);
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
        }
        #endregion
    }
}
