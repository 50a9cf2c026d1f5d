/*
 * Reads and writes holiday records in the tbFuncionarios_Ferias table through one Connection built
 * from the constructor's connection string. The two listing methods load an SQL template from a
 * file. They replace its placeholder tokens (@inFuncionario, @inCodigo, @dataIni, @dataFim,
 * @loAprovado, @loRejeitado, @offset) with either an AND clause or nothing, and build a matching
 * COUNT query that shares the same parameter list. Each result row becomes a
 * tbFuncionarios_Ferias_Model. Insert, update and delete run fixed parameterized statements, catch
 * any exception, and report through an out message set to "OK" or "Erro - " plus the exception
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Zensazo;

namespace Dal.Zensazo
{
	public class tbFuncionarios_Ferias_Dal
	{

		/// <summary>
		/// Shared by every method of the instance and assigned only in the constructor.
		/// </summary>
		private Connection coneccao;

		/// <summary>
		/// Construtor, abre ligação à BD. Esta função é a primeira dentro da classe a ser chamada para criar a ligação à BD.
		/// </summary>
		/// <param name="bd">ligação à base de dados em string</param>
		public tbFuncionarios_Ferias_Dal(string bd)
		{
			coneccao = new Connection(bd);
		}

		/// <summary>
		/// Returns the whole file text unchanged, used as the SQL template by both listing methods;
		/// a relative path resolves against the process working directory.
		/// </summary>
		internal string QueryPrincipal(string ficheiro)
		{
			StringBuilder sSql = new StringBuilder();
			StreamReader sr = new StreamReader(ficheiro);
			sSql.Append(sr.ReadToEnd());
			sr.Close();
			return sSql.ToString();
		}



		/// <summary>
		/// Builds the filtered list. Every placeholder token must appear in the template, and each
		/// is replaced exactly once. The inserted clause still holds the token's text as a
		/// parameter name, which survives because String.Replace does not rescan its own output and
		/// no later step targets that token again.
		/// </summary>
		public List<tbFuncionarios_Ferias_Model> DevolveRegistos(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos,string ficheiro)
		{
			// The count query gets each filter by appending the same clause and runs with the same
			// parameter list p, so both queries see the same criteria; the join also drops
			// employees marked inactive.
			string sCount = "SELECT COUNT(*) FROM tbFuncionarios_Ferias left join tbFuncionarios on tbFuncionarios.byCodigo = tbFuncionarios_Ferias.inFuncionario  WHERE inCodigo>0 AND tbFuncionarios.loInactivo = 0 " ;
			string sql = "";
			List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();
			string query = QueryPrincipal(ficheiro);
			// A null or non-positive employee id means no employee filter; the token is still
			// removed so the template stays valid SQL.
			if (inFuncionario != null && inFuncionario > 0)
			{
				sql += "   AND tbFuncionarios_Ferias.inFuncionario = @inFuncionario ";
				sCount += sql;
				query = query.Replace("@inFuncionario", sql);
				p.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario.Value));
			}
			else
				query = query.Replace("@inFuncionario", "");
			if (inCodigo > 0)
			{
				sql = "   AND tbFuncionarios_Ferias.inCodigo = @inCodigo ";
				sCount += sql;
				query = query.Replace("@inCodigo", sql);
				p.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
			}
			else
				query = query.Replace("@inCodigo", "");

			// DateTime.MinValue means no lower bound; otherwise only holidays starting on or after
			// dataIni are kept. The end bound below works the same way on dhFim, so together they
			// keep periods lying fully inside the range.
			if (dataIni != DateTime.MinValue)
			{
				sql = "   AND tbFuncionarios_Ferias.dhInicio >= @dataIni ";
				sCount += sql;
				query = query.Replace("@dataIni", sql);
				p.Add(new Connection.ParametrosSql("@dataIni", dataIni));	
			}else
				query = query.Replace("@dataIni", "");

			if (dataFim != DateTime.MinValue)
			{
				sql = "   AND tbFuncionarios_Ferias.dhFim <= @dataFim ";
				sCount += sql;
				query = query.Replace("@dataFim", sql);
				p.Add(new Connection.ParametrosSql("@dataFim", dataFim));
			} else
				query = query.Replace("@dataFim", "");

			// For both flags null means no filter, while false filters for rows where the flag is
			// 0, so false and null give different results.
			if (loAprovado != null)
			{
				sql = "   AND tbFuncionarios_Ferias.loAprovado = @loAprovado ";
				sCount += sql;
				query = query.Replace("@loAprovado", sql);
				p.Add(new Connection.ParametrosSql("@loAprovado", loAprovado));
			} else
				query = query.Replace("@loAprovado", "");

			if (loRejeitado != null)
			{
				sql = "   AND tbFuncionarios_Ferias.loRejeitado = @loRejeitado ";
				sCount += sql;
				query = query.Replace("@loRejeitado", sql);
				p.Add(new Connection.ParametrosSql("@loRejeitado", loRejeitado));
			}else
				query = query.Replace("@loRejeitado", "");

			// totalRegistos stays 0 unless paging is requested with both values positive; only
			// then is the count query executed.
			totalRegistos = 0;
			if (pagina.HasValue && numeroRegistos.HasValue)
				if (pagina > 0 && numeroRegistos > 0)
				{
					// Pages are 1-based: pagina 3 with numeroRegistos 20 skips (3-1)*20 = 40 rows
					// and fetches rows 41 to 60. SQL Server accepts OFFSET/FETCH only after an
					// ORDER BY, so the template must place @offset after one.
					pagina = pagina - 1;
					int numeroRegistosParaSaltar = pagina.Value * numeroRegistos.Value;
					query = query.Replace("@offset", $" OFFSET {numeroRegistosParaSaltar} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
					// The single COUNT(*) cell is converted through its string form before
					// parsing.
					totalRegistos = Int32.Parse(coneccao.GetRegistos(sCount, p).Tables[0].Rows[0].ItemArray[0].ToString());
				}
				else
					query = query.Replace("@offset", "");
			else
				query = query.Replace("@offset", "");


			// Each DataRow of the first result table becomes one model; an empty result gives an
			// empty list.
			return coneccao.GetRegistos(query, p).Tables[0].AsEnumerable().Select(tabela => new tbFuncionarios_Ferias_Model(tabela)).ToList();

		}
 //FUNCAO QUE SERVIRA PARA SABER SE O INTERVALO DE TEMPO ENTRE COMECO E FIM DA FERIAS JA EXISTE
		public List<tbFuncionarios_Ferias_Model> DevolveRegistosExisteFerias(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos, string ficheiro)
		{
			// Same filters and paging as DevolveRegistos, except for the dates: when both are
			// given, a record matches if its period overlaps the requested range at all, not only
			// if it lies inside it.
			string sCount = "SELECT COUNT(*) FROM tbFuncionarios_Ferias left join tbFuncionarios on tbFuncionarios.byCodigo = tbFuncionarios_Ferias.inFuncionario  WHERE inCodigo>0 AND tbFuncionarios.loInactivo = 0 " ;
			string sql = "";
			List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();
			string query = QueryPrincipal(ficheiro);

			if (inFuncionario != null && inFuncionario > 0)
			{
				sql += "   AND tbFuncionarios_Ferias.inFuncionario = @inFuncionario ";
				sCount += sql;
				query = query.Replace("@inFuncionario", sql);
				p.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario.Value));
			}
			else
				query = query.Replace("@inFuncionario", "");
			if (inCodigo > 0)
			{
				sql = "   AND tbFuncionarios_Ferias.inCodigo = @inCodigo ";
				sCount += sql;
				query = query.Replace("@inCodigo", sql);
				p.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
			}
			else
				query = query.Replace("@inCodigo", "");


			// Overlap example: an existing 10 to 20 August against a request of 18 to 25 August
			// gives dhInicio 10 <= 25 and dhFim 20 >= 18, so it matches. If either date is
			// missing, no date filter is applied.
			if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue)
			{
				// The end parameter is named @dataFinal, not @dataFim, so the Replace of the
				// @dataFim token two lines below does not erase it from the inserted clause.
				sql = " AND (tbFuncionarios_Ferias.dhInicio <= @dataFinal AND tbFuncionarios_Ferias.dhFim >= @dataIni)";
				sCount += sql;
				query = query.Replace("@dataIni", sql);
				// The @dataFim token is emptied because both bounds already sit in the clause
				// placed at @dataIni.
				query = query.Replace("@dataFim", "");
				p.Add(new Connection.ParametrosSql("@dataIni", dataIni));	
				p.Add(new Connection.ParametrosSql("@dataFinal", dataFim));
			}
			else
			{
				query = query.Replace("@dataIni", "");
				query = query.Replace("@dataFim", "");
			}




			if (loAprovado != null)
			{
				sql = "   AND tbFuncionarios_Ferias.loAprovado = @loAprovado ";
				sCount += sql;
				query = query.Replace("@loAprovado", sql);
				p.Add(new Connection.ParametrosSql("@loAprovado", loAprovado));
			} else
				query = query.Replace("@loAprovado", "");

			if (loRejeitado != null)
			{
				sql = "   AND tbFuncionarios_Ferias.loRejeitado = @loRejeitado ";
				sCount += sql;
				query = query.Replace("@loRejeitado", sql);
				p.Add(new Connection.ParametrosSql("@loRejeitado", loRejeitado));
			}else
				query = query.Replace("@loRejeitado", "");
			totalRegistos = 0;
			if (pagina.HasValue && numeroRegistos.HasValue)
				if (pagina > 0 && numeroRegistos > 0)
				{
					pagina = pagina - 1;
					int numeroRegistosParaSaltar = pagina.Value * numeroRegistos.Value;
					query = query.Replace("@offset", $" OFFSET {numeroRegistosParaSaltar} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
					totalRegistos = Int32.Parse(coneccao.GetRegistos(sCount, p).Tables[0].Rows[0].ItemArray[0].ToString());
				}
				else
					query = query.Replace("@offset", "");
			else
				query = query.Replace("@offset", "");


			return coneccao.GetRegistos(query, p).Tables[0].AsEnumerable().Select(tabela => new tbFuncionarios_Ferias_Model(tabela)).ToList();

		}







		/// <summary>
		/// Inserts one record and returns its new inCodigo, or 0 with an error message if the
		/// statement throws.
		/// </summary>
		public int InsereRegisto(tbFuncionarios_Ferias_Model model, out string saiMensagem)
		{
			saiMensagem = "0";
			// The key actually stored is computed by the subquery inside the INSERT, and this
			// variable is later overwritten with the value returned by OUTPUT.
			int inCodigo = GetMaxInCodigo();
			StringBuilder sql = new StringBuilder();
			sql.Append("INSERT INTO tbFuncionarios_Ferias");
			sql.Append("      (");
			sql.Append("          inCodigo");
			sql.Append("\t\t    ,inFuncionario");
			sql.Append("          ,inPeriodo");
			sql.Append("\t\t    ,loAlterado");
			sql.Append("\t\t    ,dhInicio");
			sql.Append("\t\t    ,dhFim");
			sql.Append("\t\t    ,inAno");
			sql.Append("\t\t    ,byOperador");
			sql.Append("\t\t    ,teObservacoes");
			sql.Append("\t\t    ,loAprovado");
			sql.Append("\t\t    ,dhData_Inicio_Proposta");
			sql.Append("\t\t    ,dhData_Fim_Proposta");
			sql.Append("\t\t    ,teObservacoesGestor");
			sql.Append("\t\t    ,loRejeitado");
			sql.Append("\t\t    ,dhData_Rejeitado");
			sql.Append("\t\t    ,inUtilizador");
			sql.Append("\t\t    ,dhData_Criacao");
			sql.Append("\t\t)");
			// OUTPUT INSERTED.inCodigo makes the INSERT return the new key as the first result
			// table, read below.
			sql.Append("      OUTPUT INSERTED.inCodigo VALUES");
			sql.Append("         (");
			// UPDLOCK with HOLDLOCK keeps the rows read for MAX locked until the transaction ends,
			// so two concurrent inserts cannot read the same maximum. An empty table yields 0 + 1
			// = 1.
			sql.Append("\t\t        (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbFuncionarios_Ferias WITH (UPDLOCK, HOLDLOCK))");
			sql.Append("\t\t       ,@inFuncionario");
			sql.Append("             ,@inPeriodo");
			sql.Append("\t\t       ,@loAlterado");
			sql.Append("\t\t       ,@dhInicio");
			sql.Append("\t\t       ,@dhFim");
			sql.Append("\t\t       ,@inAno");
			sql.Append("\t\t       ,@byOperador");
			sql.Append("\t\t       ,@teObservacoes");
			sql.Append("\t\t       ,@loAprovado");
			sql.Append("\t\t       ,@dhData_Inicio_Proposta");
			sql.Append("\t\t       ,@dhData_Fim_Proposta");
			sql.Append("\t\t       ,@teObservacoesGestor");
			sql.Append("\t\t       ,@loRejeitado");
			sql.Append("\t\t       ,@dhData_Rejeitado");
			sql.Append("\t\t       ,@inUtilizador");
			sql.Append("\t\t       ,@dhData_Criacao");
			sql.Append("         )");
			// The procedure runs in the same batch after the insert; the key is still read from
			// the first result table, the OUTPUT one.
			sql.Append("EXEC WebTrataCamposNulls 'tbFuncionarios_Ferias'");
						
			
			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
				 new Connection.ParametrosSql("@inCodigo", inCodigo)
				,new Connection.ParametrosSql("@inFuncionario", model.inFuncionario)
				,new Connection.ParametrosSql("@inPeriodo", model.inPeriodo)
				,new Connection.ParametrosSql("@loAlterado", model.loAlterado)
				,new Connection.ParametrosSql("@dhInicio", model.dhInicio)
				,new Connection.ParametrosSql("@dhFim", model.dhFim)
				,new Connection.ParametrosSql("@inAno", model.inAno)
				,new Connection.ParametrosSql("@byOperador", model.byOperador)
				,new Connection.ParametrosSql("@teObservacoes", model.teObservacoes)
				,new Connection.ParametrosSql("@loAprovado", model.loAprovado)
				,new Connection.ParametrosSql("@dhData_Inicio_Proposta", model.dhData_Inicio_Proposta)
				,new Connection.ParametrosSql("@dhData_Fim_Proposta", model.dhData_Fim_Proposta)
				,new Connection.ParametrosSql("@teObservacoesGestor", model.teObservacoesGestor)
				,new Connection.ParametrosSql("@loRejeitado", model.loRejeitado)
				,new Connection.ParametrosSql("@dhData_Rejeitado", model.dhData_Rejeitado)
				,new Connection.ParametrosSql("@inUtilizador", model.inUtilizador)
				,new Connection.ParametrosSql("@dhData_Criacao", model.dhData_Criacao)
			};
			
			try
			{	
				// Rows[0][0] is the OUTPUT value; any exception thrown here gives a 0 return and
				// an "Erro - " message.
				inCodigo = Convert.ToInt32(coneccao.GetRegistos(sql.ToString(), parametros).Tables[0].Rows[0][0]);
				saiMensagem = "OK";
				return inCodigo;
			}
			catch (Exception e)
			{
				saiMensagem = "Erro - "+e.Message;
				return 0;
			}
		}
				
		/// <summary>
		/// Overwrites every listed column of the row whose key is modelo.inCodigo. loAlterado is
		/// always forced to 1 whatever the model holds, and dhData_Criacao is left unchanged.
		/// Returns true whenever SetExecuta does not throw.
		/// </summary>
		public bool AlteraRegisto(tbFuncionarios_Ferias_Model modelo, out string saiMensagem)
		{
			saiMensagem = "0";			
			StringBuilder sql = new StringBuilder();
			sql.Append("UPDATE tbFuncionarios_Ferias                ");
			sql.Append("SET                                           ");
			sql.Append("   inFuncionario = @inFuncionario       ");
			sql.Append("   ,inPeriodo = @inPeriodo            ");
			sql.Append("   ,loAlterado = 1  ");
			sql.Append("   ,dhInicio = @dhInicio            ");
			sql.Append("   ,dhFim = @dhFim                  ");
			sql.Append("   ,inAno = @inAno                  ");
			sql.Append("   ,byOperador = @byOperador                  ");
			sql.Append("   ,teObservacoes = @teObservacoes                  ");
			sql.Append("   ,loAprovado = @loAprovado                  ");
			sql.Append("   ,dhData_Inicio_Proposta = @dhData_Inicio_Proposta                  ");
			sql.Append("   ,dhData_Fim_Proposta = @dhData_Fim_Proposta                  ");
			sql.Append("   ,teObservacoesGestor = @teObservacoesGestor                  ");
			sql.Append("   ,loRejeitado = @loRejeitado                  ");
			sql.Append("   ,dhData_Rejeitado = @dhData_Rejeitado                  ");
			sql.Append("   ,inUtilizador = @inUtilizador                  ");
			sql.Append("WHERE                                         ");
			sql.Append("    inCodigo = @inCodigo                        ");
			
			
			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {				
				new Connection.ParametrosSql("@inCodigo", modelo.inCodigo)
				,new Connection.ParametrosSql("@inFuncionario", modelo.inFuncionario)
				,new Connection.ParametrosSql("@inPeriodo", modelo.inPeriodo)
				,new Connection.ParametrosSql("@dhInicio", modelo.dhInicio)
				,new Connection.ParametrosSql("@dhFim", modelo.dhFim)
				,new Connection.ParametrosSql("@inAno", modelo.inAno)
				,new Connection.ParametrosSql("@byOperador", modelo.byOperador)
				,new Connection.ParametrosSql("@teObservacoes", modelo.teObservacoes)
				,new Connection.ParametrosSql("@loAprovado", modelo.loAprovado)
				,new Connection.ParametrosSql("@dhData_Inicio_Proposta", modelo.dhData_Inicio_Proposta)
				,new Connection.ParametrosSql("@dhData_Fim_Proposta", modelo.dhData_Fim_Proposta)
				,new Connection.ParametrosSql("@teObservacoesGestor", modelo.teObservacoesGestor)
				,new Connection.ParametrosSql("@loRejeitado", modelo.loRejeitado)
				,new Connection.ParametrosSql("@dhData_Rejeitado", modelo.dhData_Rejeitado)
				,new Connection.ParametrosSql("@inUtilizador", modelo.inUtilizador)
				
			};
				
			try
			{
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiMensagem = "OK";
				return true;
			}
			catch (Exception e)
			{
				saiMensagem = "Erro - "+e.Message;
				return false;
			}
		}
		
		/// <summary>
		/// Apaga registo da BD
		/// </summary>
		/// <param name="inCodigo">Código chave do registo a apagar da BD</param>
		/// <param name="saiMensagem">Mensagem de erro ou Ok de tudo certo</param>
		public bool ApagaRegisto(int inCodigo, out string saiMensagem)
		{
			saiMensagem = "0";
			StringBuilder sql = new StringBuilder();
			sql.Append("DELETE FROM tbFuncionarios_Ferias   WHERE inCodigo = @inCodigo");
			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
			parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
			try
			{
				// Success means only that no exception was thrown; this method does not check
				// whether any row had that key.
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiMensagem = "OK";
				return true;
			}
			catch (Exception e)
			{
				saiMensagem = "Erro - "+e.Message;
				return false;
			}
		}

		/// <summary>
		/// Apaga registo da BD confirmando o inFuncionario certo (para evitar apagar um registo errado)
		/// </summary>
		/// <param name="inCodigo">Código chave do registo a apagar da BD</param>
		/// <param name="saiMensagem">Mensagem de erro ou Ok de tudo certo</param>
		public bool ApagaRegistoFuncionario(int inCodigo, int inFuncionario, out string saiMensagem)
		{
			saiMensagem = "0";
			StringBuilder sql = new StringBuilder();
			// Both conditions must hold, so a key belonging to another employee deletes nothing,
			// while the method still returns true if no exception occurs.
			sql.Append("DELETE FROM tbFuncionarios_Ferias WHERE inCodigo = @inCodigo AND inFuncionario = @inFuncionario");
			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
			parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
			parametros.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
			try
			{
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiMensagem = "OK";
				return true;
			}
			catch (Exception e)
			{
				saiMensagem = "Erro - "+e.Message;
				return false;
			}
		}

		private int GetMaxInCodigo()
		{
			// Reads the highest key with NOLOCK, so uncommitted rows count too, and adds 1: a
			// maximum of 41 gives 42, and an empty table gives 0 + 1 = 1. GetValor's result is
			// parsed as text.
			return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbFuncionarios_Ferias(NOLOCK)"))+1;
		}
	}
}
