/*
 * Reads and writes rows of the tbCCCliHistorico table through one Connection object, which is
 * built once per instance from the database argument. The query methods load a SQL template from a
 * file. They swap each placeholder token (@inCliente, @byFilial, @teDocTipo, @dataInicio,
 * @dataFim, @paginado) for either a filter fragment with its parameter or nothing, may append SQL
 * Server paging, and map every row of the first result table to a model. The two insert methods
 * each send one parameterised INSERT: the first picks inOrdem itself through GetMaxInCodigo and
 * retries on key violations, and the second leaves that column out. DevolveAcumulados sums moTotal
 * per document type with its SQL written inline.
 */
using System.Data.SqlClient;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;


namespace Dal.Zensazo
{
	/// <summary>
	/// No state is kept between calls apart from the connection field: every query text and
	/// parameter list is built locally inside each method.
	/// </summary>
	public class tbCCCliHistorico_Dal
	{
		/// <summary>
		/// Shared by every method. Created once in the constructor and never reassigned or closed
		/// anywhere in this class.
		/// </summary>
		Connection coneccao;

		//adiciona string de coneccao a abrir a base de dados
		public tbCCCliHistorico_Dal(string bd)
		{
			// The same Connection instance then serves every query and insert made through this
			// object.
			coneccao = new Connection(bd);
		}

		/// <summary>
		/// Returns the whole text of the file at the given path, unchanged. The query methods treat
		/// that text as a template and replace its placeholder tokens. A missing or unreadable path
		/// throws from the StreamReader, and this method does not catch it, so the exception
		/// reaches whoever called DevolveRegistos, DevolveRegistosEntidade or DevolveRegistoUnico.
		/// </summary>
		internal string QueryPrincipal(string ficheiro)
		{

			StringBuilder query = new StringBuilder();
			// StreamReader detects the encoding from a byte order mark and otherwise reads the
			// file as UTF-8.
			using (StreamReader objReader = new StreamReader(ficheiro))
			{
				query.Append(objReader.ReadToEnd());
				// The text is already copied into the builder at this point, so closing here
				// before the using block disposes the reader does not affect the returned string.
				objReader.Close();

				return query.ToString();
			}
		}


		/// <summary>
		/// Metodos de manipular registos da tabela tbCCCliHistorico
		/// </summary>
		/// <param name="inCliente"></param>
		/// <param name="tiposDoc"></param>
		/// <param name="dataInicio"></param>
		/// <param name="dataFim"></param>
		/// <param name="idFilial"></param>
		/// <param name="pagina"></param>
		/// <param name="numeroRegistos"></param>
		/// <param name="ficheiro"></param>
		/// <returns></returns>
		public List<tbCCCliHistorico_Model> DevolveRegistos(int inCliente, List<string> tiposDoc
			, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiro)
		{
			// Each placeholder is replaced exactly once, either with an AND fragment or with an
			// empty string. String.Replace does nothing when a token is absent, so a template
			// lacking one of them simply loses that filter. queryFinal is reused as scratch text
			// for each fragment in turn.
			string queryFinal = "";
			var parametros = new List<Connection.ParametrosSql>();
			var query = QueryPrincipal(ficheiro);

			// The inserted fragment reintroduces @inCliente, this time as a real SQL parameter.
			// Replace does not rescan the text it inserted, and no later Replace targets this
			// token, so the parameter survives into the final SQL. An id of zero or less means no
			// client filter.
			if (inCliente > 0)
			{
				queryFinal = "   AND tbCCCliHistorico.inCliente = @inCliente ";
				query = query.Replace("@inCliente", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@inCliente", inCliente));
			}
			else
				query = query.Replace("@inCliente", "");

			// Same pattern for the branch column: an idFilial of zero or less removes the
			// condition entirely.
			if (idFilial > 0)
			{
				queryFinal = "   AND tbCCCliHistorico.byFilial = @byFilial ";
				query = query.Replace("@byFilial", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@byFilial", idFilial));
			}
			else
				query = query.Replace("@byFilial", "");

			// tiposDoc must not be null, because Any throws on a null source. An empty list drops
			// the document-type filter.
			if (tiposDoc.Any())
			{
				queryFinal = " AND tbCCCliHistorico.teDocTipo IN (";

				StringBuilder str = new StringBuilder();
				str.Append(queryFinal);
				int indice = 0;
				foreach (var item in tiposDoc)
				{
					// Each type gets its own numbered parameter. For two entries the builder holds
					// " AND tbCCCliHistorico.teDocTipo IN (@tipoDoc0,@tipoDoc1," and the next
					// steps cut the trailing comma and close the parenthesis.
					str.Append($"@tipoDoc{indice},");
					parametros.Add(new Connection.ParametrosSql($"@tipoDoc{indice}", item));
					indice++;
				}

				queryFinal = str.ToString();
				// Cutting the last character is correct only because the loop ran at least once
				// and the last character is a comma; the Any check above guarantees that.
				queryFinal = queryFinal.Substring(0, queryFinal.Length - 1) + ") ";
				query = query.Replace("@teDocTipo", queryFinal);
			}
			else
				query = query.Replace("@teDocTipo", "");

			// A null date and DateTime.MinValue both count as no lower bound. A given bound is
			// inclusive.
			if (dataInicio != null && dataInicio != DateTime.MinValue)
			{
				queryFinal = "   AND tbCCCliHistorico.dhDatEmissao >= @dataInicio ";
				query = query.Replace("@dataInicio", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
			}
			else
				query = query.Replace("@dataInicio", "");

			// Upper bound on dhDatEmissao, also inclusive, with the same null and MinValue rule as
			// the lower bound.
			if (dataFim != null && dataFim != DateTime.MinValue)
			{
				queryFinal = "   AND tbCCCliHistorico.dhDatEmissao <= @dataFim ";
				query = query.Replace("@dataFim", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
			}
			else
				query = query.Replace("@dataFim", "");

			// Comparisons on the nullable ints are false when either value is null, so paging
			// happens only when both are positive. pagina is one-based: page 3 with numeroRegistos
			// 20 becomes 2, skip is 40, and the suffix returns rows 41 to 60.
			if (pagina > 0 && numeroRegistos > 0)
			{
				pagina = (pagina ?? 0) - 1;
				var skip = (pagina ?? 0) * (numeroRegistos ?? 0);
				// The suffix goes after the template's last line, so the template has to end with
				// an ORDER BY clause, which SQL Server requires before OFFSET and FETCH.
				query = query + $" OFFSET {skip} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
				// COUNT(*) OVER() is evaluated before OFFSET/FETCH trims the rows, so each
				// returned row carries the total number of matches rather than the page size.
				// Unpaged calls get a constant 0 in the Total column instead.
				query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
			}
			else
				query = query.Replace("@paginado", "0 Total");

			// Only the first table of the result is read, and each DataRow is passed to the
			// model's constructor for column mapping. No matching rows gives an empty list.
			var tabela = coneccao.GetRegistos(query, parametros).Tables[0];
			return tabela.AsEnumerable().Select(linha => new tbCCCliHistorico_Model(linha))
				.ToList();

		}
		public List<tbCCCliHistorico_Model> DevolveRegistosEntidade(int inEntidade, List<string> tiposDoc
			, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiro)
		{
			string queryFinal = "";
			var parametros = new List<Connection.ParametrosSql>();
			var query = QueryPrincipal(ficheiro);

			if (inEntidade > 0)
			{
				// Only the column differs: the inEntidade value is bound to the parameter named
				// @inCliente.
				queryFinal = "   AND tbCCCliHistorico.inEntidade = @inCliente ";
				query = query.Replace("@inCliente", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@inCliente", inEntidade));
			}
			else
				query = query.Replace("@inCliente", "");

			if (idFilial > 0)
			{
				queryFinal = "   AND tbCCCliHistorico.byFilial = @byFilial ";
				query = query.Replace("@byFilial", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@byFilial", idFilial));
			}
			else
				query = query.Replace("@byFilial", "");

			// Builds one numbered @tipoDocN parameter per entry, as in DevolveRegistos. A null
			// list throws in Any, and an empty list removes the filter.
			if (tiposDoc.Any())
			{
				queryFinal = " AND tbCCCliHistorico.teDocTipo IN (";

				StringBuilder str = new StringBuilder();
				str.Append(queryFinal);
				int indice = 0;
				foreach (var item in tiposDoc)
				{
					str.Append($"@tipoDoc{indice},");
					parametros.Add(new Connection.ParametrosSql($"@tipoDoc{indice}", item));
					indice++;
				}

				queryFinal = str.ToString();
				queryFinal = queryFinal.Substring(0, queryFinal.Length - 1) + ") ";
				query = query.Replace("@teDocTipo", queryFinal);
			}
			else
				query = query.Replace("@teDocTipo", "");

			// A null date or DateTime.MinValue means no lower bound, as in DevolveRegistos.
			if (dataInicio != null && dataInicio != DateTime.MinValue)
			{
				queryFinal = "   AND tbCCCliHistorico.dhDatEmissao >= @dataInicio ";
				query = query.Replace("@dataInicio", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
			}
			else
				query = query.Replace("@dataInicio", "");

			if (dataFim != null && dataFim != DateTime.MinValue)
			{
				queryFinal = "   AND tbCCCliHistorico.dhDatEmissao <= @dataFim ";
				query = query.Replace("@dataFim", queryFinal);
				parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
			}
			else
				query = query.Replace("@dataFim", "");

			// Same one-based paging arithmetic: page 1 gives OFFSET 0, and Total then carries the
			// full match count on every row.
			if (pagina > 0 && numeroRegistos > 0)
			{
				pagina = (pagina ?? 0) - 1;
				var skip = (pagina ?? 0) * (numeroRegistos ?? 0);
				query = query + $" OFFSET {skip} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
				query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
			}
			else
				query = query.Replace("@paginado", "0 Total");

			var tabela = coneccao.GetRegistos(query, parametros).Tables[0];
			return tabela.AsEnumerable().Select(linha => new tbCCCliHistorico_Model(linha))
				.ToList();

		}

		public List<tbCCCliHistorico_Model> DevolveRegistoUnico(int inDocumento_Numero, string teDocumento_Tipo, string ficheiro)
		{
			string queryFinal = "";
			var parametros = new List<Connection.ParametrosSql>();
			var query = QueryPrincipal(ficheiro);

			if (inDocumento_Numero > 0)
				queryFinal += $" AND tbCCCliHistorico.inDocNumero = {inDocumento_Numero} ";

			if (!string.IsNullOrEmpty(teDocumento_Tipo))
			{
				// Appended after the number condition. With number 7 and a type, the slot receives
				// " AND tbCCCliHistorico.inDocNumero = 7  AND tbCCCliHistorico.teDocTipo =
				// @tipoDocumento ".
				queryFinal = queryFinal + " AND tbCCCliHistorico.teDocTipo = @tipoDocumento ";
				parametros.Add(new Connection.ParametrosSql("@tipoDocumento", teDocumento_Tipo));
			}

			query = query.Replace("@inCliente", queryFinal);
			query = query.Replace("@byFilial", "");
			query = query.Replace("@teDocTipo", "");
			query = query.Replace("@dataInicio", "");
			query = query.Replace("@dataFim", "");
			// No OFFSET suffix is ever added here, so the Total column is always the constant 0.
			query = query.Replace("@paginado", "0 Total");

			var tabela = coneccao.GetRegistos(query, parametros).Tables[0];
			return tabela.AsEnumerable().Select(linha => new tbCCCliHistorico_Model(linha))
				.ToList();
		}
		/// <summary>
		/// Inserts the model as a new row, choosing inOrdem as one more than the current maximum.
		/// It overwrites model.inOrdem, so after a successful insert the caller's object holds the
		/// stored value. It returns true with saiMensagem set to "OK", or false with the error
		/// text.
		/// </summary>
		public bool AdicionaRegisto(tbCCCliHistorico_Model model, out string saiMensagem)
		{

			while (true)
			{
				// Recomputed on every pass of the loop. If another insert took the same number
				// between this read and the INSERT, the constraint violation caught below sends
				// control back here to read a fresh maximum.
				model.inOrdem = GetMaxInCodigo();
				StringBuilder query = new StringBuilder();

				#region Query

				// The column list and the VALUES list each hold 55 entries and must stay in the
				// same order, because SQL Server pairs them by position. The parameter list
				// further down is matched by name instead.
				query.Append(" INSERT INTO tbCCCliHistorico");
				query.Append(" (");
				query.Append(" 		    teDocTipo");
				query.Append(" 		    ,inDocNumero");
				query.Append(" 		    ,teDocNumExterno");
				query.Append(" 		    ,dhDatEmissao");
				query.Append(" 		    ,dhDatVencimento");
				query.Append(" 		    ,byConPagamento");
				query.Append(" 		    ,inCliente");
				query.Append(" 		    ,inEntidade");
				query.Append(" 		    ,teDescricao");
				query.Append(" 		    ,byFuncionario");
				query.Append(" 		    ,inViatura");
				query.Append(" 		    ,byRubrica");
				query.Append(" 		    ,meImprimir");
				query.Append(" 		    ,moCredito");
				query.Append(" 		    ,moDebito");
				query.Append(" 		    ,moBruto");
				query.Append(" 		    ,moLiquido");
				query.Append(" 		    ,loDesLiquido");
				query.Append(" 		    ,nuDesPercentagem");
				query.Append(" 		    ,moDesValor");
				query.Append(" 		    ,moTotal");
				query.Append(" 		    ,moValPago");
				query.Append(" 		    ,moValor_Letras");
				query.Append(" 		    ,loLiquidacao");
				query.Append(" 		    ,loLiquidado");
				query.Append(" 		    ,inOrdem");
				query.Append(" 		    ,loLetras");
				query.Append(" 		    ,teLetTipo");
				query.Append(" 		    ,inLetNumero");
				query.Append(" 		    ,teLetConta");
				query.Append(" 		    ,byLetSeccao");
				query.Append(" 		    ,byOperador_Numero");
				query.Append(" 		    ,teOperador_Chave");
				query.Append(" 		    ,teOperador_Nome");
				query.Append(" 		    ,teValor_Extenso");
				query.Append(" 		    ,teComplementar_Tipo");
				query.Append(" 		    ,inComplementar_Numero");
				query.Append(" 		    ,teContrapartida_Tipo");
				query.Append(" 		    ,inContrapartida_Numero");
				query.Append(" 		    ,dhData_Liquidacao");
				query.Append(" 		    ,inTesouraria_Numero");
				query.Append(" 		    ,byFilial");
				query.Append(" 		    ,dhData_Execucao");
				query.Append(" 		    ,loMensagem_Imprime");
				query.Append(" 		    ,moRetencao");
				query.Append(" 		    ,teDocumento_Fornecedor");
				query.Append(" 		    ,inExportacao");
				query.Append(" 		    ,loPredatados");
				query.Append(" 		    ,loInapto");
				query.Append(" 		    ,byTipo");
				query.Append(" 		    ,inMoeda");
				query.Append(" 		    ,nuCambio");
				query.Append(" 		    ,teCodigo_Unico");
				query.Append(" 		    ,dhData_Transferencia");
				query.Append(" 		    ,nuPontos_Usados");
				query.Append(" )");
				query.Append(" VALUES");
				query.Append(" (");
				query.Append(" 		    @teDocTipo");
				query.Append(" 		    ,@inDocNumero");
				query.Append(" 		    ,@teDocNumExterno");
				query.Append(" 		    ,@dhDatEmissao");
				query.Append(" 		    ,@dhDatVencimento");
				query.Append(" 		    ,@byConPagamento");
				query.Append(" 		    ,@inCliente");
				query.Append(" 		    ,@inEntidade");
				query.Append(" 		    ,@teDescricao");
				query.Append(" 		    ,@byFuncionario");
				query.Append(" 		    ,@inViatura");
				query.Append(" 		    ,@byRubrica");
				query.Append(" 		    ,@meImprimir");
				query.Append(" 		    ,@moCredito");
				query.Append(" 		    ,@moDebito");
				query.Append(" 		    ,@moBruto");
				query.Append(" 		    ,@moLiquido");
				query.Append(" 		    ,@loDesLiquido");
				query.Append(" 		    ,@nuDesPercentagem");
				query.Append(" 		    ,@moDesValor");
				query.Append(" 		    ,@moTotal");
				query.Append(" 		    ,@moValPago");
				query.Append(" 		    ,@moValor_Letras");
				query.Append(" 		    ,@loLiquidacao");
				query.Append(" 		    ,@loLiquidado");
				query.Append(" 		    ,@inOrdem");
				query.Append(" 		    ,@loLetras");
				query.Append(" 		    ,@teLetTipo");
				query.Append(" 		    ,@inLetNumero");
				query.Append(" 		    ,@teLetConta");
				query.Append(" 		    ,@byLetSeccao");
				query.Append(" 		    ,@byOperador_Numero");
				query.Append(" 		    ,@teOperador_Chave");
				query.Append(" 		    ,@teOperador_Nome");
				query.Append(" 		    ,@teValor_Extenso");
				query.Append(" 		    ,@teComplementar_Tipo");
				query.Append(" 		    ,@inComplementar_Numero");
				query.Append(" 		    ,@teContrapartida_Tipo");
				query.Append(" 		    ,@inContrapartida_Numero");
				query.Append(" 		    ,@dhData_Liquidacao");
				query.Append(" 		    ,@inTesouraria_Numero");
				query.Append(" 		    ,@byFilial");
				query.Append(" 		    ,@dhData_Execucao");
				query.Append(" 		    ,@loMensagem_Imprime");
				query.Append(" 		    ,@moRetencao");
				query.Append(" 		    ,@teDocumento_Fornecedor");
				query.Append(" 		    ,@inExportacao");
				query.Append(" 		    ,@loPredatados");
				query.Append(" 		    ,@loInapto");
				query.Append(" 		    ,@byTipo");
				query.Append(" 		    ,@inMoeda");
				query.Append(" 		    ,@nuCambio");
				query.Append(" 		    ,@teCodigo_Unico");
				query.Append(" 		    ,@dhData_Transferencia");
				query.Append(" 		    ,@nuPontos_Usados");
				query.Append(" )");

				#endregion

				// Parameter names must match the @ tokens in VALUES. @nuPontos_Usados is fed from
				// the model property nuPontosUsados, which has no underscore.
				var parametros = new List<Connection.ParametrosSql>();
				parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
				parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
				parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
				parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
				parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
				parametros.Add(new Connection.ParametrosSql("@byConPagamento", model.byConPagamento));
				parametros.Add(new Connection.ParametrosSql("@inCliente", model.inCliente));
				parametros.Add(new Connection.ParametrosSql("@inEntidade", model.inEntidade));
				parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
				parametros.Add(new Connection.ParametrosSql("@byFuncionario", model.byFuncionario));
				parametros.Add(new Connection.ParametrosSql("@inViatura", model.inViatura));
				parametros.Add(new Connection.ParametrosSql("@byRubrica", model.byRubrica));
				parametros.Add(new Connection.ParametrosSql("@meImprimir", model.meImprimir));
				parametros.Add(new Connection.ParametrosSql("@moCredito", model.moCredito));
				parametros.Add(new Connection.ParametrosSql("@moDebito", model.moDebito));
				parametros.Add(new Connection.ParametrosSql("@moBruto", model.moBruto));
				parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
				parametros.Add(new Connection.ParametrosSql("@loDesLiquido", model.loDesLiquido));
				parametros.Add(new Connection.ParametrosSql("@nuDesPercentagem", model.nuDesPercentagem));
				parametros.Add(new Connection.ParametrosSql("@moDesValor", model.moDesValor));
				parametros.Add(new Connection.ParametrosSql("@moTotal", model.moTotal));
				parametros.Add(new Connection.ParametrosSql("@moValPago", model.moValPago));
				parametros.Add(new Connection.ParametrosSql("@moValor_Letras", model.moValor_Letras));
				parametros.Add(new Connection.ParametrosSql("@loLiquidacao", model.loLiquidacao));
				parametros.Add(new Connection.ParametrosSql("@loLiquidado", model.loLiquidado));
				parametros.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem));
				parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
				parametros.Add(new Connection.ParametrosSql("@teLetTipo", model.teLetTipo));
				parametros.Add(new Connection.ParametrosSql("@inLetNumero", model.inLetNumero));
				parametros.Add(new Connection.ParametrosSql("@teLetConta", model.teLetConta));
				parametros.Add(new Connection.ParametrosSql("@byLetSeccao", model.byLetSeccao));
				parametros.Add(new Connection.ParametrosSql("@byOperador_Numero", model.byOperador_Numero));
				parametros.Add(new Connection.ParametrosSql("@teOperador_Chave", model.teOperador_Chave));
				parametros.Add(new Connection.ParametrosSql("@teOperador_Nome", model.teOperador_Nome));
				parametros.Add(new Connection.ParametrosSql("@teValor_Extenso", model.teValor_Extenso));
				parametros.Add(new Connection.ParametrosSql("@teComplementar_Tipo", model.teComplementar_Tipo));
				parametros.Add(new Connection.ParametrosSql("@inComplementar_Numero", model.inComplementar_Numero));
				parametros.Add(new Connection.ParametrosSql("@teContrapartida_Tipo", model.teContrapartida_Tipo));
				parametros.Add(new Connection.ParametrosSql("@inContrapartida_Numero", model.inContrapartida_Numero));
				parametros.Add(new Connection.ParametrosSql("@dhData_Liquidacao", model.dhData_Liquidacao));
				parametros.Add(new Connection.ParametrosSql("@inTesouraria_Numero", model.inTesouraria_Numero));
				parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
				parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
				parametros.Add(new Connection.ParametrosSql("@loMensagem_Imprime", model.loMensagem_Imprime));
				parametros.Add(new Connection.ParametrosSql("@moRetencao", model.moRetencao));
				parametros.Add(new Connection.ParametrosSql("@teDocumento_Fornecedor", model.teDocumento_Fornecedor));
				parametros.Add(new Connection.ParametrosSql("@inExportacao", model.inExportacao));
				parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
				parametros.Add(new Connection.ParametrosSql("@loInapto", model.loInapto));
				parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
				parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
				parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
				parametros.Add(new Connection.ParametrosSql("@teCodigo_Unico", model.teCodigo_Unico));
				parametros.Add(new Connection.ParametrosSql("@dhData_Transferencia", model.dhData_Transferencia));
				parametros.Add(new Connection.ParametrosSql("@nuPontos_Usados", model.nuPontosUsados));

				try
				{
					coneccao.SetExecuta(query.ToString(), parametros);
					saiMensagem = "OK";
					return true;
				}
				catch (SqlException e)
				{
					// SQL Server error 2627 is a PRIMARY KEY or UNIQUE constraint violation. The
					// loop retries after any such violation, whichever constraint raised it, with
					// a newly computed inOrdem. Any other SQL error ends the loop and returns the
					// server message with no prefix.
					if (e.Number == 2627)
						continue;
					else
					{
						saiMensagem = e.Message;
						return false;
					}
				}
				catch (Exception e)
				{
					// Failures that are not SqlException get the "Erro - " prefix, so the message
					// format depends on the kind of failure.
					saiMensagem = "Erro - " + e.Message;
					return false;
				}
			}
		}

		/// <summary>
		/// Same INSERT as AdicionaRegisto but without the inOrdem column and parameter, and with a
		/// single attempt. model.inOrdem is neither read nor changed, and the stored inOrdem is
		/// whatever the table assigns when the column is omitted. Every failure, including a key
		/// violation, returns false with "Erro - " before the message.
		/// </summary>
		public bool AdicionaRegistoV2(tbCCCliHistorico_Model model, out string saiMensagem)
		{

			StringBuilder query = new StringBuilder();

			#region Query

			// 54 columns and 54 VALUES entries, in matching order, which is the AdicionaRegisto
			// list without inOrdem.
			query.Append(" INSERT INTO tbCCCliHistorico");
			query.Append(" (");
			query.Append(" 		    teDocTipo");
			query.Append(" 		    ,inDocNumero");
			query.Append(" 		    ,teDocNumExterno");
			query.Append(" 		    ,dhDatEmissao");
			query.Append(" 		    ,dhDatVencimento");
			query.Append(" 		    ,byConPagamento");
			query.Append(" 		    ,inCliente");
			query.Append(" 		    ,inEntidade");
			query.Append(" 		    ,teDescricao");
			query.Append(" 		    ,byFuncionario");
			query.Append(" 		    ,inViatura");
			query.Append(" 		    ,byRubrica");
			query.Append(" 		    ,meImprimir");
			query.Append(" 		    ,moCredito");
			query.Append(" 		    ,moDebito");
			query.Append(" 		    ,moBruto");
			query.Append(" 		    ,moLiquido");
			query.Append(" 		    ,loDesLiquido");
			query.Append(" 		    ,nuDesPercentagem");
			query.Append(" 		    ,moDesValor");
			query.Append(" 		    ,moTotal");
			query.Append(" 		    ,moValPago");
			query.Append(" 		    ,moValor_Letras");
			query.Append(" 		    ,loLiquidacao");
			query.Append(" 		    ,loLiquidado");
			query.Append(" 		    ,loLetras");
			query.Append(" 		    ,teLetTipo");
			query.Append(" 		    ,inLetNumero");
			query.Append(" 		    ,teLetConta");
			query.Append(" 		    ,byLetSeccao");
			query.Append(" 		    ,byOperador_Numero");
			query.Append(" 		    ,teOperador_Chave");
			query.Append(" 		    ,teOperador_Nome");
			query.Append(" 		    ,teValor_Extenso");
			query.Append(" 		    ,teComplementar_Tipo");
			query.Append(" 		    ,inComplementar_Numero");
			query.Append(" 		    ,teContrapartida_Tipo");
			query.Append(" 		    ,inContrapartida_Numero");
			query.Append(" 		    ,dhData_Liquidacao");
			query.Append(" 		    ,inTesouraria_Numero");
			query.Append(" 		    ,byFilial");
			query.Append(" 		    ,dhData_Execucao");
			query.Append(" 		    ,loMensagem_Imprime");
			query.Append(" 		    ,moRetencao");
			query.Append(" 		    ,teDocumento_Fornecedor");
			query.Append(" 		    ,inExportacao");
			query.Append(" 		    ,loPredatados");
			query.Append(" 		    ,loInapto");
			query.Append(" 		    ,byTipo");
			query.Append(" 		    ,inMoeda");
			query.Append(" 		    ,nuCambio");
			query.Append(" 		    ,teCodigo_Unico");
			query.Append(" 		    ,dhData_Transferencia");
			query.Append(" 		    ,nuPontos_Usados");
			query.Append(" )");
			query.Append(" VALUES");
			query.Append(" (");
			query.Append(" 		    @teDocTipo");
			query.Append(" 		    ,@inDocNumero");
			query.Append(" 		    ,@teDocNumExterno");
			query.Append(" 		    ,@dhDatEmissao");
			query.Append(" 		    ,@dhDatVencimento");
			query.Append(" 		    ,@byConPagamento");
			query.Append(" 		    ,@inCliente");
			query.Append(" 		    ,@inEntidade");
			query.Append(" 		    ,@teDescricao");
			query.Append(" 		    ,@byFuncionario");
			query.Append(" 		    ,@inViatura");
			query.Append(" 		    ,@byRubrica");
			query.Append(" 		    ,@meImprimir");
			query.Append(" 		    ,@moCredito");
			query.Append(" 		    ,@moDebito");
			query.Append(" 		    ,@moBruto");
			query.Append(" 		    ,@moLiquido");
			query.Append(" 		    ,@loDesLiquido");
			query.Append(" 		    ,@nuDesPercentagem");
			query.Append(" 		    ,@moDesValor");
			query.Append(" 		    ,@moTotal");
			query.Append(" 		    ,@moValPago");
			query.Append(" 		    ,@moValor_Letras");
			query.Append(" 		    ,@loLiquidacao");
			query.Append(" 		    ,@loLiquidado");
			query.Append(" 		    ,@loLetras");
			query.Append(" 		    ,@teLetTipo");
			query.Append(" 		    ,@inLetNumero");
			query.Append(" 		    ,@teLetConta");
			query.Append(" 		    ,@byLetSeccao");
			query.Append(" 		    ,@byOperador_Numero");
			query.Append(" 		    ,@teOperador_Chave");
			query.Append(" 		    ,@teOperador_Nome");
			query.Append(" 		    ,@teValor_Extenso");
			query.Append(" 		    ,@teComplementar_Tipo");
			query.Append(" 		    ,@inComplementar_Numero");
			query.Append(" 		    ,@teContrapartida_Tipo");
			query.Append(" 		    ,@inContrapartida_Numero");
			query.Append(" 		    ,@dhData_Liquidacao");
			query.Append(" 		    ,@inTesouraria_Numero");
			query.Append(" 		    ,@byFilial");
			query.Append(" 		    ,@dhData_Execucao");
			query.Append(" 		    ,@loMensagem_Imprime");
			query.Append(" 		    ,@moRetencao");
			query.Append(" 		    ,@teDocumento_Fornecedor");
			query.Append(" 		    ,@inExportacao");
			query.Append(" 		    ,@loPredatados");
			query.Append(" 		    ,@loInapto");
			query.Append(" 		    ,@byTipo");
			query.Append(" 		    ,@inMoeda");
			query.Append(" 		    ,@nuCambio");
			query.Append(" 		    ,@teCodigo_Unico");
			query.Append(" 		    ,@dhData_Transferencia");
			query.Append(" 		    ,@nuPontos_Usados");
			query.Append(" )");

			#endregion

			// Names must match the VALUES tokens above. As in AdicionaRegisto, @nuPontos_Usados
			// reads the model property nuPontosUsados.
			var parametros = new List<Connection.ParametrosSql>();
			parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
			parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
			parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
			parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
			parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
			parametros.Add(new Connection.ParametrosSql("@byConPagamento", model.byConPagamento));
			parametros.Add(new Connection.ParametrosSql("@inCliente", model.inCliente));
			parametros.Add(new Connection.ParametrosSql("@inEntidade", model.inEntidade));
			parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
			parametros.Add(new Connection.ParametrosSql("@byFuncionario", model.byFuncionario));
			parametros.Add(new Connection.ParametrosSql("@inViatura", model.inViatura));
			parametros.Add(new Connection.ParametrosSql("@byRubrica", model.byRubrica));
			parametros.Add(new Connection.ParametrosSql("@meImprimir", model.meImprimir));
			parametros.Add(new Connection.ParametrosSql("@moCredito", model.moCredito));
			parametros.Add(new Connection.ParametrosSql("@moDebito", model.moDebito));
			parametros.Add(new Connection.ParametrosSql("@moBruto", model.moBruto));
			parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
			parametros.Add(new Connection.ParametrosSql("@loDesLiquido", model.loDesLiquido));
			parametros.Add(new Connection.ParametrosSql("@nuDesPercentagem", model.nuDesPercentagem));
			parametros.Add(new Connection.ParametrosSql("@moDesValor", model.moDesValor));
			parametros.Add(new Connection.ParametrosSql("@moTotal", model.moTotal));
			parametros.Add(new Connection.ParametrosSql("@moValPago", model.moValPago));
			parametros.Add(new Connection.ParametrosSql("@moValor_Letras", model.moValor_Letras));
			parametros.Add(new Connection.ParametrosSql("@loLiquidacao", model.loLiquidacao));
			parametros.Add(new Connection.ParametrosSql("@loLiquidado", model.loLiquidado));
			parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
			parametros.Add(new Connection.ParametrosSql("@teLetTipo", model.teLetTipo));
			parametros.Add(new Connection.ParametrosSql("@inLetNumero", model.inLetNumero));
			parametros.Add(new Connection.ParametrosSql("@teLetConta", model.teLetConta));
			parametros.Add(new Connection.ParametrosSql("@byLetSeccao", model.byLetSeccao));
			parametros.Add(new Connection.ParametrosSql("@byOperador_Numero", model.byOperador_Numero));
			parametros.Add(new Connection.ParametrosSql("@teOperador_Chave", model.teOperador_Chave));
			parametros.Add(new Connection.ParametrosSql("@teOperador_Nome", model.teOperador_Nome));
			parametros.Add(new Connection.ParametrosSql("@teValor_Extenso", model.teValor_Extenso));
			parametros.Add(new Connection.ParametrosSql("@teComplementar_Tipo", model.teComplementar_Tipo));
			parametros.Add(new Connection.ParametrosSql("@inComplementar_Numero", model.inComplementar_Numero));
			parametros.Add(new Connection.ParametrosSql("@teContrapartida_Tipo", model.teContrapartida_Tipo));
			parametros.Add(new Connection.ParametrosSql("@inContrapartida_Numero", model.inContrapartida_Numero));
			parametros.Add(new Connection.ParametrosSql("@dhData_Liquidacao", model.dhData_Liquidacao));
			parametros.Add(new Connection.ParametrosSql("@inTesouraria_Numero", model.inTesouraria_Numero));
			parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
			parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
			parametros.Add(new Connection.ParametrosSql("@loMensagem_Imprime", model.loMensagem_Imprime));
			parametros.Add(new Connection.ParametrosSql("@moRetencao", model.moRetencao));
			parametros.Add(new Connection.ParametrosSql("@teDocumento_Fornecedor", model.teDocumento_Fornecedor));
			parametros.Add(new Connection.ParametrosSql("@inExportacao", model.inExportacao));
			parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
			parametros.Add(new Connection.ParametrosSql("@loInapto", model.loInapto));
			parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
			parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
			parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
			parametros.Add(new Connection.ParametrosSql("@teCodigo_Unico", model.teCodigo_Unico));
			parametros.Add(new Connection.ParametrosSql("@dhData_Transferencia", model.dhData_Transferencia));
			parametros.Add(new Connection.ParametrosSql("@nuPontos_Usados", model.nuPontosUsados));

			try
			{
				coneccao.SetExecuta(query.ToString(), parametros);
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
		/// Returns one row per document type: the moTotal sum for the given clients' history rows
		/// from the current calendar year onward, and a most recent emission date for that type.
		/// Client ids and idFilial are written into the SQL text, while document types are bound as
		/// parameters.
		/// </summary>
		public List<tbCCCliHistoricoAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
		{
			// The ids are joined twice. For example, [5, 7] gives " (5,7)" for the numeric
			// inEntidade and inCliente tests, and " ('5','7')" for the text comparison against
			// teEncomenda. idCliente must hold at least one id, or both lists become empty
			// parentheses.
			string teCliente = " (" + string.Join(",", idCliente) + ")";
			var strTiposDoc = " AND tbCCCliHistorico.teDocTipo IN (";
			var strTeEncomenda = " ('" + string.Join("','", idCliente) + "')";
			var parametros = new List<Connection.ParametrosSql>();
			int indice = 0;

			// One numbered @tipoDocN parameter per type, in list order.
			foreach (var item in tipoDocumentos)
			{
				strTiposDoc = strTiposDoc + "@tipoDoc" + indice + ",";
				parametros.Add(new Connection.ParametrosSql("@tipoDoc" + indice, item));
				indice++;
			}
			// This cut runs even when the list is empty. In that case it removes the "(" rather
			// than a comma, and the check just below discards that fragment. The check therefore
			// has to stay after the cut.
			strTiposDoc = strTiposDoc.Remove(strTiposDoc.Length - 1) + ")";
			if (!tipoDocumentos.Any())
				strTiposDoc = "";

			// A history row qualifies when its inEntidade is in the list, or when the sales header
			// it joins to by type and number has a teEncomenda in the quoted list. The ##Vencido##
			// and ##IdFilial## markers are filled in below. The UltimaData subquery filters on
			// inCliente and does not apply the year, branch or due-date conditions, so its date
			// can come from rows outside the sum.
			string query = "SELECT" +
							" tbCCCliHistorico.teDocTipo , ISNULL(SUM(moTotal),0) AS Acumulado," +
							" (" +
							"  SELECT TOP 1 dhDatEmissao " +
							"  FROM tbCCCliHistorico AS inner_hist " +
							"  WHERE inner_hist.teDocTipo = tbCCCliHistorico.teDocTipo " +
							"  AND inner_hist.inCliente IN " + teCliente +
							"    ORDER BY inner_hist.dhDatEmissao DESC)" +
							" AS UltimaData" +
							" FROM tbCCCliHistorico " +
							" LEFT JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliHistorico.teDocTipo AND tbVendas_Cabecalhos.inDocumento_Numero = tbCCCliHistorico.inDocNumero" +
							" WHERE (tbCCCliHistorico.inEntidade IN " + teCliente + " OR tbVendas_Cabecalhos.teEncomenda IN " + strTeEncomenda + ") " +
							strTiposDoc +
							" ##Vencido## " +
							" ##IdFilial## " +
							" AND YEAR(tbCCCliHistorico.dhDatEmissao) >= YEAR(GETDATE())";

			if (vencido)
			{
				// The due date is compared with the server clock at execution time, so the same
				// call can return different sums on different days.
				query = query.Replace("##Vencido##", " AND tbCCCliHistorico.dhDatVencimento<GETDATE()");
			}
			else
			{
				query = query.Replace("##Vencido##", "");
			}
			if (idFilial > 0)
			{
				// The branch id is concatenated as text. Zero or less removes the branch
				// condition.
				query = query.Replace("##IdFilial##", " AND tbCCCliHistorico.byFilial=" + idFilial.ToString());
			}
			else
			{
				query = query.Replace("##IdFilial##", "");
			}

			// Grouping by type alone gives one SUM and one correlated subquery per type. ISNULL
			// reports 0 when every moTotal in a group is null, and a type with no qualifying rows
			// produces no row at all.
			query += " GROUP BY tbCCCliHistorico.teDocTipo";

			// The parameter list carries only the document types. Each result row becomes a
			// tbCCCliHistoricoAcumulados_Model.
			var tabela = coneccao.GetRegistos(query, parametros).Tables[0];
			return tabela.AsEnumerable().Select(linha => new tbCCCliHistoricoAcumulados_Model(linha))
				.ToList();
		}

		/// <summary>
		/// ultimo numero da base de dados
		/// </summary>
		/// <returns></returns>
		public int GetMaxInCodigo()
		{
			// ISNULL turns the MAX of an empty table into 0, so the first number handed out is 1.
			// With a current maximum of 41 the result is 42. int.Parse throws if GetValor returns
			// text that is not an integer.
			return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inOrdem),0) from tbCCCliHistorico")) + 1;
		}

	}
}
