/*
 * Reads, filters, inserts, updates and deletes rows of the tbFeriados table through a Connection
 * built from the database name given to the constructor. The read methods load a SQL template from
 * a file with QueryPrincipal. They then replace the placeholder tokens @inCodigo, @dhData_Feriado
 * and @teDescricao, each either with an AND clause plus a matching parameter or with nothing, run
 * the result through GetRegistos and map each row of the first result table to a tbFeriados_Model.
 * The write methods use fixed SQL and report the outcome through their return value and the
 * saiMensagem out text instead of throwing. New codes come from GetMaxInCodigo, read in a separate
 * query just before the insert.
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
    public class tbFeriados_Dal
    {
        /// <summary>
        /// Single Connection shared by every method of the instance; it is created once in the
        /// constructor from the bd argument.
        /// </summary>
        private Connection coneccao;
        public tbFeriados_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the template file at path ficheiro; the callers depend on that
        /// text containing the placeholder tokens they replace.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader SR = new StreamReader(ficheiro);
            Query.Append(SR.ReadToEnd());
            SR.Close();
            return Query.ToString();
        }
        /// Método para Devolver registos consoante filtros
        public List<tbFeriados_Model> DevolveRegistos(int inCodigo, DateTime dhData_Feriado, String teDescricao,  string ficheiro)
        {
            // Parameters are added only for the filters that are switched on, so the list matches
            // the clauses actually inserted into the SQL.
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>();
            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));


            // A code of zero or less means no code filter. For example, inCodigo 5 turns the token
            // into an equality clause bound to 5, while 0 simply removes the token.
            if (inCodigo > 0)
            {
                // StringBuilder.Replace changes every occurrence of the token and does not rescan
                // the inserted clause, so the @inCodigo inside the replacement stays in place as
                // the real SQL parameter.
                Query.Replace("@inCodigo", " AND tbFeriados.inCodigo = @inCodigo");
                listaParemetros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                Query.Replace("@inCodigo", "");
            }

            // DateTime.MinValue, the default for an unset date, disables the date filter. Any
            // other date acts as a lower bound, so the query returns holidays on or after that
            // date, not only that day.
            if (dhData_Feriado != DateTime.MinValue)
            {
                  Query.Replace("@dhData_Feriado", " AND tbFeriados.dhData_Feriado >= @dhData_Feriado");
		            listaParemetros.Add(new ParametrosSql("@dhData_Feriado", dhData_Feriado));
		 
            }
            else
            {
                Query.Replace("@dhData_Feriado", "");
            }


            // Null or empty text disables the description filter. Otherwise the SQL builds
            // '%'+value+'%', so a value matches any description containing it, while the value
            // itself is still passed as a parameter.
            if (!String.IsNullOrEmpty(teDescricao))
            {
                Query.Replace("@teDescricao", "   AND tbFeriados.teDescricao like '%'+@teDescricao+'%' ");
                listaParemetros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                Query = Query.Replace("@teDescricao", "");
            }

            // Only the first table of the returned DataSet is read; an empty result gives an empty
            // list, not null.
            DataSet Dados = coneccao.GetRegistos(Query.ToString(), listaParemetros);
            var lista = Dados.Tables[0].AsEnumerable().Select(tabela => { return new tbFeriados_Model(tabela); }).ToList();
            return lista;
        }

        
        /// Devolve os registos que estão dentro das datas de filtro
        public List<tbFeriados_Model> DevolveRegistosIntervaloDatas(DateTime dataInicio, DateTime dataFim,string ficheiro)
        {
            // Uses the same template as DevolveRegistos, but the date token becomes a range. Both
            // bounds set gives an inclusive range, one bound gives an open-ended range, and
            // neither gives no date filter.
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>();
            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));
            
            // Tested first so that the two single-bound branches below run only when exactly one
            // of the dates is set.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                Query.Replace("@dhData_Feriado", " AND tbFeriados.dhData_Feriado >= @dataInicio AND tbFeriados.dhData_Feriado<=@dataFim");
                listaParemetros.Add(new ParametrosSql("@dataInicio", dataInicio));
                listaParemetros.Add(new ParametrosSql("@dataFim", dataFim));
            }
            else if (dataInicio != DateTime.MinValue)
            {
                Query.Replace("@dhData_Feriado", " AND tbFeriados.dhData_Feriado >= @dataInicio");
                listaParemetros.Add(new ParametrosSql("@dataInicio", dataInicio));
            }
            else if (dataFim != DateTime.MinValue)
            {
                Query.Replace("@dhData_Feriado", " AND tbFeriados.dhData_Feriado <= @dataFim");
                listaParemetros.Add(new ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                Query.Replace("@dhData_Feriado", "");
            }
            
            // The code and description tokens are always blanked here because this method never
            // filters on them; a token left in the text would stay in the SQL with no matching
            // parameter.
            Query.Replace("@inCodigo", "");
            Query = Query.Replace("@teDescricao", "");
            
            DataSet Dados = coneccao.GetRegistos(Query.ToString(), listaParemetros);
            var lista = Dados.Tables[0].AsEnumerable().Select(tabela => { return new tbFeriados_Model(tabela); }).ToList();
            return lista;
        }


        
        /// Método para Devolver um registo único
        public tbFeriados_Model DevolveRegistoUnico(DateTime dhData_Feriado,string ficheiro)
        {
            // Looks up one holiday by exact date: only the date token is filled, and it uses an
            // equality test instead of the >= used by DevolveRegistos.
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>();
            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));
            

            // With DateTime.MinValue the date clause is dropped, so no date restriction applies
            // and the first returned row is taken.
            if (dhData_Feriado != DateTime.MinValue)
            {
                Query.Replace("@dhData_Feriado", " AND tbFeriados.dhData_Feriado = @dhData_Feriado");
                listaParemetros.Add(new ParametrosSql("@dhData_Feriado", dhData_Feriado));
            }
            else
            {
                Query.Replace("@dhData_Feriado", "");
            }
 
            DataSet Dados = coneccao.GetRegistos(Query.ToString(), listaParemetros); 
           
            // FirstOrDefault yields the first mapped row, or null when no row comes back, so
            // callers have to check for null.
            var tbFeriados_Model = Dados.Tables[0].AsEnumerable().Select(tabela => { return new tbFeriados_Model(tabela); }).FirstOrDefault(); 
          
            return tbFeriados_Model;
        }
        
        /// Adicionar um tbFeriados
        public int AdicionaRegisto(tbFeriados_Model model, out string saiMensagem)
        {
            
            // saiMensagem has to be assigned on every path; it ends as "OK" on success or as the
            // exception message on failure.
            saiMensagem = "";
            string Query = "";
            // The next code comes from its own query before the INSERT. For example, a highest
            // existing code of 12 gives 13. The code is returned to the caller, not written into
            // model.
            int IdNovo = GetMaxInCodigo();
            
            Query = @"INSERT INTO tbFeriados
          (
              inCodigo 
             ,dhData_Feriado 
             ,teDescricao 
          )
       VALUES
          (
              @inCodigo 
             ,@dhData_Feriado 
             ,@teDescricao 
          )";

            List<ParametrosSql> listaParemetros = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", IdNovo),
                new ParametrosSql("@dhData_Feriado", model.dhData_Feriado),
                new ParametrosSql("@teDescricao", model.teDescricao),
            };

            // Any exception from the database is caught here, and the method returns 0 instead of
            // the code; real codes start at 1, so 0 marks a failure.
            try 
            {
                coneccao.SetExecuta(Query, listaParemetros);
                saiMensagem = "OK";
                return IdNovo;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return 0;
            }
            
        }

        
        /// Alterar um tbFeriados
        public bool AlteraRegisto(tbFeriados_Model model, out string saiMensagem)
        {
            // Starts as "0" and is always overwritten, either with "OK" or with the message
            // prefixed by "Erro - ".
            saiMensagem = "0";
            StringBuilder Query = new StringBuilder();
            // Each appended fragment begins with whitespace, which keeps the SQL keywords apart
            // once the fragments are joined; a fragment without a leading space would merge with
            // the previous word.
            Query.Append("UPDATE tbFeriados");
            Query.Append("      SET");
            Query.Append("		     dhData_Feriado = @dhData_Feriado");
            Query.Append("		    ,teDescricao = @teDescricao");
            Query.Append("      WHERE");
            Query.Append("		        inCodigo = @inCodigo");

            // The row is located by model.inCodigo, and the date and description columns are
            // overwritten with the model's values.
            List<ParametrosSql> listaParemetros = new List<ParametrosSql>()
            {
                    new ParametrosSql("@inCodigo", model.inCodigo),
                    new ParametrosSql("@dhData_Feriado", model.dhData_Feriado),
                    new ParametrosSql("@teDescricao", model.teDescricao),
            };

            try
            {
                coneccao.SetExecuta(Query.ToString(), listaParemetros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {


                saiMensagem = "Erro - " + ex.Message;

                return false;
            }

        }
       
        /// Apagar um tbFeriados
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by code alone. The success text is set whenever SetExecuta does not throw,
            // regardless of how many rows were removed.
            string Query = "DELETE FROM tbFeriados WHERE inCodigo = @inCodigo";

            List<ParametrosSql> listaParemetros = new List<ParametrosSql>() 
            {
                new ParametrosSql("@inCodigo", inCodigo),
            };

            try
            {
                coneccao.SetExecuta(Query,listaParemetros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            { 
                saiMensagem = "Erro - " + ex.Message;
                  return false;
            }
        }


        
        /// Retorna o próximo ID a ser inserido
        
        private int GetMaxInCodigo()
        {
            // ISNULL turns the MAX of an empty table into 0, so the first code is 1. int.Parse
            // expects GetValor to return the number as text and throws on anything else.
            return int.Parse(coneccao.GetValor(@"SELECT ISNULL(MAX(inCodigo),0) from tbFeriados")) + 1;
        }

    }
}
