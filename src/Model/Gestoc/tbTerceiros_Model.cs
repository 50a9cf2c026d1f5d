/*
 * Holds one record of text fields such as teNome, teMorada, teContribuinte, phone, fax, mail, site
 * and contact, plus locality and postal codes, a currency code with its description, two dates,
 * notes, two flags and a Total count. It is created either with empty text, zero codes, false
 * flags and a fixed date, or from a DataRow whose column names match the property names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTerceiros_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teContribuinte { get; set; }
        public string teTelefone { get; set; }
        public string teFax { get; set; }
        public string teMail { get; set; }
        public string teSite { get; set; }
        public int byMoeda { get; set; }
        public string teMoeDescricao { get; set; }
        public DateTime dhDatCriacao { get; set; }
        public DateTime dhDatEntrada { get; set; }
        public string meObservacoes { get; set; }
        public bool loSuspenso { get; set; }
        public string teContacto { get; set; }
        public int inLocalidade { get; set; }
        /// <summary>
        /// inCodigo_Postal is an int, so a text postal code in the row is parsed by Convert.ToInt32
        /// and throws FormatException on any dash or letter.
        /// </summary>
        public int inCodigo_Postal { get; set; }
        public bool loAlterado { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbTerceiros_Model()
        {
            inCodigo = 0;
            teNome = "";
            teMorada = "";
            teContribuinte = "";
            teTelefone = "";
            teFax = "";
            teMail = "";
            teSite = "";
            byMoeda = 0;
            teMoeDescricao = "";
            dhDatCriacao = DateTime.Parse("1980-01-01");
            dhDatEntrada = DateTime.Parse("1980-01-01");
            meObservacoes = "";
            loSuspenso = false;
            teContacto = "";
            inLocalidade = 0;
            inCodigo_Postal = 0;
            loAlterado = false;
            Total = 0;
        }

        /// <summary>
        /// Every text column accepts DBNull as an empty string, but the five integer, two boolean
        /// and two date columns throw InvalidCastException on DBNull.
        /// </summary>
        public tbTerceiros_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teContribuinte = linha["teContribuinte"].ToString();
            teTelefone = linha["teTelefone"].ToString();
            teFax = linha["teFax"].ToString();
            teMail = linha["teMail"].ToString();
            teSite = linha["teSite"].ToString();
            byMoeda = Convert.ToInt32(linha["byMoeda"]);
            // teMoeDescricao must already be in the row; nothing here looks it up from byMoeda.
            teMoeDescricao = linha["teMoeDescricao"].ToString();
            dhDatCriacao = Convert.ToDateTime(linha["dhDatCriacao"]);
            dhDatEntrada = Convert.ToDateTime(linha["dhDatEntrada"]);
            meObservacoes = linha["meObservacoes"].ToString();
            loSuspenso = Convert.ToBoolean(linha["loSuspenso"]);
            teContacto = linha["teContacto"].ToString();
            inLocalidade = Convert.ToInt32(linha["inLocalidade"]);
            inCodigo_Postal = Convert.ToInt32(linha["inCodigo_Postal"]);
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
            // Total is read per row, so a row without a Total column throws ArgumentException.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
