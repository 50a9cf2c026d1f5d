/*
 * Holds one contact row as settable properties, filled either with fixed defaults or from a
 * DataRow whose columns have the same names as the properties. Both constructors give every
 * property a non-null value. Numbers fall back to 0, flags to false, text to an empty string and
 * the birth date to 1 January 1980, so callers can read any property without null checks. The
 * DataRow constructor needs each listed column to exist in the row's table. A missing column makes
 * the indexer throw ArgumentException, while a DBNull cell only takes the default.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbContactos_Model
    {
        #region Propriedades
        public int byContacto_Preferencial { get; set; }
        public int bySubZona { get; set; }
        public int byVendedor { get; set; }
        public int byZona { get; set; }
        public DateTime dhData_Nascimento { get; set; }
        public int inActividade { get; set; }
        public int inCliente { get; set; }
        public int inCodigo_Postal { get; set; }
        public int inGestor { get; set; }
        public int inLocalidade { get; set; }
        public bool loAlterado { get; set; }
        public bool loInactivo { get; set; }
        public bool loPrincipal { get; set; }
        public string meObservacoes { get; set; }
        public string teCategoria { get; set; }
        public string teContacto { get; set; }
        public string teContribuinte { get; set; }
        public string teFax { get; set; }
        public string teFuncao { get; set; }
        public string teMail { get; set; }
        public string teMorada { get; set; }
        public string teNIB { get; set; }
        public string teNome { get; set; }
        public string teSMS { get; set; }
        public string teSegundo_Nome { get; set; }
        public string teSite { get; set; }
        public string teTelefone { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Gives a blank contact whose values equal what the DataRow constructor yields for a row
        /// where every cell is DBNull, so a new record and a fully empty loaded one look the same.
        /// </summary>
        public tbContactos_Model()
        {
            byContacto_Preferencial = 0;
            bySubZona = 0;
            byVendedor = 0;
            byZona = 0;
            // The year-month-day text parses to 1 January 1980 at midnight with Kind Unspecified;
            // the DataRow constructor uses the same value when the birth date cell is DBNull.
            dhData_Nascimento = DateTime.Parse("1980-01-01");
            inActividade = 0;
            inCliente = 0;
            inCodigo_Postal = 0;
            inGestor = 0;
            inLocalidade = 0;
            loAlterado = false;
            loInactivo = false;
            loPrincipal = false;
            meObservacoes = "";
            teCategoria = "";
            teContacto = "";
            teContribuinte = "";
            teFax = "";
            teFuncao = "";
            teMail = "";
            teMorada = "";
            teNIB = "";
            teNome = "";
            teSMS = "";
            teSegundo_Nome = "";
            teSite = "";
            teTelefone = "";
            inCodigo = 0;
        }

        /// <summary>
        /// Each cell is compared by reference with the DBNull.Value singleton before conversion,
        /// because Convert.ToInt32, ToBoolean and ToDateTime throw InvalidCastException on DBNull.
        /// Non-null cells must still convert: a long above Int32.MaxValue throws OverflowException,
        /// a decimal 2.5 becomes 2 under banker's rounding, and text such as "abc" throws
        /// FormatException.
        /// </summary>
        public tbContactos_Model(DataRow linha)
        {
            byContacto_Preferencial = linha["byContacto_Preferencial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byContacto_Preferencial"]);
            bySubZona = linha["bySubZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["bySubZona"]);
            byVendedor = linha["byVendedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byVendedor"]);
            byZona = linha["byZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byZona"]);
            dhData_Nascimento = linha["dhData_Nascimento"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Nascimento"]);
            inActividade = linha["inActividade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inActividade"]);
            inCliente = linha["inCliente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCliente"]);
            inCodigo_Postal = linha["inCodigo_Postal"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo_Postal"]);
            inGestor = linha["inGestor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGestor"]);
            inLocalidade = linha["inLocalidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalidade"]);
            // Convert.ToBoolean maps any non-zero numeric cell to true and 0 to false, and accepts
            // a string cell only when it reads True or False.
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            loPrincipal = linha["loPrincipal"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPrincipal"]);
            // Text cells go through ToString after the DBNull check, so a cell of any type is
            // accepted and stored as its string form.
            meObservacoes = linha["meObservacoes"] == DBNull.Value ? "" : linha["meObservacoes"].ToString();
            teCategoria = linha["teCategoria"] == DBNull.Value ? "" : linha["teCategoria"].ToString();
            teContacto = linha["teContacto"] == DBNull.Value ? "" : linha["teContacto"].ToString();
            teContribuinte = linha["teContribuinte"] == DBNull.Value ? "" : linha["teContribuinte"].ToString();
            teFax = linha["teFax"] == DBNull.Value ? "" : linha["teFax"].ToString();
            teFuncao = linha["teFuncao"] == DBNull.Value ? "" : linha["teFuncao"].ToString();
            teMail = linha["teMail"] == DBNull.Value ? "" : linha["teMail"].ToString();
            teMorada = linha["teMorada"] == DBNull.Value ? "" : linha["teMorada"].ToString();
            teNIB = linha["teNIB"] == DBNull.Value ? "" : linha["teNIB"].ToString();
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teSMS = linha["teSMS"] == DBNull.Value ? "" : linha["teSMS"].ToString();
            teSegundo_Nome = linha["teSegundo_Nome"] == DBNull.Value ? "" : linha["teSegundo_Nome"].ToString();
            teSite = linha["teSite"] == DBNull.Value ? "" : linha["teSite"].ToString();
            teTelefone = linha["teTelefone"] == DBNull.Value ? "" : linha["teTelefone"].ToString();
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
