/*
 * Holds a code, an inOcupacao code and a description, built empty or from a DataRow with the same
 * column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTempos_Ocupacoes_Motivos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inOcupacao { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbTempos_Ocupacoes_Motivos_Model()
        {
            inCodigo = 0;
            inOcupacao = 0;
            teDescricao = "";
        }

        public tbTempos_Ocupacoes_Motivos_Model(DataRow linha)
        {
            // Both codes need non-null integer columns; only teDescricao accepts DBNull.
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inOcupacao = Convert.ToInt32(linha["inOcupacao"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
