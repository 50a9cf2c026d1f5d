/*
 * Reads, inserts, updates and deletes rows of tbClientes through one Connection object that every
 * method shares. Most read methods load a SQL template from a file whose path the caller passes.
 * They then replace a fixed set of tokens (@inCodigo, @teDescricao, @teContribuinte, @teContacto,
 * @registosAlterados, @loInativo, @teNomeCliente, @byVendedor, @paginado), each either with a
 * filter fragment plus its parameter or with nothing, and map each result row to a model object.
 * The list methods also append ORDER BY and optional OFFSET/FETCH paging. Writes run fixed INSERT,
 * UPDATE or DELETE text and report a failed statement through an out message rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using static Dal.Connection;
using Model.Zensazo;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
namespace Dal.Zensazo
{
    /// <summary>
    /// Each instance is bound to the database named by its constructor argument. The only field is
    /// that connection, so no method keeps state from one call to the next.
    /// </summary>
    public class tbClientes_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every query and command in the class; no
        /// method replaces it.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// bd is passed unchanged to the Connection constructor; this class does nothing else with
        /// it.
        /// </summary>
        public tbClientes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the full text of the SQL template file, read from disk again on every call. The
        /// read methods below expect this text to contain the placeholder tokens they replace, and
        /// they expect it to end so that an ORDER BY can be appended straight after it.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro); // precisa do caminho completo do ficheiro
            query.Append(reader.ReadToEnd());
            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve o campo de ordenação se for um nome de coluna válido, senão devolve inCodigo
        /// </summary>
        /// <param name="campoOrdenacao">campo de ordenação da lista</param>
        private static string CampoOrdenacaoValido(string campoOrdenacao)
        {
            // A value passes only when it is a single run of word characters, optionally followed
            // by whitespace and ASC or DESC in any letter case. For example, 'teNome DESC' and
            // 'dhData_Criacao asc' are kept, while null, '', 'teNome, inCodigo' or 'teNome; x' all
            // fall back to inCodigo. Callers put 'tbClientes.' in front of the result, so a kept
            // value must also be a real column of that table or the database rejects the query.
            if (String.IsNullOrEmpty(campoOrdenacao) || !Regex.IsMatch(campoOrdenacao, @"^\w+(\s+(ASC|DESC))?$", RegexOptions.IgnoreCase))
                return "inCodigo";
            return campoOrdenacao;
        }
        
        /// <summary>
        /// Devolve os dados do cliente filtrados por nome, Numero, NIF, contacto e ativo ou não
        /// </summary>
        /// <param name="nome">nome do cliente</param>
        /// <param name="id">numero do cliente</param>
        /// <param name="nif">nif do cliente</param>
        /// <param name="pagina">pagina atual da lista de clientes</param>
        /// <param name="numeroRegistos">quantidade de registos por pagina</param>
        /// <param name="inativo">se true mostra apenas inativos, se false mostras apenas ativos, se null mostra todos</param>
        /// <param name="contacto">contacto do cliente</param>
        /// <param name="campoOrdenacao">campo de ordenação da lista</param>
        /// <param name="teNomeCliente">nome da loja do cliente</param>
        public List<tbClientes_Model> DevolveRegistos(string nome, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, 
            string contacto, string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados, int idVendedor, string ficheiro)
        {
            // Holds the fragment for the current filter, and each branch sets it before use. It
            // starts empty, so the += in the id branch gives the same text as =.
            string query = "";

            // Gets one parameter per filter that is applied. A cleared token adds none, so the
            // list names only parameters that appear in the final text.
            List<ParametrosSql> pars = new List<ParametrosSql>();

            // Each token in the template must be replaced by one of the branches below, either
            // with a fragment or with an empty string. Otherwise the raw token stays in the SQL
            // text with no entry in pars to supply it. string.Replace rewrites every occurrence,
            // so a fragment inserted here must not contain the text of a token that is replaced
            // later.
            string queryBase = QueryPrincipal(ficheiro);
            // An id of zero or less means no filter by code. The fragment reuses the token name as
            // its parameter name. Replace works in a single pass, so the '@inCodigo' it inserts is
            // not replaced again.
            if (id>0)
            {
                query += "   AND tbClientes.inCodigo= @inCodigo ";
                queryBase = queryBase.Replace("@inCodigo", query);
                pars.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                queryBase = queryBase.Replace("@inCodigo", "");

            // nome is matched as a substring against code, first name, second name and
            // teContribuinte at once. A search for '12' returns clients whose code, either name or
            // teContribuinte contains 12.
            if (!String.IsNullOrEmpty(nome))
            {
                query = "   AND (tbClientes.inCodigo like '%'+@teDescricao+'%' OR tbClientes.teNome like '%'+@teDescricao+'%' OR tbClientes.teSegundo_Nome like '%'+@teDescricao+'%' OR tbClientes.teContribuinte like '%'+@teDescricao+'%') ";
                queryBase = queryBase.Replace("@teDescricao", query);
                pars.Add(new ParametrosSql("@teDescricao", nome));
            }
            else
                queryBase = queryBase.Replace("@teDescricao", "");

            // When nifContido is true, the value may appear anywhere inside teContribuinte; when
            // it is false or null, only an exact match counts. Both branches use the same
            // parameter name, so exactly one @teContribuinte entry is added.
            if (!String.IsNullOrEmpty(nif))
            {
                if (nifContido.HasValue && nifContido.Value)
                {
                    query = " AND tbClientes.teContribuinte LIKE '%'+@teContribuinte+'%'";
                    queryBase = queryBase.Replace("@teContribuinte", query);
                    pars.Add(new ParametrosSql("@teContribuinte", nif));
                }
                else
                {
                    query = " AND tbClientes.teContribuinte = @teContribuinte";
                    queryBase = queryBase.Replace("@teContribuinte", query);
                    pars.Add(new ParametrosSql("@teContribuinte", nif));
                }
            }
            else
                queryBase = queryBase.Replace("@teContribuinte", "");

            // One search value is tried against three columns, teContacto, teTelefone and teSMS. A
            // row matches if any of them contains the value.
            if (!String.IsNullOrEmpty(contacto))
            {
                query = " AND (tbClientes.teContacto LIKE '%'+@teContacto+'%' OR tbClientes.teTelefone LIKE '%'+@teContacto+'%' OR tbClientes.teSMS LIKE '%'+@teContacto+'%')";
                queryBase = queryBase.Replace("@teContacto", query);
                pars.Add(new ParametrosSql("@teContacto", contacto));
            }
            else
                queryBase = queryBase.Replace("@teContacto", "");

            // Only true applies this filter; false and null leave it out. The current local date
            // is written into the SQL as a 'yyyy-MM-dd' literal rather than a parameter, and rows
            // whose creation or last change date falls on or after the start of that day are kept.
            // NovoCliente sets dhData_Criacao and both update methods set dhAlteracao_Data, which
            // is how their rows reach this filter.
            if(registosAlterados.HasValue && registosAlterados.Value)
            {
                query = " AND ( tbClientes.dhData_Criacao >='" + DateTime.Now.ToString("yyyy-MM-dd") + "' OR  tbClientes.dhAlteracao_Data>='"+ DateTime.Now.ToString("yyyy-MM-dd") + "' ) ";
                queryBase = queryBase.Replace("@registosAlterados", query);
            }
            else
                queryBase = queryBase.Replace("@registosAlterados", "");

            // true is sent as '1' and false as '0', and the value is matched with LIKE against
            // loInactivo. null skips the filter, so active and inactive clients are both returned.
            if (inativo.HasValue)
            {
                query = "   AND tbClientes.loInactivo like '%'+@loInativo+'%' ";
                queryBase = queryBase.Replace("@loInativo", query);
                pars.Add(new ParametrosSql("@loInativo",inativo.Value ? "1" : "0" ));
            }
            else
                queryBase = queryBase.Replace("@loInativo", "");

            // Unlike nome, this filter looks only at the two name columns. When nome and
            // teNomeCliente are both given, both fragments are inserted and a row must satisfy
            // each.
            if (!String.IsNullOrEmpty(teNomeCliente))
            {
                query = "   AND (tbClientes.teNome like '%'+@teNomeCliente+'%' OR tbClientes.teSegundo_Nome like '%'+@teNomeCliente+'%' ) ";
                queryBase = queryBase.Replace("@teNomeCliente", query);
                pars.Add(new ParametrosSql("@teNomeCliente", teNomeCliente));
            }
            else
                queryBase = queryBase.Replace("@teNomeCliente", "");

            // An idVendedor of zero or less means no filter. Unlike id, the value is passed as an
            // int rather than as text.
            if (idVendedor > 0)
            {
                query = "   AND tbClientes.byVendedor= @byVendedor ";
                queryBase = queryBase.Replace("@byVendedor", query);
                pars.Add(new ParametrosSql("@byVendedor", idVendedor));
            }
            else
                queryBase = queryBase.Replace("@byVendedor", "");

            // ORDER BY is always appended, and the OFFSET/FETCH clause added next needs it,
            // because SQL Server accepts OFFSET only after an ORDER BY.
            queryBase += " ORDER BY tbClientes." + CampoOrdenacaoValido(campoOrdenacao);
            // Paging applies only when both values are present and above zero; otherwise every
            // matching row is returned. Pages count from 1: pagina 3 with numeroRegistos 20
            // becomes pagina 2 and skipValue 40, and the clause 'OFFSET 40 ROWS FETCH NEXT 20 ROWS
            // ONLY' returns rows 41 to 60. Page 1 gives OFFSET 0.
            if (pagina.HasValue && pagina > 0 && numeroRegistos.HasValue && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var skipValue = (pagina.Value) * numeroRegistos.Value;
                queryBase += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skipValue, numeroRegistos);
                // COUNT(*) OVER() is worked out before OFFSET/FETCH trims the rows. Each row on
                // the page therefore carries, in its Total column, the number of matching rows
                // across all pages, and the caller can derive the page count from it. Without
                // paging the column is the constant 0.
                queryBase = queryBase.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                queryBase = queryBase.Replace("@paginado", "0 Total");


            // Only the first result table is read, and each DataRow goes to the tbClientes_Model
            // constructor, so the template's column names must match what that constructor reads.
            // An empty result gives an empty list, not null.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new tbClientes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Devolve os dados do cliente filtrados por nome, Numero, NIF, contacto e ativo ou não
        /// </summary>
        /// <param name="nome">nome do cliente</param>
        /// <param name="id">numero do cliente</param>
        /// <param name="nif">nif do cliente</param>
        /// <param name="pagina">pagina atual da lista de clientes</param>
        /// <param name="numeroRegistos">quantidade de registos por pagina</param>
        /// <param name="inativo">se true mostra apenas inativos, se false mostras apenas ativos, se null mostra todos</param>
        /// <param name="contacto">contacto do cliente</param>
        /// <param name="campoOrdenacao">campo de ordenação da lista</param>
        /// <param name="teNomeCliente">nome da loja do cliente</param>
        public List<Clientes_Model> DevolveRegistosV2(string nome, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo,
        string contacto, string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados, int idVendedor, string ficheiro)
        {
            // Builds the same query as DevolveRegistos, token for token, with two differences:
            // teContribuinte is compared with spaces removed on both sides, and rows become
            // Clientes_Model objects. The two methods share no code, so changing a filter in one
            // leaves the other as it was.
            string query = "";

            List<ParametrosSql> pars = new List<ParametrosSql>();

            string queryBase = QueryPrincipal(ficheiro);
            // Same code filter as DevolveRegistos: zero or less leaves it out, and the value is
            // sent as text.
            if (id > 0)
            {
                query += "   AND tbClientes.inCodigo= @inCodigo ";
                queryBase = queryBase.Replace("@inCodigo", query);
                pars.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                queryBase = queryBase.Replace("@inCodigo", "");

            if (!String.IsNullOrEmpty(nome))
            {
                query = "   AND (tbClientes.inCodigo like '%'+@teDescricao+'%' OR tbClientes.teNome like '%'+@teDescricao+'%' OR tbClientes.teSegundo_Nome like '%'+@teDescricao+'%' OR tbClientes.teContribuinte like '%'+@teDescricao+'%') ";
                queryBase = queryBase.Replace("@teDescricao", query);
                pars.Add(new ParametrosSql("@teDescricao", nome));
            }
            else
                queryBase = queryBase.Replace("@teDescricao", "");

            if (!String.IsNullOrEmpty(nif))
            {
                if (nifContido.HasValue && nifContido.Value)
                {
                    // Spaces are stripped from the column with REPLACE and from the input with
                    // string.Replace. A stored '123 456 789' therefore contains an input of
                    // '3456'. Only the space character is removed; tabs or other separators still
                    // count.
                    query = " AND REPLACE(tbClientes.teContribuinte,' ','') LIKE '%'+@teContribuinte+'%'";
                    queryBase = queryBase.Replace("@teContribuinte", query);
                    pars.Add(new ParametrosSql("@teContribuinte", nif.Replace(" ", "")));
                }
                else
                {
                    // Exact match after the same stripping on both sides. Input '12 34' and stored
                    // '1234' are equal here, while DevolveRegistos treats them as different.
                    query = " AND REPLACE(tbClientes.teContribuinte, ' ','') = @teContribuinte";
                    queryBase = queryBase.Replace("@teContribuinte", query);
                    pars.Add(new ParametrosSql("@teContribuinte", nif.Replace(" ", "")));
                }
            }
            else
                queryBase = queryBase.Replace("@teContribuinte", "");

            if (!String.IsNullOrEmpty(contacto))
            {
                query = " AND (tbClientes.teContacto LIKE '%'+@teContacto+'%' OR tbClientes.teTelefone LIKE '%'+@teContacto+'%' OR tbClientes.teSMS LIKE '%'+@teContacto+'%')";
                queryBase = queryBase.Replace("@teContacto", query);
                pars.Add(new ParametrosSql("@teContacto", contacto));
            }
            else
                queryBase = queryBase.Replace("@teContacto", "");

            if (registosAlterados.HasValue && registosAlterados.Value)
            {
                // Same date literal as in DevolveRegistos, taken from the application's clock
                // rather than the database's.
                query = " AND ( tbClientes.dhData_Criacao >='" + DateTime.Now.ToString("yyyy-MM-dd") + "' OR  tbClientes.dhAlteracao_Data>='" + DateTime.Now.ToString("yyyy-MM-dd") + "' ) ";
                queryBase = queryBase.Replace("@registosAlterados", query);
            }
            else
                queryBase = queryBase.Replace("@registosAlterados", "");

            // Same '1'/'0' LIKE filter as DevolveRegistos; null returns active and inactive
            // clients alike.
            if (inativo.HasValue)
            {
                query = "   AND tbClientes.loInactivo like '%'+@loInativo+'%' ";
                queryBase = queryBase.Replace("@loInativo", query);
                pars.Add(new ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));
            }
            else
                queryBase = queryBase.Replace("@loInativo", "");

            if (!String.IsNullOrEmpty(teNomeCliente))
            {
                query = "   AND (tbClientes.teNome like '%'+@teNomeCliente+'%' OR tbClientes.teSegundo_Nome like '%'+@teNomeCliente+'%' ) ";
                queryBase = queryBase.Replace("@teNomeCliente", query);
                pars.Add(new ParametrosSql("@teNomeCliente", teNomeCliente));
            }
            else
                queryBase = queryBase.Replace("@teNomeCliente", "");

            if (idVendedor > 0)
            {
                query = "   AND tbClientes.byVendedor= @byVendedor ";
                queryBase = queryBase.Replace("@byVendedor", query);
                pars.Add(new ParametrosSql("@byVendedor", idVendedor));
            }
            else
                queryBase = queryBase.Replace("@byVendedor", "");

            // Same ORDER BY check and 1-based paging as DevolveRegistos, including the Total
            // column on paged results.
            queryBase += " ORDER BY tbClientes." + CampoOrdenacaoValido(campoOrdenacao);
            if (pagina.HasValue && pagina > 0 && numeroRegistos.HasValue && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var skipValue = (pagina.Value) * numeroRegistos.Value;
                queryBase += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skipValue, numeroRegistos);
                queryBase = queryBase.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                queryBase = queryBase.Replace("@paginado", "0 Total");


            // Rows map to Clientes_Model here, the same type that DevolveClienteNome and the two
            // teNIB lookups return.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new Clientes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Devolve os dados do cliente filtrados pelo nome
        /// </summary>
        /// <param name="nome">nome do cliente</param>
        public Clientes_Model DevolveClienteNome(string nome, string ficheiro)
        {
            // Reuses the list template for a lookup of one client by exact teNome, without paging
            // or ordering.
            string query = "";

            List<ParametrosSql> pars = new List<ParametrosSql>();

            string queryBase = QueryPrincipal(ficheiro);
            
            // teNome must equal nome exactly, with no wildcards. An empty or null nome removes the
            // filter, and the method then returns whichever row the database gives first.
            if (!String.IsNullOrEmpty(nome))
            {
                query = "   AND tbClientes.teNome=@teNomeCliente ";
                queryBase = queryBase.Replace("@teNomeCliente", query);
                pars.Add(new ParametrosSql("@teNomeCliente", nome));
            }
            else
                queryBase = queryBase.Replace("@teNomeCliente", "");

           

            // Every remaining token is cleared so none reaches the database. @paginado must still
            // become a column expression, because the template has a select-list item in that
            // place.
            queryBase = queryBase.Replace("@inCodigo", "");
            queryBase = queryBase.Replace("@teDescricao", "");
            queryBase = queryBase.Replace("@teContribuinte", "");
            queryBase = queryBase.Replace("@teContacto", "");
            queryBase = queryBase.Replace("@registosAlterados", "");
            queryBase = queryBase.Replace("@loInativo", "");
            queryBase = queryBase.Replace("@byVendedor", "");
            queryBase = queryBase.Replace("@paginado", "0 Total");


            // FirstOrDefault keeps only the first mapped row and gives the type's default when
            // nothing matches, so callers must handle that case. No ORDER BY is added, so when
            // several clients share a name the query does not fix which one comes back.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new Clientes_Model(tabela)).FirstOrDefault();
        }

        /// <summary>
        /// Devolve os dados do cliente filtrados pelo NIF 
        /// </summary>
        /// <param name="nif">nif do cliente</param>
        public ClientesDados DevolveDadosClientes(string nif)
        {
            // Looks up display data for a teContribuinte value in two places, in order: first the
            // most recent tbClientes row, then the most recent sale header. If neither has it, the
            // method falls back to an empty object.
            string queryClientes = "";

            // The aliases inEntidade, nmCodigoPostal and nmLocalidade give this result and the
            // sales query below the same column names, so one ClientesDados constructor can read
            // either.
            queryClientes += " select TOP 1 tbClientes.inCodigo 'inEntidade',teNome,teMorada,ISNULL(teContribuinte,'') teContribuinte, ";
            queryClientes += "     ISNULL(tbCodigos_Postais.teDescricao,'') 'nmCodigoPostal' ,ISNULL(tbLocalidades.teDescricao,'') 'nmLocalidade' ";
            queryClientes += " from tbClientes ";
            // LEFT JOINs keep the client when its postal code or locality code has no match, and
            // ISNULL then turns the missing description into an empty string.
            queryClientes += "     left join tbCodigos_Postais on tbClientes.inCodigo_Postal=tbCodigos_Postais.inCodigo ";
            queryClientes += "     left join tbLocalidades on tbLocalidades.inCodigo=tbClientes.inLocalidade ";
            // Equality only, with no space stripping, unlike DevolveRegistosV2.
            queryClientes += " where teContribuinte=@teContribuinte ";
            // When several clients share the value, TOP 1 with this descending order picks the
            // most recently created one.
            queryClientes += " order by dhData_Criacao desc ";

            List<ParametrosSql> parsClientes = new List<ParametrosSql>()
            { new ParametrosSql("@teContribuinte", nif ?? "")};

            DataSet ds = coneccao.GetRegistos(queryClientes, parsClientes);

            // An empty first result is not returned; the method goes on to the sales lookup
            // instead.
            if(ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].AsEnumerable().Select(tabela => new ClientesDados(tabela)).ToList().FirstOrDefault();
            }



            string queryVendas = "";

            // Sale headers hold the name, address, postal code and locality in their own columns,
            // so no joins are needed. The header's inEntidade stands in the place of the client
            // code.
            queryVendas += " select top 1 tbVendas_Cabecalhos.inEntidade,tbVendas_Cabecalhos.teNome, ";
            queryVendas += "     tbVendas_Cabecalhos.teMorada, teContribuinte ,tbVendas_Cabecalhos.teCodigo_Postal 'nmCodigoPostal',tbVendas_Cabecalhos.teLocalidade  'nmLocalidade' ";
            queryVendas += " from tbVendas_Cabecalhos ";
            queryVendas += " where teContribuinte=@teContribuinte ";
            // When several documents share the value, the latest one by issue date wins.
            queryVendas += " order by dhData_Emissao desc ";

            List<ParametrosSql> parsVendas = new List<ParametrosSql>()
            { new ParametrosSql("@teContribuinte", nif ?? "")};

            DataSet dsVendas = coneccao.GetRegistos(queryVendas, parsVendas);

            if (dsVendas.Tables[0].Rows.Count > 0)
            {
                return dsVendas.Tables[0].AsEnumerable().Select(tabela => new ClientesDados(tabela)).ToList().FirstOrDefault();
            }


            // Every path returns an object, never null. When neither table has the value, the
            // caller gets a ClientesDados built with its parameterless constructor.
            return new ClientesDados();
        }


        /// <summary>
        /// Insere um novo cliente
        /// </summary>
        /// <param name="modelo">Dados do modelo a inserir</param>
        /// <param name="saiMensagem">mensagem gerada na base de dados</param>
        public int NovoCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            // saiMensagem gets a value early to satisfy the out rule; both outcomes below
            // overwrite it.
            saiMensagem = "0";
            // The new code is read as MAX+1 before the insert and sent as a parameter, so inCodigo
            // is assigned here rather than by the database. GetMaxInCodigo and the parameter list
            // run outside the try block, so an error there reaches the caller as an exception, not
            // as an 'Erro - ' message.
            int idNovo = GetMaxInCodigo();
            StringBuilder query = new StringBuilder();
            // The column list and the VALUES list must keep the same order and length. Adding a
            // column means adding it to both lists and adding a matching entry to pars below.
            query.Append("INSERT INTO tbClientes");
            query.Append("      (");
            query.Append("          inCodigo");
            query.Append("		    ,teNome");
            query.Append("		    ,teSegundo_Nome");
            query.Append("		    ,teMorada");
            query.Append("          ,teContribuinte");
            query.Append("          ,teTelefone");
            query.Append("          ,teFax");
            query.Append("		    ,teMail");
            query.Append("		    ,teSite");
            query.Append("		    ,byZona");
            query.Append("		    ,bySubZona");
            query.Append("		    ,teCategoria");
            query.Append("		    ,byVendedor");
            query.Append("		    ,byMoeda");
            query.Append("		    ,byExpedicao");
            query.Append("		    ,nuDesconto");
            query.Append("		    ,dhData_Criacao");
            query.Append("		    ,meObservacoes");
            query.Append("		    ,teContacto");
            query.Append("		    ,teNIB");
            query.Append("		    ,loIva_Isento");
            query.Append("		    ,byPreco");
            query.Append("		    ,moPortes_Valor");
            query.Append("		    ,nuPortes_Percentagem");
            query.Append("		    ,moValor_Contrato");
            query.Append("		    ,moValor_Contrato_Proposta");
            query.Append("		    ,inLocalidade");
            query.Append("		    ,inCodigo_Postal");
            query.Append("		    ,inActividade");
            query.Append("		    ,dhData_Nascimento");
            query.Append("		    ,loMercado_Nacional");
            query.Append("		    ,loMercado_IntraComunitario");
            query.Append("		    ,loMercado_ExtraComunitario");
            query.Append("		    ,inGrupo");
            query.Append("		    ,inCliente_Conta_Corrente");
            query.Append("		    ,loExtractos");
            query.Append("		    ,loLivre");
            query.Append("		    ,byAmbito");
            query.Append("		    ,loGuia");
            query.Append("		    ,loRetencao");
            query.Append("		    ,byDesconto_Artigo");
            query.Append("		    ,nuMargem_Recebimentos");
            query.Append("		    ,inGarantia");
            query.Append("		    ,inSeguro");
            query.Append("		    ,teImportacao");
            query.Append("		    ,tePais");
            query.Append("		    ,byGestor");
            query.Append("		    ,loOutras_Isencoes");
            query.Append("		    ,byControla_Precos");
            query.Append("		    ,loInactivo");
            query.Append("		    ,nuDesconto_Liquidacao");
            query.Append("		    ,teSMS");
            query.Append("		    ,byContacto_Preferencial");
            query.Append("		    ,moContrato_Proposto_Continuidade");
            query.Append("		    ,moContrato_Proposto_HelpDesk");
            query.Append("		    ,moContrato_Proposto_Programadas");
            query.Append("		    ,moContrato_Proposto_Interventivas");
            query.Append("		    ,moContrato_Previsto_Continuidade");
            query.Append("		    ,moContrato_Previsto_HelpDesk");
            query.Append("		    ,moContrato_Previsto_Programadas");
            query.Append("		    ,moContrato_Previsto_Interventivas");
            query.Append("		    ,teChave_Mail_Franchisado");
            query.Append("		    ,teNumero_Conta_Fornecedor");
            query.Append("		    ,teServidor_Mail_Franchisado");
            query.Append("		    ,loProtocolo_SSL_Mail_Franchisado");
            query.Append("		    ,teCodigo_QIV");
            query.Append("		    ,teSexo");
            query.Append("		    ,teDistrito");
            query.Append("		    ,teConcelho");
            query.Append("		    ,teCarta_Conducao");
            query.Append("		    ,teNumero_Identificacao");
            query.Append("		    ,dhNumero_Identificacao_Data_Validade");
            query.Append("		    ,teWeb_Email");
            query.Append("		    ,teWeb_Senha");
            query.Append("		    ,loWeb");
            query.Append("		    ,loTecDoc");
            query.Append("		    ,inWeb_Codigo");
            query.Append("		    ,inMotivo_Isencao");
            query.Append("		    ,loAutorizo_Transmissao_Dados");
            query.Append("		    ,teCaminho_Imagem");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @inCodigo");
            query.Append("		       ,@teNome");
            query.Append("		       ,@teSegundo_Nome");
            query.Append("		       ,@teMorada");
            query.Append("             ,@teContribuinte");
            query.Append("             ,@teTelefone");
            query.Append("             ,@teFax");
            query.Append("		       ,@teMail");
            query.Append("		       ,@teSite");
            query.Append("		       ,@byZona");
            query.Append("		       ,@bySubZona");
            query.Append("		       ,@teCategoria");
            query.Append("		       ,@byVendedor");
            query.Append("		       ,@byMoeda");
            query.Append("		       ,@byExpedicao");
            query.Append("		       ,@nuDesconto");
            // The creation time comes from the database clock via GETDATE() rather than from the
            // model. The registosAlterados filter reads this column.
            query.Append("		       ,GETDATE()");
            query.Append("		       ,@meObservacoes");
            query.Append("             ,@teContacto");
            query.Append("             ,@teNIB");
            query.Append("             ,@loIva_Isento");
            query.Append("		       ,@byPreco");
            query.Append("		       ,@moPortes_Valor");
            query.Append("		       ,@nuPortes_Percentagem");
            query.Append("		       ,@moValor_Contrato");
            query.Append("		       ,@moValor_Contrato_Proposta");
            query.Append("		       ,@inLocalidade");
            query.Append("		       ,@inCodigo_Postal");
            query.Append("		       ,@inActividade");
            query.Append("		       ,@dhData_Nascimento");
            query.Append("		       ,@loMercado_Nacional");
            query.Append("		       ,@loMercado_IntraComunitario");
            query.Append("		       ,@loMercado_ExtraComunitario");
            query.Append("		       ,@inGrupo");
            query.Append("		       ,@inCliente_Conta_Corrente");
            query.Append("		       ,@loExtractos");
            query.Append("		       ,@loLivre");
            query.Append("		       ,@byAmbito");
            query.Append("		       ,@loGuia");
            query.Append("		       ,@loRetencao");
            query.Append("		       ,@byDesconto_Artigo");
            query.Append("		       ,@nuMargem_Recebimentos");
            query.Append("		       ,@inGarantia");
            query.Append("		       ,@inSeguro");
            query.Append("		       ,@teImportacao");
            query.Append("		       ,@tePais");
            query.Append("		       ,@byGestor");
            query.Append("		       ,@loOutras_Isencoes");
            query.Append("		       ,@byControla_Precos");
            query.Append("		       ,@loInactivo");
            query.Append("		       ,@nuDesconto_Liquidacao");
            query.Append("		       ,@teSMS");
            query.Append("		       ,@byContacto_Preferencial");
            query.Append("		       ,@moContrato_Proposto_Continuidade");
            query.Append("		       ,@moContrato_Proposto_HelpDesk");
            query.Append("		       ,@moContrato_Proposto_Programadas");
            query.Append("		       ,@moContrato_Proposto_Interventivas");
            query.Append("		       ,@moContrato_Previsto_Continuidade");
            query.Append("		       ,@moContrato_Previsto_HelpDesk");
            query.Append("		       ,@moContrato_Previsto_Programadas");
            query.Append("		       ,@moContrato_Previsto_Interventivas");
            query.Append("		       ,@teChave_Mail_Franchisado");
            query.Append("		       ,@teNumero_Conta_Fornecedor");
            query.Append("		       ,@teServidor_Mail_Franchisado");
            query.Append("		       ,@loProtocolo_SSL_Mail_Franchisado");
            query.Append("		       ,@teCodigo_QIV");
            query.Append("		       ,@teSexo");
            query.Append("		       ,@teDistrito");
            query.Append("		       ,@teConcelho");
            query.Append("		       ,@teCarta_Conducao");
            query.Append("		       ,@teNumero_Identificacao");
            query.Append("		       ,@dhNumero_Identificacao_Data_Validade");
            query.Append("		       ,@teWeb_Email");
            query.Append("		       ,@teWeb_Senha");
            query.Append("		       ,@loWeb");
            query.Append("		       ,@loTecDoc");
            query.Append("		       ,@inWeb_Codigo");
            query.Append("		       ,@inMotivo_Isencao");
            query.Append("		       ,@loAutorizo_Transmissao_Dados");
            query.Append("		       ,@teCaminho_Imagem");
            query.Append("         )");
            // The stored procedure runs in the same command text straight after the INSERT, as
            // part of one SetExecuta call, and it gets the table name as its only argument.
            query.Append("EXEC WebTrataCamposNulls 'tbClientes'");

            // Holds one entry for each @name in VALUES; the creation date is the exception, since
            // it comes from GETDATE(). Some model values are turned into strings with ToString()
            // and others are passed as they are.
            List<ParametrosSql> pars = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", idNovo.ToString())
                ,new ParametrosSql("@teNome", modelo.teNome)
                ,new ParametrosSql("@teSegundo_Nome", modelo.teSegundo_Nome)
                ,new ParametrosSql("@teMorada", modelo.teMorada)
                ,new ParametrosSql("@teContribuinte",modelo.teContribuinte)
                ,new ParametrosSql("@teTelefone",modelo.teTelefone)
                ,new ParametrosSql("@teFax",modelo.teFax)
                ,new ParametrosSql("@teMail", modelo.teMail)
                ,new ParametrosSql("@teSite", modelo.teSite)
                ,new ParametrosSql("@byZona", modelo.byZona.ToString())
                ,new ParametrosSql("@bySubZona", modelo.bySubZona.ToString())
                ,new ParametrosSql("@teCategoria", modelo.teCategoria)
                ,new ParametrosSql("@byVendedor", modelo.byVendedor.ToString())
                ,new ParametrosSql("@byMoeda", modelo.byMoeda.ToString())
                ,new ParametrosSql("@byExpedicao", modelo.byExpedicao.ToString())
                ,new ParametrosSql("@nuDesconto", modelo.nuDesconto.ToString())
                ,new ParametrosSql("@meObservacoes",modelo.meObservacoes)
                ,new ParametrosSql("@teContacto", modelo.teContacto)
                ,new ParametrosSql("@teNIB",modelo.teNIB)
                ,new ParametrosSql("@loIva_Isento",modelo.loIva_Isento.ToString())
                ,new ParametrosSql("@byPreco",modelo.byPreco.ToString())
                ,new ParametrosSql("@moPortes_Valor",modelo.moPortes_Valor)
                ,new ParametrosSql("@nuPortes_Percentagem", modelo.nuPortes_Percentagem)
                ,new ParametrosSql("@moValor_Contrato",modelo.moValor_Contrato)
                ,new ParametrosSql("@moValor_Contrato_Proposta",modelo.moValor_Contrato_Proposta)
                ,new ParametrosSql("@inLocalidade",modelo.inLocalidade)
                ,new ParametrosSql("@inCodigo_Postal",modelo.inCodigo_Postal)
                ,new ParametrosSql("@inActividade",modelo.inActividade)
                ,new ParametrosSql("@dhData_Nascimento",modelo.dhData_Nascimento)
                ,new ParametrosSql("@loMercado_Nacional",modelo.loMercado_Nacional.ToString())
                ,new ParametrosSql("@loMercado_IntraComunitario",modelo.loMercado_IntraComunitario.ToString())
                ,new ParametrosSql("@loMercado_ExtraComunitario",modelo.loMercado_ExtraComunitario.ToString())
                ,new ParametrosSql("@inGrupo",modelo.inGrupo)
                ,new ParametrosSql("@inCliente_Conta_Corrente",modelo.inCliente_Conta_Corrente)
                ,new ParametrosSql("@loExtractos",modelo.loExtractos.ToString())
                ,new ParametrosSql("@loLivre",modelo.loLivre.ToString())
                ,new ParametrosSql("@byAmbito",modelo.byAmbito)
                ,new ParametrosSql("@loGuia",modelo.loGuia.ToString())
                ,new ParametrosSql("@loRetencao",modelo.loRetencao.ToString())
                ,new ParametrosSql("@byDesconto_Artigo",modelo.byDesconto_Artigo)
                ,new ParametrosSql("@nuMargem_Recebimentos",modelo.nuMargem_Recebimentos)
                ,new ParametrosSql("@inGarantia",modelo.inGarantia)
                ,new ParametrosSql("@inSeguro",modelo.inSeguro)
                ,new ParametrosSql("@teImportacao",modelo.teImportacao)
                ,new ParametrosSql("@tePais",modelo.tePais)
                ,new ParametrosSql("@byGestor",modelo.byGestor)
                ,new ParametrosSql("@loOutras_Isencoes",modelo.loOutras_Isencoes.ToString())
                ,new ParametrosSql("@byControla_Precos",modelo.byControla_Precos)
                ,new ParametrosSql("@loInactivo",modelo.loInactivo)
                ,new ParametrosSql("@nuDesconto_Liquidacao",modelo.nuDesconto_Liquidacao)
                ,new ParametrosSql("@teSMS",modelo.teSMS)
                ,new ParametrosSql("@byContacto_Preferencial",modelo.byContacto_Preferencial)
                ,new ParametrosSql("@moContrato_Proposto_Continuidade",modelo.moContrato_Proposto_Continuidade)
                ,new ParametrosSql("@moContrato_Proposto_HelpDesk",modelo.moContrato_Proposto_HelpDesk)
                ,new ParametrosSql("@moContrato_Proposto_Programadas",modelo.moContrato_Proposto_Programadas)
                ,new ParametrosSql("@moContrato_Proposto_Interventivas",modelo.moContrato_Proposto_Interventivas)
                ,new ParametrosSql("@moContrato_Previsto_Continuidade",modelo.moContrato_Previsto_Continuidade)
                ,new ParametrosSql("@moContrato_Previsto_HelpDesk",modelo.moContrato_Previsto_HelpDesk)
                ,new ParametrosSql("@moContrato_Previsto_Programadas",modelo.moContrato_Previsto_Programadas)
                ,new ParametrosSql("@moContrato_Previsto_Interventivas",modelo.moContrato_Previsto_Interventivas)
                ,new ParametrosSql("@teChave_Mail_Franchisado",modelo.teChave_Mail_Franchisado)
                ,new ParametrosSql("@teNumero_Conta_Fornecedor",modelo.teNumero_Conta_Fornecedor)
                ,new ParametrosSql("@teServidor_Mail_Franchisado",modelo.teServidor_Mail_Franchisado)
                ,new ParametrosSql("@loProtocolo_SSL_Mail_Franchisado",modelo.loProtocolo_SSL_Mail_Franchisado)
                ,new ParametrosSql("@teCodigo_QIV",modelo.teCodigo_QIV)
                ,new ParametrosSql("@teSexo",modelo.teSexo)
                ,new ParametrosSql("@teDistrito",modelo.teDistrito)
                ,new ParametrosSql("@teConcelho",modelo.teConcelho)
                ,new ParametrosSql("@teCarta_Conducao",modelo.teCarta_Conducao)
                ,new ParametrosSql("@teNumero_Identificacao",modelo.teNumero_Identificacao)
                ,new ParametrosSql("@dhNumero_Identificacao_Data_Validade",modelo.dhNumero_Identificacao_Data_Validade)
                ,new ParametrosSql("@teWeb_Email",modelo.teWeb_Email)
                ,new ParametrosSql("@teWeb_Senha",modelo.teWeb_Senha)
                ,new ParametrosSql("@loWeb",modelo.loWeb.ToString())
                ,new ParametrosSql("@loTecDoc",modelo.loTecDoc.ToString())
                ,new ParametrosSql("@inWeb_Codigo",modelo.inWeb_Codigo)
                ,new ParametrosSql("@inMotivo_Isencao",modelo.inMotivo_Isencao)
                ,new ParametrosSql("@loAutorizo_Transmissao_Dados",modelo.loAutorizo_Transmissao_Dados.ToString())
                ,new ParametrosSql("@teCaminho_Imagem",modelo.teCaminho_Imagem)
            };
            // On success the caller gets the new code and 'OK'. If the statement raises any
            // exception, the caller gets 0 and 'Erro - ' followed by the exception message, so 0
            // marks failure.
            try
            {
                coneccao.SetExecuta(query.ToString(), pars);
                saiMensagem = "OK";
                return idNovo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Atualiza os dados do cliente
        /// </summary>
        /// <param name="modelo">Dados do cliente a atualizar</param>
        /// <param name="saiMensagem">mensagem gerada na base de dados</param>
        public bool AtualizaCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            // Changes only contact data, currency and price, market and exemption flags, loLivre,
            // byAmbito, tePais, the inactive flag, identification data and birth date. Name,
            // address and teContribuinte stay as stored; AtualizaCliente_Zensazo writes those.
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbClientes");
            query.Append("      SET");
            query.Append("		     teContacto = @teContacto");
            query.Append("		    ,teMail = @teMail");
            query.Append("		    ,teSMS = @teSMS");
            query.Append("		    ,teTelefone = @teTelefone");
            query.Append("		    ,byMoeda = @byMoeda");
            query.Append("		    ,byPreco = @byPreco");
            query.Append("		    ,loMercado_Nacional = @loMercado_Nacional");
            query.Append("		    ,loMercado_ExtraComunitario = @loMercado_ExtraComunitario");
            query.Append("		    ,loMercado_IntraComunitario = @loMercado_IntraComunitario");
            query.Append("		    ,loOutras_Isencoes = @loOutras_Isencoes");
            query.Append("		    ,loLivre = @loLivre");
            query.Append("		    ,byAmbito = @byAmbito");
            query.Append("		    ,tePais = @tePais");
            query.Append("		    ,loInactivo = @loInactivo");
            // The database stamps dhAlteracao_Data on every call, and this is the column the
            // registosAlterados filter reads.
            query.Append("		    ,dhAlteracao_Data = GETDATE()");
            query.Append("		    ,teNumero_Identificacao = @teNumero_Identificacao");
            query.Append("		    ,dhNumero_Identificacao_Data_Validade = @dhNumero_Identificacao_Data_Validade");
            query.Append("		    ,dhData_Nascimento = @dhData_Nascimento");
            query.Append("      WHERE");
            // Rows are chosen by modelo.inCodigo alone; a code that matches no row changes
            // nothing.
            query.Append("		        inCodigo = @inCodigo");
            // As in NovoCliente, the stored procedure runs in the same command text after the
            // UPDATE.
            query.Append("      EXEC WebTrataCamposNulls 'tbClientes'");

            // Every @name in the SET and WHERE text has one entry here. Unlike NovoCliente, the
            // model values are passed without ToString().
            List<ParametrosSql> pars = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", modelo.inCodigo)
                ,new ParametrosSql("@teContacto", modelo.teContacto)
                ,new ParametrosSql("@teMail", modelo.teMail)
                ,new ParametrosSql("@teSMS", modelo.teSMS)
                ,new ParametrosSql("@teTelefone",modelo.teTelefone)
                ,new ParametrosSql("@byMoeda", modelo.byMoeda)
                ,new ParametrosSql("@byPreco", modelo.byPreco)
                ,new ParametrosSql("@loMercado_Nacional", modelo.loMercado_Nacional)
                ,new ParametrosSql("@loMercado_ExtraComunitario",modelo.loMercado_ExtraComunitario)
                ,new ParametrosSql("@loMercado_IntraComunitario",modelo.loMercado_IntraComunitario)
                ,new ParametrosSql("@loOutras_Isencoes", modelo.loOutras_Isencoes)
                ,new ParametrosSql("@loLivre", modelo.loLivre)
                ,new ParametrosSql("@byAmbito", modelo.byAmbito)
                ,new ParametrosSql("@tePais", modelo.tePais)
                ,new ParametrosSql("@loInactivo", modelo.loInactivo)
                ,new ParametrosSql("@teNumero_Identificacao",modelo.teNumero_Identificacao)
                ,new ParametrosSql("@dhNumero_Identificacao_Data_Validade",modelo.dhNumero_Identificacao_Data_Validade)
                ,new ParametrosSql("@dhData_Nascimento",modelo.dhData_Nascimento)
            };
            // true with 'OK' means SetExecuta returned without an exception; the code does not
            // check how many rows changed.
            try
            {
                coneccao.SetExecuta(query.ToString(), pars);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Atualiza os dados do cliente
        /// </summary>
        /// <param name="modelo">Dados do cliente a atualizar</param>
        /// <param name="saiMensagem">mensagem gerada na base de dados</param>
        public bool AtualizaCliente_Zensazo(tbClientes_Model modelo, out string saiMensagem)
        {
            // Writes almost every column that NovoCliente inserts, including name, teContribuinte,
            // address, postal code and locality. It also writes dhData_Ultima_Saida,
            // byAlteracao_Operador and loAlterado, which NovoCliente does not insert. It leaves
            // teCaminho_Imagem and dhData_Criacao alone, so the image path and creation date stay
            // as stored.
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbClientes");
            query.Append("      SET");
            query.Append("		    teNome = @teNome");
            query.Append("           ,teContribuinte = @teContribuinte");
            query.Append("		   ,teMorada = @teMorada");
            query.Append("		   ,inCodigo_Postal = @inCodigo_Postal");
            query.Append("		   ,inLocalidade = @inLocalidade");
            query.Append("		    ,teTelefone = @teTelefone");
            query.Append("		     ,teContacto = @teContacto");
            query.Append("		    ,teMail = @teMail");
            query.Append("		    ,teSMS = @teSMS");
            query.Append("		    ,byMoeda = @byMoeda");
            query.Append("		    ,byPreco = @byPreco");
            query.Append("		    ,loMercado_Nacional = @loMercado_Nacional");
            query.Append("		    ,loMercado_ExtraComunitario = @loMercado_ExtraComunitario");
            query.Append("		    ,loMercado_IntraComunitario = @loMercado_IntraComunitario");
            query.Append("		    ,loOutras_Isencoes = @loOutras_Isencoes");
            query.Append("		    ,loLivre = @loLivre");
            query.Append("		    ,byAmbito = @byAmbito");
            query.Append("		    ,tePais = @tePais");
            query.Append("		    ,loInactivo = @loInactivo");
            // Stamped from the database clock, as in AtualizaCliente, so rows updated here also
            // reach the registosAlterados filter.
            query.Append("		    ,dhAlteracao_Data = GETDATE()");
            query.Append("		    ,teNumero_Identificacao = @teNumero_Identificacao");
            query.Append("		    ,dhNumero_Identificacao_Data_Validade = @dhNumero_Identificacao_Data_Validade");
            query.Append("		    ,dhData_Nascimento = @dhData_Nascimento");
            query.Append("		    ,teSegundo_Nome = @teSegundo_Nome");
            query.Append("		    ,teFax = @teFax");
            query.Append("		    ,teSite = @teSite");
            query.Append("		    ,byZona = @byZona");
            query.Append("		    ,bySubZona = @bySubZona");
            query.Append("		    ,teCategoria = @teCategoria");
            query.Append("		    ,byVendedor = @byVendedor");
            query.Append("		    ,byExpedicao = @byExpedicao");
            query.Append("		    ,nuDesconto = @nuDesconto");
            query.Append("		    ,meObservacoes = @meObservacoes");
            query.Append("		    ,teNIB = @teNIB");
            query.Append("		    ,loIva_Isento = @loIva_Isento");
            query.Append("		    ,dhData_Ultima_Saida = @dhData_Ultima_Saida");
            query.Append("		    ,moPortes_Valor = @moPortes_Valor");
            query.Append("		    ,nuPortes_Percentagem = @nuPortes_Percentagem");
            query.Append("		    ,moValor_Contrato = @moValor_Contrato");
            query.Append("		    ,moValor_Contrato_Proposta = @moValor_Contrato_Proposta");
            query.Append("		    ,inActividade = @inActividade");
            query.Append("		    ,inGrupo = @inGrupo");
            query.Append("		    ,inCliente_Conta_Corrente = @inCliente_Conta_Corrente");
            query.Append("		    ,loExtractos = @loExtractos");
            query.Append("		    ,loGuia = @loGuia");
            query.Append("		    ,loRetencao = @loRetencao");
            query.Append("		    ,byDesconto_Artigo = @byDesconto_Artigo");
            query.Append("		    ,nuMargem_Recebimentos = @nuMargem_Recebimentos");
            query.Append("		    ,inGarantia = @inGarantia");
            query.Append("		    ,inSeguro = @inSeguro");
            query.Append("		    ,teImportacao = @teImportacao");
            query.Append("		    ,byGestor = @byGestor");
            query.Append("		    ,byControla_Precos = @byControla_Precos");
            query.Append("		    ,nuDesconto_Liquidacao = @nuDesconto_Liquidacao");
            query.Append("		    ,byContacto_Preferencial = @byContacto_Preferencial");
            query.Append("		    ,moContrato_Proposto_Continuidade = @moContrato_Proposto_Continuidade");
            query.Append("		    ,moContrato_Proposto_HelpDesk = @moContrato_Proposto_HelpDesk");
            query.Append("		    ,moContrato_Proposto_Programadas = @moContrato_Proposto_Programadas");
            query.Append("		    ,moContrato_Proposto_Interventivas = @moContrato_Proposto_Interventivas");
            query.Append("		    ,moContrato_Previsto_Continuidade = @moContrato_Previsto_Continuidade");
            query.Append("		    ,moContrato_Previsto_HelpDesk = @moContrato_Previsto_HelpDesk");
            query.Append("		    ,moContrato_Previsto_Programadas = @moContrato_Previsto_Programadas");
            query.Append("		    ,moContrato_Previsto_Interventivas = @moContrato_Previsto_Interventivas");
            query.Append("		    ,teChave_Mail_Franchisado = @teChave_Mail_Franchisado");
            query.Append("		    ,teNumero_Conta_Fornecedor = @teNumero_Conta_Fornecedor");
            query.Append("		    ,teServidor_Mail_Franchisado = @teServidor_Mail_Franchisado");
            query.Append("		    ,loProtocolo_SSL_Mail_Franchisado = @loProtocolo_SSL_Mail_Franchisado");
            query.Append("		    ,teCodigo_QIV = @teCodigo_QIV");
            query.Append("		    ,teSexo = @teSexo");
            query.Append("		    ,teDistrito = @teDistrito");
            query.Append("		    ,teConcelho = @teConcelho");
            query.Append("		    ,teCarta_Conducao = @teCarta_Conducao");
            query.Append("		    ,byAlteracao_Operador = @byAlteracao_Operador");
            query.Append("		    ,teWeb_Email = @teWeb_Email");
            query.Append("		    ,teWeb_Senha = @teWeb_Senha");
            query.Append("		    ,loWeb = @loWeb");
            query.Append("		    ,loTecDoc = @loTecDoc");
            query.Append("		    ,inWeb_Codigo = @inWeb_Codigo");
            query.Append("		    ,loAlterado = @loAlterado");
            query.Append("		    ,inMotivo_Isencao = @inMotivo_Isencao");
            query.Append("		    ,loAutorizo_Transmissao_Dados = @loAutorizo_Transmissao_Dados");
            query.Append("      WHERE");
            query.Append("		        inCodigo = @inCodigo");
            // The stored procedure call follows the UPDATE in the same batch, as in the other
            // write methods.
            query.Append("      EXEC WebTrataCamposNulls 'tbClientes'");

            // The entries are in a different order from the SET clause. Adding a column to SET
            // needs a matching entry here with the same @name.
            List<ParametrosSql> pars = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", modelo.inCodigo)
                ,new ParametrosSql("@teNome",modelo.teNome)
                ,new ParametrosSql("@teContribuinte",modelo.teContribuinte)
                ,new ParametrosSql("@teMorada",modelo.teMorada)
                ,new ParametrosSql("@inCodigo_Postal",modelo.inCodigo_Postal)
                ,new ParametrosSql("@inLocalidade",modelo.inLocalidade)
                ,new ParametrosSql("@teContacto", modelo.teContacto)
                ,new ParametrosSql("@teMail", modelo.teMail)
                ,new ParametrosSql("@teSMS", modelo.teSMS)
                ,new ParametrosSql("@teTelefone",modelo.teTelefone)
                ,new ParametrosSql("@byMoeda", modelo.byMoeda)
                ,new ParametrosSql("@byPreco", modelo.byPreco)
                ,new ParametrosSql("@loMercado_Nacional", modelo.loMercado_Nacional)
                ,new ParametrosSql("@loMercado_ExtraComunitario",modelo.loMercado_ExtraComunitario)
                ,new ParametrosSql("@loMercado_IntraComunitario",modelo.loMercado_IntraComunitario)
                ,new ParametrosSql("@loOutras_Isencoes", modelo.loOutras_Isencoes)
                ,new ParametrosSql("@loLivre", modelo.loLivre)
                ,new ParametrosSql("@byAmbito", modelo.byAmbito)
                ,new ParametrosSql("@tePais", modelo.tePais)
                ,new ParametrosSql("@loInactivo", modelo.loInactivo)
                ,new ParametrosSql("@teNumero_Identificacao",modelo.teNumero_Identificacao)
                ,new ParametrosSql("@dhNumero_Identificacao_Data_Validade",modelo.dhNumero_Identificacao_Data_Validade)
                ,new ParametrosSql("@dhData_Nascimento",modelo.dhData_Nascimento)
                ,new ParametrosSql("@teSegundo_Nome",modelo.teSegundo_Nome)
                ,new ParametrosSql("@teFax", modelo.teFax)
                ,new ParametrosSql("@teSite", modelo.teSite)
                ,new ParametrosSql("@byZona", modelo.byZona)
                ,new ParametrosSql("@bySubZona", modelo.bySubZona)
                ,new ParametrosSql("@teCategoria", modelo.teCategoria)
                ,new ParametrosSql("@byVendedor", modelo.byVendedor)
                ,new ParametrosSql("@byExpedicao", modelo.byExpedicao)
                ,new ParametrosSql("@nuDesconto", modelo.nuDesconto)
                ,new ParametrosSql("@meObservacoes", modelo.meObservacoes)
                ,new ParametrosSql("@teNIB", modelo.teNIB)
                ,new ParametrosSql("@loIva_Isento", modelo.loIva_Isento)
                ,new ParametrosSql("@dhData_Ultima_Saida",modelo.dhData_Ultima_Saida)
                ,new ParametrosSql("@moPortes_Valor",modelo.moPortes_Valor)
                ,new ParametrosSql("@nuPortes_Percentagem",modelo.nuPortes_Percentagem)
                ,new ParametrosSql("@moValor_Contrato",modelo.moValor_Contrato)
                ,new ParametrosSql("@moValor_Contrato_Proposta",modelo.moValor_Contrato_Proposta)
                ,new ParametrosSql("@inActividade",modelo.inActividade)
                ,new ParametrosSql("@inGrupo",modelo.inGrupo)
                ,new ParametrosSql("@inCliente_Conta_Corrente",modelo.inCliente_Conta_Corrente)
                ,new ParametrosSql("@loExtractos",modelo.loExtractos)
                ,new ParametrosSql("@loGuia",modelo.loGuia)
                ,new ParametrosSql("@loRetencao",modelo.loRetencao)
                ,new ParametrosSql("@byDesconto_Artigo",modelo.byDesconto_Artigo)
                ,new ParametrosSql("@nuMargem_Recebimentos",modelo.nuMargem_Recebimentos)
                ,new ParametrosSql("@inGarantia",modelo.inGarantia)
                ,new ParametrosSql("@inSeguro",modelo.inSeguro)
                ,new ParametrosSql("@teImportacao",modelo.teImportacao)
                ,new ParametrosSql("@byGestor",modelo.byGestor)
                ,new ParametrosSql("@byControla_Precos",modelo.byControla_Precos)
                ,new ParametrosSql("@nuDesconto_Liquidacao",modelo.nuDesconto_Liquidacao)
                ,new ParametrosSql("@byContacto_Preferencial",modelo.byContacto_Preferencial)
                ,new ParametrosSql("@moContrato_Proposto_Continuidade",modelo.moContrato_Proposto_Continuidade)
                ,new ParametrosSql("@moContrato_Proposto_HelpDesk",modelo.moContrato_Proposto_HelpDesk)
                ,new ParametrosSql("@moContrato_Proposto_Programadas",modelo.moContrato_Proposto_Programadas)
                ,new ParametrosSql("@moContrato_Proposto_Interventivas",modelo.moContrato_Proposto_Interventivas)
                ,new ParametrosSql("@moContrato_Previsto_Continuidade",modelo.moContrato_Previsto_Continuidade)
                ,new ParametrosSql("@moContrato_Previsto_HelpDesk",modelo.moContrato_Previsto_HelpDesk)
                ,new ParametrosSql("@moContrato_Previsto_Programadas",modelo.moContrato_Previsto_Programadas)
                ,new ParametrosSql("@moContrato_Previsto_Interventivas",modelo.moContrato_Previsto_Interventivas)
                ,new ParametrosSql("@teChave_Mail_Franchisado",modelo.teChave_Mail_Franchisado)
                ,new ParametrosSql("@teNumero_Conta_Fornecedor",modelo.teNumero_Conta_Fornecedor)
                ,new ParametrosSql("@teServidor_Mail_Franchisado",modelo.teServidor_Mail_Franchisado)
                ,new ParametrosSql("@loProtocolo_SSL_Mail_Franchisado",modelo.loProtocolo_SSL_Mail_Franchisado)
                ,new ParametrosSql("@teCodigo_QIV",modelo.teCodigo_QIV)
                ,new ParametrosSql("@teSexo",modelo.teSexo)
                ,new ParametrosSql("@teDistrito",modelo.teDistrito)
                ,new ParametrosSql("@teConcelho",modelo.teConcelho)
                ,new ParametrosSql("@teCarta_Conducao",modelo.teCarta_Conducao)
                ,new ParametrosSql("@byAlteracao_Operador",modelo.byAlteracao_Operador)
                ,new ParametrosSql("@teWeb_Email",modelo.teWeb_Email)
                ,new ParametrosSql("@teWeb_Senha",modelo.teWeb_Senha)
                ,new ParametrosSql("@loWeb",modelo.loWeb)
                ,new ParametrosSql("@loTecDoc",modelo.loTecDoc)
                ,new ParametrosSql("@inWeb_Codigo",modelo.inWeb_Codigo)
                ,new ParametrosSql("@loAlterado",modelo.loAlterado)
                ,new ParametrosSql("@inMotivo_Isencao",modelo.inMotivo_Isencao)
                ,new ParametrosSql("@loAutorizo_Transmissao_Dados",modelo.loAutorizo_Transmissao_Dados)
            };
            // Same outcome rules as AtualizaCliente: true and 'OK' when no exception is raised,
            // false and 'Erro - ' with the message otherwise.
            try
            {
                coneccao.SetExecuta(query.ToString(), pars);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Apaga o cliente pelo seu id
        /// </summary>
        /// <param name="codigo">numero do cliente</param>
        /// <param name="saiMensagem">mensagem gerada na base de dados</param>
        public bool ApagaCliente(int codigo, out string saiMensagem)
        {
            // Deletes by code only. Whether rows elsewhere block the delete is up to the database,
            // and any resulting error comes back as false with 'Erro - ' and the message.
            string query = "DELETE FROM tbClientes WHERE inCodigo=@inCodigo";

            List<ParametrosSql> pars = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", codigo)
            };
            try
            {
                coneccao.SetExecuta(query.ToString(), pars);
                // 'OK' only means no exception was raised; a code with no matching row also ends
                // here.
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
       

        /// <summary>
        /// Devolve os clientes filtrados por numero, nome, codigo, NIF e ativo ou não
        /// </summary>
        public List<tbClientes_Model> DevolveRegistosDevolucoes(
            int id, string nome, string codigoCliente, string nif, int? pagina, int? numeroRegistos, bool? inativo, string campoOrdenacao, string ficheiro)
        {
            // Uses the same template and tokens as DevolveRegistos, but with fewer filters and a
            // different use of the @teNomeCliente slot.
            string query = "";

            List<ParametrosSql> pars = new List<ParametrosSql>();

            string queryBase = QueryPrincipal(ficheiro);
            if (id > 0)
            {
                query += "   AND tbClientes.inCodigo= @inCodigo ";
                queryBase = queryBase.Replace("@inCodigo", query);
                pars.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                queryBase = queryBase.Replace("@inCodigo", "");

            // Here nome is matched only against the two name columns, not against code or
            // teContribuinte as in DevolveRegistos.
            if (!String.IsNullOrEmpty(nome))
            {
                query = "   AND (tbClientes.teNome like '%'+@teDescricao+'%' OR tbClientes.teSegundo_Nome like '%'+@teDescricao+'%') ";
                queryBase = queryBase.Replace("@teDescricao", query);
                pars.Add(new ParametrosSql("@teDescricao", nome));
            }
            else
                queryBase = queryBase.Replace("@teDescricao", "");

            // codigoCliente is written into the @teNomeCliente slot with its own parameter,
            // @teCodigoCliente, and matched as a substring of inCodigo. '12' finds codes 12, 120
            // and 312. When id is also given, both code filters apply.
            if (!String.IsNullOrEmpty(codigoCliente))
            {
                query = "   AND tbClientes.inCodigo like '%'+@teCodigoCliente+'%' ";
                queryBase = queryBase.Replace("@teNomeCliente", query);
                pars.Add(new ParametrosSql("@teCodigoCliente", codigoCliente));
            }
            else
                queryBase = queryBase.Replace("@teNomeCliente", "");

            // teContribuinte is always matched as a substring here; there is no exact-match
            // choice.
            if (!String.IsNullOrEmpty(nif))
            {
                query = " AND tbClientes.teContribuinte LIKE '%'+@teContribuinte+'%'";
                queryBase = queryBase.Replace("@teContribuinte", query);
                pars.Add(new ParametrosSql("@teContribuinte", nif));
            }
            else
                queryBase = queryBase.Replace("@teContribuinte", "");

            if (inativo.HasValue)
            {
                query = "   AND tbClientes.loInactivo like '%'+@loInativo+'%' ";
                queryBase = queryBase.Replace("@loInativo", query);
                pars.Add(new ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));
            }
            else
                queryBase = queryBase.Replace("@loInativo", "");

            // The filters this method does not offer are cleared, so their tokens never reach the
            // database.
            queryBase = queryBase.Replace("@teContacto", "");
            queryBase = queryBase.Replace("@registosAlterados", "");
            queryBase = queryBase.Replace("@byVendedor", "");

            // Same ORDER BY check and 1-based paging as DevolveRegistos.
            queryBase += " ORDER BY tbClientes." + CampoOrdenacaoValido(campoOrdenacao);
            if (pagina.HasValue && pagina > 0 && numeroRegistos.HasValue && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var skipValue = (pagina.Value) * numeroRegistos.Value;
                queryBase += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skipValue, numeroRegistos);
                queryBase = queryBase.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                queryBase = queryBase.Replace("@paginado", "0 Total");


            // Maps rows to tbClientes_Model, like DevolveRegistos; an empty result gives an empty
            // list.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new tbClientes_Model(tabela)).ToList();
        }


        /// <summary>
        /// Devolve o maior id ja existente na base de dados para poder inserir um novo registo
        /// </summary>
        private int GetMaxInCodigo()
        {
            // ISNULL turns the NULL that MAX gives on an empty table into 0, so the first client
            // gets code 1. With a highest code of 57 the result is 58. int.Parse throws if
            // GetValor returns text that is not an integer.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbClientes"))+1;
        }

        /// <summary>
        /// Devolve true se já existir  o socio TORNEVAN com este código de socio
        /// </summary>
        public bool VerificaExisteSocioTornevan(string entidadeId)
        {
            // The código de socio is kept in the teNIB column, the same column the two lookups
            // below filter on.
            string query = "SELECT COUNT(*) FROM tbClientes WHERE tbClientes.teNIB=@nib";

            List<ParametrosSql> pars = new List<ParametrosSql>()
            { new ParametrosSql("@nib",entidadeId)};
            var dsdados = coneccao.GetRegistos(query, pars);
            // COUNT(*) always yields one row with one column, so the first cell is read directly.
            // Any count above zero, duplicates included, gives true.
            return  int.Parse(dsdados.Tables[0].Rows[0].ItemArray[0].ToString()) > 0;

        }

        /// <summary>
        /// Devolve os dados do cliente filtrados pelo código de socio
        /// </summary>
        /// <param name="entidadeId">código de socio do cliente</param>
        public Clientes_Model DevolveClienteEntidadeIdTornevan(string entidadeId, string ficheiro)
        {
            // Looks up one client by exact teNIB, reusing the list template, with the filter
            // placed in the @teDescricao slot.
            string query = "";

            List<ParametrosSql> pars = new List<ParametrosSql>();

            string queryBase = QueryPrincipal(ficheiro);



            // The other tokens are cleared before the fragment is inserted, so @paginado is the
            // only later Replace that runs over the inserted text, and that text does not contain
            // it.
            queryBase = queryBase.Replace("@inCodigo", "");
            queryBase = queryBase.Replace("@teContribuinte", "");
            queryBase = queryBase.Replace("@teContacto", "");
            queryBase = queryBase.Replace("@registosAlterados", "");
            queryBase = queryBase.Replace("@loInativo", "");
            queryBase = queryBase.Replace("@teNomeCliente", "");
            queryBase = queryBase.Replace("@byVendedor", "");

            // An empty or null entidadeId leaves the query unfiltered, and the first row the
            // database gives is returned.
            if (!String.IsNullOrEmpty(entidadeId))
            {
                query = "   AND tbClientes.teNIB=@teDescricao";
                queryBase = queryBase.Replace("@teDescricao", query);
                pars.Add(new ParametrosSql("@teDescricao", entidadeId));
            }
            else
                queryBase = queryBase.Replace("@teDescricao", "");
            
            queryBase = queryBase.Replace("@paginado", "0 Total");


            // Returns the type's default when no client has that value. When several do, the query
            // does not fix which one comes back, because no ORDER BY is added.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new Clientes_Model(tabela)).FirstOrDefault();
        }

        /// <summary>
        /// Devolve os dados dos clientes filtrados por uma lista de códigos de socio
        /// </summary>
        /// <param name="listaIdsEntidade">códigos de socio dos clientes</param>
        public List<Clientes_Model> DevolveClientesEntidadeIdTornevan(List<string> listaIdsEntidade, string ficheiro)
        {
            // Batch form of the lookup above: it matches teNIB against a list of values in one
            // query.
            string query = "";

            List<ParametrosSql> pars = new List<ParametrosSql>();

            string queryBase = QueryPrincipal(ficheiro);



            queryBase = queryBase.Replace("@inCodigo", "");
            queryBase = queryBase.Replace("@teContribuinte", "");
            queryBase = queryBase.Replace("@teContacto", "");
            queryBase = queryBase.Replace("@registosAlterados", "");
            queryBase = queryBase.Replace("@loInativo", "");
            queryBase = queryBase.Replace("@teNomeCliente", "");
            queryBase = queryBase.Replace("@byVendedor", "");

            // Each value gets its own numbered parameter, so no value is written into the SQL
            // text. For ['A','B','C'] the names are @idEntidade0, @idEntidade1 and @idEntidade2,
            // and the fragment reads 'AND tbClientes.teNIB IN
            // (@idEntidade0,@idEntidade1,@idEntidade2)'. The list must not be null, since its
            // Count is read here.
            List<string> nomesParametros = new List<string>();
            for (int i = 0; i < listaIdsEntidade.Count; i++)
            {
                nomesParametros.Add("@idEntidade" + i);
                pars.Add(new ParametrosSql("@idEntidade" + i, listaIdsEntidade[i]));
            }
            string idsEntidade = string.Join(",", nomesParametros);
            // An empty list drops the filter altogether, so every client is returned rather than
            // none.
            if (listaIdsEntidade.Any())
            {
                query = "   AND tbClientes.teNIB IN (" + idsEntidade + ")";
                queryBase = queryBase.Replace("@teDescricao", query);
            }
            else
                queryBase = queryBase.Replace("@teDescricao", "");

            // No ORDER BY or paging is added, so the result holds every match in whatever order
            // the database returns. A value repeated in the list adds another parameter, but IN
            // still yields each matching row once.
            queryBase = queryBase.Replace("@paginado", "0 Total");


            // An empty result gives an empty list rather than null.
            return coneccao.GetRegistos(queryBase, pars).Tables[0].AsEnumerable().Select(tabela => new Clientes_Model(tabela)).ToList();
        }
    }
}
