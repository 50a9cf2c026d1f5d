/*
 * Holds one row of owner data keyed by teMatricula. The parameterless constructor sets text to
 * empty strings, numbers to 0, the flag to false and both dates to 1980-01-01. The DataRow
 * constructor, unlike the other models here, makes no DBNull test, so every numeric, flag and date
 * column it reads must hold a value.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class DadosProprietarioViaturaModel
    {
        #region Propriedades
        public string teMatricula { get; set; }
        public int inProprietario { get; set; }
        public bool loAutorizo_Transmissao_Dados { get; set; }
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teContribuinte { get; set; }
        public string teContacto { get; set; }
        public int inLocalidade { get; set; }
        public string Localidade { get; set; }
        public int inCodigo_Postal { get; set; }
        public string CodigoPostal { get; set; }
        public string teMail { get; set; }
        public string teSms { get; set; }
        public string teBilhete_Identidade { get; set; }
        public DateTime dhBilhete_Identidade_Data { get; set; }
        public DateTime dhData_Nascimento { get; set; }
        public string teTelefone { get; set; }
        #endregion

        #region Construtores
        public DadosProprietarioViaturaModel()
        {
            teMatricula = "";
            inProprietario = 0;
            loAutorizo_Transmissao_Dados = false;
            teNome = "";
            teMorada = "";
            teContribuinte = "";
            teContacto = "";
            inLocalidade = 0;
            Localidade = "";
            inCodigo_Postal = 0;
            CodigoPostal = "";
            teMail = "";
            teSms = "";
            teBilhete_Identidade = "";
            dhBilhete_Identidade_Data = DateTime.Parse("1980-01-01");
            dhData_Nascimento = DateTime.Parse("1980-01-01");
            teTelefone = "";
        }

        /// <summary>
        /// Numbers and dates pass through ToString and are then parsed in the current culture; a
        /// DBNull turns into an empty string, which int.Parse and DateTime.Parse reject with
        /// FormatException.
        /// </summary>
        public DadosProprietarioViaturaModel(DataRow linha)
        {
            teMatricula = linha["teMatricula"].ToString();
            // int.Parse takes only integral text: a stored 12 parses, but a decimal 12.0 becomes
            // text with a separator and throws FormatException.
            inProprietario = int.Parse(linha["inProprietario"].ToString());
            // Convert.ToBoolean receives the raw value, so a DBNull here throws
            // InvalidCastException instead of giving false.
            loAutorizo_Transmissao_Dados = Convert.ToBoolean(linha["loAutorizo_Transmissao_Dados"]);
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teContribuinte = linha["teContribuinte"].ToString();
            teContacto = linha["teContacto"].ToString();
            inLocalidade = int.Parse(linha["inLocalidade"].ToString());
            Localidade = linha["Localidade"].ToString();
            inCodigo_Postal = int.Parse(linha["inCodigo_Postal"].ToString());
            CodigoPostal = linha["CodigoPostal"].ToString();
            teMail = linha["teMail"].ToString();
            teSms = linha["teSms"].ToString();
            teBilhete_Identidade = linha["teBilhete_Identidade"].ToString();
            // The round trip through ToString and DateTime.Parse drops fractional seconds: a
            // stored 10:15:30.750 reads back as 10:15:30.
            dhBilhete_Identidade_Data = DateTime.Parse(linha["dhBilhete_Identidade_Data"].ToString());
            dhData_Nascimento = DateTime.Parse(linha["dhData_Nascimento"].ToString());
            teTelefone = linha["teTelefone"].ToString();
        }
        #endregion
    }
}
