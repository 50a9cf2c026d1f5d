/*
 * Reads, inserts, updates and deletes rows of tbPeriodos, keyed by the integer inCodigo.
 * DevolveRegistos fills a SQL template read from a file with an optional code filter.
 * AdicionaRegisto picks the next code itself through GetMaxInCodigo before inserting. The write
 * methods report success or the exception message through their out parameter.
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

	public class tbPeriodos_Dal
	{
		private Connection coneccao;
		public tbPeriodos_Dal(String bd)
		{
			coneccao = new Connection(bd);
		}
		internal String QueryPrincipal(String ficheiro)
		{
			StringBuilder sb = new StringBuilder();
			StreamReader sr = new StreamReader(ficheiro);
			sb.Append(sr.ReadToEnd());
			sr.Close();
			return sb.ToString();
		}
		public List<Model.Gestoc.tbPeriodos_Model> DevolveRegistos(int inCodigo, string ficheiro)
		{
			string condicao = "";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			string sql = QueryPrincipal(ficheiro);
			if (inCodigo > 0)
			{
				condicao += " AND tbPeriodos.inCodigo = @inCodigo ";
				sql = sql.Replace("@inCodigo", condicao);
				lstParametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
			}
			else
			{
				sql = sql.Replace("@inCodigo", "");
			}
			DataSet dt = coneccao.GetRegistos(sql, lstParametros);
			return dt.Tables[0].AsEnumerable().Select(tabela => new Model.Gestoc.tbPeriodos_Model(tabela)).ToList();
		}
		/// <summary>
		/// Returns the new code on success and 0 on failure; 0 is never a generated code because
		/// numbering starts at 1. GetMaxInCodigo runs before the try, so an error while reading the
		/// maximum is thrown to the caller rather than reported in saiMensagem.
		/// </summary>
		public int AdicionaRegisto(Model.Gestoc.tbPeriodos_Model model, out string saiMensagem)
		{
			int inCodigo = GetMaxInCodigo();
			StringBuilder sql = new StringBuilder();
			sql.Append("INSERT INTO tbPeriodos");
			sql.Append("      (");
			sql.Append("           [inCodigo]");
			sql.Append("          ,[inValor]");
			sql.Append("		    ,[teDesignacao]");
			sql.Append("		)");
			sql.Append("      VALUES");
			sql.Append("         (");
			sql.Append("		        @inCodigo");
			sql.Append("		       ,@inValor");
			sql.Append("		       ,@teDesignacao");
			sql.Append("         )");
			// Runs in the same batch as the insert, after it.
			sql.Append("EXEC WebTrataCamposNulls 'tbPeriodos'");
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			lstParametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
			lstParametros.Add(new ParametrosSql("@inValor", model.inValor.ToString()));
			lstParametros.Add(new ParametrosSql("@teDesignacao", model.teDesignacao));
			try
			{
				coneccao.SetExecuta(sql.ToString(), lstParametros);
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
		/// Updates the designation and value of the row whose code is model.inCodigo. A code that
		/// matches no row still returns true, because no row count is checked.
		/// </summary>
		public bool AtualizaRegisto(Model.Gestoc.tbPeriodos_Model model, out string saiMensagem)
		{
			saiMensagem = "0";
			StringBuilder sql = new StringBuilder();
			sql.Append("UPDATE tbPeriodos");
			sql.Append("      SET");
			sql.Append("		    teDesignacao = @teDesignacao");
			sql.Append("		   ,inValor = @inValor");
			sql.Append("      WHERE");
			sql.Append("		        inCodigo = @inCodigo ");
			List<ParametrosSql> lstParametros = new List<ParametrosSql>()
			{
				new ParametrosSql("@inCodigo", model.inCodigo.ToString()),
				new ParametrosSql("@inValor", model.inValor.ToString()),

				new ParametrosSql("@teDesignacao", model.teDesignacao),
			};
			try
			{
				coneccao.SetExecuta(sql.ToString(), lstParametros);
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
		/// On success the message is a full sentence rather than "OK", so callers that compare
		/// against "OK" will not match it.
		/// </summary>
		public bool ApagaRegisto(int inCodigo, out string saiMensagem)
		{
			string sql = "DELETE FROM tbPeriodos WHERE inCodigo = @inCodigo";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>() 
			{
				new ParametrosSql("@inCodigo", (object)inCodigo)
			};
			try
			{
				coneccao.SetExecuta(sql, lstParametros);
				saiMensagem = "Registo apagado com sucesso!";
				return true;
			}
			catch (Exception ex)
			{
				saiMensagem = "Erro - " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Next code is the current maximum plus one: an empty table gives ISNULL(...,0)+1 = 1, and
		/// a maximum of 7 gives 8.
		/// </summary>
		private int GetMaxInCodigo()
		{
			return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbPeriodos")) + 1;
		}
	}
}
