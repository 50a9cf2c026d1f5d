/*
 * Reads and writes rows of the tbViatura_Propostas table through one Connection object built from
 * the database name passed to the constructor. The search loads a SQL template from a file and
 * replaces each placeholder token with either an AND clause plus its parameter or with nothing. It
 * then adds paging and turns every returned row into a tbViatura_Propostas_Model. Insert and
 * update build fixed parameterized statements from a model and run them through the same
 * connection. Both report the result as a bool, with "OK" or "Erro - " plus the exception message
 * in the out string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.Zensazo;
using System.IO;

namespace Dal.Zensazo
{
    //Classe de acesso a dados da tabela tbViatura_Propostas
    public class tbViatura_Propostas_Dal
    {
        //Instancia para formar a coneccao
        private Connection coneccao;

        //Define a coneccao
        public tbViatura_Propostas_Dal(string bd)
        {
            // Every method of this instance runs its SQL through this single Connection, so the
            // database chosen by bd applies to every search, insert and update made with the
            // object.
            this.coneccao = new Connection(bd);
        }
        /// <summary>
        /// Builds a filtered search over proposals joined with sales headers, pages it if asked,
        /// and returns the rows as models. A filter applies only when its argument counts as set:
        /// ints above zero, non-blank strings, and dates only when both differ from
        /// DateTime.MinValue. Otherwise its placeholder is erased. The template named by ficheiro
        /// must contain every token handled below. Errors from reading the file or running the
        /// query are not caught here, so they reach the caller.
        /// </summary>
        public List<tbViatura_Propostas_Model> DevolveRegistos(int inCodigo, 
            string teDocumento_Tipo, int inEstado, string ficheiro, int numeroPagina, int numeroRegistos, DateTime dataInicio,
            DateTime dataFim , string teClienteNome, string teClienteContribuinte, string teClienteContacto,
            int inMarcaProposta, int inModeloProposta, int inSerieProposta, int byFilial, int byVendedor)
        {
            //Variavel criada para auxiliar a criar query 
            string aux = "";
            //Lista de parametros usada para atribuir os diferentes parametros recebidos
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            //Variavel que guarda a query
            string teSql = this.QueryPrincipal(ficheiro);

            //Pesquisa por numero do documento ou do fecho
            if (inCodigo > 0)
            {

                // The same @inDocumento_Numero parameter appears twice, so a code of 15 matches a
                // proposal numbered 15 or a sales header whose closing number is 15.
                aux = " AND (tbViatura_Propostas.inDocumento_Numero = @inDocumento_Numero OR tbVendas_Cabecalhos.inFecho_Numero = @inDocumento_Numero)";
                // String.Replace changes every occurrence of the token in one pass and does not
                // rescan the text it has just inserted, so the inserted clause cannot be replaced
                // again.
                teSql = teSql.Replace("@inDoc_Numero", aux);
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", inCodigo.ToString()));

            }
            else
            {
                // The token must be removed even when the filter is off; otherwise the literal
                // placeholder would stay in the SQL and be sent to the server as an undeclared
                // variable.
                teSql = teSql.Replace("@inDoc_Numero", "");
            }

            //Pesquisa pelo Documento_Tipo das Propostas e Encomendas
            if (!string.IsNullOrWhiteSpace(teDocumento_Tipo))
            {
                // The text is sent as a parameter and wrapped in '%' on the server, so it matches
                // anywhere in the column. Any % or _ inside the value still acts as a LIKE
                // wildcard.
                aux = " AND tbViatura_Propostas.teDocumento_Tipo like '%' + @teDocumento_Tipo + '%'";
                teSql = teSql.Replace("@teDoc_Tipo", aux);
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));

            }
            else
            {
                // With no type given, proposals and orders of every document type are returned
                // together.
                teSql = teSql.Replace("@teDoc_Tipo", "");
            }

            //Pesquisa por estado das Propostas e Vendas
            if (inEstado > 0)
            {
                // Zero or a negative state means no filter, so this search cannot select only the
                // rows whose state is 0.
                aux = " AND tbViatura_Propostas.inEstado = @inEstado";
                teSql = teSql.Replace("@intEstado", aux);
                parametros.Add(new Connection.ParametrosSql("@inEstado", inEstado.ToString()));

            }
            else
            {
                teSql = teSql.Replace("@intEstado", "");
            }

            //Pesquisa por Vendedor
            if (byVendedor > 0)
            {
                aux = " AND tbVendas_Cabecalhos.byVendedor = @byVendedor";
                // The replacement text contains the same @byVendedor token it replaces. This works
                // because Replace does not look again at what it inserted, so a plain parameter
                // reference is left behind for the value added next.
                teSql = teSql.Replace("@byVendedor", aux);
                parametros.Add(new Connection.ParametrosSql("@byVendedor", byVendedor.ToString()));

            }
            else
            {
                teSql = teSql.Replace("@byVendedor", "");
            }

            //Pesquisa por Intervalo de Datas
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                // Both bounds are inclusive and compare dhData_Inicio on the sales header, so a
                // dataFim whose time is midnight leaves out rows from later on that same day.
                aux = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                teSql = teSql.Replace("@dataInicio", aux);
                parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));

                // The @dataFim token is replaced separately, so the template may place the two
                // bounds at different points of its WHERE clause.
                aux = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                teSql = teSql.Replace("@dataFim", aux);
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                // If only one of the two dates is set, both placeholders are removed and no date
                // filter applies at all.
                teSql = teSql.Replace("@dataInicio", string.Empty);
                teSql = teSql.Replace("@dataFim", string.Empty);
            }

            //Pesquisa por Nome
            if (!string.IsNullOrWhiteSpace(teClienteNome))
            {
                // The name is a partial match on the sales header, not on the proposal row.
                aux = " AND tbVendas_Cabecalhos.teNome like '%' + @teClienteNome + '%'";
                teSql = teSql.Replace("@teClienteNome", aux);
                parametros.Add(new Connection.ParametrosSql("@teClienteNome", teClienteNome));

            }
            else
            {
                teSql = teSql.Replace("@teClienteNome", "");
            }

            //Pesquisa pelo Numero da Contribuinte do cliente
            if (!string.IsNullOrWhiteSpace(teClienteContribuinte))
            {
                // A partial match as well, so a value of 123 finds every taxpayer number that
                // contains those three digits anywhere.
                aux = " AND tbVendas_Cabecalhos.teContribuinte like '%' + @teClienteContribuinte + '%'";
                teSql = teSql.Replace("@teClienteContribuinte", aux);
                parametros.Add(new Connection.ParametrosSql("@teClienteContribuinte", teClienteContribuinte));

            }
            else
            {
                teSql = teSql.Replace("@teClienteContribuinte", "");
            }

            //Pesquisa pelo Contacto do cliente
            if (!string.IsNullOrWhiteSpace(teClienteContacto))
            {
                // One parameter is compared against three columns, so a contact value matches when
                // it occurs in teContacto, teTelemovel or teTelefone.
                aux = " AND (tbVendas_Cabecalhos.teContacto like '%' + @teClienteContacto + '%' OR tbVendas_Cabecalhos.teTelemovel like '%' + @teClienteContacto + '%' OR tbVendas_Cabecalhos.teTelefone like '%' + @teClienteContacto + '%'  )";
                teSql = teSql.Replace("@teClienteContacto", aux);
                parametros.Add(new Connection.ParametrosSql("@teClienteContacto", teClienteContacto));

            }
            else
            {
                teSql = teSql.Replace("@teClienteContacto", "");
            }

            //Pesquisa por marca Proposta
            if (inMarcaProposta > 0)
            {
                // Brand, model and series filters are exact equality checks on the proposal row
                // and are applied independently, so a model id is not checked against the chosen
                // brand.
                aux = " AND tbViatura_Propostas.inMarcaProposta = @inMarcaProposta";
                teSql = teSql.Replace("@inMarcaProposta", aux);
                parametros.Add(new Connection.ParametrosSql("@inMarcaProposta", inMarcaProposta.ToString()));
            }
            else
            {
                teSql = teSql.Replace("@inMarcaProposta", "");
            }

            //Pesquisa por modelo Proposta
            if (inModeloProposta > 0)
            {
                aux = " AND tbViatura_Propostas.inModeloProposta = @inModeloProposta";
                teSql = teSql.Replace("@inModeloProposta", aux);
                parametros.Add(new Connection.ParametrosSql("@inModeloProposta", inModeloProposta.ToString()));

            }
            else
            {
                teSql = teSql.Replace("@inModeloProposta", "");
            }

            //Pesquisa por serie Proposta
            if (inSerieProposta > 0)
            {
                // Like brand and model, the series filter ignores values of zero or below.
                aux = " AND tbViatura_Propostas.inSerieProposta = @inSerieProposta";
                teSql = teSql.Replace("@inSerieProposta", aux);
                parametros.Add(new Connection.ParametrosSql("@inSerieProposta", inSerieProposta.ToString()));

            }
            else
            {
                teSql = teSql.Replace("@inSerieProposta", "");
            }      
            
            //Pesquisa por Filial
            if (byFilial > 0)
            {
                // Branch, seller and dates are filtered on the sales header columns, not on the
                // proposal row.
                aux = " AND tbVendas_Cabecalhos.byFilial = @byFilial";
                teSql = teSql.Replace("@byFilial", aux);
                parametros.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));

            }
            else
            {
                teSql = teSql.Replace("@byFilial", "");
            }

            // Definição do paginado dos registos
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                // Pages are numbered from 1 here, so the page number is turned into a zero-based
                // index before the offset is computed.
                numeroPagina--;
                // For page 3 with 20 rows per page, this gives 2 * 20 = 40 rows skipped, and the
                // next 20 rows are fetched.
                var linhaAPaginar = numeroPagina * numeroRegistos;
                // OFFSET ... FETCH is appended at the very end. The template must therefore end
                // with an ORDER BY clause, which SQL Server requires for OFFSET, and with nothing
                // after it.
                teSql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhaAPaginar, numeroRegistos);
                // COUNT(*) OVER() is evaluated before OFFSET and FETCH, so every returned row
                // carries the full number of rows that match the filters. A caller can use it to
                // work out how many pages exist.
                teSql = teSql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Without paging, all matching rows are returned and the Total column holds the
                // constant 0 rather than a count. @paginado must therefore sit where a select-list
                // item is valid.
                teSql = teSql.Replace("@paginado", "0 Total");
            }

            // The first table of the DataSet returned by GetRegistos holds the result, and each
            // DataRow is handed to the model constructor. An empty result gives an empty list, not
            // null.
            return (from System.Data.DataRow tabela in coneccao.GetRegistos(teSql, parametros).Tables[0].AsEnumerable() select new tbViatura_Propostas_Model(tabela)).ToList();

        }
        /// <summary>
        /// Reads the whole SQL template from the file path on every call, with no caching. A
        /// relative path resolves against the process working directory, and a missing file throws
        /// from the StreamReader constructor.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder teSqlPrincipal = new StringBuilder();

            //Variavel que lê o ficheiro e adiciona o conteudo String da query
            StreamReader inFile = new StreamReader(ficheiro);
            // ReadToEnd returns the full file content as one string, and DevolveRegistos later
            // replaces its placeholders as plain text.
            teSqlPrincipal.Append(inFile.ReadToEnd());
            inFile.Close();

            //Retorna a query já com o conteudo e as variaveis
            return teSqlPrincipal.ToString();
        }
        /// <summary>
        /// Inserts one proposal row built from every mapped field of the model, then runs
        /// WebTrataCamposNulls for the table in the same command text. Returns true with "OK" when
        /// SetExecuta completes, or false with "Erro - " and the exception message when that call
        /// throws. Callers check the bool rather than catching.
        /// </summary>
        public bool NovaViatura_Propostas(tbViatura_Propostas_Model viatura_Proposta , out string saiMensagem)
        {

            //Construi a query
            StringBuilder teSql = new StringBuilder();

            // The fragments are joined with no line breaks, so each piece relies on its own
            // leading spaces, brackets or commas to stay apart from the previous one.
            teSql.Append("INSERT INTO tbViatura_Propostas");
            teSql.Append("      (");
            teSql.Append("           [inDocumento_Numero]");
            teSql.Append("		    ,[teDocumento_Tipo]");
            teSql.Append("          ,[byTipo]");
            teSql.Append("		    ,[inEstado]");
            teSql.Append("		    ,[inArtigo]");
            teSql.Append("          ,[teDesignacao]");
            teSql.Append("		    ,[teCaminhoImagem]");
            teSql.Append("          ,[inMarcaProposta]");
            teSql.Append("		    ,[inModeloProposta]");
            teSql.Append("		    ,[inSerieProposta]");
            teSql.Append("          ,[moValorProposta]");
            teSql.Append("		    ,[moDescontoProposta]");
            teSql.Append("          ,[moValorDocumentacao]");
            teSql.Append("		    ,[moDescontoDocumentacao]");
            teSql.Append("		    ,[teMatriculaRetoma]");
            teSql.Append("		    ,[teQuilometrosRetoma]");
            teSql.Append("		    ,[teCorRetoma]");
            teSql.Append("		    ,[teObservacoesRetoma]");
            teSql.Append("		    ,[inMarcaRetoma]");
            teSql.Append("		    ,[inModeloRetoma]");
            teSql.Append("		    ,[inSerieRetoma]");
            teSql.Append("		    ,[moValorRetoma]");
            teSql.Append("		    ,[moDescontoRetoma]");
            teSql.Append("		    ,[dhData_MatriculaRetoma]");
            teSql.Append("		    ,[dhData_Contacto]");
            teSql.Append("		    ,[teCor_Viatura_Proposta]");
            teSql.Append("		    ,[teObservacoesCliente]");
            teSql.Append("		    ,[moValorISV]");
            teSql.Append("		    ,[teCilindrada]");
            teSql.Append("		    ,[inFinanceira]");
            teSql.Append("		    ,[loIUC]");
            teSql.Append("		    ,[loSegunda_Chave]");
            teSql.Append("		    ,[loLivro_Revisoes]");
            teSql.Append("		    ,[loManuais]");
            teSql.Append("		    ,[loVendida]");
            teSql.Append("		    ,[teFatura_SMG]");
            teSql.Append("		    ,[teNumero_Contrato_Credito]");
            teSql.Append("		    ,[teGarantia_Fabrica]");
            teSql.Append("		    ,[teCodigo_Chave]");
            teSql.Append("		    ,[moValorIUC]");
            teSql.Append("		    ,[teMarcaRetoma]");
            teSql.Append("		    ,[teModeloRetoma]");
            teSql.Append("		    ,[teSerieRetoma]");
            // The column list and the VALUES list must keep the same order and count. Adding a
            // column means adding it to both lists and adding a matching parameter below.
            teSql.Append("		)");
            teSql.Append("      VALUES");
            teSql.Append("         (");
            teSql.Append("		        @inDocumento_Numero");
            teSql.Append("		       ,@teDocumento_Tipo");
            teSql.Append("		       ,@byTipo");
            teSql.Append("             ,@inEstado");
            teSql.Append("             ,@inArtigo");
            teSql.Append("		       ,@teDesignacao");
            teSql.Append("		       ,@teCaminhoImagem");
            teSql.Append("             ,@inMarcaProposta");
            teSql.Append("             ,@inModeloProposta");
            teSql.Append("		       ,@inSerieProposta");
            teSql.Append("		       ,@moValorProposta");
            teSql.Append("		       ,@moDescontoProposta");
            teSql.Append("             ,@moValorDocumentacao");
            teSql.Append("             ,@moDescontoDocumentacao");
            teSql.Append("		       ,@teMatriculaRetoma");
            teSql.Append("		       ,@teQuilometrosRetoma");
            teSql.Append("		       ,@teCorRetoma");
            teSql.Append("             ,@teObservacoesRetoma");
            teSql.Append("             ,@inMarcaRetoma");
            teSql.Append("		       ,@inModeloRetoma");
            teSql.Append("		       ,@inSerieRetoma");
            teSql.Append("		       ,@moValorRetoma");
            teSql.Append("             ,@moDescontoRetoma");
            teSql.Append("             ,@dhData_MatriculaRetoma");
            teSql.Append("             ,@dhData_Contacto");
            teSql.Append("             ,@teCor_Viatura_Proposta");
            teSql.Append("             ,@teObservacoesCliente");
            teSql.Append("             ,@moValorISV");
            teSql.Append("             ,@teCilindrada");
            teSql.Append("             ,@inFinanceira");
            teSql.Append("             ,@loIUC");
            teSql.Append("             ,@loSegunda_Chave");
            teSql.Append("             ,@loLivro_Revisoes");
            teSql.Append("             ,@loManuais");
            teSql.Append("             ,@loVendida");
            teSql.Append("             ,@teFatura_SMG");
            teSql.Append("             ,@teNumero_Contrato_Credito");
            teSql.Append("             ,@teGarantia_Fabrica");
            teSql.Append("             ,@teCodigo_Chave");
            teSql.Append("             ,@moValorIUC");
            teSql.Append("             ,@teMarcaRetoma");
            teSql.Append("             ,@teModeloRetoma");
            teSql.Append("             ,@teSerieRetoma");
            teSql.Append("         )");
            // The stored procedure shares the command text with the INSERT and receives the table
            // name as its argument. The update method does not run it.
            teSql.Append("EXEC WebTrataCamposNulls 'tbViatura_Propostas'");

            //Lista de parametros referente a os campos da tabela tbViatura_Propostas Inseridos
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>(); //Inseri os parametros na lista 
            // Integer fields are passed here as their decimal text, while money, date, boolean and
            // string fields are passed as they are. The update method passes the integers
            // unconverted, so both forms are handed to Connection.ParametrosSql.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", viatura_Proposta.inDocumento_Numero.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", viatura_Proposta.teDocumento_Tipo));
            parametros.Add(new Connection.ParametrosSql("@byTipo", viatura_Proposta.byTipo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inEstado", viatura_Proposta.inEstado.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inArtigo", viatura_Proposta.inArtigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDesignacao", viatura_Proposta.teDesignacao));
            parametros.Add(new Connection.ParametrosSql("@teCaminhoImagem", viatura_Proposta.teCaminhoImagem));
            parametros.Add(new Connection.ParametrosSql("@inMarcaProposta", viatura_Proposta.inMarcaProposta.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inModeloProposta", viatura_Proposta.inModeloProposta.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inSerieProposta", viatura_Proposta.inSerieProposta.ToString()));
            parametros.Add(new Connection.ParametrosSql("@moValorProposta", viatura_Proposta.moValorProposta));
            parametros.Add(new Connection.ParametrosSql("@moDescontoProposta", viatura_Proposta.moDescontoProposta));
            parametros.Add(new Connection.ParametrosSql("@moValorDocumentacao", viatura_Proposta.moValorDocumentacao));
            parametros.Add(new Connection.ParametrosSql("@moDescontoDocumentacao", viatura_Proposta.moDescontoDocumentacao));
            parametros.Add(new Connection.ParametrosSql("@teMatriculaRetoma", viatura_Proposta.teMatriculaRetoma));
            parametros.Add(new Connection.ParametrosSql("@teQuilometrosRetoma", viatura_Proposta.teQuilometrosRetoma));
            parametros.Add(new Connection.ParametrosSql("@teCorRetoma", viatura_Proposta.teCorRetoma));
            parametros.Add(new Connection.ParametrosSql("@teObservacoesRetoma", viatura_Proposta.teObservacoesRetoma));
            parametros.Add(new Connection.ParametrosSql("@inMarcaRetoma", viatura_Proposta.inMarcaRetoma.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inModeloRetoma", viatura_Proposta.inModeloRetoma.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inSerieRetoma", viatura_Proposta.inSerieRetoma.ToString()));
            parametros.Add(new Connection.ParametrosSql("@moValorRetoma", viatura_Proposta.moValorRetoma));
            parametros.Add(new Connection.ParametrosSql("@moDescontoRetoma", viatura_Proposta.moDescontoRetoma));
            parametros.Add(new Connection.ParametrosSql("@dhData_MatriculaRetoma", viatura_Proposta.dhData_MatriculaRetoma));
            parametros.Add(new Connection.ParametrosSql("@dhData_Contacto", viatura_Proposta.dhData_Contacto));
            parametros.Add(new Connection.ParametrosSql("@teCor_Viatura_Proposta", viatura_Proposta.teCor_Viatura_Proposta));
            parametros.Add(new Connection.ParametrosSql("@teObservacoesCliente", viatura_Proposta.teObservacoesCliente));
            parametros.Add(new Connection.ParametrosSql("@moValorISV", viatura_Proposta.moValorISV));
            parametros.Add(new Connection.ParametrosSql("@teCilindrada", viatura_Proposta.teCilindrada));
            parametros.Add(new Connection.ParametrosSql("@inFinanceira", viatura_Proposta.inFinanceira.ToString()));
            parametros.Add(new Connection.ParametrosSql("@loIUC", viatura_Proposta.loIUC));
            parametros.Add(new Connection.ParametrosSql("@loSegunda_Chave", viatura_Proposta.loSegunda_Chave));
            parametros.Add(new Connection.ParametrosSql("@loLivro_Revisoes", viatura_Proposta.loLivro_Revisoes));
            parametros.Add(new Connection.ParametrosSql("@loManuais", viatura_Proposta.loManuais));
            parametros.Add(new Connection.ParametrosSql("@loVendida", viatura_Proposta.loVendida));
            parametros.Add(new Connection.ParametrosSql("@teFatura_SMG", viatura_Proposta.teFatura_SMG));
            parametros.Add(new Connection.ParametrosSql("@teNumero_Contrato_Credito", viatura_Proposta.teNumero_Contrato_Credito));
            parametros.Add(new Connection.ParametrosSql("@teGarantia_Fabrica", viatura_Proposta.teGarantia_Fabrica));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Chave", viatura_Proposta.teCodigo_Chave));
            parametros.Add(new Connection.ParametrosSql("@moValorIUC", viatura_Proposta.moValorIUC));
            parametros.Add(new Connection.ParametrosSql("@teMarcaRetoma", viatura_Proposta.teMarcaRetoma));
            parametros.Add(new Connection.ParametrosSql("@teModeloRetoma", viatura_Proposta.teModeloRetoma));
            parametros.Add(new Connection.ParametrosSql("@teSerieRetoma", viatura_Proposta.teSerieRetoma));

            // Only the execution sits inside the try. An exception while building the parameters,
            // for instance from a null viatura_Proposta, reaches the caller instead of becoming a
            // false result.
            try
            {
                //Executa a query passando os parametros
                this.coneccao.SetExecuta(teSql.ToString(), parametros);

                //Envia mensagem em caso de certo
                saiMensagem = "OK";
                //retorna true se tudo estiver certo
                return true;
            }
            catch (Exception e)
            {
                //envia mensagem de erro 
                saiMensagem = "Erro - " + e.Message;
                // Every exception type ends here, so the out message is the only detail of the
                // failure the caller receives.
                return false;
            }
        }
        /// <summary>
        /// Updates every non-key column of the row identified by the model's document number and
        /// document type, using the same column set as the insert. Those two key fields appear only
        /// in the WHERE clause, so this method cannot change them. The result is reported as in the
        /// insert: true and "OK" when SetExecuta returns, false and "Erro - " plus the message when
        /// it throws.
        /// </summary>
        public bool AtualizaViatura_Propostas(tbViatura_Propostas_Model viatura_Proposta, out string saiMensagem)
        {
            // Both the success path and the failure path overwrite this value before returning.
            saiMensagem = "0";

            //Construi a query
            StringBuilder teSql = new StringBuilder();

            // Unlike the insert, no WebTrataCamposNulls call follows this statement.
            teSql.Append("UPDATE tbViatura_Propostas");
            teSql.Append("      SET");
            teSql.Append("		     byTipo = @byTipo");
            teSql.Append("		    ,inEstado = @inEstado");
            teSql.Append("          ,inArtigo = @inArtigo");
            teSql.Append("		    ,teDesignacao = @teDesignacao");
            teSql.Append("		    ,teCaminhoImagem = @teCaminhoImagem");
            teSql.Append("          ,inMarcaProposta = @inMarcaProposta");
            teSql.Append("		    ,inModeloProposta = @inModeloProposta");
            teSql.Append("		    ,inSerieProposta = @inSerieProposta");
            teSql.Append("          ,moValorProposta = @moValorProposta");
            teSql.Append("		    ,moDescontoProposta = @moDescontoProposta");
            teSql.Append("		    ,moValorDocumentacao = @moValorDocumentacao");
            teSql.Append("          ,moDescontoDocumentacao = @moDescontoDocumentacao");
            teSql.Append("		    ,teMatriculaRetoma = @teMatriculaRetoma");
            teSql.Append("		    ,teQuilometrosRetoma = @teQuilometrosRetoma");
            teSql.Append("          ,teCorRetoma = @teCorRetoma");
            teSql.Append("		    ,teObservacoesRetoma = @teObservacoesRetoma");
            teSql.Append("		    ,inMarcaRetoma = @inMarcaRetoma");
            teSql.Append("          ,inModeloRetoma = @inModeloRetoma");
            teSql.Append("		    ,inSerieRetoma = @inSerieRetoma");
            teSql.Append("		    ,moValorRetoma = @moValorRetoma");
            teSql.Append("          ,moDescontoRetoma = @moDescontoRetoma");
            teSql.Append("          ,dhData_MatriculaRetoma = @dhData_MatriculaRetoma");
            teSql.Append("          ,dhData_Contacto = @dhData_Contacto");
            teSql.Append("          ,teCor_Viatura_Proposta = @teCor_Viatura_Proposta");
            teSql.Append("          ,teObservacoesCliente = @teObservacoesCliente");
            teSql.Append("          ,moValorISV = @moValorISV");
            teSql.Append("          ,teCilindrada = @teCilindrada");
            teSql.Append("          ,inFinanceira = @inFinanceira");
            teSql.Append("		    ,loIUC = @loIUC");
            teSql.Append("		    ,loSegunda_Chave = @loSegunda_Chave");
            teSql.Append("		    ,loLivro_Revisoes = @loLivro_Revisoes");
            teSql.Append("		    ,loManuais = @loManuais");
            teSql.Append("		    ,loVendida = @loVendida");
            teSql.Append("          ,teFatura_SMG = @teFatura_SMG");
            teSql.Append("		    ,teNumero_Contrato_Credito = @teNumero_Contrato_Credito");
            teSql.Append("		    ,teGarantia_Fabrica = @teGarantia_Fabrica");
            teSql.Append("		    ,teCodigo_Chave = @teCodigo_Chave");
            teSql.Append("		    ,moValorIUC = @moValorIUC");
            teSql.Append("		    ,teMarcaRetoma = @teMarcaRetoma");
            teSql.Append("		    ,teModeloRetoma = @teModeloRetoma");
            teSql.Append("		    ,teSerieRetoma = @teSerieRetoma");
            // An UPDATE that matches no row is not a SQL error. A wrong number or type therefore
            // changes zero rows rather than making the statement itself fail.
            teSql.Append("      WHERE");
            teSql.Append("		        inDocumento_Numero = @inDocumento_Numero ");
            teSql.Append("      AND");
            teSql.Append("		        teDocumento_Tipo = @teDocumento_Tipo ");


            //Lista de parametros referente a os campos da tabela tbViatura_Propostas Inseridos
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();//Inseri os parametros na lista 
            // Here the parameters receive the model values unconverted, including the integers
            // that the insert turns into strings.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", viatura_Proposta.inDocumento_Numero));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", viatura_Proposta.teDocumento_Tipo));
            parametros.Add(new Connection.ParametrosSql("@byTipo", viatura_Proposta.byTipo));
            parametros.Add(new Connection.ParametrosSql("@inEstado", viatura_Proposta.inEstado));
            parametros.Add(new Connection.ParametrosSql("@inArtigo", viatura_Proposta.inArtigo));
            parametros.Add(new Connection.ParametrosSql("@teDesignacao", viatura_Proposta.teDesignacao));
            parametros.Add(new Connection.ParametrosSql("@teCaminhoImagem", viatura_Proposta.teCaminhoImagem));
            parametros.Add(new Connection.ParametrosSql("@inMarcaProposta", viatura_Proposta.inMarcaProposta));
            parametros.Add(new Connection.ParametrosSql("@inModeloProposta", viatura_Proposta.inModeloProposta));
            parametros.Add(new Connection.ParametrosSql("@inSerieProposta", viatura_Proposta.inSerieProposta));
            parametros.Add(new Connection.ParametrosSql("@moValorProposta", viatura_Proposta.moValorProposta));
            parametros.Add(new Connection.ParametrosSql("@moDescontoProposta", viatura_Proposta.moDescontoProposta));
            parametros.Add(new Connection.ParametrosSql("@moValorDocumentacao", viatura_Proposta.moValorDocumentacao));
            parametros.Add(new Connection.ParametrosSql("@moDescontoDocumentacao", viatura_Proposta.moDescontoDocumentacao));
            parametros.Add(new Connection.ParametrosSql("@teMatriculaRetoma", viatura_Proposta.teMatriculaRetoma));
            parametros.Add(new Connection.ParametrosSql("@teQuilometrosRetoma", viatura_Proposta.teQuilometrosRetoma));
            parametros.Add(new Connection.ParametrosSql("@teCorRetoma", viatura_Proposta.teCorRetoma));
            parametros.Add(new Connection.ParametrosSql("@teObservacoesRetoma", viatura_Proposta.teObservacoesRetoma));
            parametros.Add(new Connection.ParametrosSql("@inMarcaRetoma", viatura_Proposta.inMarcaRetoma));
            parametros.Add(new Connection.ParametrosSql("@inModeloRetoma", viatura_Proposta.inModeloRetoma));
            parametros.Add(new Connection.ParametrosSql("@inSerieRetoma", viatura_Proposta.inSerieRetoma));
            parametros.Add(new Connection.ParametrosSql("@moValorRetoma", viatura_Proposta.moValorRetoma));
            parametros.Add(new Connection.ParametrosSql("@moDescontoRetoma", viatura_Proposta.moDescontoRetoma));
            parametros.Add(new Connection.ParametrosSql("@dhData_MatriculaRetoma", viatura_Proposta.dhData_MatriculaRetoma));
            parametros.Add(new Connection.ParametrosSql("@dhData_Contacto", viatura_Proposta.dhData_Contacto));
            parametros.Add(new Connection.ParametrosSql("@teCor_Viatura_Proposta", viatura_Proposta.teCor_Viatura_Proposta));
            parametros.Add(new Connection.ParametrosSql("@teObservacoesCliente", viatura_Proposta.teObservacoesCliente));
            parametros.Add(new Connection.ParametrosSql("@moValorISV", viatura_Proposta.moValorISV));
            parametros.Add(new Connection.ParametrosSql("@teCilindrada", viatura_Proposta.teCilindrada));
            parametros.Add(new Connection.ParametrosSql("@inFinanceira", viatura_Proposta.inFinanceira));
            parametros.Add(new Connection.ParametrosSql("@loIUC", viatura_Proposta.loIUC));
            parametros.Add(new Connection.ParametrosSql("@loSegunda_Chave", viatura_Proposta.loSegunda_Chave));
            parametros.Add(new Connection.ParametrosSql("@loLivro_Revisoes", viatura_Proposta.loLivro_Revisoes));
            parametros.Add(new Connection.ParametrosSql("@loManuais", viatura_Proposta.loManuais));
            parametros.Add(new Connection.ParametrosSql("@loVendida", viatura_Proposta.loVendida));
            parametros.Add(new Connection.ParametrosSql("@teFatura_SMG", viatura_Proposta.teFatura_SMG));
            parametros.Add(new Connection.ParametrosSql("@teNumero_Contrato_Credito", viatura_Proposta.teNumero_Contrato_Credito));
            parametros.Add(new Connection.ParametrosSql("@teGarantia_Fabrica", viatura_Proposta.teGarantia_Fabrica));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Chave", viatura_Proposta.teCodigo_Chave));
            parametros.Add(new Connection.ParametrosSql("@moValorIUC", viatura_Proposta.moValorIUC));
            parametros.Add(new Connection.ParametrosSql("@teMarcaRetoma", viatura_Proposta.teMarcaRetoma));
            parametros.Add(new Connection.ParametrosSql("@teModeloRetoma", viatura_Proposta.teModeloRetoma));
            parametros.Add(new Connection.ParametrosSql("@teSerieRetoma", viatura_Proposta.teSerieRetoma));
            // As in the insert, only the execution is guarded, and any exception from SetExecuta
            // becomes a false result.
            try
            {
                //Executa a query passando os parametros
                this.coneccao.SetExecuta(teSql.ToString(), parametros);

                //Envia mensagem em caso de certo
                saiMensagem = "OK";
                //retorna true se tudo estiver certo
                return true;
            }
            catch (Exception e)
            {
                //envia mensagem de erro 
                saiMensagem = "Erro - " + e.Message;
                // The caller gets "Erro - " followed by the exception message, and nothing about
                // which field or row caused it.
                return false;
            }
        }

    }
}
