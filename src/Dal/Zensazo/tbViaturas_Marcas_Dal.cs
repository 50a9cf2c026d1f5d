using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using static Dal.Connection;
using System.IO;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Marcas_Dal
    {
        private Connection coneccao;

        public tbViaturas_Marcas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
       
        /// <summary>
        /// Este método pesquisa e devolve os registos que 
        /// obedecem aos critérios de pesquisa
        /// o argumento numeroPagina dá o número da página
        /// que se pretende visualizar, esta conta-se desde 1
        /// o argumento numeroRegistos especifica o número de 
        /// registos a visualizar por página
        /// Se estes últimos argumentos forem ignorados, ou seja
        /// tiverem valor=0, a pesquisa retorna todos os registos
        /// que obedeçam os restantes critérios especificados
        /// </summary>
        public List<tbViaturas_Marcas_Model> DevolveRegistos(int inCodigo, string teDescricao,
                                                                string ficheiro, int numeroPagina, int numeroRegistos)
        {
            string clausulaWhere = "";
            List<ParametrosSql> Param = new List<ParametrosSql>();
            string q = QueryPrincipal(ficheiro);            

            // Zero or a negative code means no filter on the code.
            if (inCodigo > 0)
            {
                clausulaWhere += " AND tbViaturas_Marcas.inCodigo = @inCodigo";
                q = q.Replace("@inCodigo", clausulaWhere);
                Param.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                q = q.Replace("@inCodigo", "");
            }

            // Blank text means no filter. Otherwise this is a substring match, and % or _ in the
            // text still act as LIKE wildcards.
            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                clausulaWhere += " AND tbViaturas_Marcas.teDescricao like '%' + @teDescricao + '%'";
                q = q.Replace("@teDescricao", clausulaWhere);
                Param.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                q = q.Replace("@teDescricao", "");
            }           

            // Paging needs both values above zero. If either is zero or negative, all matching
            // rows come back.
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                // Pages count from 1 for the caller and from 0 for OFFSET. For example, page 3 at
                // 10 per page skips 20 rows and returns rows 21 to 30.
                numeroPagina = --numeroPagina;
                // This is appended at the very end of the query, so the query file must end with
                // an ORDER BY, which SQL Server requires before OFFSET ... FETCH.
                q = q + " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                Param.Add(new ParametrosSql("@pagina", numeroPagina));
                Param.Add(new ParametrosSql("@numeroRegistos", numeroRegistos));
                // COUNT(*) OVER() is worked out before OFFSET and FETCH, so Total holds all
                // matching rows, not just the page.
                q = q.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Without paging, a constant 0 keeps the Total column in the result.
                q = q.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(q, Param).Tables[0].AsEnumerable()
                            .Select(tabela => new tbViaturas_Marcas_Model(tabela)).ToList();
        }
        


        /// <summary>
        /// Reads the whole query file at the given path on every call. The text holds the
        /// placeholders that DevolveRegistos replaces.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader ficheiroLe = new StreamReader(ficheiro);
            texto.Append(ficheiroLe.ReadToEnd());
            ficheiroLe.Close();
            return texto.ToString();
        }
        /// <summary>
        /// Este método insere uma nova viatura_marca na base de dados, com os dados indicados
        /// no objeto "viatura_Marca". Preenche, ainda, a variavel "saiMensagem" so sucesso ou
        /// insucesso da inserção
        /// Retorna um inteiro com o valor do código com que inseriu a viatura_marca ou 0 
        /// em caso de insucesso
        /// </summary>
        public int NovaViatura_Marca(tbViaturas_Marcas_Model viatura_Marca, out string saiMensagem)
        {
            // This code is read before the insert and outside the try, so a failure in that query
            // throws instead of returning 0.
            int inCodigo = GetMaxInCodigo();
            StringBuilder SQL = new StringBuilder();
            SQL.Append("INSERT INTO tbViaturas_Marcas");
            SQL.Append("      (");
            SQL.Append("           [inCodigo]");
            SQL.Append("		    ,[teDescricao]");
            SQL.Append("          ,[teCodigo_TORNEVAN]");
            SQL.Append("		    ,[teCatalogo]");
            SQL.Append("		)");
            SQL.Append("      VALUES");
            SQL.Append("         (");
            SQL.Append("		        @inCodigo");
            SQL.Append("		       ,@teDescricao");
            SQL.Append("		       ,@teCodigo_TORNEVAN");
            SQL.Append("             ,@teCatalogo");
            SQL.Append("         )");
            // Sent in the same batch right after the insert. The update below does not call it.
            SQL.Append("EXEC WebTrataCamposNulls 'tbViaturas_Marcas'");

            var Param = new List<ParametrosSql>{new ParametrosSql("@inCodigo", inCodigo.ToString()),
                                                new ParametrosSql("@teDescricao", viatura_Marca.teDescricao),
                                                new ParametrosSql("@teCodigo_TORNEVAN", viatura_Marca.teCodigo_TORNEVAN),
                                                new ParametrosSql("@teCatalogo", viatura_Marca.teCatalogo)};

            try
            {
                coneccao.SetExecuta(SQL.ToString(), Param);
                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Este método atualiza os dados de um viatura_marca na base de dados,com os dados indicados
        /// no objeto "viatura_Marca". Preenche, ainda, a variavel "saiMensagem" so sucesso ou
        /// insucesso da alteração
        /// Retorna true  em caso de sucesso ou false em caso de insucesso
        /// </summary>
        public bool AtualizaViatura_Marca(tbViaturas_Marcas_Model viatura_Marca, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder SQL = new StringBuilder();
            // All three text columns are overwritten from the model, whatever values it holds.
            SQL.Append("UPDATE tbViaturas_Marcas");
            SQL.Append("      SET");
            SQL.Append("		    teDescricao = @teDescricao");
            SQL.Append("          ,teCodigo_TORNEVAN = @teCodigo_TORNEVAN");
            SQL.Append("		    ,teCatalogo = @teCatalogo");
            SQL.Append("      WHERE");            
            SQL.Append("		        inCodigo = @inCodigo "); 


            var Param = new List<ParametrosSql>{
                                                new ParametrosSql("@inCodigo", viatura_Marca.inCodigo.ToString()),
                                                new ParametrosSql("@teDescricao", viatura_Marca.teDescricao),
                                                new ParametrosSql("@teCodigo_TORNEVAN", viatura_Marca.teCodigo_TORNEVAN),
                                                new ParametrosSql("@teCatalogo", viatura_Marca.teCatalogo)};

            try
            {
                coneccao.SetExecuta(SQL.ToString(), Param);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        private int GetMaxInCodigo()
        {
            // ISNULL turns an empty table into 0, so the first code is 1. With 41 as the highest
            // code, the next is 42.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Marcas")) + 1;
        }
    }
}
