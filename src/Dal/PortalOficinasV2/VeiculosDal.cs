/*
 * Reads and updates vehicle rows, the sales documents filed under a registration plate, those
 * documents' lines and their dossier files. It builds SQL Server text by string concatenation and
 * runs it through the one connection object in _con. Text values go through Escapa before being
 * placed inside quoted literals, while numbers and dates are written into the text directly. The
 * paged readers turn a 1-based page into an OFFSET/FETCH window, fill totalRegistos from a
 * separate COUNT query with matching filters, and map the first result table to model objects. The
 * line readers and the approval update first read the header's byTipo to choose a line table and
 * its column names.
 */
using Model.PortalOficinasV2;
using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dal.PortalOficinasV2
{
    /// <summary>
    /// Keeps no state besides _con, so every method builds its statements from its arguments alone,
    /// and calls may come in any order.
    /// </summary>
    public class VeiculosDal
    {
        /// <summary>
        /// Every method runs its statements through this one object, using GetValue for single
        /// values, GetRecordsDs for result sets and SetExecute for updates.
        /// </summary>
        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        /// <summary>
        /// Leaves the choice of connection settings to Connection's parameterless constructor.
        /// </summary>
        public VeiculosDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        /// <summary>
        /// Hands the given connection string to Connection, so queries can run against a database
        /// chosen by the caller.
        /// </summary>
        public VeiculosDal(string connectionString)
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection(connectionString);
        }

        /// <summary>
        /// Doubles each single quote so that a value placed between quotes stays one SQL string
        /// literal; for example, O'Neil becomes O''Neil. A null input returns null, and
        /// concatenation or interpolation then inserts an empty string. Percent signs and
        /// underscores are left as they are, so inside a LIKE pattern they still act as wildcards.
        /// </summary>
        private static string Escapa(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Returns one page of the vehicles whose inProprietario equals idCliente, optionally
        /// narrowed to plates containing search and sorted by plate. totalRegistos is filled by a
        /// COUNT query over tbViaturas alone, with the same owner and plate filters.
        /// </summary>
        public List<VeiculosModel> DevolveTodos(int idCliente, string search, int pagina, int numeroRegistos, out int totalRegistos)
        {
            // Changes the 1-based page number to a 0-based one for the OFFSET below: page 1 starts
            // at row 0, and page 3 with 10 rows per page starts at row 20. SQL Server rejects a
            // negative OFFSET, so the page must be at least 1.
            pagina--;

            #region Variaveis

            // Counts matching rows without the joins, because those joins add columns but take no
            // part in the filter.
            var strSqlTotalRegistos = "SELECT COUNT(*)  FROM tbViaturas " +
                                      $" WHERE inProprietario={idCliente} ";

            // ISNULL swaps NULL columns for empty text, zero or the fallback date, so the mapped
            // model never gets a NULL from these columns. DataSeguro adds 6, 3 or 1 months, or 1
            // year, to the registration date according to tePeriodicidade; a vehicle registered in
            // a given month with 'Trimestral' gets a date three months later. Any other
            // periodicity makes the CASE NULL, which gives the fallback date. DataInspecao passes
            // dhData_Livrete, the first two characters of teTipo cast to smallint, and a text of
            // the current month, '-01-' and the current year to a database function. A teTipo
            // whose first two characters are not numeric fails that cast and with it the whole
            // query.
            var strSql = "SELECT      teMatricula 'Matricula', " +
      "      ISNULL(tbViaturas.teChassi,'') 'Chassi', " +
  "      ISNULL(tbViaturas.teMarca,'') 'Marca', " +
    "      ISNULL(tbViaturas.teModelo,'') 'Modelo', " +
     "      ISNULL(tbViaturas.dhData_Matricula,'1980-01-01') 'DataMatricula', " +
     "      ISNULL(tbViaturas.teCombustivel,'') 'Combustivel', " +
   "      ISNULL(tbViaturas.teCilindrada,'') 'Cilindrada', " +
            "      ISNULL(tbViaturas.teComplementar_2,'') 'Cavalos', " +
                           "      ISNULL(tbViaturas.teQuilometros,'') 'Kms', " +
            "     ISNULL(tbViaturas.teNumero_Motor,'') 'Motor', " +
             "      ISNULL(tbViaturas.teTipo,'') 'Tipo', " +
              "      ISNULL(tbViaturas.dhData_Livrete,'1980-01-01') 'DataLivrete', " +
              "      ISNULL(tbViaturas.teCor,'') 'Cor', " +
          "      ISNULL(tbViaturas.inPortas_Numero,0) 'NumeroPortas', " +
           "      ISNULL(tbViaturas.inPneu_Dianteiro_Marca,0) 'PneuDianteiroMarca', " +
           "      ISNULL(tbViaturas.tePneu_Dianteiro_Largura,'') 'PneuDianteiroLargura', " +
          "      ISNULL(tbViaturas.tePneu_Dianteiro_Altura,'') 'PneuDianteiroAltura', " +
          "      ISNULL(tbViaturas.tePneu_Dianteiro_Jante,'') 'PneuDianteiroJante', " +
                "      ISNULL(tbViaturas.tePneu_Dianteiro_Indice_Carga,'') 'PneuDianteiroIndiceCarga', " +
                "      ISNULL(tbViaturas.tePneu_Dianteiro_Indice_Velocidade,'') 'PneuDianteiroIndiceVelocidade', " +
            "      ISNULL(tbViaturas.inPneu_Traseiro_Marca,0) 'PneuTraseiroMarca', " +
              "      ISNULL(tbViaturas.tePneu_Traseiro_Largura,'') 'PneuTraseiroLargura', " +
             "      ISNULL(tbViaturas.tePneu_Traseiro_Altura,'') 'PneuTraseiroAltura', " +
          "      ISNULL(tbViaturas.tePneu_Traseiro_Jante,'') 'PneuTraseiroJante', " +
           "      ISNULL(tbViaturas_Marcas.teCaminho_Imagem,'') 'ImagemMarca', " +
          "      ISNULL(tbViaturas_Modelos.teCaminho_Imagem,'') 'ImagemModelo', " +
                "      ISNULL(tbViaturas.tePneu_Traseiro_Indice_Carga,'') 'PneuTraseiroIndiceCarga', " +
                "      ISNULL(tbViaturas.tePneu_Traseiro_Indice_Velocidade,'') 'PneuTraseiroIndiceVelocidade', " +
                "      Estados.teDesignacao 'DescricaoEstado', " +
            "      ISNULL( CASE WHEN tePeriodicidade='Semestral' THEN DATEADD(MONTH, 6,ISNULL(dhData_Matricula,'1980-01-01')) " +
                "WHEN tePeriodicidade='Trimestral' THEN DATEADD(MONTH, 3,ISNULL(dhData_Matricula,'1980-01-01')) " +
          "WHEN tePeriodicidade='Mensal' THEN DATEADD(MONTH, 1,ISNULL(dhData_Matricula,'1980-01-01')) " +
           "WHEN tePeriodicidade='Anual' THEN DATEADD(year, 1,ISNULL(dhData_Matricula,'1980-01-01')) END,'1980-01-01') 'DataSeguro', " +
           "      ISNULL(DBO.Gestoc_1005501_Data_Inspeccao(dhData_Livrete, " +
             "CAST(LEFT(teTipo, 2) AS SmallInt), " +
             "CAST(MONTH(GETDATE()) AS VARCHAR(2)) + '-' + '01' + '-'+CAST(YEAR(GETDATE()) AS VARCHAR(4))), " +
           "'1980-01-01') 'DataInspecao'";

            // LEFT JOINs keep vehicles that have no state, make or model row; their
            // DescricaoEstado is then NULL and their image paths are empty. A model row must match
            // both the model code and the make code.
            strSql += $"  FROM tbViaturas" +
                      $"        left join tbViaturas_Estados Estados on tbViaturas.inEstado=Estados.inCodigo" +
                      $"        left join tbViaturas_Marcas on tbViaturas_Marcas.inCodigo=tbViaturas.inMarca" +
                      $"       left join tbViaturas_Modelos on tbViaturas_Modelos.inCodigo=tbViaturas.inModelo and tbViaturas_Modelos.inMarca=tbViaturas.inMarca" +
                      $" WHERE inProprietario={idCliente} ";

            #endregion Variaveis

            // The plate filter is added to both statements so that the count and the page describe
            // the same set of rows. A null or empty search adds no filter.
            if (!string.IsNullOrEmpty(search))
            {
                // Wrapping the escaped text in % signs matches it anywhere in the plate, so "12"
                // finds every plate that contains 12.
                strSql += " AND teMatricula LIKE '%" + Escapa(search) + "%'";
                // Must stay the same as the filter on the page query, or totalRegistos will no
                // longer match the rows that can be paged through.
                strSqlTotalRegistos += " AND teMatricula LIKE '%" + Escapa(search) + "%'";
            }

            // OFFSET/FETCH needs the ORDER BY, and sorting by plate gives a stable order between
            // pages. For example, pagina 2 (now 1) with numeroRegistos 25 gives OFFSET 25 and
            // returns rows 26 to 50.
            strSql += $" ORDER BY Matricula " +
                      $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";

            // COUNT(*) yields one row even when nothing matches, so the value parsed here is at
            // least 0.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            // The quoted column aliases become the column names of the first result table, which
            // DataTableToEntityList turns into VeiculosModel objects.
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<VeiculosModel>();
        }

        /// <summary>
        /// Uses the same columns and joins as DevolveTodos, but filters by exact plate with no
        /// owner check and no paging. FirstOrDefault returns null when no vehicle has that plate,
        /// and the first mapped row when more than one does.
        /// </summary>
        public VeiculosModel DevolveMatricula(string matricula)
        {
            var strSql = "SELECT      teMatricula 'Matricula', " +
      "      ISNULL(tbViaturas.teChassi,'') 'Chassi', " +
  "      ISNULL(tbViaturas.teMarca,'') 'Marca', " +
    "      ISNULL(tbViaturas.teModelo,'') 'Modelo', " +
     "      ISNULL(tbViaturas.dhData_Matricula,'1980-01-01') 'DataMatricula', " +
     "      ISNULL(tbViaturas.teCombustivel,'') 'Combustivel', " +
   "      ISNULL(tbViaturas.teCilindrada,'') 'Cilindrada', " +
            "      ISNULL(tbViaturas.teComplementar_2,'') 'Cavalos', " +
                           "      ISNULL(tbViaturas.teQuilometros,'') 'Kms', " +
            "     ISNULL(tbViaturas.teNumero_Motor,'') 'Motor', " +
             "      ISNULL(tbViaturas.teTipo,'') 'Tipo', " +
              "      ISNULL(tbViaturas.dhData_Livrete,'1980-01-01') 'DataLivrete', " +
              "      ISNULL(tbViaturas.teCor,'') 'Cor', " +
          "      ISNULL(tbViaturas.inPortas_Numero,0) 'NumeroPortas', " +
           "      ISNULL(tbViaturas.inPneu_Dianteiro_Marca,0) 'PneuDianteiroMarca', " +
           "      ISNULL(tbViaturas.tePneu_Dianteiro_Largura,'') 'PneuDianteiroLargura', " +
          "      ISNULL(tbViaturas.tePneu_Dianteiro_Altura,'') 'PneuDianteiroAltura', " +
          "      ISNULL(tbViaturas.tePneu_Dianteiro_Jante,'') 'PneuDianteiroJante', " +
                "      ISNULL(tbViaturas.tePneu_Dianteiro_Indice_Carga,'') 'PneuDianteiroIndiceCarga', " +
                "      ISNULL(tbViaturas.tePneu_Dianteiro_Indice_Velocidade,'') 'PneuDianteiroIndiceVelocidade', " +
            "      ISNULL(tbViaturas.inPneu_Traseiro_Marca,0) 'PneuTraseiroMarca', " +
              "      ISNULL(tbViaturas.tePneu_Traseiro_Largura,'') 'PneuTraseiroLargura', " +
             "      ISNULL(tbViaturas.tePneu_Traseiro_Altura,'') 'PneuTraseiroAltura', " +
          "      ISNULL(tbViaturas.tePneu_Traseiro_Jante,'') 'PneuTraseiroJante', " +
           "      ISNULL(tbViaturas_Marcas.teCaminho_Imagem,'') 'ImagemMarca', " +
          "      ISNULL(tbViaturas_Modelos.teCaminho_Imagem,'') 'ImagemModelo', " +
                "      ISNULL(tbViaturas.tePneu_Traseiro_Indice_Carga,'') 'PneuTraseiroIndiceCarga', " +
                "      ISNULL(tbViaturas.tePneu_Traseiro_Indice_Velocidade,'') 'PneuTraseiroIndiceVelocidade', " +
                "      Estados.teDesignacao 'DescricaoEstado', " +
            "      ISNULL( CASE WHEN tePeriodicidade='Semestral' THEN DATEADD(MONTH, 6,ISNULL(dhData_Matricula,'1980-01-01')) " +
                "WHEN tePeriodicidade='Trimestral' THEN DATEADD(MONTH, 3,ISNULL(dhData_Matricula,'1980-01-01')) " +
          "WHEN tePeriodicidade='Mensal' THEN DATEADD(MONTH, 1,ISNULL(dhData_Matricula,'1980-01-01')) " +
           "WHEN tePeriodicidade='Anual' THEN DATEADD(year, 1,ISNULL(dhData_Matricula,'1980-01-01')) END,'1980-01-01') 'DataSeguro', " +
           "      ISNULL(DBO.Gestoc_1005501_Data_Inspeccao(dhData_Livrete, " +
             "CAST(LEFT(teTipo, 2) AS SmallInt), " +
             "CAST(MONTH(GETDATE()) AS VARCHAR(2)) + '-' + '01' + '-'+CAST(YEAR(GETDATE()) AS VARCHAR(4))), " +
           "'1980-01-01') 'DataInspecao'" +
                      $"  FROM tbViaturas" +
                      $"        left join tbViaturas_Estados Estados on tbViaturas.inEstado=Estados.inCodigo" +
                      $"        left join tbViaturas_Marcas on tbViaturas_Marcas.inCodigo=tbViaturas.inMarca" +
                      $"       left join tbViaturas_Modelos on tbViaturas_Modelos.inCodigo=tbViaturas.inModelo and tbViaturas_Modelos.inMarca=tbViaturas.inMarca" +
                      $" WHERE teMatricula='{Escapa(matricula)}' ";

            // The result table is mapped to a list first, and only the first element of that list
            // is returned.
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<VeiculosModel>().FirstOrDefault();
        }

        /// <summary>
        /// Returns one page of the sales headers whose teProcesso equals the plate and whose
        /// document type is in listaDocumentos, newest issue date first. totalRegistos counts all
        /// headers that pass the same two filters.
        /// </summary>
        public List<CadastroModel> DevolveCadastro(string matricula, int pagina, int numeroRegistos,
            List<string> listaDocumentos, out int totalRegistos)
        {
            // Changes the page from 1-based to 0-based for OFFSET; page 1 gives OFFSET 0.
            pagina--;

            #region Variaveis

            // Builds a quoted, comma-separated IN list; for example, FT and NC become 'FT','NC'
            // once the loop's trailing comma is removed.
            var string_listaDocumentos = "";
            foreach (var d in listaDocumentos)
            {
                string_listaDocumentos += "'" + Escapa(d) + "',";
            }
            // Removes the trailing comma. The list must hold at least one type: with none the text
            // is empty, Length - 1 is -1, and Substring throws ArgumentOutOfRangeException.
            string_listaDocumentos = string_listaDocumentos.Substring(0, string_listaDocumentos.Length - 1);

            // Uses the same plate and type filters as the page query, so the count covers every
            // page.
            var strSqlTotalRegistos = $"SELECT count(*) FROM tbVendas_Cabecalhos where teProcesso='{Escapa(matricula)}' and teDocumento_Tipo in ({string_listaDocumentos}) ";

            // Header totals are read as stored and set to 0 when NULL; the lines of each document
            // are not added up here.
            var strSql = "SELECT      teDocumento_Tipo 'TipoDocumento', " +
                                    "     inDocumento_Numero 'NumeroDocumento', " +
                                    "     dhData_Emissao 'Data', " +
                                    "     ISNULL(teQuilometros,'') 'Kms', " +
                                    "     ISNULL(meObservacoes,'') 'Observacoes', " +
                                    "     ISNULL(moTotal_Mercadoria,0) 'TotalIliquido', " +
                                    "     ISNULL(moTotal_Desconto,0) 'TotalDescontos', " +
                                    "     ISNULL(moTotal_Descontado,0) 'TotalLiquido', " +
                                    "     ISNULL(moTotal_Iva,0) 'TotalTaxas', " +
                                    "     ISNULL(moTotal_Liquido,0) 'Total' " +
                                         $"FROM tbVendas_Cabecalhos" +
                                         $" where teProcesso='{Escapa(matricula)}' and teDocumento_Tipo in ({string_listaDocumentos}) order by dhData_Emissao desc" +
                  $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";
            #endregion Variaveis

            // Runs the count first; the page query is sent only after the count parses as an int.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<CadastroModel>();
        }

        /// <summary>
        /// Works like DevolveCadastro, but keeps only the headers that have at least one line, in
        /// any of the three line tables, whose description contains pesquisa.
        /// </summary>
        public List<CadastroModel> DevolveCadastroPesquisa(string matricula, int pagina, int numeroRegistos,
            List<string> listaDocumentos, string pesquisa, out int totalRegistos)
        {
            // Changes the page from 1-based to 0-based for OFFSET.
            pagina--;

            #region Variaveis

            // Builds the same quoted IN list as DevolveCadastro, with the same need for at least
            // one entry.
            var string_listaDocumentos = "";
            foreach (var d in listaDocumentos)
            {
                string_listaDocumentos += "'" + Escapa(d) + "',";
            }
            string_listaDocumentos = string_listaDocumentos.Substring(0, string_listaDocumentos.Length - 1);

            // The count uses EXISTS against each line table, so a header is counted once however
            // many of its lines match. That makes it agree with the de-duplicated UNION below.
            var strSqlTotalRegistos = $"SELECT count(*) FROM tbVendas_Cabecalhos where teProcesso='{Escapa(matricula)}' and teDocumento_Tipo in ({string_listaDocumentos}) " +
                                      $" and (EXISTS (SELECT 1 FROM tbVendas_Linhas WHERE tbVendas_Linhas.teDocumento_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo and tbVendas_Linhas.inDocumento_Numero = tbVendas_Cabecalhos.inDocumento_Numero and tbVendas_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%')" +
                                      $" or EXISTS (SELECT 1 FROM tbVendas_Guias_Linhas WHERE tbVendas_Guias_Linhas.teGuia_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo and tbVendas_Guias_Linhas.inGuia_Numero = tbVendas_Cabecalhos.inDocumento_Numero and tbVendas_Guias_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%')" +
                                      $" or EXISTS (SELECT 1 FROM tbVendas_Encomendas_Linhas WHERE tbVendas_Encomendas_Linhas.teEncomenda_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo and tbVendas_Encomendas_Linhas.inEncomenda_Numero = tbVendas_Cabecalhos.inDocumento_Numero and tbVendas_Encomendas_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%'))";

            // Three SELECTs, one for each line table, are joined with UNION, and UNION drops
            // identical rows, so a header with several matching lines appears once. Each WHERE
            // tests the joined line's description, so a header with no line in that table gets
            // NULL there and drops out; the LEFT JOIN then acts like an inner join. Observacoes
            // here is cast to nvarchar(max) and not wrapped in ISNULL, so it can be NULL, unlike
            // in DevolveCadastro. The ORDER BY and OFFSET/FETCH at the end apply to the combined
            // result.
            var strSql = "SELECT      tbVendas_Cabecalhos.teDocumento_Tipo 'TipoDocumento', " +
                                    "     tbVendas_Cabecalhos.inDocumento_Numero 'NumeroDocumento', " +
                                    "     tbVendas_Cabecalhos.dhData_Emissao 'Data', " +
                                    "     ISNULL(tbVendas_Cabecalhos.teQuilometros,'') 'Kms', " +
                                    "     CAST(tbVendas_Cabecalhos.meObservacoes AS nvarchar(max)) 'Observacoes', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Mercadoria,0) 'TotalIliquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Desconto,0) 'TotalDescontos', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Descontado,0) 'TotalLiquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Iva,0) 'TotalTaxas', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Liquido,0) 'Total' " +
                                         $"FROM tbVendas_Cabecalhos" +
                                        $" LEFT JOIN tbVendas_Linhas on " +
                                        $" tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo" +
                                        $" and tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero" +
                                        $" where tbVendas_Cabecalhos.teProcesso='{Escapa(matricula)}' and tbVendas_Cabecalhos.teDocumento_Tipo" +
                                        $" in ({string_listaDocumentos}) and tbVendas_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%'" +

                                        " Union " +

                                        " SELECT      tbVendas_Cabecalhos.teDocumento_Tipo 'TipoDocumento', " +
                                    "     tbVendas_Cabecalhos.inDocumento_Numero 'NumeroDocumento', " +
                                    "     tbVendas_Cabecalhos.dhData_Emissao 'Data', " +
                                    "     ISNULL(tbVendas_Cabecalhos.teQuilometros,'') 'Kms', " +
                                    "     CAST(tbVendas_Cabecalhos.meObservacoes AS nvarchar(max)) 'Observacoes', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Mercadoria,0) 'TotalIliquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Desconto,0) 'TotalDescontos', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Descontado,0) 'TotalLiquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Iva,0) 'TotalTaxas', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Liquido,0) 'Total' " +
                                         $"FROM tbVendas_Cabecalhos" +
                                        $"  LEFT JOIN tbVendas_Guias_Linhas on " +
                                        $" tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Guias_Linhas.teGuia_Tipo" +
                                        $" and tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Guias_Linhas.inGuia_Numero" +
                                        $" where tbVendas_Cabecalhos.teProcesso='{Escapa(matricula)}' and tbVendas_Cabecalhos.teDocumento_Tipo" +
                                        $" in ({string_listaDocumentos}) and tbVendas_Guias_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%'" +

                                        " Union " +

                                        " SELECT      tbVendas_Cabecalhos.teDocumento_Tipo 'TipoDocumento', " +
                                    "     tbVendas_Cabecalhos.inDocumento_Numero 'NumeroDocumento', " +
                                    "     tbVendas_Cabecalhos.dhData_Emissao 'Data', " +
                                    "     ISNULL(tbVendas_Cabecalhos.teQuilometros,'') 'Kms', " +
                                    "     CAST(tbVendas_Cabecalhos.meObservacoes AS nvarchar(max)) 'Observacoes', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Mercadoria,0) 'TotalIliquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Desconto,0) 'TotalDescontos', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Descontado,0) 'TotalLiquido', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Iva,0) 'TotalTaxas', " +
                                    "     ISNULL(tbVendas_Cabecalhos.moTotal_Liquido,0) 'Total' " +
                                         $"FROM tbVendas_Cabecalhos" +
                                        $" LEFT JOIN tbVendas_Encomendas_Linhas on" +
                                        $" tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Encomendas_Linhas.teEncomenda_Tipo" +
                                        $" and tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Encomendas_Linhas.inEncomenda_Numero" +
                                        $" where tbVendas_Cabecalhos.teProcesso='{Escapa(matricula)}' and tbVendas_Cabecalhos.teDocumento_Tipo" +
                                        $" in ({string_listaDocumentos}) and tbVendas_Encomendas_Linhas.teDescricao LIKE '%{Escapa(pesquisa)}%'" +
                                        "order by dhData_Emissao desc" +
                  $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";
            #endregion Variaveis

            // The count and the page come from differently shaped statements that use equivalent
            // filters, so both must be changed together.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<CadastroModel>();
        }

        /// <summary>
        /// Returns one page of a document's lines, newest line code first. byTipo on the header
        /// decides whether the lines come from the sales, guide or order line table. Lines whose
        /// nuDesconto_Percentagem equals 0.01 are left out of both the count and the page.
        /// </summary>
        public List<CadastroDetalheModel> DevolveCadastroDetalhe(string tipoDocumento, int numeroDocumento,
            int pagina, int numeroRegistos, out int totalRegistos)
        {
            // Changes the page from 1-based to 0-based for OFFSET.
            pagina--;

            #region Variaveis

            // Reads byTipo from the header that has this number and type; its value picks the
            // table and column names used below.
            var byTipo = int.Parse(_con.GetValue(string.Format("SELECT byTipo " +
                "FROM tbVendas_Cabecalhos " +
                "WHERE inDocumento_Numero={0} AND teDocumento_Tipo='{1}'",
                numeroDocumento, Escapa(tipoDocumento))));

            string defTable = "";
            string defTipo = "";
            string defField = "";

            // Each case gives the line table together with the names of its number column and its
            // type column, since the three tables name these differently.
            switch (byTipo)
            {
                case 0:
                    defTable = "tbVendas_Linhas";
                    defField = "inDocumento_Numero";
                    defTipo = "teDocumento_Tipo";
                    break;

                case 1:
                    defTable = "tbVendas_Guias_Linhas";
                    defField = "inGuia_Numero";
                    defTipo = "teGuia_Tipo";
                    break;

                case 2:
                    defTable = "tbVendas_Encomendas_Linhas";
                    defField = "inEncomenda_Numero";
                    defTipo = "teEncomenda_Tipo";
                    break;
            }
            // The count uses the same document match and the same 0.01 discount exclusion as the
            // page query.
            var strSqlTotalRegistos = $"select  COUNT(*)  from {defTable}  " +
                                              $" where {defTipo}='{Escapa(tipoDocumento)}' and {defField}={numeroDocumento} AND nuDesconto_Percentagem!=0.01";
            // Amounts are cast to decimal(12,4) and NULLs become 0, so every line maps with four
            // decimal places and no NULL numbers.
            var strSql = "select       inCodigo 'Id', " +
           "      ISNULL(teReferencia,'') 'Referencia', " +
            "      ISNULL(teDescricao,'')  'Designacao', " +
            "      ISNULL(CAST(nuQuantidade AS decimal(12,4)),0) 'Quantidade', " +
            "      ISNULL(CAST(moPreco_Unitario_Bruto AS decimal(12,4)),0) 'PrecoUnitario', " +
             "      ISNULL(CAST(nuDesconto_Percentagem AS decimal(12,4)),0) 'Desconto', " +
            "      ISNULL(CAST(moPreco_Unitario_Liquido AS decimal(12,4)),0) 'PrecoLiquido', " +
        "      ISNULL(CAST(moPreco_Total_Bruto AS decimal(12,4)),0) 'TotalIliquido', " +
        "      ISNULL(CAST(moPreco_Total_Descontado AS decimal(12,4)),0) 'TotalDescontos', " +
        "      ISNULL(CAST(moPreco_Total_Liquido AS decimal(12,4)),0) 'TotalLiquido', " +
        "      ISNULL(CAST(moIva_Total_Valor AS decimal(12,4)),0) 'TotalTaxas', " +
        "      ISNULL(CAST(moPreco_Total_Descontado_Com_Iva AS decimal(12,4)),0) 'Total', " +
        "      ISNULL(teUnidade, '') 'Unidade' " +
       $"  from {defTable}  " +
                                        $" where {defTipo}='{Escapa(tipoDocumento)}' and {defField}={numeroDocumento} AND nuDesconto_Percentagem!=0.01" +
                                         "order by inCodigo desc" +
                  $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";
            #endregion Variaveis

            // Runs the count, then the page, both on the table chosen by byTipo.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<CadastroDetalheModel>();
        }

        /// <summary>
        /// Lists the dossier files linked to one document, as key and name pairs. The inner join
        /// keeps only dossiers that have content rows and returns one row per content entry.
        /// </summary>
        public List<CadastroFicheiroModel> DevolveFicheirosCadastro(string tipoDocumento, int numeroDocumento)
        {
            // The number and the escaped type are written into the WHERE with string.Format, so
            // the type text ends up between the quotes in the SQL.
            var defSql = "  select teChave 'Ficheiro', teDesignacao 'Nome' " +
                "  from tbDossier " +
                "        inner join tbDossier_Conteudo on tbDossier.inCodigo=tbDossier_Conteudo.inDossier " +
                string.Format("  where inDocumento_Numero={0} and teDocumento_Tipo='{1}'", numeroDocumento, Escapa(tipoDocumento));
            // Returns every matching file; this query has no paging and no count.
            return _con.GetRecordsDs(defSql).Tables[0].DataTableToEntityList<CadastroFicheiroModel>();
        }

        /// <summary>
        /// Lists the content entries of one dossier, chosen by its code instead of by document. A
        /// dossier with no content rows gives an empty list.
        /// </summary>
        public List<CadastroFicheiroModel> DevolveFicheirosCadastroId(int id)
        {
            var defSql = "  select teChave 'Ficheiro', teDesignacao 'Nome' " +
                "  from tbDossier " +
                "        inner join tbDossier_Conteudo on tbDossier.inCodigo=tbDossier_Conteudo.inDossier " +
                string.Format("  where tbDossier.inCodigo={0}", id);
            // Maps the result to the same CadastroFicheiroModel type that DevolveFicheirosCadastro
            // returns.
            return _con.GetRecordsDs(defSql).Tables[0].DataTableToEntityList<CadastroFicheiroModel>();
        }

        /// <summary>
        /// Runs the same filtering and paging as DevolveCadastro, but leaves out Observacoes and
        /// maps the rows to OrcamentoModel.
        /// </summary>
        public List<OrcamentoModel> DevolveOrcamentos(string matricula, int pagina, int numeroRegistos,
            List<string> listaDocumentos, out int totalRegistos)
        {
            // Changes the page from 1-based to 0-based for OFFSET.
            pagina--;

            #region Variaveis

            // Builds the quoted IN list; listaDocumentos needs at least one entry, or the
            // Substring call below throws.
            var string_listaDocumentos = "";
            foreach (var d in listaDocumentos)
            {
                string_listaDocumentos += "'" + Escapa(d) + "',";
            }
            string_listaDocumentos = string_listaDocumentos.Substring(0, string_listaDocumentos.Length - 1);

            // The count uses the same plate and type filters as the page query.
            var strSqlTotalRegistos = $"SELECT count(*) FROM tbVendas_Cabecalhos where teProcesso='{Escapa(matricula)}' and teDocumento_Tipo in ({string_listaDocumentos}) ";

            var strSql = "SELECT      teDocumento_Tipo 'TipoDocumento', " +
                                    "     inDocumento_Numero 'NumeroDocumento', " +
                                    "     dhData_Emissao 'Data', " +
                                    "     ISNULL(teQuilometros,'') 'Kms', " +
                                    "     ISNULL(moTotal_Mercadoria,0) 'TotalIliquido', " +
                                    "     ISNULL(moTotal_Desconto,0) 'TotalDescontos', " +
                                    "     ISNULL(moTotal_Descontado,0) 'TotalLiquido', " +
                                    "     ISNULL(moTotal_Iva,0) 'TotalTaxas', " +
                                    "     ISNULL(moTotal_Liquido,0) 'Total' " +
                                         $"FROM tbVendas_Cabecalhos" +
                                         $" where teProcesso='{Escapa(matricula)}' and teDocumento_Tipo in ({string_listaDocumentos}) order by dhData_Emissao desc" +
                  $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";
            #endregion Variaveis

            // The count comes first and sets totalRegistos before the page query runs.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<OrcamentoModel>();
        }

        /// <summary>
        /// Chooses the line table from byTipo, as DevolveCadastroDetalhe does, but keeps every
        /// line, including those whose discount is 0.01. It also returns inEstado and loAprovado as
        /// IdEstado and Aprovado, each 0 when NULL.
        /// </summary>
        public List<OrcamentoDetalheModel> DevolveOrcamentoDetalhe(string tipoDocumento, int numeroDocumento,
            int pagina, int numeroRegistos, out int totalRegistos)
        {
            // Changes the page from 1-based to 0-based for OFFSET.
            pagina--;

            #region Variaveis

            // Reads byTipo from the header to pick the line table for this document.
            var byTipo = int.Parse(_con.GetValue(string.Format("SELECT byTipo " +
                "FROM tbVendas_Cabecalhos " +
                "WHERE inDocumento_Numero={0} AND teDocumento_Tipo='{1}'",
                numeroDocumento, Escapa(tipoDocumento))));

            string defTable = "";
            string defTipo = "";
            string defField = "";

            // Sets the same three mappings as in DevolveCadastroDetalhe; all three copies must be
            // kept alike.
            switch (byTipo)
            {
                case 0:
                    defTable = "tbVendas_Linhas";
                    defField = "inDocumento_Numero";
                    defTipo = "teDocumento_Tipo";
                    break;

                case 1:
                    defTable = "tbVendas_Guias_Linhas";
                    defField = "inGuia_Numero";
                    defTipo = "teGuia_Tipo";
                    break;

                case 2:
                    defTable = "tbVendas_Encomendas_Linhas";
                    defField = "inEncomenda_Numero";
                    defTipo = "teEncomenda_Tipo";
                    break;
            }
            // Has no discount filter, so the count matches every line of the document.
            var strSqlTotalRegistos = $"select  COUNT(*)  from {defTable}  " +
                                              $" where {defTipo}='{Escapa(tipoDocumento)}' and {defField}={numeroDocumento} ";
            // The approval column read here is the one that ValidaItemsOrcamento sets to 1.
            var strSql = "select       inCodigo 'Id', " +
           "      ISNULL(teReferencia,'') 'Referencia', " +
            "      ISNULL(teDescricao,'')  'Designacao', " +
            "      ISNULL(CAST(nuQuantidade AS decimal(12,4)),0) 'Quantidade', " +
            "      ISNULL(CAST(moPreco_Unitario_Bruto AS decimal(12,4)),0) 'PrecoUnitario', " +
             "      ISNULL(CAST(nuDesconto_Percentagem AS decimal(12,4)),0) 'Desconto', " +
            "      ISNULL(CAST(moPreco_Unitario_Liquido AS decimal(12,4)),0) 'PrecoLiquido', " +
        "      ISNULL(CAST(moPreco_Total_Bruto AS decimal(12,4)),0) 'TotalIliquido', " +
        "      ISNULL(CAST(moPreco_Total_Descontado AS decimal(12,4)),0) 'TotalDescontos', " +
        "      ISNULL(CAST(moPreco_Total_Liquido AS decimal(12,4)),0) 'TotalLiquido', " +
        "      ISNULL(CAST(moIva_Total_Valor AS decimal(12,4)),0) 'TotalTaxas', " +
        "      ISNULL(CAST(moPreco_Total_Descontado_Com_Iva AS decimal(12,4)),0) 'Total', " +

        "      ISNULL(inEstado ,0) 'IdEstado', " +
        "      ISNULL(loAprovado ,0)'Aprovado', " +
        "      ISNULL(teUnidade ,'') 'Unidade' " +
       $"  from {defTable}  " +
                                        $" where {defTipo}='{Escapa(tipoDocumento)}' and {defField}={numeroDocumento} " +
                                         "order by inCodigo desc" +
                  $" OFFSET ({pagina * numeroRegistos}) ROWS FETCH NEXT ({numeroRegistos}) ROWS ONLY";
            #endregion Variaveis

            // Fills totalRegistos, then returns the requested page of lines.
            totalRegistos = int.Parse(_con.GetValue(strSqlTotalRegistos));
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<OrcamentoDetalheModel>();
        }

        /// <summary>
        /// Runs the same dossier query as DevolveFicheirosCadastro and maps the rows to
        /// OrcamentoFicheiroModel.
        /// </summary>
        public List<OrcamentoFicheiroModel> DevolveFicheirosOrcamento(string tipoDocumento, int numeroDocumento)
        {
            var defSql = "  select teChave 'Ficheiro', teDesignacao 'Nome' " +
                "  from tbDossier " +
                "        inner join tbDossier_Conteudo on tbDossier.inCodigo=tbDossier_Conteudo.inDossier " +
                string.Format("  where inDocumento_Numero={0} and teDocumento_Tipo='{1}'", numeroDocumento, Escapa(tipoDocumento));
            // Returns all matching files, without paging.
            return _con.GetRecordsDs(defSql).Tables[0].DataTableToEntityList<OrcamentoFicheiroModel>();
        }

        /// <summary>
        /// Marks the listed line codes of one document as approved. It returns true with an empty
        /// message when the update runs without an exception, and false with the error text
        /// otherwise.
        /// </summary>
        public bool ValidaItemsOrcamento(string tipoDocumento,
            int numeroDocumento, List<int> lsitaLinhas, out string saiMensagem)
        {
            // This byTipo read is outside the try below, so any failure here reaches the caller as
            // an exception and not as false.
            var byTipo = int.Parse(_con.GetValue(string.Format("SELECT byTipo " +
               "FROM tbVendas_Cabecalhos " +
               "WHERE inDocumento_Numero={0} AND teDocumento_Tipo='{1}'",
               numeroDocumento, Escapa(tipoDocumento))));

            string defTable = "";
            string defTipo = "";
            string defField = "";

            // Picks the line table and its column names in the same way as the detail readers.
            switch (byTipo)
            {
                case 0:
                    defTable = "tbVendas_Linhas";
                    defField = "inDocumento_Numero";
                    defTipo = "teDocumento_Tipo";
                    break;

                case 1:
                    defTable = "tbVendas_Guias_Linhas";
                    defField = "inGuia_Numero";
                    defTipo = "teGuia_Tipo";
                    break;

                case 2:
                    defTable = "tbVendas_Encomendas_Linhas";
                    defField = "inEncomenda_Numero";
                    defTipo = "teEncomenda_Tipo";
                    break;
            }
            // Joins the integer codes into, for example, 4,7,9 for the IN clause. An empty list
            // gives in (), which SQL Server rejects as a syntax error.
            var idsString = string.Join(",", lsitaLinhas);
            // The type and number conditions limit the update to lines of this document, even if
            // the list holds codes that belong to other documents.
            var defSql2 = string.Format("UPDATE {0} SET loAprovado=1 " +
                "WHERE {1}='{2}' AND {3}={4} AND inCodigo in ({5})",
               defTable, defTipo, Escapa(tipoDocumento),
               defField, numeroDocumento, idsString);

            try
            {
                _con.SetExecute(defSql2);
                saiMensagem = "";
                return true;
            }
            catch (Exception ex)
            {
                // Joins the outer and inner exception messages with no separator between them.
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the editable fields of one vehicle (dates, colour, doors and both tyre sets),
        /// found by model.Matricula. It returns true unless the statement throws, in which case
        /// saiMensagem carries the error text.
        /// </summary>
        public bool AlteraRegisto(VeiculosModel model, out string saiMensagem)
        {
            var strSql = "";
            // Both dates are written in a year-first pattern. Text fields go through Escapa, and a
            // null field becomes an empty string. NumeroPortas is quoted and left to SQL Server to
            // convert, while the two tyre make codes are written as bare numbers.
            strSql = "UPDATE  tbViaturas " +
                 "SET  dhData_Matricula='" + model.DataMatricula.ToString("yyyy-MM-dd HH:mm:ss") + "'," +
                 "dhData_Livrete='" + model.DataLivrete.ToString("yyyy-MM-dd HH:mm:ss") + "'," +
                 "teCor='" + Escapa(model.Cor) + "'," +
                 $"inPortas_Numero='{model.NumeroPortas}'," +
                  "" +
                 $"inPneu_Dianteiro_Marca={model.PneuDianteiroMarca}," +
                 "tePneu_Dianteiro_Largura='" + Escapa(model.PneuDianteiroLargura) + "'," +
                 "tePneu_Dianteiro_Altura='" + Escapa(model.PneuDianteiroAltura) + "'," +
                 "tePneu_Dianteiro_Jante='" + Escapa(model.PneuDianteiroJante) + "'," +
                 "tePneu_Dianteiro_Indice_Carga='" + Escapa(model.PneuDianteiroIndiceCarga) + "'," +
                 "tePneu_Dianteiro_Indice_Velocidade='" + Escapa(model.PneuDianteiroIndiceVelocidade) + "'," +
                  "" +
                 $"inPneu_Traseiro_Marca={model.PneuTraseiroMarca}," +
                 "tePneu_Traseiro_Largura='" + Escapa(model.PneuTraseiroLargura) + "'," +
                 "tePneu_Traseiro_Altura='" + Escapa(model.PneuTraseiroAltura) + "'," +
                 "tePneu_Traseiro_Jante='" + Escapa(model.PneuTraseiroJante) + "'," +
                 "tePneu_Traseiro_Indice_Carga='" + Escapa(model.PneuTraseiroIndiceCarga) + "'," +
                 "tePneu_Traseiro_Indice_Velocidade='" + Escapa(model.PneuTraseiroIndiceVelocidade) + "'" +
                 "" +
                 $" WHERE teMatricula='{Escapa(model.Matricula)}'";

            // Sets saiMensagem before the try so the out parameter has a value on both the success
            // and the failure path.
            saiMensagem = "";
            try
            {
                // SQL Server raises no error when the WHERE matches no row, so an unknown plate
                // still reaches the true return.
                _con.SetExecute(strSql);
                return true;
            }
            catch (Exception ex)
            {
                // Both messages are joined with no separator, as in ValidaItemsOrcamento.
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns up to five vehicles whose derived insurance date is on or after data, earliest
        /// first.
        /// </summary>
        public List<Top5VeiculosSeguro>
                DevolveTop5VeiculosSeguro(DateTime data, int idCliente)
        {
            // The derived table computes DataSeguro for every vehicle, because the outer WHERE
            // cannot refer to an alias from its own SELECT. When idCliente is greater than 0, only
            // that owner's vehicles are kept; 0 or less keeps every owner. Vehicles that fall back
            // to the fallback date drop out whenever data is later than that date. DISTINCT works
            // on the plate, date and owner together.
            var strSql = "    Select DISTINCT top (5) Viaturas.teMatricula 'Matricula', " +
      "      Viaturas.DataSeguro 'DataSeguro', " +
     "      Viaturas.inProprietario 'Proprietario' " +
      "FROM (SELECT teMatricula,     " +
           "      ISNULL( CASE WHEN tePeriodicidade='Semestral' THEN DATEADD(MONTH, 6,ISNULL(dhData_Matricula,'1980-01-01')) " +
                 "WHEN tePeriodicidade='Trimestral' THEN DATEADD(MONTH, 3,ISNULL(dhData_Matricula,'1980-01-01')) " +
           "WHEN tePeriodicidade='Mensal' THEN DATEADD(MONTH, 1,ISNULL(dhData_Matricula,'1980-01-01')) " +
           "WHEN tePeriodicidade='Anual' THEN DATEADD(year, 1,ISNULL(dhData_Matricula,'1980-01-01')) END,'1980-01-01') 'DataSeguro', " +
            "      inProprietario " +
             "FROM tbViaturas) AS Viaturas " +
            "WHERE Viaturas.DataSeguro >= '" + data.ToString("yyyy-MM-dd") + "'" +
            "" + (idCliente > 0 ? $" AND Viaturas.inProprietario='{idCliente}' " : "") + "" +
                 $" ORDER BY Viaturas.DataSeguro ASC";
            // Maps each of the returned rows, at most five, to a Top5VeiculosSeguro object.
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<Top5VeiculosSeguro>();
        }

        /// <summary>
        /// Works like DevolveTop5VeiculosSeguro, but filters and sorts on the inspection date
        /// computed by the database function.
        /// </summary>
        public List<Top5VeiculosInspecao>
                DevolveTop5VeiculosInspecao(DateTime data, int idCliente)
        {
            // The inspection date is computed in a derived table so the outer WHERE and ORDER BY
            // can use it. The owner filter is applied only when idCliente is greater than 0, and
            // the five earliest dates on or after data are kept.
            var strSql = "    Select DISTINCT top (5) Viaturas.teMatricula 'Matricula', " +
      "      Viaturas.DataInspecao 'DataInspecao', " +
     "      Viaturas.inProprietario 'Proprietario' " +
      "FROM (SELECT teMatricula,     " +
           "      ISNULL(DBO.Gestoc_1005501_Data_Inspeccao(dhData_Livrete, CAST(LEFT(teTipo, 2) AS SmallInt), CAST(MONTH(GETDATE()) AS VARCHAR(2)) + '-' + '01' + '-'+CAST(YEAR(GETDATE()) AS VARCHAR(4))), '1980-01-01') 'DataInspecao', " +
            "      inProprietario " +
             "FROM tbViaturas) AS Viaturas" +
            "      WHERE Viaturas.DataInspecao >= '" + data.ToString("yyyy-MM-dd") + "'" +
            "" + (idCliente > 0 ? $" AND Viaturas.inProprietario='{idCliente}' " : "") + "" +
                 $" ORDER BY Viaturas.DataInspecao ASC";
            // Maps each of the returned rows, at most five, to a Top5VeiculosInspecao object.
            return _con.GetRecordsDs(strSql).Tables[0].DataTableToEntityList<Top5VeiculosInspecao>();
        }
    }
}
