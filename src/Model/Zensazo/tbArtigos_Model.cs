/*
 * Represents one wide DataRow as a flat object with a property per column, plus a Total supplied
 * by the caller. The parameterless constructor sets every property to a neutral value: 0 for
 * numbers, false for flags, "" for text and midnight 1980-01-01 for dates. The row constructor
 * reads each column by the property's own name and uses that same neutral value when the column is
 * DBNull, so both constructors agree on what an empty field looks like. Non-null values go through
 * System.Convert, so a value of the wrong kind throws instead of defaulting.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbArtigos_Model
    {
        #region Propriedades
        /// <summary>
        /// The by properties are declared int and filled through Convert.ToInt32, so a smaller
        /// integral column widens exactly, and 0 stands for both a null column and a stored zero.
        /// </summary>
        public int byAlteracao_Operador { get; set; }
        public int byArmazem { get; set; }
        public int byArtigo_Stock_Tipo { get; set; }
        public int byDesconto_Codigo { get; set; }
        public int byIsencao_Tipo { get; set; }
        /// <summary>
        /// byIva is an int kept separate from the decimal nmTaxaIva; neither constructor derives
        /// one from the other.
        /// </summary>
        public int byIva { get; set; }
        public int byPreco_Desconto { get; set; }
        public int byServico_Interno_Tipo { get; set; }
        /// <summary>
        /// These constructors never leave a date at DateTime.MinValue. An empty or null date is
        /// midnight 1980-01-01, so a test for no date has to compare against that value.
        /// </summary>
        public DateTime dhAlteracao_Data { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public DateTime dhData_Encomendas { get; set; }
        public DateTime dhData_Entrada { get; set; }
        public DateTime dhData_Saida { get; set; }
        /// <summary>
        /// The in properties are ints read with Convert.ToInt32; a fractional source rounds half to
        /// even, so 7.5 gives 8 and 6.5 gives 6.
        /// </summary>
        public int inArtigo_Grupo { get; set; }
        public int inEstado { get; set; }
        public int inEtiqueta_Tipo { get; set; }
        public int inEtiquetas_Numero_Artigos { get; set; }
        public int inEtiquetas_Numero_Etiquetas { get; set; }
        public int inFamilia { get; set; }
        /// <summary>
        /// inFornecedor_Encomendas, inFornecedor_Habitual and inUltimo_Fornecedor are independent
        /// ints; the constructors copy each from its own column with no check that they agree.
        /// </summary>
        public int inFornecedor_Encomendas { get; set; }
        public int inFornecedor_Habitual { get; set; }
        public int inLocalizacao { get; set; }
        public int inMarca { get; set; }
        public int inMotivo_Isencao { get; set; }
        /// <summary>
        /// inNumero is read like every other int column, with no check that it is nonzero, and an
        /// instance from the parameterless constructor carries 0 here.
        /// </summary>
        public int inNumero { get; set; }
        public int inOperador_Encomendas { get; set; }
        public int inPedidos_Fornecedor { get; set; }
        public int inPreFornecedor_Encomendas { get; set; }
        public int inReferencia_Numerica { get; set; }
        public int inSubFamilia { get; set; }
        public int inTecDoc { get; set; }
        public int inUltimo_Fornecedor { get; set; }
        public int inWeb_Codigo { get; set; }
        /// <summary>
        /// Flags start false and read false for a null column, so false covers both a stored false
        /// and a missing value.
        /// </summary>
        public bool loAlterado { get; set; }
        public bool loAlterado_Armazens { get; set; }
        public bool loArtigo_Stock { get; set; }
        public bool loControla_Precos { get; set; }
        public bool loCozinha { get; set; }
        public bool loEcoValor { get; set; }
        public bool loGenerico { get; set; }
        public bool loInactivo { get; set; }
        public bool loMono_Externo { get; set; }
        public bool loMovimenta_Faltas { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loPrecos { get; set; }
        public bool loRetencao { get; set; }
        /// <summary>
        /// loSeleccionado is read from the row like the other flags; nothing in this type sets it
        /// after construction.
        /// </summary>
        public bool loSeleccionado { get; set; }
        public bool loServico_Externo { get; set; }
        /// <summary>
        /// loServico_Interno is a flag independent of the int byServico_Interno_Tipo, and neither
        /// constructor checks that the two agree.
        /// </summary>
        public bool loServico_Interno { get; set; }
        public bool loStock { get; set; }
        public bool loSuspenso { get; set; }
        public bool loTexto { get; set; }
        public bool loWeb { get; set; }
        public bool loWeb_Destaque { get; set; }
        /// <summary>
        /// The me and te strings are never null after either constructor: a null column becomes "",
        /// and a non-null value is taken through ToString.
        /// </summary>
        public string meObservacoes { get; set; }
        public string meWeb_Observacoes { get; set; }
        /// <summary>
        /// The mo properties and nmTaxaIva are decimal, so they keep exact decimal digits, while
        /// the nu properties further down are double.
        /// </summary>
        public decimal moPrePreco_Encomendas { get; set; }
        public decimal moPreco_Custo { get; set; }
        public decimal moPreco_Custo_Medio { get; set; }
        public decimal moPreco_Custo_Ultimo { get; set; }
        public decimal moPreco_Primeiro { get; set; }
        public decimal moPreco_Revenda { get; set; }
        public decimal moPreco_Segundo { get; set; }
        /// <summary>
        /// The Temporario prices sit beside the regular ones as separate properties; the
        /// constructors fill each on its own, and no code here relates one to the other.
        /// </summary>
        public decimal moPreco_Temporario_Custo { get; set; }
        public decimal moPreco_Temporario_Primeiro { get; set; }
        public decimal moPreco_Temporario_Revenda { get; set; }
        public decimal moPreco_Temporario_Segundo { get; set; }
        public decimal moPreco_Temporario_Terceiro { get; set; }
        public decimal moPreco_Temporario_Venda { get; set; }
        public decimal moPreco_Terceiro { get; set; }
        public decimal moPreco_Venda { get; set; }
        /// <summary>
        /// Read from a column named nmTaxaIva; tbArtigosSimplificado_Model reads a differently
        /// named TaxaIva column into its own property.
        /// </summary>
        public decimal nmTaxaIva { get; set; }
        public double nuAcerto_Stock_Real { get; set; }
        public double nuDesconto_Cliente_Primeiro { get; set; }
        public double nuDesconto_Cliente_Segundo { get; set; }
        public double nuDesconto_Cliente_Terceiro { get; set; }
        public double nuDesconto_Percentagem { get; set; }
        public double nuEncomendas { get; set; }
        public double nuFalta { get; set; }
        /// <summary>
        /// Margins are stored as plain doubles and copied as read; no constructor here derives them
        /// from the prices.
        /// </summary>
        public double nuMargem_Media_Revenda { get; set; }
        public double nuMargem_Media_Venda { get; set; }
        public double nuMargem_Primeiro { get; set; }
        public double nuMargem_Revenda { get; set; }
        public double nuMargem_Segundo { get; set; }
        public double nuMargem_Temporario_Primeiro { get; set; }
        public double nuMargem_Temporario_Revenda { get; set; }
        public double nuMargem_Temporario_Segundo { get; set; }
        public double nuMargem_Temporario_Terceiro { get; set; }
        public double nuMargem_Temporario_Venda { get; set; }
        public double nuMargem_Terceiro { get; set; }
        public double nuMargem_Venda { get; set; }
        public double nuMedia_Vendas { get; set; }
        public double nuPedidos { get; set; }
        public double nuPeso { get; set; }
        public double nuPreDesconto_Encomendas { get; set; }
        public double nuPreEncomendas { get; set; }
        public double nuQuantidade_Movimentar { get; set; }
        public double nuQuantidade_Vendida { get; set; }
        public double nuRequisicoes { get; set; }
        public double nuStock_Encomenda { get; set; }
        /// <summary>
        /// nuStock_Maximo and nuStock_Minimo are read independently, and nothing here checks
        /// nuStock_Minimo against nuStock_Maximo.
        /// </summary>
        public double nuStock_Maximo { get; set; }
        public double nuStock_Minimo { get; set; }
        public double nuStock_Real { get; set; }
        /// <summary>
        /// The te properties are copied as strings. A non-string column, such as a number, turns
        /// into its ToString form in the current culture, so 1.5 may read as 1,5.
        /// </summary>
        public string teAbreviatura { get; set; }
        public string teAlteracao_Dados { get; set; }
        public string teCaminho_Imagem { get; set; }
        public string teCodigo { get; set; }
        public string teCodigo_Barras { get; set; }
        public string teCodigo_Indice { get; set; }
        public string teCodigo_Nomenclatura { get; set; }
        public string teDesconto_Codigo { get; set; }
        public string teDesignacao { get; set; }
        public string teDesignacao_Indice { get; set; }
        public string teImportacao { get; set; }
        public string teLocalizacao { get; set; }
        public string teMarca_Descricao { get; set; }
        public string teMarca_Indice { get; set; }
        public string teMarca_Referencia_Indice { get; set; }
        public string teNumero_ONU { get; set; }
        public string tePreReferencia_Fornecedor_Encomendas { get; set; }
        public string tePrecos_Alteracao { get; set; }
        /// <summary>
        /// Declared string, so it holds the column's text form rather than a parsed number.
        /// </summary>
        public string teQuantidade_Filiais { get; set; }
        public string teReferencia { get; set; }
        public string teReferencia_Indice { get; set; }
        public string teReferencia_Primeira { get; set; }
        public string teReferencia_Quarta { get; set; }
        public string teReferencia_Quarta_Indice { get; set; }
        public string teReferencia_Quinta { get; set; }
        public string teReferencia_Segunda { get; set; }
        public string teReferencia_Segunda_Indice { get; set; }
        public string teReferencia_Terceira { get; set; }
        public string teTecla { get; set; }
        public string teUnidade { get; set; }
        public string teWeb_Designacao { get; set; }
        public string teWeb_Tag_Descricao { get; set; }
        public string teWeb_Tag_Palavra_Chave { get; set; }
        public string teWeb_Tag_Produto { get; set; }
        public string teWeb_Tag_Titulo { get; set; }
        /// <summary>
        /// Total is never read from the row: the row constructor copies its totalRegistos argument,
        /// and the parameterless constructor sets 0.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Builds an instance with no row behind it. Every field gets the value the row constructor
        /// would give a DBNull column, so a default instance looks the same as one built from a row
        /// whose columns are all null.
        /// </summary>
        public tbArtigos_Model()
        {
            byAlteracao_Operador = 0;
            byArmazem = 0;
            byArtigo_Stock_Tipo = 0;
            byDesconto_Codigo = 0;
            byIsencao_Tipo = 0;
            byIva = 0;
            byPreco_Desconto = 0;
            byServico_Interno_Tipo = 0;
            // Each date is parsed separately from the same ISO text, giving equal values of
            // midnight 1980-01-01 with Kind Unspecified; changing the default means editing each
            // of these lines and the matching ones in the row constructor.
            dhAlteracao_Data = DateTime.Parse("1980-01-01");
            dhData_Criacao = DateTime.Parse("1980-01-01");
            dhData_Encomendas = DateTime.Parse("1980-01-01");
            dhData_Entrada = DateTime.Parse("1980-01-01");
            dhData_Saida = DateTime.Parse("1980-01-01");
            inArtigo_Grupo = 0;
            inEstado = 0;
            inEtiqueta_Tipo = 0;
            inEtiquetas_Numero_Artigos = 0;
            inEtiquetas_Numero_Etiquetas = 0;
            inFamilia = 0;
            inFornecedor_Encomendas = 0;
            inFornecedor_Habitual = 0;
            inLocalizacao = 0;
            inMarca = 0;
            inMotivo_Isencao = 0;
            // inNumero starts at 0 here, the same value the row constructor gives a null inNumero
            // column.
            inNumero = 0;
            inOperador_Encomendas = 0;
            inPedidos_Fornecedor = 0;
            inPreFornecedor_Encomendas = 0;
            inReferencia_Numerica = 0;
            inSubFamilia = 0;
            inTecDoc = 0;
            inUltimo_Fornecedor = 0;
            inWeb_Codigo = 0;
            // All flags start false, matching the row constructor's choice for a DBNull flag.
            loAlterado = false;
            loAlterado_Armazens = false;
            loArtigo_Stock = false;
            loControla_Precos = false;
            loCozinha = false;
            loEcoValor = false;
            loGenerico = false;
            loInactivo = false;
            loMono_Externo = false;
            loMovimenta_Faltas = false;
            loNumero_Serie = false;
            loPrecos = false;
            loRetencao = false;
            loSeleccionado = false;
            loServico_Externo = false;
            loServico_Interno = false;
            loStock = false;
            loSuspenso = false;
            loTexto = false;
            loWeb = false;
            loWeb_Destaque = false;
            // Strings start as "" rather than null, so callers can use string members without a
            // null check, just as they can after the row constructor.
            meObservacoes = "";
            meWeb_Observacoes = "";
            // Decimal prices start at 0m, because the literal 0 converts implicitly to decimal.
            moPrePreco_Encomendas = 0;
            moPreco_Custo = 0;
            moPreco_Custo_Medio = 0;
            moPreco_Custo_Ultimo = 0;
            moPreco_Primeiro = 0;
            moPreco_Revenda = 0;
            moPreco_Segundo = 0;
            moPreco_Temporario_Custo = 0;
            moPreco_Temporario_Primeiro = 0;
            moPreco_Temporario_Revenda = 0;
            moPreco_Temporario_Segundo = 0;
            moPreco_Temporario_Terceiro = 0;
            moPreco_Temporario_Venda = 0;
            moPreco_Terceiro = 0;
            moPreco_Venda = 0;
            nmTaxaIva = 0;
            // Doubles start at 0.0 through the implicit int-to-double conversion of the literal.
            nuAcerto_Stock_Real = 0;
            nuDesconto_Cliente_Primeiro = 0;
            nuDesconto_Cliente_Segundo = 0;
            nuDesconto_Cliente_Terceiro = 0;
            nuDesconto_Percentagem = 0;
            nuEncomendas = 0;
            nuFalta = 0;
            nuMargem_Media_Revenda = 0;
            nuMargem_Media_Venda = 0;
            nuMargem_Primeiro = 0;
            nuMargem_Revenda = 0;
            nuMargem_Segundo = 0;
            nuMargem_Temporario_Primeiro = 0;
            nuMargem_Temporario_Revenda = 0;
            nuMargem_Temporario_Segundo = 0;
            nuMargem_Temporario_Terceiro = 0;
            nuMargem_Temporario_Venda = 0;
            nuMargem_Terceiro = 0;
            nuMargem_Venda = 0;
            nuMedia_Vendas = 0;
            nuPedidos = 0;
            nuPeso = 0;
            nuPreDesconto_Encomendas = 0;
            nuPreEncomendas = 0;
            nuQuantidade_Movimentar = 0;
            nuQuantidade_Vendida = 0;
            nuRequisicoes = 0;
            nuStock_Encomenda = 0;
            nuStock_Maximo = 0;
            nuStock_Minimo = 0;
            nuStock_Real = 0;
            teAbreviatura = "";
            teAlteracao_Dados = "";
            teCaminho_Imagem = "";
            teCodigo = "";
            teCodigo_Barras = "";
            teCodigo_Indice = "";
            teCodigo_Nomenclatura = "";
            teDesconto_Codigo = "";
            teDesignacao = "";
            teDesignacao_Indice = "";
            teImportacao = "";
            teLocalizacao = "";
            teMarca_Descricao = "";
            teMarca_Indice = "";
            teMarca_Referencia_Indice = "";
            teNumero_ONU = "";
            tePreReferencia_Fornecedor_Encomendas = "";
            tePrecos_Alteracao = "";
            teQuantidade_Filiais = "";
            teReferencia = "";
            teReferencia_Indice = "";
            teReferencia_Primeira = "";
            teReferencia_Quarta = "";
            teReferencia_Quarta_Indice = "";
            teReferencia_Quinta = "";
            teReferencia_Segunda = "";
            teReferencia_Segunda_Indice = "";
            teReferencia_Terceira = "";
            teTecla = "";
            teUnidade = "";
            teWeb_Designacao = "";
            teWeb_Tag_Descricao = "";
            teWeb_Tag_Palavra_Chave = "";
            teWeb_Tag_Produto = "";
            teWeb_Tag_Titulo = "";
            // Total starts at 0 because this path has no totalRegistos argument.
            Total = 0;
        }

        /// <summary>
        /// Fills every property from the row except Total, which comes from totalRegistos; since
        /// the row is not asked for a total, the same number can be passed for every row of one
        /// result. Every column named below must exist in linha's table, or the indexer throws
        /// ArgumentException and later fields are never set. A null linha throws
        /// NullReferenceException at the first access.
        /// </summary>
        public tbArtigos_Model(DataRow linha, int totalRegistos)
        {
            // Each line tests the column against DBNull.Value before converting. The test compares
            // references, which works because DBNull.Value is the single DBNull instance.
            byAlteracao_Operador = linha["byAlteracao_Operador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byAlteracao_Operador"]);
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            byArtigo_Stock_Tipo = linha["byArtigo_Stock_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArtigo_Stock_Tipo"]);
            byDesconto_Codigo = linha["byDesconto_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byDesconto_Codigo"]);
            byIsencao_Tipo = linha["byIsencao_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byIsencao_Tipo"]);
            byIva = linha["byIva"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byIva"]);
            // A non-null value that Convert.ToInt32 cannot handle, such as the text abc, throws
            // FormatException, and a number above int.MaxValue throws OverflowException; either
            // one stops the constructor midway.
            byPreco_Desconto = linha["byPreco_Desconto"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byPreco_Desconto"]);
            byServico_Interno_Tipo = linha["byServico_Interno_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byServico_Interno_Tipo"]);
            // A null date becomes midnight 1980-01-01. A non-null DateTime column value is kept as
            // is, while a string value is parsed with the current culture, so day and month order
            // depends on that culture.
            dhAlteracao_Data = linha["dhAlteracao_Data"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhAlteracao_Data"]);
            // The dates compare equal to one another, so a date of midnight 1980-01-01 may come
            // from a null column or from a value of that day actually stored in the row.
            dhData_Criacao = linha["dhData_Criacao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Criacao"]);
            dhData_Encomendas = linha["dhData_Encomendas"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Encomendas"]);
            dhData_Entrada = linha["dhData_Entrada"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Entrada"]);
            dhData_Saida = linha["dhData_Saida"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Saida"]);
            // The in columns follow the same rule as the by columns: null gives 0, and a decimal
            // source such as 4.5 rounds half to even to 4.
            inArtigo_Grupo = linha["inArtigo_Grupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Grupo"]);
            inEstado = linha["inEstado"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEstado"]);
            inEtiqueta_Tipo = linha["inEtiqueta_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEtiqueta_Tipo"]);
            inEtiquetas_Numero_Artigos = linha["inEtiquetas_Numero_Artigos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEtiquetas_Numero_Artigos"]);
            inEtiquetas_Numero_Etiquetas = linha["inEtiquetas_Numero_Etiquetas"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEtiquetas_Numero_Etiquetas"]);
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFamilia"]);
            inFornecedor_Encomendas = linha["inFornecedor_Encomendas"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor_Encomendas"]);
            inFornecedor_Habitual = linha["inFornecedor_Habitual"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor_Habitual"]);
            inLocalizacao = linha["inLocalizacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalizacao"]);
            inMarca = linha["inMarca"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMarca"]);
            inMotivo_Isencao = linha["inMotivo_Isencao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo_Isencao"]);
            // inNumero gets no special handling; a null column leaves it at 0, the same as the
            // parameterless constructor.
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero"]);
            inOperador_Encomendas = linha["inOperador_Encomendas"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inOperador_Encomendas"]);
            inPedidos_Fornecedor = linha["inPedidos_Fornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPedidos_Fornecedor"]);
            inPreFornecedor_Encomendas = linha["inPreFornecedor_Encomendas"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPreFornecedor_Encomendas"]);
            inReferencia_Numerica = linha["inReferencia_Numerica"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inReferencia_Numerica"]);
            inSubFamilia = linha["inSubFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inSubFamilia"]);
            inTecDoc = linha["inTecDoc"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inTecDoc"]);
            inUltimo_Fornecedor = linha["inUltimo_Fornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inUltimo_Fornecedor"]);
            inWeb_Codigo = linha["inWeb_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inWeb_Codigo"]);
            // Flags go through Convert.ToBoolean. A bit or numeric column gives true for any
            // nonzero value, and a string column accepts True or False in any case but throws
            // FormatException for 1 or 0.
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            loAlterado_Armazens = linha["loAlterado_Armazens"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado_Armazens"]);
            loArtigo_Stock = linha["loArtigo_Stock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loArtigo_Stock"]);
            loControla_Precos = linha["loControla_Precos"] == DBNull.Value ? false : Convert.ToBoolean(linha["loControla_Precos"]);
            loCozinha = linha["loCozinha"] == DBNull.Value ? false : Convert.ToBoolean(linha["loCozinha"]);
            loEcoValor = linha["loEcoValor"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEcoValor"]);
            loGenerico = linha["loGenerico"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGenerico"]);
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            loMono_Externo = linha["loMono_Externo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMono_Externo"]);
            loMovimenta_Faltas = linha["loMovimenta_Faltas"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMovimenta_Faltas"]);
            loNumero_Serie = linha["loNumero_Serie"] == DBNull.Value ? false : Convert.ToBoolean(linha["loNumero_Serie"]);
            loPrecos = linha["loPrecos"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPrecos"]);
            loRetencao = linha["loRetencao"] == DBNull.Value ? false : Convert.ToBoolean(linha["loRetencao"]);
            // loSeleccionado is taken from the row rather than starting false, so whatever value
            // the column stores carries into the instance.
            loSeleccionado = linha["loSeleccionado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loSeleccionado"]);
            loServico_Externo = linha["loServico_Externo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loServico_Externo"]);
            loServico_Interno = linha["loServico_Interno"] == DBNull.Value ? false : Convert.ToBoolean(linha["loServico_Interno"]);
            loStock = linha["loStock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loStock"]);
            loSuspenso = linha["loSuspenso"] == DBNull.Value ? false : Convert.ToBoolean(linha["loSuspenso"]);
            loTexto = linha["loTexto"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTexto"]);
            loWeb = linha["loWeb"] == DBNull.Value ? false : Convert.ToBoolean(linha["loWeb"]);
            loWeb_Destaque = linha["loWeb_Destaque"] == DBNull.Value ? false : Convert.ToBoolean(linha["loWeb_Destaque"]);
            // Strings are read with ToString, so a non-string column such as an int 42 becomes
            // "42", while a null becomes "" through the DBNull check.
            meObservacoes = linha["meObservacoes"] == DBNull.Value ? "" : linha["meObservacoes"].ToString();
            meWeb_Observacoes = linha["meWeb_Observacoes"] == DBNull.Value ? "" : linha["meWeb_Observacoes"].ToString();
            // The mo columns use Convert.ToDecimal: an integer 12 becomes 12m exactly, and a
            // double such as 0.1 becomes the decimal 0.1.
            moPrePreco_Encomendas = linha["moPrePreco_Encomendas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPrePreco_Encomendas"]);
            moPreco_Custo = linha["moPreco_Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo"]);
            moPreco_Custo_Medio = linha["moPreco_Custo_Medio"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo_Medio"]);
            moPreco_Custo_Ultimo = linha["moPreco_Custo_Ultimo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo_Ultimo"]);
            moPreco_Primeiro = linha["moPreco_Primeiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Primeiro"]);
            moPreco_Revenda = linha["moPreco_Revenda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Revenda"]);
            moPreco_Segundo = linha["moPreco_Segundo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Segundo"]);
            // The Temporario prices are read with the same DBNull-to-0 rule, so a 0 here cannot be
            // told apart from a null column.
            moPreco_Temporario_Custo = linha["moPreco_Temporario_Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Custo"]);
            moPreco_Temporario_Primeiro = linha["moPreco_Temporario_Primeiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Primeiro"]);
            moPreco_Temporario_Revenda = linha["moPreco_Temporario_Revenda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Revenda"]);
            moPreco_Temporario_Segundo = linha["moPreco_Temporario_Segundo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Segundo"]);
            moPreco_Temporario_Terceiro = linha["moPreco_Temporario_Terceiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Terceiro"]);
            moPreco_Temporario_Venda = linha["moPreco_Temporario_Venda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Temporario_Venda"]);
            moPreco_Terceiro = linha["moPreco_Terceiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Terceiro"]);
            moPreco_Venda = linha["moPreco_Venda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Venda"]);
            // nmTaxaIva is converted to decimal like the prices, so a stored 23 becomes 23m and a
            // null becomes 0.
            nmTaxaIva = linha["nmTaxaIva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nmTaxaIva"]);
            nuAcerto_Stock_Real = linha["nuAcerto_Stock_Real"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuAcerto_Stock_Real"]);
            nuDesconto_Cliente_Primeiro = linha["nuDesconto_Cliente_Primeiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Cliente_Primeiro"]);
            nuDesconto_Cliente_Segundo = linha["nuDesconto_Cliente_Segundo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Cliente_Segundo"]);
            nuDesconto_Cliente_Terceiro = linha["nuDesconto_Cliente_Terceiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Cliente_Terceiro"]);
            nuDesconto_Percentagem = linha["nuDesconto_Percentagem"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Percentagem"]);
            nuEncomendas = linha["nuEncomendas"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuEncomendas"]);
            nuFalta = linha["nuFalta"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuFalta"]);
            // Margins are copied as stored; nothing here recalculates them from the cost or sale
            // prices.
            nuMargem_Media_Revenda = linha["nuMargem_Media_Revenda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Media_Revenda"]);
            nuMargem_Media_Venda = linha["nuMargem_Media_Venda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Media_Venda"]);
            nuMargem_Primeiro = linha["nuMargem_Primeiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Primeiro"]);
            nuMargem_Revenda = linha["nuMargem_Revenda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Revenda"]);
            nuMargem_Segundo = linha["nuMargem_Segundo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Segundo"]);
            nuMargem_Temporario_Primeiro = linha["nuMargem_Temporario_Primeiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Temporario_Primeiro"]);
            nuMargem_Temporario_Revenda = linha["nuMargem_Temporario_Revenda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Temporario_Revenda"]);
            nuMargem_Temporario_Segundo = linha["nuMargem_Temporario_Segundo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Temporario_Segundo"]);
            nuMargem_Temporario_Terceiro = linha["nuMargem_Temporario_Terceiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Temporario_Terceiro"]);
            nuMargem_Temporario_Venda = linha["nuMargem_Temporario_Venda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Temporario_Venda"]);
            nuMargem_Terceiro = linha["nuMargem_Terceiro"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Terceiro"]);
            nuMargem_Venda = linha["nuMargem_Venda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Venda"]);
            nuMedia_Vendas = linha["nuMedia_Vendas"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMedia_Vendas"]);
            nuPedidos = linha["nuPedidos"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuPedidos"]);
            nuPeso = linha["nuPeso"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuPeso"]);
            nuPreDesconto_Encomendas = linha["nuPreDesconto_Encomendas"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuPreDesconto_Encomendas"]);
            nuPreEncomendas = linha["nuPreEncomendas"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuPreEncomendas"]);
            // Quantities stay fractional as doubles, so 1.5 reads as 1.5 rather than being rounded
            // the way the int columns are.
            nuQuantidade_Movimentar = linha["nuQuantidade_Movimentar"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuQuantidade_Movimentar"]);
            nuQuantidade_Vendida = linha["nuQuantidade_Vendida"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuQuantidade_Vendida"]);
            nuRequisicoes = linha["nuRequisicoes"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuRequisicoes"]);
            nuStock_Encomenda = linha["nuStock_Encomenda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Encomenda"]);
            nuStock_Maximo = linha["nuStock_Maximo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Maximo"]);
            nuStock_Minimo = linha["nuStock_Minimo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Minimo"]);
            // nuStock_Real follows the same null-to-0 rule, so afterwards a null and a stored zero
            // cannot be told apart.
            nuStock_Real = linha["nuStock_Real"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Real"]);
            // Text columns default to "" on null, so each te property is also non-null after this
            // constructor.
            teAbreviatura = linha["teAbreviatura"] == DBNull.Value ? "" : linha["teAbreviatura"].ToString();
            teAlteracao_Dados = linha["teAlteracao_Dados"] == DBNull.Value ? "" : linha["teAlteracao_Dados"].ToString();
            teCaminho_Imagem = linha["teCaminho_Imagem"] == DBNull.Value ? "" : linha["teCaminho_Imagem"].ToString();
            teCodigo = linha["teCodigo"] == DBNull.Value ? "" : linha["teCodigo"].ToString();
            teCodigo_Barras = linha["teCodigo_Barras"] == DBNull.Value ? "" : linha["teCodigo_Barras"].ToString();
            teCodigo_Indice = linha["teCodigo_Indice"] == DBNull.Value ? "" : linha["teCodigo_Indice"].ToString();
            teCodigo_Nomenclatura = linha["teCodigo_Nomenclatura"] == DBNull.Value ? "" : linha["teCodigo_Nomenclatura"].ToString();
            teDesconto_Codigo = linha["teDesconto_Codigo"] == DBNull.Value ? "" : linha["teDesconto_Codigo"].ToString();
            teDesignacao = linha["teDesignacao"] == DBNull.Value ? "" : linha["teDesignacao"].ToString();
            teDesignacao_Indice = linha["teDesignacao_Indice"] == DBNull.Value ? "" : linha["teDesignacao_Indice"].ToString();
            teImportacao = linha["teImportacao"] == DBNull.Value ? "" : linha["teImportacao"].ToString();
            teLocalizacao = linha["teLocalizacao"] == DBNull.Value ? "" : linha["teLocalizacao"].ToString();
            teMarca_Descricao = linha["teMarca_Descricao"] == DBNull.Value ? "" : linha["teMarca_Descricao"].ToString();
            teMarca_Indice = linha["teMarca_Indice"] == DBNull.Value ? "" : linha["teMarca_Indice"].ToString();
            teMarca_Referencia_Indice = linha["teMarca_Referencia_Indice"] == DBNull.Value ? "" : linha["teMarca_Referencia_Indice"].ToString();
            // teNumero_ONU is read as text; when the column holds a string, characters such as
            // leading zeros are kept.
            teNumero_ONU = linha["teNumero_ONU"] == DBNull.Value ? "" : linha["teNumero_ONU"].ToString();
            // Read by the same rule as the other text columns, and independent of the int
            // inPreFornecedor_Encomendas read earlier; nothing here checks the two against each
            // other.
            tePreReferencia_Fornecedor_Encomendas = linha["tePreReferencia_Fornecedor_Encomendas"] == DBNull.Value ? "" : linha["tePreReferencia_Fornecedor_Encomendas"].ToString();
            tePrecos_Alteracao = linha["tePrecos_Alteracao"] == DBNull.Value ? "" : linha["tePrecos_Alteracao"].ToString();
            teQuantidade_Filiais = linha["teQuantidade_Filiais"] == DBNull.Value ? "" : linha["teQuantidade_Filiais"].ToString();
            teReferencia = linha["teReferencia"] == DBNull.Value ? "" : linha["teReferencia"].ToString();
            teReferencia_Indice = linha["teReferencia_Indice"] == DBNull.Value ? "" : linha["teReferencia_Indice"].ToString();
            teReferencia_Primeira = linha["teReferencia_Primeira"] == DBNull.Value ? "" : linha["teReferencia_Primeira"].ToString();
            teReferencia_Quarta = linha["teReferencia_Quarta"] == DBNull.Value ? "" : linha["teReferencia_Quarta"].ToString();
            teReferencia_Quarta_Indice = linha["teReferencia_Quarta_Indice"] == DBNull.Value ? "" : linha["teReferencia_Quarta_Indice"].ToString();
            teReferencia_Quinta = linha["teReferencia_Quinta"] == DBNull.Value ? "" : linha["teReferencia_Quinta"].ToString();
            teReferencia_Segunda = linha["teReferencia_Segunda"] == DBNull.Value ? "" : linha["teReferencia_Segunda"].ToString();
            teReferencia_Segunda_Indice = linha["teReferencia_Segunda_Indice"] == DBNull.Value ? "" : linha["teReferencia_Segunda_Indice"].ToString();
            teReferencia_Terceira = linha["teReferencia_Terceira"] == DBNull.Value ? "" : linha["teReferencia_Terceira"].ToString();
            teTecla = linha["teTecla"] == DBNull.Value ? "" : linha["teTecla"].ToString();
            teUnidade = linha["teUnidade"] == DBNull.Value ? "" : linha["teUnidade"].ToString();
            // The teWeb fields follow the same null-to-"" rule, and none is trimmed or changed
            // here.
            teWeb_Designacao = linha["teWeb_Designacao"] == DBNull.Value ? "" : linha["teWeb_Designacao"].ToString();
            teWeb_Tag_Descricao = linha["teWeb_Tag_Descricao"] == DBNull.Value ? "" : linha["teWeb_Tag_Descricao"].ToString();
            teWeb_Tag_Palavra_Chave = linha["teWeb_Tag_Palavra_Chave"] == DBNull.Value ? "" : linha["teWeb_Tag_Palavra_Chave"].ToString();
            teWeb_Tag_Produto = linha["teWeb_Tag_Produto"] == DBNull.Value ? "" : linha["teWeb_Tag_Produto"].ToString();
            teWeb_Tag_Titulo = linha["teWeb_Tag_Titulo"] == DBNull.Value ? "" : linha["teWeb_Tag_Titulo"].ToString();
            // Set last, from the argument rather than the row, so a row without a Total column
            // still loads.
            Total = totalRegistos;
        }
        #endregion
    }
}
