using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCodigos_Postais_Model
    {
        #region Propriedades
        public string teDescricao { get; set; }
        public string teImportacao { get; set; }
        #endregion

        #region Construtores
        public tbCodigos_Postais_Model()
        {
            teDescricao = "";
            teImportacao = "";
        }

        public tbCodigos_Postais_Model(DataRow linha)
        {
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            teImportacao = linha["teImportacao"] == DBNull.Value ? "" : linha["teImportacao"].ToString();
        }
        #endregion
    }
}
