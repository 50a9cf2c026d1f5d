/*
 * Holds one catalogue-settings record as plain properties, filled either with neutral values or
 * column by column from a DataRow whose column names match the property names exactly.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    /// <summary>
    /// A mutable record with public setters. Neither constructor validates values, so callers get
    /// whatever the defaults or the row supplied.
    /// </summary>
    public class tbWebS_CatalogosDefinicoes_Model
    {
        #region Propriedades
        /// <summary>
        /// Family and sub-family are each held both as an integer code and as a description text,
        /// and the class does not check that a code and its text agree.
        /// </summary>
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public string teDescricaoFamilia { get; set; }
        public string teDescricaoSubFamilia { get; set; }
        public string teCodigo { get; set; }
        public int inContador { get; set; }
        public int inPeso { get; set; }
        /// <summary>
        /// Twenty title slots are numbered 1 to 20. Each is filled on its own, and an unused slot
        /// holds an empty string, not null.
        /// </summary>
        public string teTitulo1 { get; set; }
        public string teTitulo2 { get; set; }
        public string teTitulo3 { get; set; }
        public string teTitulo4 { get; set; }
        public string teTitulo5 { get; set; }
        public string teTitulo6 { get; set; }
        public string teTitulo7 { get; set; }
        public string teTitulo8 { get; set; }
        public string teTitulo9 { get; set; }
        public string teTitulo10 { get; set; }
        public string teTitulo11 { get; set; }
        public string teTitulo12 { get; set; }
        public string teTitulo13 { get; set; }
        public string teTitulo14 { get; set; }
        public string teTitulo15 { get; set; }
        public string teTitulo16 { get; set; }
        public string teTitulo17 { get; set; }
        public string teTitulo18 { get; set; }
        public string teTitulo19 { get; set; }
        public string teTitulo20 { get; set; }
        /// <summary>
        /// Twenty flags are numbered like the titles. Nothing in this class links flag N to title
        /// N, so callers that treat them as pairs must keep the numbering in step themselves.
        /// </summary>
        public bool loAtiva1 { get; set; }
        public bool loAtiva2 { get; set; }
        public bool loAtiva3 { get; set; }
        public bool loAtiva4 { get; set; }
        public bool loAtiva5 { get; set; }
        public bool loAtiva6 { get; set; }
        public bool loAtiva7 { get; set; }
        public bool loAtiva8 { get; set; }
        public bool loAtiva9 { get; set; }
        public bool loAtiva10 { get; set; }
        public bool loAtiva11 { get; set; }
        public bool loAtiva12 { get; set; }
        public bool loAtiva13 { get; set; }
        public bool loAtiva14 { get; set; }
        public bool loAtiva15 { get; set; }
        public bool loAtiva16 { get; set; }
        public bool loAtiva17 { get; set; }
        public bool loAtiva18 { get; set; }
        public bool loAtiva19 { get; set; }
        public bool loAtiva20 { get; set; }
        /// <summary>
        /// Four of these flags have a description text with the same suffix, while
        /// teDescricaoFrances and teDescricaoEspanhol have no flag of their own.
        /// </summary>
        public bool loStd { get; set; }
        public string teDescricaoStd { get; set; }
        public bool loCustoJusto { get; set; }
        public string teDescricaoCustoJusto { get; set; }
        public bool loEbay { get; set; }
        public string teDescricaoEbay { get; set; }
        public string teDescricaoFrances { get; set; }
        public bool loMilAnuncios { get; set; }
        public string teDescricaoMilAnuncios { get; set; }
        public string teDescricaoEspanhol { get; set; }
        public string teUtilizador { get; set; }
        public DateTime dhData { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Gives a blank record. Strings become empty rather than null, so callers can read string
        /// members without null checks; numbers are 0 and flags are false.
        /// </summary>
        public tbWebS_CatalogosDefinicoes_Model()
        {
            inFamilia = 0;
            inSubFamilia = 0;
            teDescricaoFamilia = "";
            teDescricaoSubFamilia = "";
            teCodigo = "";
            inContador = 0;
            inPeso = 0;
            teTitulo1 = "";
            teTitulo2 = "";
            teTitulo3 = "";
            teTitulo4 = "";
            teTitulo5 = "";
            teTitulo6 = "";
            teTitulo7 = "";
            teTitulo8 = "";
            teTitulo9 = "";
            teTitulo10 = "";
            teTitulo11 = "";
            teTitulo12 = "";
            teTitulo13 = "";
            teTitulo14 = "";
            teTitulo15 = "";
            teTitulo16 = "";
            teTitulo17 = "";
            teTitulo18 = "";
            teTitulo19 = "";
            teTitulo20 = "";
            loAtiva1 = false;
            loAtiva2 = false;
            loAtiva3 = false;
            loAtiva4 = false;
            loAtiva5 = false;
            loAtiva6 = false;
            loAtiva7 = false;
            loAtiva8 = false;
            loAtiva9 = false;
            loAtiva10 = false;
            loAtiva11 = false;
            loAtiva12 = false;
            loAtiva13 = false;
            loAtiva14 = false;
            loAtiva15 = false;
            loAtiva16 = false;
            loAtiva17 = false;
            loAtiva18 = false;
            loAtiva19 = false;
            loAtiva20 = false;
            loStd = false;
            teDescricaoStd = "";
            loCustoJusto = false;
            teDescricaoCustoJusto = "";
            loEbay = false;
            teDescricaoEbay = "";
            teDescricaoFrances = "";
            loMilAnuncios = false;
            teDescricaoMilAnuncios = "";
            teDescricaoEspanhol = "";
            teUtilizador = "";
            // The date is parsed from a year-month-day literal each time a blank record is made,
            // so dhData on a new record is never DateTime.MinValue.
            dhData = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// Copies every column by name. A listed column missing from the row's table throws
        /// ArgumentException, and any conversion failure below also throws, so the constructor
        /// never returns a half-filled instance.
        /// </summary>
        public tbWebS_CatalogosDefinicoes_Model(DataRow linha)
        {
            // Integers go through ToString and then int.Parse. A column holding 12 gives "12" and
            // then 12, but a DBNull gives an empty string, which int.Parse rejects with
            // FormatException, so these columns must not be null.
            inFamilia = int.Parse(linha["inFamilia"].ToString());
            inSubFamilia = int.Parse(linha["inSubFamilia"].ToString());
            // Text columns use ToString alone, so a DBNull becomes an empty string, the same value
            // the parameterless constructor sets.
            teDescricaoFamilia = linha["teDescricaoFamilia"].ToString();
            teDescricaoSubFamilia = linha["teDescricaoSubFamilia"].ToString();
            teCodigo = linha["teCodigo"].ToString();
            // inContador and inPeso take the same int.Parse path, so a column stored as a
            // fractional number such as 2.5 fails to parse rather than being rounded.
            inContador = int.Parse(linha["inContador"].ToString());
            inPeso = int.Parse(linha["inPeso"].ToString());
            teTitulo1 = linha["teTitulo1"].ToString();
            teTitulo2 = linha["teTitulo2"].ToString();
            teTitulo3 = linha["teTitulo3"].ToString();
            teTitulo4 = linha["teTitulo4"].ToString();
            teTitulo5 = linha["teTitulo5"].ToString();
            teTitulo6 = linha["teTitulo6"].ToString();
            teTitulo7 = linha["teTitulo7"].ToString();
            teTitulo8 = linha["teTitulo8"].ToString();
            teTitulo9 = linha["teTitulo9"].ToString();
            teTitulo10 = linha["teTitulo10"].ToString();
            teTitulo11 = linha["teTitulo11"].ToString();
            teTitulo12 = linha["teTitulo12"].ToString();
            teTitulo13 = linha["teTitulo13"].ToString();
            teTitulo14 = linha["teTitulo14"].ToString();
            teTitulo15 = linha["teTitulo15"].ToString();
            teTitulo16 = linha["teTitulo16"].ToString();
            teTitulo17 = linha["teTitulo17"].ToString();
            teTitulo18 = linha["teTitulo18"].ToString();
            teTitulo19 = linha["teTitulo19"].ToString();
            teTitulo20 = linha["teTitulo20"].ToString();
            // Convert.ToBoolean takes the column value directly. A bool passes through, a numeric
            // value gives true when non-zero (0 gives false, 1 gives true), and DBNull throws
            // InvalidCastException.
            loAtiva1 = Convert.ToBoolean(linha["loAtiva1"]);
            loAtiva2 = Convert.ToBoolean(linha["loAtiva2"]);
            loAtiva3 = Convert.ToBoolean(linha["loAtiva3"]);
            loAtiva4 = Convert.ToBoolean(linha["loAtiva4"]);
            loAtiva5 = Convert.ToBoolean(linha["loAtiva5"]);
            loAtiva6 = Convert.ToBoolean(linha["loAtiva6"]);
            loAtiva7 = Convert.ToBoolean(linha["loAtiva7"]);
            loAtiva8 = Convert.ToBoolean(linha["loAtiva8"]);
            loAtiva9 = Convert.ToBoolean(linha["loAtiva9"]);
            loAtiva10 = Convert.ToBoolean(linha["loAtiva10"]);
            loAtiva11 = Convert.ToBoolean(linha["loAtiva11"]);
            loAtiva12 = Convert.ToBoolean(linha["loAtiva12"]);
            loAtiva13 = Convert.ToBoolean(linha["loAtiva13"]);
            loAtiva14 = Convert.ToBoolean(linha["loAtiva14"]);
            loAtiva15 = Convert.ToBoolean(linha["loAtiva15"]);
            loAtiva16 = Convert.ToBoolean(linha["loAtiva16"]);
            loAtiva17 = Convert.ToBoolean(linha["loAtiva17"]);
            loAtiva18 = Convert.ToBoolean(linha["loAtiva18"]);
            loAtiva19 = Convert.ToBoolean(linha["loAtiva19"]);
            loAtiva20 = Convert.ToBoolean(linha["loAtiva20"]);
            loStd = Convert.ToBoolean(linha["loStd"]);
            teDescricaoStd = linha["teDescricaoStd"].ToString();
            loCustoJusto = Convert.ToBoolean(linha["loCustoJusto"]);
            teDescricaoCustoJusto = linha["teDescricaoCustoJusto"].ToString();
            loEbay = Convert.ToBoolean(linha["loEbay"]);
            teDescricaoEbay = linha["teDescricaoEbay"].ToString();
            teDescricaoFrances = linha["teDescricaoFrances"].ToString();
            loMilAnuncios = Convert.ToBoolean(linha["loMilAnuncios"]);
            teDescricaoMilAnuncios = linha["teDescricaoMilAnuncios"].ToString();
            teDescricaoEspanhol = linha["teDescricaoEspanhol"].ToString();
            teUtilizador = linha["teUtilizador"].ToString();
            // The date is turned into text with the current culture and parsed back with the same
            // culture, so both steps agree. The default text form has no fractional seconds, so
            // milliseconds from the column are not kept.
            dhData = DateTime.Parse(linha["dhData"].ToString());
        }
        #endregion
    }
}
