/*
 * Reads and writes rows of tbNumero_ONU in the database named by the constructor argument.
 * DevolveRegistos loads a SQL template from a file and swaps its placeholder tokens for optional
 * filter fragments. It then appends ordering and optional paging and maps each returned row to a
 * model. NovoRegisto inserts one row and ApagaRegisto deletes by article. Both write methods catch
 * every exception and report it through their out message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using static Dal.Connection;
using Model;

namespace Dal.Zensazo
{

	public class tbNumero_ONU_Dal
	{
		/// <summary>
		/// Every query and command of this instance goes through this one connection object, which
		/// is created in the constructor.
		/// </summary>
		private Connection coneccao;
		public tbNumero_ONU_Dal(String bd)
		{
			coneccao = new Connection(bd);
		}
		/// <summary>
		/// Returns the whole text of the given file unchanged; callers treat it as a SQL template
		/// and replace its tokens.
		/// </summary>
		internal String QueryPrincipal(String ficheiro)
		{
			StringBuilder sb = new StringBuilder();
			StreamReader sr = new StreamReader(ficheiro);
			sb.Append(sr.ReadToEnd());
			sr.Close();
			return sb.ToString();
		}
		public List<Model.Gestoc.tbNumero_ONU_Model> DevolveRegistos(int inArtigo,String teCodigo,String teDescricao, int? pagina, int? numeroRegistos, string ficheiro)
		{
			string condicao = "";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			string sql = QueryPrincipal(ficheiro);
			if (inArtigo > 0)
			{
				condicao = "   AND tbNumero_ONU.inArtigo = @inArtigo ";
				sql = sql.Replace("@inArtigo", condicao);
				lstParametros.Add(new ParametrosSql("@inArtigo", inArtigo.ToString()));
			}
			else
            {
				sql = sql.Replace("@inArtigo", "");
			}
			if (!string.IsNullOrEmpty(teCodigo))
			{
				// Matches the text anywhere inside teCodigo; a null or empty argument drops the
				// filter and returns every code.
				condicao = "   AND tbNumero_ONU.teCodigo LIKE '%'+@teCodigo+'%' ";
				sql = sql.Replace("@teCodigo", condicao);
				lstParametros.Add(new ParametrosSql("@teCodigo", teCodigo));
			}
			else
            {
				sql = sql.Replace("@teCodigo", "");
			}
			if (!string.IsNullOrEmpty(teDescricao))
			{
				condicao = "   AND tbNumero_ONU.teDescricao LIKE '%'+@teDescricao+'%' ";
				sql = sql.Replace("@teDescricao", condicao);
				lstParametros.Add(new ParametrosSql("@teDescricao", teDescricao));
			}
			else
            {
				sql = sql.Replace("@teDescricao", "");
			}
			// This is appended after all replacements, so the template must end where an ORDER BY
			// may follow and must not carry its own.
			sql += "   ORDER BY tbNumero_ONU.teCodigo   ";
			// Paging applies only when both values are above zero; a null value compares false and
			// falls to the else branch. Pages are 1-based: pagina 3 with 20 rows gives offset
			// (3-1)*20 = 40, which returns rows 41 to 60.
			if (pagina > 0 && numeroRegistos > 0)
			{
				pagina -= 1;
				int offset = (pagina.Value * numeroRegistos.Value);
				sql += String.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);
				// COUNT(*) OVER() is evaluated before OFFSET/FETCH, so each row of the page
				// carries the total number of matches. Without paging the column is the constant
				// 0.
				sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
			}
			else
            {
				sql = sql.Replace("@paginado", "0 Total");
			}
			DataSet dt = coneccao.GetRegistos(sql, lstParametros);
			return dt.Tables[0].AsEnumerable().Select(tabela => new Model.Gestoc.tbNumero_ONU_Model(tabela)).ToList();
		}

		public bool NovoRegisto(Model.Gestoc.tbNumero_ONU_Model modelo, out string saiMensagem)
		{
			StringBuilder comandoSql = new StringBuilder();
			comandoSql.Append("INSERT INTO tbNumero_ONU");
			comandoSql.Append("      (");
			comandoSql.Append("           inArtigo");
			comandoSql.Append("		    ,teCodigo");
			comandoSql.Append("          ,teDescricao");
			comandoSql.Append("          ,loAlterado");
			comandoSql.Append("		)");
			comandoSql.Append("      VALUES");
			comandoSql.Append("         (");
			comandoSql.Append("		        @inArtigo");
			comandoSql.Append("		       ,@teCodigo");
			comandoSql.Append("             ,@teDescricao");
			comandoSql.Append("		       ,@loAlterado");
			comandoSql.Append("         )");
			// The procedure runs in the same batch right after the insert, so a failure in either
			// ends in the catch below.
			comandoSql.Append("EXEC WebTrataCamposNulls 'tbNumero_ONU'");
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			lstParametros.Add(new ParametrosSql("@inArtigo", modelo.inArtigo.ToString()));
			lstParametros.Add(new ParametrosSql("@teCodigo", modelo.teCodigo));
			lstParametros.Add(new ParametrosSql("@teDescricao", modelo.teDescricao));
			lstParametros.Add(new ParametrosSql("@loAlterado", (object)modelo.loAlterado));
			try
			{
				coneccao.SetExecuta(comandoSql.ToString(), lstParametros);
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
		/// Deletes every row with this inArtigo. A true result means only that the command raised
		/// no exception, since no affected-row count is checked.
		/// </summary>
		public bool ApagaRegisto(int inArtigo, out string saiM)
		{
			StringBuilder comandoSql = new StringBuilder();
			comandoSql.Append("DELETE FROM tbNumero_ONU");
			comandoSql.Append("		    WHERE inArtigo=@inArtigo");


			List<ParametrosSql> lstParametros = new List<ParametrosSql> {
				new ParametrosSql("@inArtigo", (object)inArtigo)
			};
			try
			{
				coneccao.SetExecuta(comandoSql.ToString(), lstParametros);
				saiM = "OK";
				return true;
			}
			catch (Exception ex)
			{
				saiM = "Erro - " + ex.Message;
				return false;
			}
		}


	}
}
