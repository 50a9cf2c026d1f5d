/*
 * Holds one row linking byArmazem, inArtigo and inLocalizacao, with loPrincipal, nuStock and
 * dhData_Alteracao. It is filled empty by the parameterless constructor or from a same-named
 * DataRow, with DBNull mapped to 0, false or 1980-01-01.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Arrumo_Model
    {
        #region Propriedades
        public int byArmazem { get; set; }
        public DateTime dhData_Alteracao { get; set; }
        public int inArtigo { get; set; }
        public int inLocalizacao { get; set; }
        public bool loPrincipal { get; set; }
        public double nuStock { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Arrumo_Model()
        {
            byArmazem = 0;
            dhData_Alteracao = DateTime.Parse("1980-01-01");
            inArtigo = 0;
            inLocalizacao = 0;
            loPrincipal = false;
            nuStock = 0;
        }

        public tbArtigos_Arrumo_Model(DataRow linha)
        {
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            // A DBNull date becomes 1980-01-01, the value the parameterless constructor sets, so
            // both paths agree on an absent date.
            dhData_Alteracao = linha["dhData_Alteracao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Alteracao"]);
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            inLocalizacao = linha["inLocalizacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalizacao"]);
            loPrincipal = linha["loPrincipal"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPrincipal"]);
            // nuStock is double, so a stored 0.1 is held as the nearest binary value rather than
            // exactly.
            nuStock = linha["nuStock"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock"]);
        }
        #endregion
    }
}
