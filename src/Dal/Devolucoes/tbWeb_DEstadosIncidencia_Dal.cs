/*
 * Reads and writes rows of tbWeb_DEstadosIncidencia, the table that ties an estado to a tipo de
 * incidência and holds the flags and document types set for that pair. The read methods start from
 * a SELECT with isnull defaults and left joins for the two descriptions, append " AND ..." filters
 * bound to @-parameters, and map each DataRow to tbWeb_DEstadosIncidencia_Model. The write methods
 * build INSERT, UPDATE or DELETE text with one parameter per column and run it through the shared
 * Connection. They report failure as false plus an "Erro - " message rather than throwing. New ids
 * come from GetMaxInRegisto, which reads MAX(Id)+1 just before the insert.
 */
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes {

    public class tbWeb_DEstadosIncidencia_Dal {
        /// <summary>
        /// Built once from the bd name in the constructor and used by every method: GetRegistos for
        /// reads, SetExecuta for writes and GetValor for the next id.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DEstadosIncidencia_Dal(string bd) {
            coneccao = new Connection(bd);
        }

        #region Queryes

        /// <summary>
        /// Base SELECT shared by DevolveRegistos; it ends in an open WHERE clause so callers can
        /// append conditions that begin with " AND ".
        /// </summary>
        internal string QueryPrincipal() {
            string query = "";

            query = query + " SELECT ";
            // isnull turns null numbers and flags into 0 and null document types into '', so the
            // model constructor always gets a value in these columns.
            query = query + "       isnull(tbWeb_DEstadosIncidencia.Id, 0) Id ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.Estado, 0) Estado";
            query = query + "      ,Estados.Descricao 'DescricaoEstado' ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoIncidencia, 0) TipoIncidencia ";
            query = query + "      ,TiposIncidencia.Descricao 'DescricaoTipoIncidencia' ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.GeraDocumentoIncidencia, 0) GeraDocumentoIncidencia ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoIncidencia, '') TipoDocumentoIncidencia ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TransfereStockArmazem, 0) TransfereStockArmazem ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoTransfereStockArmazem, '') TipoDocumentoTransfereStockArmazem ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.PerguntaArmazem, 0) PerguntaArmazem ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.GeraPreDevolucao, 0) GeraPreDevolucao ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoPreDevolucao, '') TipoDocumentoPreDevolucao ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.GeraDevolucaoFornecedor, 0) GeraDevolucaoFornecedor ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoDevolucaoFornecedor, '') TipoDocumentoDevolucaoFornecedor ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.GeraCreditoCliente, 0) GeraCreditoCliente ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.GeraCreditoFornecedor, 0) GeraCreditoFornecedor ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TransfereStock, 0) TransfereStock ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoTransfereStock, '') TipoDocumentoTransfereStock ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.UtilizadorCriacao, 0) UtilizadorCriacao ";
            // A null DataCriacao or DataAlteracao is returned as the server time at the moment of
            // the query, so a missing date reads as "now" rather than null.
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.DataCriacao, GETDATE()) DataCriacao ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            query = query + "      ,isnull(tbWeb_DEstadosIncidencia.DataAlteracao, GETDATE()) DataAlteracao ";
            query = query + " FROM tbWeb_DEstadosIncidencia (nolock) ";
            // Left joins keep rows whose Estado or TipoIncidencia has no match; DescricaoEstado
            // and DescricaoTipoIncidencia are not wrapped in isnull and come back null for such
            // rows.
            query = query + "       left join tbWeb_DEstados Estados on tbWeb_DEstadosIncidencia.Estado = Estados.Id";
            query = query + "       left join tbWeb_DTiposIncidencia TiposIncidencia on tbWeb_DEstadosIncidencia.TipoIncidencia = TiposIncidencia.Id";
            // Starts the WHERE clause so every appended filter can begin with AND; it also leaves
            // out rows whose Id is 0 or negative.
            query = query + " WHERE tbWeb_DEstadosIncidencia.Id > 0 ";

            return query;
        }

        /*
        Onde Id -> 0 -> ignora parametro
                 -> > 0 -> considera parametro

        Onde paginado = ( pagina != null && numeroRegistos != null) -> Devolve true ; 
                      = ( pagina == null || numeroRegistos == null) -> Devolve false ;
        */
        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos(int id, int estado, int tipoIncidencia, int? pagina, int? numeroRegistos, out int totalRegistos) {
            // Each filter argument (id, estado, tipoIncidencia) counts only when greater than 0; 0
            // or a negative value leaves that filter off. totalRegistos is filled only when both
            // paging arguments are non-null and greater than 0, and is 0 otherwise.
            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            string paramentros = "";

            string query = QueryPrincipal();
            // Count query for the paged total: it has the same filters but no joins and no paging,
            // so it counts all matching rows, not just the current page. Id >= 1 matches Id > 0
            // for integer ids.
            string queryContador = "Select Count(*) from tbWeb_DEstadosIncidencia where tbWeb_DEstadosIncidencia.Id >= 1";

            if (id > 0) {
                paramentros += " AND tbWeb_DEstadosIncidencia.Id = @id";
                query += paramentros;
                queryContador += paramentros;
                // The id is passed as a string parameter; it is added only when the matching
                // condition text is added, so each @-name in the SQL has a value.
                listaPar.Add(item: new Connection.ParametrosSql("@id", id.ToString()));
            }

            if (estado > 0) {
                paramentros += " AND tbWeb_DEstadosIncidencia.Estado = @estado";
                query += paramentros;
                queryContador += paramentros;
                listaPar.Add(item: new Connection.ParametrosSql("@estado", estado.ToString()));
            }

            if (tipoIncidencia > 0) {
                paramentros += " AND tbWeb_DEstadosIncidencia.TipoIncidencia = @tipoIncidencia";
                query += paramentros;
                queryContador += paramentros;
                listaPar.Add(item: new Connection.ParametrosSql("@tipoIncidencia", tipoIncidencia.ToString()));
            }
            
            // With either paging argument null, or either one 0 or negative, the whole filtered
            // result is read with no ORDER BY and totalRegistos is 0.
            if (pagina != null && numeroRegistos != null) {
                if (pagina > 0 && numeroRegistos > 0) {
                    // pagina is 1-based. Example: pagina 3 with numeroRegistos 20 becomes 2, so
                    // RowParaComecar_Calculado is 40 and the query returns rows 41 to 60.
                    pagina = (pagina == null) ? null : (int?)(pagina - 1);
                    int RowParaComecar_Calculado = ((int)pagina) * (int)numeroRegistos;
                    
                    // SQL Server requires an ORDER BY for OFFSET/FETCH, so the sort by
                    // TipoIncidencia then Estado is added only on the paged path.
                    query += String.Format(" ORDER BY tbWeb_DEstadosIncidencia.TipoIncidencia ASC, tbWeb_DEstadosIncidencia.Estado ASC OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", RowParaComecar_Calculado, numeroRegistos);
                    // Runs the count with the same parameter list as the main query and parses its
                    // first cell of the first row to an int.
                    totalRegistos = int.Parse(coneccao.GetRegistos(queryContador, listaPar).Tables[0].Rows[0].ItemArray[0].ToString());
                    query = query.Replace("@paginado", "0 Total");
                }
                else {
                    totalRegistos = 0;
                }
            }
            else {
                totalRegistos = 0;
            }

            // Reads the first result table; each row is turned into a model by the constructor
            // that takes a DataRow.
            DataTable registos = coneccao.GetRegistos(query, listaPar).Tables[0];

            return registos.AsEnumerable().Select(tabela => {
                return new tbWeb_DEstadosIncidencia_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Returns the estados of a tipo de incidência that are linked to a user group in
        /// tbWeb_DEstadosGruposUtilizador. A tipoIncidencia or grupoUtilizador of 0 or less drops
        /// that filter. There is no paging, and rows are sorted by Estado.
        /// </summary>
        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos_GrupoUtilizador(int tipoIncidencia, int grupoUtilizador) {
            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            // Despite its name, this string holds the whole SELECT; conditions are appended to it
            // and it is run as is.
            string paramentros = "";

            paramentros += " SELECT ";
            paramentros += "       isnull(tbWeb_DEstadosIncidencia.Id, 0) Id ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.Estado, 0) Estado";
            paramentros += "      ,Estados.Descricao 'DescricaoEstado' ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoIncidencia, 0) TipoIncidencia ";
            paramentros += "      ,TiposIncidencia.Descricao 'DescricaoTipoIncidencia' ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.GeraDocumentoIncidencia, 0) GeraDocumentoIncidencia ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoIncidencia, '') TipoDocumentoIncidencia ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TransfereStockArmazem, 0) TransfereStockArmazem ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoTransfereStockArmazem, '') TipoDocumentoTransfereStockArmazem ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.PerguntaArmazem, 0) PerguntaArmazem ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.GeraPreDevolucao, 0) GeraPreDevolucao ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoPreDevolucao, '') TipoDocumentoPreDevolucao ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.GeraDevolucaoFornecedor, 0) GeraDevolucaoFornecedor ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoDevolucaoFornecedor, '') TipoDocumentoDevolucaoFornecedor ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.GeraCreditoCliente, 0) GeraCreditoCliente ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.GeraCreditoFornecedor, 0) GeraCreditoFornecedor ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TransfereStock, 0) TransfereStock ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.TipoDocumentoTransfereStock, '') TipoDocumentoTransfereStock ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.UtilizadorCriacao, 0) UtilizadorCriacao ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.DataCriacao, GETDATE()) DataCriacao ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            paramentros += "      ,isnull(tbWeb_DEstadosIncidencia.DataAlteracao, GETDATE()) DataAlteracao ";
            paramentros += " FROM tbWeb_DEstadosIncidencia (nolock) ";
            // The inner join keeps only estados that have at least one group link. When
            // grupoUtilizador is not filtered, an estado linked to several groups comes back once
            // per link.
            paramentros += "       INNER JOIN  tbWeb_DEstadosGruposUtilizador on tbWeb_DEstadosIncidencia.Estado = tbWeb_DEstadosGruposUtilizador.Estado ";
            paramentros += "       LEFT JOIN tbWeb_DEstados Estados on tbWeb_DEstadosIncidencia.Estado = Estados.Id";
            paramentros += "       LEFT JOIN tbWeb_DTiposIncidencia TiposIncidencia on tbWeb_DEstadosIncidencia.TipoIncidencia = TiposIncidencia.Id";
            paramentros += " Where tbWeb_DEstadosIncidencia.Id > 0";

            if (tipoIncidencia > 0) {
                paramentros += " AND tbWeb_DEstadosIncidencia.TipoIncidencia = @tipoIncidencia";
                listaPar.Add(item: new Connection.ParametrosSql("@tipoIncidencia", tipoIncidencia.ToString()));
            }

            if (grupoUtilizador > 0) {
                // Filters on the link table's GruposUtilizador column, so only estados given to
                // that group are returned.
                paramentros += " AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador";
                listaPar.Add(item: new Connection.ParametrosSql("@grupoUtilizador", grupoUtilizador.ToString()));
            }

            paramentros += " ORDER BY tbWeb_DEstadosIncidencia.Estado ASC";

            // Runs with only the parameters added above; with both filters off, listaPar is empty.
            DataTable registos = coneccao.GetRegistos(paramentros, listaPar).Tables[0];



            return registos.AsEnumerable().Select(tabela => {
                return new tbWeb_DEstadosIncidencia_Model(tabela);
            }).ToList();
        }

        #endregion Queryes

        #region Metodos

        /// <summary>
        /// Inserts one row with an id taken from GetMaxInRegisto, ignoring model.Id. It returns
        /// true and "OK" when SetExecuta does not throw, otherwise false and "Erro - " plus the
        /// exception message.
        /// </summary>
        public bool NovoRegisto(tbWeb_DEstadosIncidencia_Model model, out string saiMensagem) {

            // Read before the try block, so an exception from the MAX query or the int.Parse
            // propagates to the caller instead of becoming a saiMensagem.
            int MaxInRegisto = GetMaxInRegisto();

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbWeb_DEstadosIncidencia");
            query.Append("      (");
            query.Append("          Id");
            query.Append("          ,Estado");
            query.Append("          ,TipoIncidencia");
            query.Append("          ,GeraDocumentoIncidencia");
            query.Append("          ,TipoDocumentoIncidencia");
            query.Append("          ,TransfereStockArmazem");
            query.Append("          ,TipoDocumentoTransfereStockArmazem");
            query.Append("          ,PerguntaArmazem");
            query.Append("          ,GeraPreDevolucao");
            query.Append("          ,TipoDocumentoPreDevolucao");
            query.Append("          ,GeraDevolucaoFornecedor");
            query.Append("          ,TipoDocumentoDevolucaoFornecedor");
            query.Append("          ,GeraCreditoCliente");
            query.Append("          ,GeraCreditoFornecedor");
            query.Append("          ,TransfereStock");
            query.Append("          ,TipoDocumentoTransfereStock");
            query.Append("          ,UtilizadorCriacao");
            query.Append("          ,DataCriacao");
            query.Append("          ,UtilizadorAlteracao");
            query.Append("          ,DataAlteracao");
            query.Append("\t\t)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("          @Id");
            query.Append("          ,@Estado");
            query.Append("          ,@TipoIncidencia");
            query.Append("          ,@GeraDocumentoIncidencia");
            query.Append("          ,@TipoDocumentoIncidencia");
            query.Append("          ,@TransfereStockArmazem");
            query.Append("          ,@TipoDocumentoTransfereStockArmazem");
            query.Append("          ,@PerguntaArmazem");
            query.Append("          ,@GeraPreDevolucao");
            query.Append("          ,@TipoDocumentoPreDevolucao");
            query.Append("          ,@GeraDevolucaoFornecedor");
            query.Append("          ,@TipoDocumentoDevolucaoFornecedor");
            query.Append("          ,@GeraCreditoCliente");
            query.Append("          ,@GeraCreditoFornecedor");
            query.Append("          ,@TransfereStock");
            query.Append("          ,@TipoDocumentoTransfereStock");
            query.Append("          ,@UtilizadorCriacao");
            query.Append("          ,@DataCriacao");
            query.Append("          ,@UtilizadorAlteracao");
            query.Append("          ,@DataAlteracao");
            query.Append("         )");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            // The computed id is bound here; the column and parameter lists above must stay in the
            // same order and count for the INSERT to line up.
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: MaxInRegisto));
            cmd.Add(item: new Connection.ParametrosSql("@Estado", value: model.Estado));
            cmd.Add(item: new Connection.ParametrosSql("@TipoIncidencia", value: model.TipoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@GeraDocumentoIncidencia", value: model.GeraDocumentoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoIncidencia", value: model.TipoDocumentoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@TransfereStockArmazem", value: model.TransfereStockArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoTransfereStockArmazem", value: model.TipoDocumentoTransfereStockArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@PerguntaArmazem", value: model.PerguntaArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@GeraPreDevolucao", value: model.GeraPreDevolucao));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoPreDevolucao", value: model.TipoDocumentoPreDevolucao));
            cmd.Add(item: new Connection.ParametrosSql("@GeraDevolucaoFornecedor", value: model.GeraDevolucaoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoDevolucaoFornecedor", value: model.TipoDocumentoDevolucaoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@GeraCreditoCliente", value: model.GeraCreditoCliente));
            cmd.Add(item: new Connection.ParametrosSql("@GeraCreditoFornecedor", value: model.GeraCreditoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@TransfereStock", value: model.TransfereStock));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoTransfereStock", value: model.TipoDocumentoTransfereStock));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorCriacao", value: model.UtilizadorCriacao));
            // Dates are sent as text in "yyyy-MM-dd HH:mm:ss", so they keep whole seconds and lose
            // fractions of a second.
            cmd.Add(item: new Connection.ParametrosSql("@DataCriacao", value: model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorAlteracao", value: model.UtilizadorAlteracao));
            cmd.Add(item: new Connection.ParametrosSql("@DataAlteracao", value: model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            
            // Any exception from execution is caught and turned into the false return, so callers
            // must check the bool and saiMensagem rather than catch.
            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the row with the given id. The outcome depends only on whether SetExecuta
        /// throws; the number of rows affected is not checked here.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem) {

            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM tbWeb_DEstadosIncidencia");
            query.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: id.ToString()));

            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        /// <summary>
        /// Updates the row whose Id is model.Id and overwrites every column, including
        /// UtilizadorCriacao and DataCriacao, so the caller must pass the original creation values
        /// to keep them.
        /// </summary>
        public bool AlteraRegisto(tbWeb_DEstadosIncidencia_Model model, out string saiMensagem) {

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_DEstadosIncidencia");
            query.Append("       SET ");
            query.Append("\t\t     Estado = @Estado");
            query.Append("\t\t    ,TipoIncidencia = @TipoIncidencia");
            query.Append("\t\t    ,GeraDocumentoIncidencia = @GeraDocumentoIncidencia");
            query.Append("\t\t    ,TipoDocumentoIncidencia = @TipoDocumentoIncidencia");
            query.Append("          ,TransfereStockArmazem = @TransfereStockArmazem");
            query.Append("          ,TipoDocumentoTransfereStockArmazem = @TipoDocumentoTransfereStockArmazem");
            query.Append("          ,PerguntaArmazem = @PerguntaArmazem");
            query.Append("          ,GeraPreDevolucao =  @GeraPreDevolucao");
            query.Append("          ,TipoDocumentoPreDevolucao =  @TipoDocumentoPreDevolucao");
            query.Append("          ,GeraDevolucaoFornecedor =  @GeraDevolucaoFornecedor");
            query.Append("          ,TipoDocumentoDevolucaoFornecedor = @TipoDocumentoDevolucaoFornecedor");
            query.Append("          ,GeraCreditoCliente =  @GeraCreditoCliente");
            query.Append("          ,GeraCreditoFornecedor =  @GeraCreditoFornecedor");
            query.Append("          ,TransfereStock = @TransfereStock");
            query.Append("          ,TipoDocumentoTransfereStock = @TipoDocumentoTransfereStock");
            query.Append("          ,UtilizadorCriacao =  @UtilizadorCriacao");
            query.Append("          ,DataCriacao =  @DataCriacao");
            query.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            query.Append("          ,DataAlteracao =  @DataAlteracao");
            query.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> cmd = new List<Connection.ParametrosSql>();
            cmd.Add(item: new Connection.ParametrosSql("@Id", value: model.Id));
            cmd.Add(item: new Connection.ParametrosSql("@Estado", value: model.Estado));
            cmd.Add(item: new Connection.ParametrosSql("@TipoIncidencia", value: model.TipoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@GeraDocumentoIncidencia", value: model.GeraDocumentoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoIncidencia", value: model.TipoDocumentoIncidencia));
            cmd.Add(item: new Connection.ParametrosSql("@TransfereStockArmazem", value: model.TransfereStockArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoTransfereStockArmazem", value: model.TipoDocumentoTransfereStockArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@PerguntaArmazem", value: model.PerguntaArmazem));
            cmd.Add(item: new Connection.ParametrosSql("@GeraPreDevolucao", value: model.GeraPreDevolucao));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoPreDevolucao", value: model.TipoDocumentoPreDevolucao));
            cmd.Add(item: new Connection.ParametrosSql("@GeraDevolucaoFornecedor", value: model.GeraDevolucaoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoDevolucaoFornecedor", value: model.TipoDocumentoDevolucaoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@GeraCreditoCliente", value: model.GeraCreditoCliente));
            cmd.Add(item: new Connection.ParametrosSql("@GeraCreditoFornecedor", value: model.GeraCreditoFornecedor));
            cmd.Add(item: new Connection.ParametrosSql("@TransfereStock", value: model.TransfereStock));
            cmd.Add(item: new Connection.ParametrosSql("@TipoDocumentoTransfereStock", value: model.TipoDocumentoTransfereStock));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorCriacao", value: model.UtilizadorCriacao));
            cmd.Add(item: new Connection.ParametrosSql("@DataCriacao", value: model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            cmd.Add(item: new Connection.ParametrosSql("@UtilizadorAlteracao", value: model.UtilizadorAlteracao));
            cmd.Add(item: new Connection.ParametrosSql("@DataAlteracao", value: model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try {
                coneccao.SetExecuta(query.ToString(), cmd);
                saiMensagem = "OK";
                return true;
            } catch (Exception x) {
                saiMensagem = "Erro - " + x.Message;
                return false;
            }
        }

        #endregion Metodos

        #region Metodos Auxiliares

        /// <summary>
        /// Next id is the current maximum plus 1; ISNULL makes an empty table give 0+1 = 1, and a
        /// maximum of 7 gives 8.
        /// </summary>
        private int GetMaxInRegisto() {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(Id),0) from tbWeb_DEstadosIncidencia")) + 1;
        }

        #endregion Metodos Auxiliares
    }
}
