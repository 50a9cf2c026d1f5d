/*
 * Reads and writes vehicle movement rows in tbWeb_Viaturas through one Connection built from the
 * database name given to the constructor. The three list queries load a SQL template from a file,
 * replace its placeholder tokens with either an AND condition or an empty string, run it with the
 * collected parameters, and map each DataRow of the first result table to a Web_Viaturas_Model.
 * Every placeholder a template contains must be replaced before execution, so each query method
 * handles a fixed set of tokens. Inserts and updates build fixed parameterized statements and
 * report failure through an out message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Sql;
using System.Text;
using Model.RotaMais;
using System.IO;

namespace Dal.PelneRex
{
    public class Web_Viatura_Dal
    {
        /// <summary>
        /// Shared by every query and command of this instance.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// The bd value is passed unchanged to Connection; nothing here checks it.
        /// </summary>
        public Web_Viatura_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query Principal em memoria
        /// </summary>
        /// <param name="ficheiro">ficheiro com o sql principal</param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Sql = new StringBuilder();
            
            // Returns the file's whole text unchanged; the caller does all placeholder
            // substitution, so the file must contain the tokens the calling method replaces.
            StreamReader StrdrLeitura = new StreamReader(ficheiro);
            Sql.Append(StrdrLeitura.ReadToEnd());
            StrdrLeitura.Close();

            return Sql.ToString();
        }

        /// <summary>
        /// Devolve a lista de regitos
        /// </summary>
        /// <returns></returns>
        public List<Web_Viaturas_Model> DevolveRegistos(int? pagina, int? numeroRegistos, int inRegisto, Int16 byFilial, int byOperador, string teMatricula, DateTime dataIni, DateTime dataFim, out int totalRegistos, string ficheiro)
        {
            // Holds the current filter fragment; each fragment is added to both the template and
            // the count query so the total matches the filtered rows.
            string parcial = "";
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            string Sql = QueryPrincipal(ficheiro);
            // The count query starts from inRegisto >= 1 so every later fragment can begin with
            // AND.
            string sqlParcial = "Select count(*) from tbWeb_Viaturas where inRegisto >= 1";

            if (inRegisto > 0)
            {
                parcial += " AND tbWeb_Viaturas.inRegisto = @inRegisto ";
                // The placeholder and the SQL parameter share the same name: the token is replaced
                // by a fragment that reintroduces @inRegisto as a real parameter, bound below.
                Sql = Sql.Replace("@inRegisto", parcial);
                sqlParcial += parcial;
                ligacao.Add(new Connection.ParametrosSql("@inRegisto", inRegisto));
            }
            else
                Sql = Sql.Replace("@inRegisto", "");
            // A zero or negative filial, operator or record number means no filter on that column.
            if (byFilial > 0)
            {
                parcial = " AND tbWeb_Viaturas.byFilial = @byFilial ";
                Sql = Sql.Replace("@byFilial", parcial);
                sqlParcial += parcial;
                ligacao.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            }
            else
                Sql = Sql.Replace("@byFilial", "");
            if (byOperador > 0)
            {
                parcial = "   AND tbWeb_Viaturas.byOperador = @byOperador ";
                Sql = Sql.Replace("@byOperador", parcial);
                sqlParcial += parcial;
                ligacao.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }
            else
                Sql = Sql.Replace("@byOperador", "");

            // Null or empty plate means no plate filter.
            if (!String.IsNullOrEmpty(teMatricula))
            {
                parcial = "   AND tbWeb_Viaturas.teMatricula = @teMatricula ";
                Sql = Sql.Replace("@teMatricula", parcial);
                sqlParcial += parcial;
                ligacao.Add(new Connection.ParametrosSql("@teMatricula", teMatricula));
            }

            else
                Sql = Sql.Replace("@teMatricula", "");
			
			// The in-transit condition is never used in this listing, so its token is always
			// removed.
			Sql = Sql.Replace("@transito", "");

            // The date filter applies only when both dates are set. Dates are written into the SQL
            // as yyyy-MM-dd literals, so any time part is dropped; entry is inclusive of dataIni
            // and exit is strictly before dataFim.
            if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                parcial = "  AND tbWeb_Viaturas.dhDataEntrada>='" + dataIni.ToString("yyyy-MM-dd") + "' " +
                          "AND tbWeb_Viaturas.dhDataSaida<'" + dataFim.ToString("yyyy-MM-dd") + "' ";
                Sql = Sql.Replace("@datas", parcial);
                sqlParcial += parcial;
            }
            else
                Sql = Sql.Replace("@datas", "");

            // ORDER BY is appended after the template text, so the template must end where an
            // ORDER BY is valid; OFFSET/FETCH below depends on it.
            Sql = Sql + " ORDER BY tbWeb_Viaturas.InRegisto DESC";
            // Paging needs both values present and positive; otherwise every matching row is
            // returned and totalRegistos is 0.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // pagina is 1-based: for pagina 3 and numeroRegistos 20, skip is 2*20 = 40, so
                // rows 41 to 60 are fetched.
                pagina = pagina - 1;
                int skip = pagina.Value * numeroRegistos.Value;
                Sql = Sql + string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip, numeroRegistos);
                // The count query uses the same parameter list as the main query, so both see the
                // same filters.
                totalRegistos = Int32.Parse(coneccao.GetRegistos(sqlParcial, ligacao).Tables[0].Rows[0].ItemArray[0].ToString());
                // The @paginado token becomes the literal 0 aliased as Total in both branches.
                Sql = Sql.Replace("@paginado", "0 Total");
            }
            else
            {
                totalRegistos = 0;
                Sql = Sql.Replace("@paginado", "0 Total");
            }

            // Only parameters whose fragments were inserted are in ligacao, so the list matches
            // the parameters present in the final SQL.
            var x = (from tabela in coneccao.GetRegistos(Sql, ligacao).Tables[0].AsEnumerable()
                     select new Web_Viaturas_Model(tabela)).ToList();
            return x;
        }
		
		/// <summary>
        /// Devolve a lista de regitos em transito sem km de chega final
        /// </summary>
        /// <returns></returns>
        public List<Web_Viaturas_Model> DevolveRegistosEmTransito(int filial, string ficheiro)
        {
            string parcial = "";
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            string Sql = QueryPrincipal(ficheiro);
			
			// This listing ignores record number, operator, plate and dates, so those tokens are
			// cleared.
			Sql = Sql.Replace("@inRegisto", "");
			
            if (filial > 0)
            {
                parcial = " AND tbWeb_Viaturas.byFilial = @byFilial ";
                Sql = Sql.Replace("@byFilial", parcial);
                ligacao.Add(new Connection.ParametrosSql("@byFilial", filial));
            }
            else
                Sql = Sql.Replace("@byFilial", "");
			
			Sql = Sql.Replace("@byOperador", "");
			Sql = Sql.Replace("@teMatricula", "");
			Sql = Sql.Replace("@datas", "");		
			Sql = Sql.Replace("@paginado", "0 Total");
			
            // When filial > 0, parcial still holds the filial fragment, so @transito receives the
            // filial condition a second time plus inKmFim = 0; with filial <= 0 it receives only
            // inKmFim = 0, meaning rows with no final odometer reading.
            parcial = parcial + " AND tbWeb_Viaturas.inKmFim = 0 ";
            Sql = Sql.Replace("@transito", parcial);

            // No ORDER BY or paging is added, so row order is whatever the template gives.
            var x = (from tabela in coneccao.GetRegistos(Sql, ligacao).Tables[0].AsEnumerable()
                     select new Web_Viaturas_Model(tabela)).ToList();
             return x;
        }
		
		/// <summary>
        /// Devolve a lista de regitos em transito sem km de chega final
        /// </summary>
        /// <returns></returns>
        public List<Web_Viaturas_Model> DevolveRegistosEmTransitobyRota(int filial, int inRota, string ficheiro)
        {
            string parcial = "";
            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>();
            string Sql = QueryPrincipal(ficheiro);
			
            // Uses the tokens @filial and @rota, not those of the other listings, so it needs a
            // template written for it; that template references tbVendas_Cabecalhos in the route
            // condition.
            if (filial > 0)
            {
                parcial = " AND tbWeb_Viaturas.byFilial = @filial ";
                Sql = Sql.Replace("@filial", parcial);
                ligacao.Add(new Connection.ParametrosSql("@filial", filial));
            }
            else
                Sql = Sql.Replace("@filial", "");
            
			// A route of zero or less returns rows for every route.
			if (inRota > 0)
			{
				parcial = " AND tbVendas_Cabecalhos.inRota = @rota ";
				Sql = Sql.Replace("@rota", parcial);
                ligacao.Add(new Connection.ParametrosSql("@rota", inRota));
			}
			else
				Sql = Sql.Replace("@rota", "");

            var x = (from tabela in coneccao.GetRegistos(Sql, ligacao).Tables[0].AsEnumerable()
                     select new Web_Viaturas_Model(tabela)).ToList();
             return x;
        }

        /// <summary>
        /// Adiciona um novo registo
        /// </summary>
        /// <param name="model"> modelo</param>
        /// <param name="saiM">mensagem de erro</param>
        /// <returns></returns>
        public int AdicionaRegisto(Web_Viaturas_Model model, out string saiM)
        {
            // The number actually stored is computed inside the INSERT and read back from OUTPUT
            // at the end of this method.
            int maxinRegisto = GetMaxInRegisto();
            StringBuilder comando = new StringBuilder();

            comando.Append("INSERT INTO tbWeb_Viaturas");
            comando.Append("      (");
            comando.Append("           [inRegisto]");
            comando.Append("\t\t    ,[teMatricula]");
            comando.Append("          ,[dhDataSaida]");
            comando.Append("\t\t    ,[dhDataEntrada]");
            comando.Append("\t\t    ,[byOperador]");
            comando.Append("\t\t    ,[teOperador]");
            comando.Append("\t\t    ,[inTempo]");
            comando.Append("\t\t    ,[inKmInicio]");
            comando.Append("\t\t    ,[inKmFim]");
            comando.Append("\t\t    ,[byFilial]");
            comando.Append("\t\t    ,[teObservacoes_Iniciais]");
            comando.Append("\t\t    ,[teObservacoes_Finais]");
            comando.Append("\t\t    ,[teObservacoes_Resumo]");
            comando.Append("\t\t)");
            comando.Append("      OUTPUT INSERTED.inRegisto VALUES");
            comando.Append("         (");
            // Next number is the current maximum plus one, or 1 on an empty table. UPDLOCK with
            // HOLDLOCK keeps the read's locks until the transaction ends, so a concurrent insert
            // doing the same read waits rather than getting the same maximum.
            comando.Append("           (SELECT ISNULL(MAX(inRegisto),0) + 1 FROM tbWeb_Viaturas WITH (UPDLOCK, HOLDLOCK))");
            comando.Append("\t\t    ,@teMatricula");
            comando.Append("          ,@dhDataSaida");
            comando.Append("\t\t    ,@dhDataEntrada");
            comando.Append("\t\t    ,@byOperador");
            comando.Append("\t\t    ,@teOperador");
            comando.Append("\t\t    ,@inTempo");
            comando.Append("\t\t    ,@inKmInicio");
            comando.Append("\t\t    ,@inKmFim");
            comando.Append("\t\t    ,@byFilial");
            comando.Append("\t\t    ,@teObservacoes_Iniciais");
            comando.Append("\t\t    ,@teObservacoes_Finais");
            comando.Append("\t\t    ,@teObservacoes_Resumo");
            comando.Append("         )");
            // The stored procedure runs in the same batch after the insert, with the table name as
            // argument; the inserted number is still the first result table because OUTPUT returns
            // it before the procedure runs.
            comando.Append("EXEC WebTrataCamposNulls 'tbWeb_Viaturas'");

            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>()
            {
               new Connection.ParametrosSql("@inRegisto", maxinRegisto),
               new Connection.ParametrosSql("@teMatricula", model.teMatricula),
               new Connection.ParametrosSql("@dhDataSaida", model.dhDataSaida),
               new Connection.ParametrosSql("@dhDataEntrada", model.dhDataEntrada),
               new Connection.ParametrosSql("@byOperador", model.byOperador),
               new Connection.ParametrosSql("@teOperador", model.teOperador),
               new Connection.ParametrosSql("@inTempo", model.inTempo),
               new Connection.ParametrosSql("@inKmInicio", model.inKmInicio),
               new Connection.ParametrosSql("@inKmFim", model.inKmFim),
               new Connection.ParametrosSql("@byFilial", model.byFilial),
               new Connection.ParametrosSql("@teObservacoes_Iniciais", model.teObservacoesIniciais),
               new Connection.ParametrosSql("@teObservacoes_Finais", model.teObservacoesFinais),
               new Connection.ParametrosSql("@teObservacoes_Resumo", model.teObservacoes_Resumo)
            };
            try
            {
                // Row 0, column 0 of the first table is the inRegisto from OUTPUT INSERTED.
                maxinRegisto = Convert.ToInt32(coneccao.GetRegistos(comando.ToString(), ligacao).Tables[0].Rows[0][0]);
                saiM = "OK";
                return maxinRegisto;
            }
            catch (Exception ex)
            {
                // On any failure the method returns 0 and the exception text prefixed with Erro; a
                // returned 0 therefore signals failure, since stored numbers start at 1.
                saiM = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Altera um registo
        /// </summary>
        /// <param name="model"> modelo</param>
        /// <param name="saiM">mensagem de erro</param>
        /// <returns></returns>
        public bool AlteraRegisto(Web_Viaturas_Model model, out string saiM)
        {

            StringBuilder comando = new StringBuilder();

            // Every column except inRegisto is overwritten from the model, so the model must carry
            // the full current values, not only the changed ones.
            comando.Append("UPDATE tbWeb_Viaturas");
            comando.Append("\t\t    SET teMatricula = @teMatricula");
            comando.Append("          , dhDataSaida = @dhDataSaida");
            comando.Append("\t\t    , dhDataEntrada=@dhDataEntrada");
            comando.Append("\t\t    , byOperador=@byOperador");
            comando.Append("\t\t    , teOperador=@teOperador");
            comando.Append("\t\t    , inTempo=@inTempo");
            comando.Append("\t\t    , inKmInicio=@inKmInicio");
            comando.Append("\t\t    , inKmFim=@inKmFim");
            comando.Append("\t\t    , byFilial=@byFilial");
            comando.Append("\t\t    , teObservacoes_Iniciais=@teObservacoes_Iniciais");
            comando.Append("\t\t    , teObservacoes_Finais=@teObservacoes_Finais");
            comando.Append("\t\t    , teObservacoes_Resumo=@teObservacoes_Resumo");
            comando.Append("\t\t    WHERE inRegisto=@inRegisto");

            List<Connection.ParametrosSql> ligacao = new List<Connection.ParametrosSql>()
            {
               new Connection.ParametrosSql("@inRegisto", model.inRegisto),
               new Connection.ParametrosSql("@teMatricula", model.teMatricula),
               new Connection.ParametrosSql("@dhDataSaida", model.dhDataSaida),
               new Connection.ParametrosSql("@dhDataEntrada", model.dhDataEntrada),
               new Connection.ParametrosSql("@byOperador", model.byOperador),
               new Connection.ParametrosSql("@teOperador", model.teOperador),
               new Connection.ParametrosSql("@inTempo", model.inTempo),
               new Connection.ParametrosSql("@inKmInicio", model.inKmInicio),
               new Connection.ParametrosSql("@inKmFim", model.inKmFim),
               new Connection.ParametrosSql("@byFilial", model.byFilial),
               new Connection.ParametrosSql("@teObservacoes_Iniciais", model.teObservacoesIniciais),
               new Connection.ParametrosSql("@teObservacoes_Finais", model.teObservacoesFinais),
               new Connection.ParametrosSql("@teObservacoes_Resumo", model.teObservacoes_Resumo)
            };
            try
            {
                // Success here means only that SetExecuta did not throw.
                coneccao.SetExecuta(comando.ToString(), ligacao);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }

        //retorna o proximo numero de registo
        private int GetMaxInRegisto()
        {
            // GetValor returns text, which is parsed and incremented: an empty table gives ISNULL
            // 0, so 1.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inRegisto),0) from tbWeb_Viaturas")) + 1;
        }
        
    }
}
