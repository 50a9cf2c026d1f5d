/*
 * Inserts and reads rows of tbFinanceiros_Linhas through a Connection built from the database name
 * given to the constructor. AdicionaRegisto sends a single INSERT whose inCodigo is computed on
 * the server by a locked MAX subquery, and it binds every other column from the model as a named
 * parameter. DevolveRegistos loads a SQL template from a file and replaces each of the tokens
 * @inCodigo, @inLinha, @teCabecalho_Tipo and @inCabecalho_Numero with either an AND clause plus a
 * parameter or with nothing, then maps the first result table to models. A failed insert is
 * reported as false with an "Erro - " message instead of being thrown. GetMaxInCodigo reports the
 * next free code separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using static Dal.Connection;
using System.Text;
using Model.Gestoc;
using System.IO;

namespace Dal.Zensazo
{
    public class tbFinanceiros_Linhas_Dal
    {

        /// <summary>
        /// Connection shared by every method of the instance; it is assigned once in the
        /// constructor.
        /// </summary>
        private Connection coneccao;

        public tbFinanceiros_Linhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the complete text of the template file. DevolveRegistos expects it to contain
        /// the four filter tokens, and each token is replaced wherever it appears.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader SR = new StreamReader(ficheiro);
            Query.Append(SR.ReadToEnd());
            SR.Close();
            return Query.ToString();
        }

      
        /// Adiciona um novo registo na Base de Dados retornando true ou false consoante o sucesso
        
        public bool AdicionaRegisto(tbFinanceiros_Linhas_Model model, out string saiMensagem)
        {
            // Declaração da query INSERT
            StringBuilder Query = new StringBuilder();
            // The column list and the VALUES list are matched by position. Adding or moving a
            // column means editing both lists in the same order and adding its parameter below.
            Query.Append(" INSERT INTO tbFinanceiros_Linhas");
            Query.Append(" (");
            Query.Append("          inCodigo");
            Query.Append("          ,inLinha");
            Query.Append(" 		    ,teCabecalho_Tipo");
            Query.Append(" 		    ,inCabecalho_Numero");
            Query.Append(" 		    ,dhCabecalho_Data");
            Query.Append(" 		    ,teDocumento_Tipo");
            Query.Append(" 		    ,inDocumento_Numero");
            Query.Append(" 		    ,dhDocumento_Emissao");
            Query.Append(" 		    ,dhDocumento_Vencimento");
            Query.Append(" 		    ,byDocumento_Condicao_Pagamento");
            Query.Append(" 		    ,teEntidade_Tipo");
            Query.Append(" 		    ,inEntidade_Numero");
            Query.Append(" 		    ,teEntidade_Nome");
            Query.Append(" 		    ,teDescricao");
            Query.Append(" 		    ,inRubrica");
            Query.Append(" 		    ,inFuncionario_Numero");
            Query.Append(" 		    ,teTelefone");
            Query.Append(" 		    ,teViatura");
            Query.Append(" 		    ,moPagar");
            Query.Append(" 		    ,moReceber");
            Query.Append(" 		    ,nuIva_Taxa");
            Query.Append(" 		    ,moReceber_Iva_Valor");
            Query.Append(" 		    ,moReceber_Liquido");
            Query.Append(" 		    ,moPagar_Iva_Valor");
            Query.Append(" 		    ,moPagar_Liquido");
            Query.Append(" 		    ,byOperador");
            Query.Append(" 		    ,loContrapartida");
            Query.Append(" 		    ,loImpressao");
            Query.Append(" 		    ,byFilial");
            Query.Append(" 		    ,inExportacao");
            Query.Append(" 		    ,inCentro_Custo");
            Query.Append(" )");
            Query.Append(" VALUES");
            Query.Append(" (");
            // The code is derived inside the INSERT itself: an empty table gives 1, and a highest
            // code of 99 gives 100. UPDLOCK with HOLDLOCK keeps the read range locked for the rest
            // of the transaction, so a concurrent insert waits instead of reading the same MAX.
            // Because of this, no @inCodigo parameter is bound and model.inCodigo is not used.
            Query.Append("          (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbFinanceiros_Linhas WITH (UPDLOCK, HOLDLOCK))");
            Query.Append("          ,@inLinha");
            Query.Append(" 		   ,@teCabecalho_Tipo");
            Query.Append(" 		   ,@inCabecalho_Numero");
            Query.Append(" 		   ,@dhCabecalho_Data");
            Query.Append(" 		   ,@teDocumento_Tipo");
            Query.Append(" 		   ,@inDocumento_Numero");
            Query.Append(" 		   ,@dhDocumento_Emissao");
            Query.Append(" 		   ,@dhDocumento_Vencimento");
            Query.Append(" 		   ,@byDocumento_Condicao_Pagamento");
            Query.Append(" 		   ,@teEntidade_Tipo");
            Query.Append(" 		   ,@inEntidade_Numero");
            Query.Append(" 		   ,@teEntidade_Nome");
            Query.Append(" 		   ,@teDescricao");
            Query.Append(" 		   ,@inRubrica");
            Query.Append(" 		   ,@inFuncionario_Numero");
            Query.Append(" 		   ,@teTelefone");
            Query.Append(" 		   ,@teViatura");
            Query.Append(" 		   ,@moPagar");
            Query.Append(" 		   ,@moReceber");
            Query.Append(" 		   ,@nuIva_Taxa");
            Query.Append(" 		   ,@moReceber_Iva_Valor");
            Query.Append(" 		   ,@moReceber_Liquido");
            Query.Append(" 		   ,@moPagar_Iva_Valor");
            Query.Append(" 		   ,@moPagar_Liquido");
            Query.Append(" 		   ,@byOperador");
            Query.Append(" 		   ,@loContrapartida");
            Query.Append(" 		   ,@loImpressao");
            Query.Append(" 		   ,@byFilial");
            Query.Append(" 		   ,@inExportacao");
            Query.Append(" 		   ,@inCentro_Custo");
            Query.Append(" )");

            // Atribuição de texto aos parâmetros
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>()
            {
                    new ParametrosSql("@inLinha", model.inLinha),
                    new ParametrosSql("@teCabecalho_Tipo", model.teCabecalho_Tipo),
                    new ParametrosSql("@inCabecalho_Numero", model.inCabecalho_Numero),
                    new ParametrosSql("@dhCabecalho_Data", model.dhCabecalho_Data),
                    new ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo),
                    new ParametrosSql("@inDocumento_Numero", model.inDocumento_Numero),
                    new ParametrosSql("@dhDocumento_Emissao", model.dhDocumento_Emissao),
                    new ParametrosSql("@dhDocumento_Vencimento", model.dhDocumento_Vencimento),
                    new ParametrosSql("@byDocumento_Condicao_Pagamento", model.byDocumento_Condicao_Pagamento),
                    new ParametrosSql("@teEntidade_Tipo", model.teEntidade_Tipo),
                    new ParametrosSql("@inEntidade_Numero", model.inEntidade_Numero),
                    new ParametrosSql("@teEntidade_Nome", model.teEntidade_Nome),
                    new ParametrosSql("@teDescricao", model.teDescricao),
                    new ParametrosSql("@inRubrica", model.inRubrica),
                    new ParametrosSql("@inFuncionario_Numero", model.inFuncionario_Numero),
                    new ParametrosSql("@teTelefone", model.teTelefone),
                    new ParametrosSql("@teViatura", model.teViatura),
                    new ParametrosSql("@moPagar", model.moPagar),
                    new ParametrosSql("@moReceber", model.moReceber),
                    new ParametrosSql("@nuIva_Taxa", model.nuIva_Taxa),
                    new ParametrosSql("@moReceber_Iva_Valor", model.moReceber_Iva_Valor),
                    new ParametrosSql("@moReceber_Liquido", model.moReceber_Liquido),
                    new ParametrosSql("@moPagar_Iva_Valor", model.moPagar_Iva_Valor),
                    new ParametrosSql("@moPagar_Liquido", model.moPagar_Liquido),
                    new ParametrosSql("@byOperador", model.byOperador),
                    new ParametrosSql("@loContrapartida", model.loContrapartida),
                    new ParametrosSql("@loImpressao", model.loImpressao),
                    new ParametrosSql("@byFilial", model.byFilial),
                    new ParametrosSql("@inExportacao", model.inExportacao),
                    new ParametrosSql("@inCentro_Custo", model.inCentro_Custo)
            };

            // Only an exception counts as a failure. The generated code is not returned to the
            // caller, and model.inCodigo is left unchanged.
            try
            {
                coneccao.SetExecuta(Query.ToString(), listaParemetros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // The message is prefixed with "Erro - " and the exception is not rethrown.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Método para Devolver registos consoante filtros
        /// </summary>
        
        public List<tbFinanceiros_Linhas_Model> DevolveRegistos(int inCodigo, int inLinha, string teCabecalho_Tipo, int inCabecalho_Numero,  string ficheiro)
        {
            // Holds the clause for the current filter. It is reassigned right before each use, so
            // no earlier value carries into a later filter.
            string queryParcial = "";

            // Criação de uma lista de parâmetros
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>();

            // Declaração da query final + query filtros
            string Query = QueryPrincipal(ficheiro);


            // Preenchimento da query com filtros
            // Sem filtros são devolvidos todos os registos

            // Filtro by Codigo
            if (inCodigo > 0)
            {
                // Clauses are qualified with the table name. For example, inCodigo 8 inserts " AND
                // tbFinanceiros_Linhas.inCodigo = @inCodigo " with 8 bound; Replace does not
                // rescan the inserted text, so its own @inCodigo remains as the parameter.
                queryParcial = " AND tbFinanceiros_Linhas.inCodigo = @inCodigo ";
                Query = Query.Replace("@inCodigo", queryParcial);
                listaParemetros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                Query = Query.Replace("@inCodigo", "");
            }

            // Filtro by inLinha
            if (inLinha > 0)
            {
                // A line number of 0 or less means no line filter. With inCodigo 0, inLinha 2,
                // teCabecalho_Tipo "A" and inCabecalho_Numero 15, the code token is blanked and
                // the other three become AND clauses.
                queryParcial = " AND tbFinanceiros_Linhas.inLinha = @inLinha ";
                Query = Query.Replace("@inLinha", queryParcial);
                listaParemetros.Add(new ParametrosSql("@inLinha", inLinha));
            }
            else
            {
                Query = Query.Replace("@inLinha", "");
            }

            // Filtro by teCabecalho_Tipo
            if (!String.IsNullOrEmpty(teCabecalho_Tipo))
            {
                // A null or empty type skips this filter; otherwise the type must match exactly,
                // not as a partial LIKE search.
                queryParcial = " AND tbFinanceiros_Linhas.teCabecalho_Tipo = @teCabecalho_Tipo ";
                Query = Query.Replace("@teCabecalho_Tipo", queryParcial);
                listaParemetros.Add(new ParametrosSql("@teCabecalho_Tipo", teCabecalho_Tipo));
            }
            else
            {
                Query = Query.Replace("@teCabecalho_Tipo", "");
            }

            // Filtro by inCabecalho
            if (inCabecalho_Numero > 0)
            {
                // A header number of 0 or less removes the token. The clauses are joined with AND,
                // so a row is returned only if every active filter holds.
                queryParcial = " AND tbFinanceiros_Linhas.inCabecalho_Numero = @inCabecalho_Numero ";
                Query = Query.Replace("@inCabecalho_Numero", queryParcial);
                listaParemetros.Add(new ParametrosSql("@inCabecalho_Numero", inCabecalho_Numero));
            }
            else
            {
                Query = Query.Replace("@inCabecalho_Numero", "");
            }

            // Only the first table of the DataSet is mapped; when there are no rows the result is
            // an empty list, not null.
            DataSet Dados = coneccao.GetRegistos(Query.ToString(), listaParemetros);
            var lista = Dados.Tables[0].AsEnumerable().Select(tabela => { return new tbFinanceiros_Linhas_Model(tabela); }).ToList();
            return lista;
        }
        
        /// Retorna o próximo ID a ser inserido
        
        public int GetMaxInCodigo()
        {
            // Returns the highest code plus one at the time of the call, and ISNULL makes an empty
            // table give 1. Another insert in between can make this differ from the code the next
            // AdicionaRegisto assigns.
            return int.Parse(coneccao.GetValor(@"SELECT ISNULL(MAX(inCodigo),0) from tbFinanceiros_Linhas")) + 1;
        }


    }
}
