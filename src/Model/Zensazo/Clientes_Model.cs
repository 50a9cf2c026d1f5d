/*
 * Turns one DataRow into a flat object whose properties mirror the row's columns one for one. The
 * only constructor takes the row, so an instance cannot be built without one. Each column is
 * tested against DBNull.Value first and replaced by 0, "" or false, so no property is left null. A
 * column missing from the row's table makes the indexer throw ArgumentException.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class Clientes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public string teSegundo_Nome { get; set; }
        public string teContribuinte { get; set; }
        public string teTelefone { get; set; }
        public string teMail { get; set; }
        public string teContacto { get; set; }
        public string teSMS { get; set; }
        public string teNIB { get; set; }
        public bool loInactivo { get; set; }
        /// <summary>
        /// Read from a column named Total in the same row, not passed in, so the query feeding this
        /// constructor must return that column on every row.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        public Clientes_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teSegundo_Nome = linha["teSegundo_Nome"] == DBNull.Value ? "" : linha["teSegundo_Nome"].ToString();
            teContribuinte = linha["teContribuinte"] == DBNull.Value ? "" : linha["teContribuinte"].ToString();
            teTelefone = linha["teTelefone"] == DBNull.Value ? "" : linha["teTelefone"].ToString();
            teMail = linha["teMail"] == DBNull.Value ? "" : linha["teMail"].ToString();
            teContacto = linha["teContacto"] == DBNull.Value ? "" : linha["teContacto"].ToString();
            teSMS = linha["teSMS"] == DBNull.Value ? "" : linha["teSMS"].ToString();
            teNIB = linha["teNIB"] == DBNull.Value ? "" : linha["teNIB"].ToString();
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
