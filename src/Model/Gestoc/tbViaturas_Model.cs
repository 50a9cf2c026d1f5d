/*
 * Holds one wide record that is mostly text, with integer codes paired to descriptive texts, such
 * as inMarca with teMarca and inModelo with teModelo. It also carries eleven dates, three flags,
 * two decimal prices, nineteen teComplementar fields, front and rear tyre fields and a Total
 * count. It is built either with empty, zero, false or fixed-date defaults, or from a DataRow.
 * Unlike the other row-backed models, its DataRow constructor turns most non-text columns into
 * text and parses that text back, so the result depends on the current culture and on the textual
 * form of each value.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbViaturas_Model
    {
        #region Propriedades
        public string teMatricula { get; set; }
        /// <summary>
        /// The DataRow constructor fills this from teMatricula, not from a column, and it keeps the
        /// value read from the row even if teMatricula is reassigned later.
        /// </summary>
        public string nmMatriculaRegistada { get; set; }
        public int inMarca { get; set; }
        public string teMarca { get; set; }
        public int inModelo { get; set; }
        public string teModelo { get; set; }
        public string teTipo { get; set; }
        public int inProprietario { get; set; }
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teContribuinte { get; set; }
        public string teContacto { get; set; }
        public string meObservacoes { get; set; }
        public string teMail { get; set; }
        public string teChassi { get; set; }
        /// <summary>
        /// teCilindrada, the teQuilometros fields and the tyre width, height, rim and index fields
        /// are stored as text. They reach callers exactly as the column renders them, so any
        /// arithmetic on them needs parsing first.
        /// </summary>
        public string teCilindrada { get; set; }
        public DateTime dhData_Livrete { get; set; }
        public DateTime dhData_Matricula { get; set; }
        public string teCor { get; set; }
        public string teCombustivel { get; set; }
        public int byAmbito { get; set; }
        public bool loInactivo { get; set; }
        public int inSituacao { get; set; }
        public string teVersao { get; set; }
        public int inPortas_Numero { get; set; }
        public string teNumero_Motor { get; set; }
        public string teSMS { get; set; }
        public string teTelefone { get; set; }
        public int inLocalidade { get; set; }
        public int inCodigo_Postal { get; set; }
        public string teLivrete { get; set; }
        public bool loAutorizo_Transmissao_Dados { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public DateTime dhUltimo_Documento_Data { get; set; }
        public string teUltimo_Documento_Tipo { get; set; }
        public int inUltimo_Documento_Numero { get; set; }
        public string teTitulo { get; set; }
        public DateTime dhData_Titulo { get; set; }
        public string teRequisicao { get; set; }
        public DateTime dhData_Requisicao { get; set; }
        public string teFecho_Tipo { get; set; }
        public int inFecho_Numero { get; set; }
        public string teComplementar_1 { get; set; }
        public string teComplementar_2 { get; set; }
        public string teComplementar_3 { get; set; }
        public string teComplementar_4 { get; set; }
        public string teComplementar_5 { get; set; }
        public string teComplementar_6 { get; set; }
        public string teComplementar_7 { get; set; }
        public string teComplementar_8 { get; set; }
        public string teComplementar_9 { get; set; }
        public string teComplementar_10 { get; set; }
        public string teComplementar_11 { get; set; }
        public string teComplementar_12 { get; set; }
        public string teComplementar_13 { get; set; }
        public string teComplementar_14 { get; set; }
        public string teComplementar_15 { get; set; }
        public string teComplementar_16 { get; set; }
        public string teComplementar_17 { get; set; }
        public string teComplementar_18 { get; set; }
        public string teComplementar_19 { get; set; }
        public string teVariante { get; set; }
        public string teApolice_Numero { get; set; }
        public string teCompanhia { get; set; }
        public string teMediador_Seguro { get; set; }
        public string teContacto_Mediador_Seguro { get; set; }
        public string teBilhete_Identidade { get; set; }
        public DateTime dhBilhete_Identidade_Data { get; set; }
        public string teBilhete_Identidade_Arquivo { get; set; }
        public string teConta { get; set; }
        public bool loInterna { get; set; }
        public DateTime dhDataNascimento { get; set; }
        public int inArtigo { get; set; }
        public string teAutoData { get; set; }
        public int byContacto_Preferencial { get; set; }
        public int byFilial { get; set; }
        public decimal moPreco_Custo { get; set; }
        public decimal moPreco_Venda { get; set; }
        public DateTime dhData_Venda { get; set; }
        public DateTime dhData_Modelo_Unico { get; set; }
        public int inEstado { get; set; }
        public DateTime dhData_Alteracao { get; set; }
        public string tePeriodicidade { get; set; }
        public string teQuilometros { get; set; }
        public string teQuilometros_Media { get; set; }
        /// <summary>
        /// The two tyre brand codes are integers read through int.Parse, while the other ten tyre
        /// fields are plain text that accepts DBNull as an empty string.
        /// </summary>
        public int inPneu_Dianteiro_Marca { get; set; }
        public string tePneu_Dianteiro_Largura { get; set; }
        public string tePneu_Dianteiro_Altura { get; set; }
        public string tePneu_Dianteiro_Jante { get; set; }
        public string tePneu_Dianteiro_Indice_Carga { get; set; }
        public string tePneu_Dianteiro_Indice_Velocidade { get; set; }
        public int inPneu_Traseiro_Marca { get; set; }
        public string tePneu_Traseiro_Largura { get; set; }
        public string tePneu_Traseiro_Altura { get; set; }
        public string tePneu_Traseiro_Jante { get; set; }
        public string tePneu_Traseiro_Indice_Carga { get; set; }
        public string tePneu_Traseiro_Indice_Velocidade { get; set; }
        public string teQuilometros_Media_Previstos { get; set; }
        public int inSeguradora { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every string starts empty rather than null, every integer and price at zero, and all
        /// three flags false. All eleven dates start at the same fixed date, each parsed separately
        /// from the ISO-format literal with DateTime.Parse.
        /// </summary>
        public tbViaturas_Model()
        {
            teMatricula = "";
            nmMatriculaRegistada = "";
            inMarca = 0;
            teMarca = "";
            inModelo = 0;
            teModelo = "";
            teTipo = "";
            inProprietario = 0;
            teNome = "";
            teMorada = "";
            teContribuinte = "";
            teContacto = "";
            meObservacoes = "";
            teMail = "";
            teChassi = "";
            teCilindrada = "";
            dhData_Livrete = DateTime.Parse("1980-01-01");
            dhData_Matricula = DateTime.Parse("1980-01-01");
            teCor = "";
            teCombustivel = "";
            byAmbito = 0;
            loInactivo = false;
            inSituacao = 0;
            teVersao = "";
            inPortas_Numero = 0;
            teNumero_Motor = "";
            teSMS = "";
            teTelefone = "";
            inLocalidade = 0;
            inCodigo_Postal = 0;
            teLivrete = "";
            loAutorizo_Transmissao_Dados = false;
            dhData_Criacao = DateTime.Parse("1980-01-01");
            dhUltimo_Documento_Data = DateTime.Parse("1980-01-01");
            teUltimo_Documento_Tipo = "";
            inUltimo_Documento_Numero = 0;
            teTitulo = "";
            dhData_Titulo = DateTime.Parse("1980-01-01");
            teRequisicao = "";
            dhData_Requisicao = DateTime.Parse("1980-01-01");
            teFecho_Tipo = "";
            inFecho_Numero = 0;
            teComplementar_1 = "";
            teComplementar_2 = "";
            teComplementar_3 = "";
            teComplementar_4 = "";
            teComplementar_5 = "";
            teComplementar_6 = "";
            teComplementar_7 = "";
            teComplementar_8 = "";
            teComplementar_9 = "";
            teComplementar_10 = "";
            teComplementar_11 = "";
            teComplementar_12 = "";
            teComplementar_13 = "";
            teComplementar_14 = "";
            teComplementar_15 = "";
            teComplementar_16 = "";
            teComplementar_17 = "";
            teComplementar_18 = "";
            teComplementar_19 = "";
            teVariante = "";
            teApolice_Numero = "";
            teCompanhia = "";
            teMediador_Seguro = "";
            teContacto_Mediador_Seguro = "";
            teBilhete_Identidade = "";
            dhBilhete_Identidade_Data = DateTime.Parse("1980-01-01");
            teBilhete_Identidade_Arquivo = "";
            teConta = "";
            loInterna = false;
            dhDataNascimento = DateTime.Parse("1980-01-01");
            inArtigo = 0;
            teAutoData = "";
            byContacto_Preferencial = 0;
            byFilial = 0;
            moPreco_Custo = 0;
            moPreco_Venda = 0;
            dhData_Venda = DateTime.Parse("1980-01-01");
            dhData_Modelo_Unico = DateTime.Parse("1980-01-01");
            inEstado = 0;
            dhData_Alteracao = DateTime.Parse("1980-01-01");
            tePeriodicidade = "";
            teQuilometros = "";
            teQuilometros_Media = "";
            inPneu_Dianteiro_Marca = 0;
            tePneu_Dianteiro_Largura = "";
            tePneu_Dianteiro_Altura = "";
            tePneu_Dianteiro_Jante = "";
            tePneu_Dianteiro_Indice_Carga = "";
            tePneu_Dianteiro_Indice_Velocidade = "";
            inPneu_Traseiro_Marca = 0;
            tePneu_Traseiro_Largura = "";
            tePneu_Traseiro_Altura = "";
            tePneu_Traseiro_Jante = "";
            tePneu_Traseiro_Indice_Carga = "";
            tePneu_Traseiro_Indice_Velocidade = "";
            teQuilometros_Media_Previstos = "";
            inSeguradora = 0;
            Total = 0;
        }

        /// <summary>
        /// Columns are looked up by name, so each one must exist or the indexer throws
        /// ArgumentException. Text columns take DBNull as an empty string and the three flags go
        /// through Convert.ToBoolean. Every integer, decimal and date, however, goes through
        /// ToString and then Parse, so a DBNull there becomes an empty string and throws
        /// FormatException rather than InvalidCastException.
        /// </summary>
        public tbViaturas_Model(DataRow linha)
        {
            teMatricula = linha["teMatricula"].ToString();
            // Copies the string just read, so both properties start equal, and a later assignment
            // to teMatricula leaves this copy unchanged.
            nmMatriculaRegistada = teMatricula;
            // int.Parse accepts only plain integer text. A column value of 7 renders as "7" and
            // parses, but a decimal 7.00 renders as "7.00", or "7,00" in a comma culture, and
            // throws FormatException where Convert.ToInt32 would have returned 7.
            inMarca = int.Parse(linha["inMarca"].ToString());
            teMarca = linha["teMarca"].ToString();
            inModelo = int.Parse(linha["inModelo"].ToString());
            teModelo = linha["teModelo"].ToString();
            teTipo = linha["teTipo"].ToString();
            inProprietario = int.Parse(linha["inProprietario"].ToString());
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teContribuinte = linha["teContribuinte"].ToString();
            teContacto = linha["teContacto"].ToString();
            meObservacoes = linha["meObservacoes"].ToString();
            teMail = linha["teMail"].ToString();
            teChassi = linha["teChassi"].ToString();
            teCilindrada = linha["teCilindrada"].ToString();
            // The date is rendered in the current culture's general format and parsed back with
            // the same culture. This keeps the date, hours, minutes and seconds but drops
            // fractions of a second, so 10:15:30.250 comes back as 10:15:30.
            dhData_Livrete = DateTime.Parse(linha["dhData_Livrete"].ToString());
            dhData_Matricula = DateTime.Parse(linha["dhData_Matricula"].ToString());
            teCor = linha["teCor"].ToString();
            teCombustivel = linha["teCombustivel"].ToString();
            // A tinyint or smallint value renders as plain digits, so int.Parse reads byAmbito
            // without loss.
            byAmbito = int.Parse(linha["byAmbito"].ToString());
            // The three flags are converted directly rather than through text: a bool column
            // passes unchanged, a number reads true when it is non-zero, and DBNull throws
            // InvalidCastException.
            loInactivo = Convert.ToBoolean(linha["loInactivo"]);
            inSituacao = int.Parse(linha["inSituacao"].ToString());
            teVersao = linha["teVersao"].ToString();
            inPortas_Numero = int.Parse(linha["inPortas_Numero"].ToString());
            teNumero_Motor = linha["teNumero_Motor"].ToString();
            teSMS = linha["teSMS"].ToString();
            teTelefone = linha["teTelefone"].ToString();
            inLocalidade = int.Parse(linha["inLocalidade"].ToString());
            inCodigo_Postal = int.Parse(linha["inCodigo_Postal"].ToString());
            teLivrete = linha["teLivrete"].ToString();
            loAutorizo_Transmissao_Dados = Convert.ToBoolean(linha["loAutorizo_Transmissao_Dados"]);
            dhData_Criacao = DateTime.Parse(linha["dhData_Criacao"].ToString());
            dhUltimo_Documento_Data = DateTime.Parse(linha["dhUltimo_Documento_Data"].ToString());
            teUltimo_Documento_Tipo = linha["teUltimo_Documento_Tipo"].ToString();
            inUltimo_Documento_Numero = int.Parse(linha["inUltimo_Documento_Numero"].ToString());
            teTitulo = linha["teTitulo"].ToString();
            dhData_Titulo = DateTime.Parse(linha["dhData_Titulo"].ToString());
            teRequisicao = linha["teRequisicao"].ToString();
            dhData_Requisicao = DateTime.Parse(linha["dhData_Requisicao"].ToString());
            teFecho_Tipo = linha["teFecho_Tipo"].ToString();
            inFecho_Numero = int.Parse(linha["inFecho_Numero"].ToString());
            // The nineteen teComplementar columns are copied as text one by one. Each must exist
            // in the row, and a null in any of them becomes an empty string.
            teComplementar_1 = linha["teComplementar_1"].ToString();
            teComplementar_2 = linha["teComplementar_2"].ToString();
            teComplementar_3 = linha["teComplementar_3"].ToString();
            teComplementar_4 = linha["teComplementar_4"].ToString();
            teComplementar_5 = linha["teComplementar_5"].ToString();
            teComplementar_6 = linha["teComplementar_6"].ToString();
            teComplementar_7 = linha["teComplementar_7"].ToString();
            teComplementar_8 = linha["teComplementar_8"].ToString();
            teComplementar_9 = linha["teComplementar_9"].ToString();
            teComplementar_10 = linha["teComplementar_10"].ToString();
            teComplementar_11 = linha["teComplementar_11"].ToString();
            teComplementar_12 = linha["teComplementar_12"].ToString();
            teComplementar_13 = linha["teComplementar_13"].ToString();
            teComplementar_14 = linha["teComplementar_14"].ToString();
            teComplementar_15 = linha["teComplementar_15"].ToString();
            teComplementar_16 = linha["teComplementar_16"].ToString();
            teComplementar_17 = linha["teComplementar_17"].ToString();
            teComplementar_18 = linha["teComplementar_18"].ToString();
            teComplementar_19 = linha["teComplementar_19"].ToString();
            teVariante = linha["teVariante"].ToString();
            teApolice_Numero = linha["teApolice_Numero"].ToString();
            teCompanhia = linha["teCompanhia"].ToString();
            teMediador_Seguro = linha["teMediador_Seguro"].ToString();
            teContacto_Mediador_Seguro = linha["teContacto_Mediador_Seguro"].ToString();
            teBilhete_Identidade = linha["teBilhete_Identidade"].ToString();
            // This date goes through the same text round trip, so a null dhBilhete_Identidade_Data
            // throws FormatException even when teBilhete_Identidade is empty.
            dhBilhete_Identidade_Data = DateTime.Parse(linha["dhBilhete_Identidade_Data"].ToString());
            teBilhete_Identidade_Arquivo = linha["teBilhete_Identidade_Arquivo"].ToString();
            teConta = linha["teConta"].ToString();
            loInterna = Convert.ToBoolean(linha["loInterna"]);
            // The column read here is dhData_Nascimento, whose name differs from the property
            // dhDataNascimento, so the row must use that underscored name.
            dhDataNascimento = DateTime.Parse(linha["dhData_Nascimento"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teAutoData = linha["teAutoData"].ToString();
            byContacto_Preferencial = int.Parse(linha["byContacto_Preferencial"].ToString());
            byFilial = int.Parse(linha["byFilial"].ToString());
            // decimal.Parse uses the same current culture that ToString used, so the decimal
            // separator round-trips and a price of 12.50 stays 12.50. A DBNull still throws
            // FormatException.
            moPreco_Custo = decimal.Parse(linha["moPreco_Custo"].ToString());
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
            dhData_Venda = DateTime.Parse(linha["dhData_Venda"].ToString());
            dhData_Modelo_Unico = DateTime.Parse(linha["dhData_Modelo_Unico"].ToString());
            inEstado = int.Parse(linha["inEstado"].ToString());
            // dhData_Alteracao loses any fraction of a second through the text round trip, so an
            // equality comparison with a stored value that keeps milliseconds can fail.
            dhData_Alteracao = DateTime.Parse(linha["dhData_Alteracao"].ToString());
            tePeriodicidade = linha["tePeriodicidade"].ToString();
            teQuilometros = linha["teQuilometros"].ToString();
            teQuilometros_Media = linha["teQuilometros_Media"].ToString();
            inPneu_Dianteiro_Marca = int.Parse(linha["inPneu_Dianteiro_Marca"].ToString());
            tePneu_Dianteiro_Largura = linha["tePneu_Dianteiro_Largura"].ToString();
            tePneu_Dianteiro_Altura = linha["tePneu_Dianteiro_Altura"].ToString();
            tePneu_Dianteiro_Jante = linha["tePneu_Dianteiro_Jante"].ToString();
            tePneu_Dianteiro_Indice_Carga = linha["tePneu_Dianteiro_Indice_Carga"].ToString();
            tePneu_Dianteiro_Indice_Velocidade = linha["tePneu_Dianteiro_Indice_Velocidade"].ToString();
            inPneu_Traseiro_Marca = int.Parse(linha["inPneu_Traseiro_Marca"].ToString());
            tePneu_Traseiro_Largura = linha["tePneu_Traseiro_Largura"].ToString();
            tePneu_Traseiro_Altura = linha["tePneu_Traseiro_Altura"].ToString();
            tePneu_Traseiro_Jante = linha["tePneu_Traseiro_Jante"].ToString();
            tePneu_Traseiro_Indice_Carga = linha["tePneu_Traseiro_Indice_Carga"].ToString();
            tePneu_Traseiro_Indice_Velocidade = linha["tePneu_Traseiro_Indice_Velocidade"].ToString();
            teQuilometros_Media_Previstos = linha["teQuilometros_Media_Previstos"].ToString();
            // inSeguradora is parsed like the other codes, so an empty or null column throws
            // rather than yielding zero, and a row with no value needs an explicit 0 from its
            // source.
            inSeguradora = int.Parse(linha["inSeguradora"].ToString());
            // Total is read from every row, so the source must supply it on each one; nothing here
            // counts records.
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
