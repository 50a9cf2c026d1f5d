/*
 * Reads, creates, updates and deletes rows of tbWeb_DIncidencias, which holds incident records
 * keyed to a document number, type and line. It also runs two top-ten ranking reports over those
 * rows. Every method builds its SQL text, fills a list of Connection.ParametrosSql and hands both
 * to the single Connection held by the instance. Reads go through GetRegistos and turn each
 * DataRow into a model through that model's DataRow constructor, so the column aliases in the
 * SELECT lists must match what those constructors read. Writes catch any exception raised while
 * the statement runs and report it through a bool and an out message, which is "OK" or "Erro - "
 * followed by the exception text.
 */
using static Dal.Connection;
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    /// <summary>
    /// Data-access class for tbWeb_DIncidencias. An instance wraps one Connection and keeps no
    /// other state, so its methods can be called in any order.
    /// </summary>
    public class tbWeb_DIncidencias_Dal
    {
        /// <summary>
        /// Built once in the constructor and reused by every query and command of this instance.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// The bd string is passed unchanged to the Connection constructor and is not used anywhere
        /// else in this class.
        /// </summary>
        public tbWeb_DIncidencias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Builds the shared SELECT for incident rows, together with their joined descriptions. The
        /// text ends in a WHERE clause, so callers such as DevolveRegistos can append further " AND
        /// ..." conditions and an ORDER BY directly.
        /// </summary>
        internal string QueryPrincipal()
        {
            string consulta = "";
            consulta += " SELECT ";
            // Each column of the incident table is wrapped in isnull, so the model receives 0 or
            // an empty string instead of NULL. The aliases keep the column names that the model
            // reads.
            consulta += "       isnull(tbWeb_DIncidencias.Id, 0) Id ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumento, 0) NumeroDocumento ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumento, '') TipoDocumento ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Linha, 0) Linha ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Referencia, '') Referencia ";
            consulta += "      ,isnull(tbWeb_DIncidencias.DescricaoReferencia, '') DescricaoReferencia ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoIncidencia, 0) TipoIncidencia ";
            // The description columns from the joined tables are not wrapped in isnull, so they
            // come back as NULL when the left join finds no matching row.
            consulta += "      ,MotivosIncidencia.Descricao 'DescricaoMotivoIncidencia' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.MotivoIncidencia, 0) MotivoIncidencia ";
            consulta += "      ,Clientes.teNome 'DescricaoCliente' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Cliente, 0) Cliente ";
            consulta += "      ,Estados.Descricao 'DescricaoEstado' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Estado, 0) Estado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Quantidade, 0) Quantidade ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Ativo, 0) Ativo ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Observacoes, '') Observacoes ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoGerado, '') TipoDocumentoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoGerado, 0) NumeroDocumentoGerado ";
            consulta += "      ,Empresas.teDesignacao_Primeira 'Loja' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.UtilizadorCriacao, 0) UtilizadorCriacao ";
            // A NULL creation or change date comes back as the server's current time when the
            // query runs, so it cannot be told apart from a real recent date.
            consulta += "      ,isnull(tbWeb_DIncidencias.DataCriacao, GETDATE()) DataCriacao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.DataAlteracao, GETDATE()) DataAlteracao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoPreDevolucaoGerado, '') TipoDocumentoPreDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoPreDevolucaoGerado, 0) NumeroDocumentoPreDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoDevolucaoGerado, '') TipoDocumentoDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoDevolucaoGerado, 0) NumeroDocumentoDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoCreditoClienteGerado, '') TipoDocumentoCreditoClienteGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoCreditoClienteGerado, 0) NumeroDocumentoCreditoClienteGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoCreditoFornecedorGerado, '') TipoDocumentoCreditoFornecedorGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoCreditoFornecedorGerado, 0) NumeroDocumentoCreditoFornecedorGerado ";
            // (nolock) reads the incident table without taking shared locks, so a result may
            // include rows written by transactions that have not committed yet.
            consulta += " FROM tbWeb_DIncidencias (nolock) ";
            // All joins are left joins, so an incident is still returned when its state, reason,
            // client or document has no matching row.
            consulta += "       left join tbWeb_DEstados Estados on tbWeb_DIncidencias.Estado=Estados.Id ";
            consulta += "       left join tbWeb_DMotivosIncidencia MotivosIncidencia on tbWeb_DIncidencias.MotivoIncidencia=MotivosIncidencia.Id ";
            consulta += "       left join tbClientes Clientes on tbWeb_DIncidencias.Cliente=Clientes.inCodigo ";
            // The store name (Loja) is reached in two steps. The incident's document number and
            // type find the header in tbVendas_Cabecalhos, and that header's byFilial then finds
            // the company in tbEmpresas.
            consulta += "       left join tbVendas_Cabecalhos Vendas on tbWeb_DIncidencias.NumeroDocumento = Vendas.inDocumento_Numero and   tbWeb_DIncidencias.TipoDocumento = Vendas.teDocumento_Tipo ";
            consulta += "       left join tbEmpresas Empresas on Empresas.byCodigo = Vendas.byFilial";
            // Id > 0 excludes rows whose Id is 0, negative or NULL, and gives the appended filters
            // a WHERE clause to attach to.
            consulta += " WHERE tbWeb_DIncidencias.Id > 0 ";
            return consulta;
        }

        /// <summary>
        /// Returns incidents matching the given filters. A numeric filter of 0 or less, or a null
        /// or empty string, switches that filter off. Paging applies only when both pagina and
        /// numeroRegistos are positive; in that case totalRegistos holds the filtered count.
        /// Otherwise totalRegistos is 0 and every matching row is returned, in no defined order.
        /// </summary>
        public List<tbWeb_DIncidencias_Model> DevolveRegistos(int id, int tipoIncidencia, int numeroDocumento, string tipoDocumento, string referencia, int estado, int motivo, int cliente, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string queryFiltros = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string consulta = QueryPrincipal();
            // The count query reads only the incident table, without the joins of QueryPrincipal.
            // It receives the same appended conditions and the same parameter list as the main
            // query.
            string consultaTotalRegistos = "Select Count(*) from tbWeb_DIncidencias where tbWeb_DIncidencias.Id >= 1";

            // Each filter value goes in as a named SQL parameter, added to the list shared by both
            // queries, rather than as literal text.
            if (id > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.Id = @id";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@id", id.ToString()));
            }
            if (tipoIncidencia > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.TipoIncidencia = @tipoIncidencia";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@tipoIncidencia", tipoIncidencia.ToString()));
            }
            if (numeroDocumento > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.NumeroDocumento = @numeroDocumento";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@numeroDocumento", numeroDocumento.ToString()));
            }
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                queryFiltros += " AND tbWeb_DIncidencias.TipoDocumento = @tipoDocumento";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@tipoDocumento", tipoDocumento.ToString()));
            }
            if (!string.IsNullOrEmpty(referencia))
            {
                queryFiltros += " AND tbWeb_DIncidencias.Referencia = @referencia";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@referencia", referencia.ToString()));
            }
            if (estado > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.Estado = @estado";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@estado", estado.ToString()));
            }           
            if (motivo > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.MotivoIncidencia = @motivo";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@motivo", motivo.ToString()));
            }
            if (cliente > 0)
            {
                queryFiltros += " AND tbWeb_DIncidencias.Cliente = @cliente";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@cliente", cliente.ToString()));
            }
            // The date range is applied only when both dates are set; if only one is given, no
            // date filter is used. Both bounds are inclusive and compare against DataCriacao
            // including its time part. So a dataFim at midnight excludes rows created later that
            // same day.
            if (dataIni > DateTime.MinValue && dataFim > DateTime.MinValue)
            {
                queryFiltros += " AND tbWeb_DIncidencias.DataCriacao >= @dataIni";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@dataIni", dataIni));

                queryFiltros += " AND tbWeb_DIncidencias.DataCriacao <= @dataFim";
                consulta += queryFiltros;
                consultaTotalRegistos += queryFiltros;
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }

            // pagina is 1-based. Example: pagina 3 with numeroRegistos 20 gives a skip of 40, so
            // rows 41 to 60 in Id order are returned.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                //Ordenar para o paginado
                pagina = pagina != null ? pagina - 1 : null;
                // The page is decremented to 0-based first, so page times page size is the number
                // of rows to skip.
                var skip = pagina.Value * numeroRegistos.Value;

                // SQL Server requires an ORDER BY before OFFSET ... FETCH. Ordering by Id
                // ascending keeps page contents the same between calls while the data is
                // unchanged.
                consulta += string.Format(" ORDER BY tbWeb_DIncidencias.Id ASC OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip,numeroRegistos);
                // The count runs before the main query. Its single value is read from the first
                // column of the first row and converted to int through its string form.
                totalRegistos = int.Parse(coneccao.GetRegistos(consultaTotalRegistos, parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                consulta = consulta.Replace("@paginado", "0 Total");
            }
            else
            {
                // Without paging no count query runs, and totalRegistos is 0 rather than the
                // number of rows returned.
                totalRegistos = 0;
            }
            // Each row of the first result table becomes a tbWeb_DIncidencias_Model through its
            // DataRow constructor. An empty result gives an empty list.
            return coneccao.GetRegistos(consulta, parametros).Tables[0].AsEnumerable().Select(tabela => new tbWeb_DIncidencias_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts one incident and returns its new Id in idIncidencia. model.Id is not used,
        /// because the Id is computed inside the statement. On failure the method returns false,
        /// sets idIncidencia to 0 and puts "Erro - " plus the exception message in saiMensagem.
        /// </summary>
        public bool NovaIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem, out int idIncidencia)
        {
            int seq;

            StringBuilder parte1 = new StringBuilder();
            parte1.Append("INSERT INTO tbWeb_DIncidencias");
            parte1.Append("      (");
            parte1.Append("          Id");
            parte1.Append("          ,NumeroDocumento");
            parte1.Append("          ,TipoDocumento");
            parte1.Append("          ,Linha");
            parte1.Append("          ,Referencia");
            parte1.Append("          ,DescricaoReferencia");
            parte1.Append("          ,TipoIncidencia");
            parte1.Append("          ,MotivoIncidencia");
            parte1.Append("          ,Estado");
            parte1.Append("          ,Cliente");
            parte1.Append("          ,Quantidade");
            parte1.Append("          ,Ativo");
            parte1.Append("          ,Observacoes");
            parte1.Append("          ,TipoDocumentoGerado");
            parte1.Append("          ,NumeroDocumentoGerado");
            parte1.Append("          ,UtilizadorCriacao");
            parte1.Append("          ,DataCriacao");
            parte1.Append("          ,UtilizadorAlteracao");
            parte1.Append("          ,DataAlteracao");
            parte1.Append("          ,TipoDocumentoPreDevolucaoGerado");
            parte1.Append("          ,NumeroDocumentoPreDevolucaoGerado");
            parte1.Append("          ,TipoDocumentoDevolucaoGerado");
            parte1.Append("          ,NumeroDocumentoDevolucaoGerado");
            parte1.Append("          ,TipoDocumentoCreditoClienteGerado");
            parte1.Append("          ,NumeroDocumentoCreditoClienteGerado");
            parte1.Append("          ,TipoDocumentoCreditoFornecedorGerado");
            parte1.Append("          ,NumeroDocumentoCreditoFornecedorGerado");
            parte1.Append("		)");
            // OUTPUT INSERTED.Id makes the INSERT return the new Id as a one-row result set. That
            // is why the statement runs through GetRegistos rather than SetExecuta.
            parte1.Append("      OUTPUT INSERTED.Id");
            parte1.Append("      SELECT");
            // The new Id is the current maximum plus one; for example, a maximum Id of 57 gives
            // 58. On an empty table MAX is NULL, ISNULL turns it into 0, and the first Id is 1. An
            // aggregate SELECT without GROUP BY yields exactly one row, so exactly one row is
            // inserted.
            parte1.Append("          ISNULL(MAX(Id),0) + 1");
            parte1.Append("          ,@NumeroDocumento");
            parte1.Append("          ,@TipoDocumento");
            parte1.Append("          ,@Linha");
            parte1.Append("          ,@Referencia");
            parte1.Append("          ,@DescricaoReferencia");
            parte1.Append("          ,@TipoIncidencia");
            parte1.Append("          ,@MotivoIncidencia");
            parte1.Append("          ,@Estado");
            parte1.Append("          ,@Cliente");
            parte1.Append("          ,@Quantidade");
            parte1.Append("          ,@Ativo");
            parte1.Append("          ,@Observacoes");
            parte1.Append("          ,@TipoDocumentoGerado");
            parte1.Append("          ,@NumeroDocumentoGerado");
            parte1.Append("          ,@UtilizadorCriacao");
            parte1.Append("          ,@DataCriacao");
            parte1.Append("          ,@UtilizadorAlteracao");
            parte1.Append("          ,@DataAlteracao");
            parte1.Append("          ,@TipoDocumentoPreDevolucaoGerado");
            parte1.Append("          ,@NumeroDocumentoPreDevolucaoGerado");
            parte1.Append("          ,@TipoDocumentoDevolucaoGerado");
            parte1.Append("          ,@NumeroDocumentoDevolucaoGerado");
            parte1.Append("          ,@TipoDocumentoCreditoClienteGerado");
            parte1.Append("          ,@NumeroDocumentoCreditoClienteGerado");
            parte1.Append("          ,@TipoDocumentoCreditoFornecedorGerado");
            parte1.Append("          ,@NumeroDocumentoCreditoFornecedorGerado");
            // UPDLOCK with HOLDLOCK keeps the range read for MAX(Id) locked for the rest of the
            // transaction. A concurrent insert of the same form therefore waits rather than
            // reading the same maximum.
            parte1.Append("      FROM tbWeb_DIncidencias WITH (UPDLOCK, HOLDLOCK)");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumento", model.NumeroDocumento));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumento", model.TipoDocumento));
            parametros.Add(new Connection.ParametrosSql("@Linha", model.Linha));
            parametros.Add(new Connection.ParametrosSql("@Referencia", model.Referencia));
            parametros.Add(new Connection.ParametrosSql("@DescricaoReferencia", model.DescricaoReferencia));
            parametros.Add(new Connection.ParametrosSql("@TipoIncidencia", model.TipoIncidencia));
            parametros.Add(new Connection.ParametrosSql("@MotivoIncidencia", model.MotivoIncidencia));
            parametros.Add(new Connection.ParametrosSql("@Cliente", model.Cliente));
            parametros.Add(new Connection.ParametrosSql("@Estado", model.Estado));
            parametros.Add(new Connection.ParametrosSql("@Quantidade", model.Quantidade));
            // Ativo is sent as the text "1" or "0" rather than as a bool.
            parametros.Add(new Connection.ParametrosSql("@Ativo", model.Ativo ? "1" : "0"));
            parametros.Add(new Connection.ParametrosSql("@Observacoes", model.Observacoes));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoGerado", model.TipoDocumentoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoGerado", model.NumeroDocumentoGerado));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // Dates are sent as text in yyyy-MM-dd HH:mm:ss form, so fractions of a second are
            // dropped before they reach the table.
            parametros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoPreDevolucaoGerado", model.TipoDocumentoPreDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoPreDevolucaoGerado", model.NumeroDocumentoPreDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoDevolucaoGerado", model.TipoDocumentoDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoDevolucaoGerado", model.NumeroDocumentoDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoCreditoClienteGerado", model.TipoDocumentoCreditoClienteGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoCreditoClienteGerado", model.NumeroDocumentoCreditoClienteGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoCreditoFornecedorGerado", model.TipoDocumentoCreditoFornecedorGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoCreditoFornecedorGerado", model.NumeroDocumentoCreditoFornecedorGerado));

            //Execução da query
            try
            {
                // The first cell of the first row is the Id produced by OUTPUT. It is converted
                // through its string form to int.
                seq = int.Parse(coneccao.GetRegistos(parte1.ToString(), parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                idIncidencia = seq;
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                // Both out parameters are set on the failure path too, and an idIncidencia of 0
                // marks that no row was inserted.
                idIncidencia = 0;
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose Id is model.Id with the model's values,
        /// including the creation user and date. The model must therefore carry the full record,
        /// because a field left at its default replaces the stored value. Returns true with "OK",
        /// or false with "Erro - " plus the exception message.
        /// </summary>
        public bool AlteraIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem)
        {

            //Sql
            StringBuilder parte1 = new StringBuilder();
            parte1.Append("UPDATE tbWeb_DIncidencias");
            parte1.Append("       SET ");
            parte1.Append("		     NumeroDocumento = @NumeroDocumento");
            parte1.Append("          ,TipoDocumento = @TipoDocumento");
            parte1.Append("          ,Linha = @Linha");
            parte1.Append("          ,Referencia = @Referencia");
            parte1.Append("          ,DescricaoReferencia = @DescricaoReferencia");
            parte1.Append("          ,TipoIncidencia = @TipoIncidencia");
            parte1.Append("          ,MotivoIncidencia = @MotivoIncidencia");
            parte1.Append("          ,Cliente = @Cliente");
            parte1.Append("          ,Estado = @Estado");
            parte1.Append("          ,Quantidade = @Quantidade");
            parte1.Append("          ,Ativo = @Ativo");
            parte1.Append("          ,Observacoes = @Observacoes");
            parte1.Append("          ,TipoDocumentoGerado = @TipoDocumentoGerado");
            parte1.Append("          ,NumeroDocumentoGerado = @NumeroDocumentoGerado");
            parte1.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            parte1.Append("          ,DataCriacao =  @DataCriacao");
            parte1.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            parte1.Append("          ,DataAlteracao =  @DataAlteracao");
            parte1.Append("          ,TipoDocumentoPreDevolucaoGerado = @TipoDocumentoPreDevolucaoGerado");
            parte1.Append("          ,NumeroDocumentoPreDevolucaoGerado = @NumeroDocumentoPreDevolucaoGerado");
            parte1.Append("          ,TipoDocumentoDevolucaoGerado = @TipoDocumentoDevolucaoGerado");
            parte1.Append("          ,NumeroDocumentoDevolucaoGerado = @NumeroDocumentoDevolucaoGerado");
            parte1.Append("          ,TipoDocumentoCreditoClienteGerado = @TipoDocumentoCreditoClienteGerado");
            parte1.Append("          ,NumeroDocumentoCreditoClienteGerado = @NumeroDocumentoCreditoClienteGerado");
            parte1.Append("          ,TipoDocumentoCreditoFornecedorGerado = @TipoDocumentoCreditoFornecedorGerado");
            parte1.Append("          ,NumeroDocumentoCreditoFornecedorGerado = @NumeroDocumentoCreditoFornecedorGerado");
            // Only the row with this Id is changed, and the Id column itself is never updated.
            parte1.Append("       WHERE Id = @Id");


            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@Id", model.Id.ToString()));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumento", model.NumeroDocumento));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumento", model.TipoDocumento));
            parametros.Add(new Connection.ParametrosSql("@Linha", model.Linha));
            parametros.Add(new Connection.ParametrosSql("@Referencia", model.Referencia));
            parametros.Add(new Connection.ParametrosSql("@DescricaoReferencia", model.DescricaoReferencia));
            parametros.Add(new Connection.ParametrosSql("@TipoIncidencia", model.TipoIncidencia));
            parametros.Add(new Connection.ParametrosSql("@MotivoIncidencia", model.MotivoIncidencia));
            parametros.Add(new Connection.ParametrosSql("@Cliente", model.Cliente));
            parametros.Add(new Connection.ParametrosSql("@Estado", model.Estado));
            parametros.Add(new Connection.ParametrosSql("@Quantidade", model.Quantidade));
            parametros.Add(new Connection.ParametrosSql("@Ativo", model.Ativo ? "1" : "0"));
            parametros.Add(new Connection.ParametrosSql("@Observacoes", model.Observacoes));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoGerado", model.TipoDocumentoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoGerado", model.NumeroDocumentoGerado));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            parametros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoPreDevolucaoGerado", model.TipoDocumentoPreDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoPreDevolucaoGerado", model.NumeroDocumentoPreDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoDevolucaoGerado", model.TipoDocumentoDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoDevolucaoGerado", model.NumeroDocumentoDevolucaoGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoCreditoClienteGerado", model.TipoDocumentoCreditoClienteGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoCreditoClienteGerado", model.NumeroDocumentoCreditoClienteGerado));
            parametros.Add(new Connection.ParametrosSql("@TipoDocumentoCreditoFornecedorGerado", model.TipoDocumentoCreditoFornecedorGerado));
            parametros.Add(new Connection.ParametrosSql("@NumeroDocumentoCreditoFornecedorGerado", model.NumeroDocumentoCreditoFornecedorGerado));


            //Execução da query
            try
            {
                // SetExecuta runs the statement without reading a result. A return of true here
                // means only that no exception was raised.
                coneccao.SetExecuta(parte1.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the incident with the given Id. Returns true with "OK" when the command runs
        /// without an exception, or false with "Erro - " plus the message.
        /// </summary>
        public bool ApagaIncidencia(int id, out string saiMensagem)
        {
            //Sql
            StringBuilder parte1 = new StringBuilder();
            parte1.Append("DELETE FROM tbWeb_DIncidencias");
            parte1.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@Id", id.ToString()));

            //Execução da query
            try
            {
                coneccao.SetExecuta(parte1.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns up to ten articles with the most incidents, highest count first. Incident rows
        /// are counted per article, matched through Referencia = teReferencia.
        /// </summary>
        public List<IncidenciasTopArtigosModel> DevolveTop10ArtigosIncidentes()
        {
            string query = "";
            query += "    Select DISTINCT top (10) Artigos.inNumero 'IdArtigo', ";
            query += "      Count(tbWeb_DIncidencias.Id) 'Incidencias', ";
            // The INNER JOIN drops incidents whose Referencia matches no article. Rows are grouped
            // by article number and designation, and when counts tie at tenth place the query does
            // not fix which articles are kept.
            query += "      Artigos.teDesignacao 'DescricaoArtigo' " +
                     "      FROM tbWeb_DIncidencias " +
                     "      INNER JOIN tbArtigos Artigos on tbWeb_DIncidencias.Referencia = Artigos.teReferencia  " +
                     "      GROUP BY Artigos.inNumero, Artigos.teDesignacao ORDER by Incidencias desc";
            // GetRegistos is called without a parameter list because the query takes no input.
            // Rows map through IncidenciasTopArtigosModel's DataRow constructor.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela => new IncidenciasTopArtigosModel(tabela)).ToList();
        }

        /// <summary>
        /// Same ranking as DevolveTop10ArtigosIncidentes, but grouped by brand. Each incident is
        /// matched to its article by reference, and the article to its brand through inMarca.
        /// </summary>
        public List<IncidenciasTopMarcasModel> DevolveTop10MarcasIncidentes()
        {
            string query = "";
            query += "    Select DISTINCT top (10) Marcas.inCodigo 'IdMarca', ";
            query += "      Count(tbWeb_DIncidencias.Id) 'Incidencias', ";
            // Both joins are inner, so incidents whose article is missing, or whose article has no
            // matching brand, are not counted.
            query += "      Marcas.teDescricao 'DescricaoMarca' " +
                     "      FROM tbWeb_DIncidencias " +
                     "      INNER JOIN tbArtigos Artigos on tbWeb_DIncidencias.Referencia = Artigos.teReferencia  " +
                     "      INNER JOIN tbMarcas Marcas on Artigos.inMarca = Marcas.inCodigo  " +
                     "      GROUP BY Marcas.inCodigo, Marcas.teDescricao ORDER by Incidencias desc";
            // At most ten rows come back, each mapped through IncidenciasTopMarcasModel's DataRow
            // constructor.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela => new IncidenciasTopMarcasModel(tabela)).ToList();
        }

        /// <summary>
        /// Returns incidents that have no return document yet, optionally narrowed by the supplier
        /// and type of the pre-return purchase document they generated. The SELECT list and first
        /// joins repeat QueryPrincipal, so both must change together to keep the model's columns
        /// aligned.
        /// </summary>
        public List<tbWeb_DIncidencias_Model> DevolvePreDevolucoesFornecedor(int idForncedor, string tipoDocumento)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string consulta = "";
            consulta += " SELECT ";
            consulta += "       isnull(tbWeb_DIncidencias.Id, 0) Id ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumento, 0) NumeroDocumento ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumento, '') TipoDocumento ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Linha, 0) Linha ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Referencia, '') Referencia ";
            consulta += "      ,isnull(tbWeb_DIncidencias.DescricaoReferencia, '') DescricaoReferencia ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoIncidencia, 0) TipoIncidencia ";
            consulta += "      ,MotivosIncidencia.Descricao 'DescricaoMotivoIncidencia' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.MotivoIncidencia, 0) MotivoIncidencia ";
            consulta += "      ,Clientes.teNome 'DescricaoCliente' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Cliente, 0) Cliente ";
            consulta += "      ,Estados.Descricao 'DescricaoEstado' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Estado, 0) Estado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Quantidade, 0) Quantidade ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Ativo, 0) Ativo ";
            consulta += "      ,isnull(tbWeb_DIncidencias.Observacoes, '') Observacoes ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoGerado, '') TipoDocumentoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoGerado, 0) NumeroDocumentoGerado ";
            consulta += "      ,Empresas.teDesignacao_Primeira 'Loja' ";
            consulta += "      ,isnull(tbWeb_DIncidencias.UtilizadorCriacao, 0) UtilizadorCriacao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.DataCriacao, GETDATE()) DataCriacao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.DataAlteracao, GETDATE()) DataAlteracao ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoPreDevolucaoGerado, '') TipoDocumentoPreDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoPreDevolucaoGerado, 0) NumeroDocumentoPreDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoDevolucaoGerado, '') TipoDocumentoDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoDevolucaoGerado, 0) NumeroDocumentoDevolucaoGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoCreditoClienteGerado, '') TipoDocumentoCreditoClienteGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoCreditoClienteGerado, 0) NumeroDocumentoCreditoClienteGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.TipoDocumentoCreditoFornecedorGerado, '') TipoDocumentoCreditoFornecedorGerado ";
            consulta += "      ,isnull(tbWeb_DIncidencias.NumeroDocumentoCreditoFornecedorGerado, 0) NumeroDocumentoCreditoFornecedorGerado ";
            consulta += " FROM tbWeb_DIncidencias (nolock) ";
            consulta += "       left join tbWeb_DEstados Estados on tbWeb_DIncidencias.Estado=Estados.Id ";
            consulta += "       left join tbWeb_DMotivosIncidencia MotivosIncidencia on tbWeb_DIncidencias.MotivoIncidencia=MotivosIncidencia.Id ";
            consulta += "       left join tbClientes Clientes on tbWeb_DIncidencias.Cliente=Clientes.inCodigo ";
            consulta += "       left join tbVendas_Cabecalhos Vendas on tbWeb_DIncidencias.NumeroDocumento = Vendas.inDocumento_Numero and   tbWeb_DIncidencias.TipoDocumento = Vendas.teDocumento_Tipo ";
            consulta += "       left join tbEmpresas Empresas on Empresas.byCodigo = Vendas.byFilial";
            // The purchase header is found through the pre-return document number and type stored
            // on the incident. Compras is used only for filtering and adds no columns.
            consulta += "       left join tbCompras_Cabecalhos Compras on tbWeb_DIncidencias.NumeroDocumentoPreDevolucaoGerado = Compras.inDocumento_Numero and  tbWeb_DIncidencias.TipoDocumentoPreDevolucaoGerado = Compras.teDocumento_Tipo ";
            // NumeroDocumentoDevolucaoGerado = 0 compares the raw column, so rows where it is NULL
            // are excluded, as well as those with a set number.
            consulta += " WHERE tbWeb_DIncidencias.Id > 0 AND tbWeb_DIncidencias.NumeroDocumentoDevolucaoGerado = 0";

            // The supplier filter applies only for ids of 1 or more. A condition on Compras in the
            // WHERE clause discards incidents with no matching purchase header, so with this
            // filter the left join behaves like an inner join.
            if (idForncedor >= 1)
            {
                consulta += string.Format(" AND Compras.inFornecedor = {0} ",idForncedor);
            }

            // The type filter compares the purchase header's type, which by the join equals
            // TipoDocumentoPreDevolucaoGerado. It likewise drops incidents without a matching
            // header.
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                consulta += " AND Compras.teDocumento_Tipo = @tipoDocumento ";
                parametros.Add(new Connection.ParametrosSql("@tipoDocumento", tipoDocumento));
            }

            // Rows map into tbWeb_DIncidencias_Model as in DevolveRegistos. When no type filter is
            // given the parameter list is empty.
            return coneccao.GetRegistos(consulta, parametros).Tables[0].AsEnumerable().Select(tabela => new tbWeb_DIncidencias_Model(tabela)).ToList();
        }

    }
}
