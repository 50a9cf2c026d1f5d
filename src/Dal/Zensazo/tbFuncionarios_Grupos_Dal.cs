/*
 * Lists, adds, updates and deletes rows of tbFuncionarios_Grupos over one Connection created by
 * the constructor. The list method loads an SQL template from a file, lets Connection.QueryBuilder
 * fill its filters from column/value pairs, and then appends an ordering. The writes report "OK"
 * or "Erro - " plus the exception text through saiM and do not throw.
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
	public class tbFuncionarios_Grupos_Dal
	{

		private Connection coneccao;

		/// <summary>
		/// Construtor, abre ligação à BD. Esta função é a primeira dentro da classe a ser chamada para criar a ligação à BD.
		/// </summary>
		/// <param name="bd">ligação à base de dados em string</param>
		public tbFuncionarios_Grupos_Dal(string bd)
		{
			coneccao = new Connection(bd);
		}

		/// <summary>
		/// Returns the full text of the template file for DevolveRegistos to hand to QueryBuilder.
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
		/// Devolve registos no formato List de model
		/// </summary>
		/// <param name="inCodigo">Código chave, enviar 0 para ignorar a sua seleção</param>
		public List<tbFuncionarios_Grupos_Model> DevolveRegistos(int inCodigo, String teDescricao, string ficheiro)
		{
			List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();
			string query = QueryPrincipal(ficheiro);
			// Pairs of column name and value. Any text after the | in a name is passed to
			// QueryBuilder exactly as written.
			var queryBuilder = new List<(string, object)>
			{
				("inCodigo", inCodigo),
				("teDescricao|CONTIDA", teDescricao)
			};
			// QueryBuilder rewrites query through ref and returns the parameters to use with it,
			// replacing the empty list created above.
			p = coneccao.QueryBuilder("tbFuncionarios_Grupos", queryBuilder, ref query);


			// Appended at the very end, so the template text must end where an ORDER BY can
			// follow.
			query += " ORDER BY tbFuncionarios_Grupos.inCodigo ";


			return coneccao.GetRegistos(query, p).Tables[0].AsEnumerable().Select(tabela => new tbFuncionarios_Grupos_Model(tabela)).ToList();

		}

		/// <summary>
		/// Returns the new inCodigo from GetMaxInCodigo, ignoring model.inCodigo, or 0 if execution
		/// throws.
		/// </summary>
		public int AdicionaRegisto(tbFuncionarios_Grupos_Model model, out string saiM)
		{
			int inCodigo = GetMaxInCodigo();
			StringBuilder sql = new StringBuilder();
			sql.Append("INSERT INTO tbFuncionarios_Grupos");
			sql.Append("      (");
			sql.Append("           [inCodigo]");
			sql.Append("\t\t    ,[teDescricao]");
			sql.Append("\t\t    ,[teCor]");
			sql.Append("\t\t    ,[teSigla]");
			sql.Append("\t\t    ,[teCaminho_Imagem]");
			sql.Append("\t\t)");
			sql.Append("      VALUES");
			sql.Append("         (");
			sql.Append("           @inCodigo");
			sql.Append("\t\t    ,@teDescricao");
			sql.Append("\t\t    ,@teCor");
			sql.Append("\t\t    ,@teSigla");
			sql.Append("\t\t    ,@teCaminho_Imagem");
			sql.Append("         )");
			// Sent in the same command text as the INSERT, with the table name as argument.
			sql.Append("EXEC WebTrataCamposNulls 'tbFuncionarios_Grupos'");

			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
				 new Connection.ParametrosSql("@inCodigo", inCodigo)
				,new Connection.ParametrosSql("@teDescricao", model.teDescricao)
				,new Connection.ParametrosSql("@teCor", model.teCor)
				,new Connection.ParametrosSql("@teSigla", model.teSigla)
				,new Connection.ParametrosSql("@teCaminho_Imagem", model.teCaminho_Imagem)
			};

			try
			{
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiM = "OK";
				return inCodigo;
			}
			catch (Exception e)
			{
				saiM = "Erro - " + e.Message;
				return 0;
			}
		}
		/// <summary>
		/// Altera registo da BD
		/// </summary>
		/// <param name="saiM">Mensagem de erro ou Ok de tudo certo</param>
		public bool AlteraRegisto(tbFuncionarios_Grupos_Model model, out string saiM)
		{
			// All four descriptive columns are written together, so every one of them is
			// overwritten from the model.
			StringBuilder sql = new StringBuilder();
			sql.Append("UPDATE tbFuncionarios_Grupos");
			sql.Append("\t\t    SET teDescricao = @teDescricao, teCor = @teCor, teSigla = @teSigla, teCaminho_Imagem=@teCaminho_Imagem");
			sql.Append("\t\t    WHERE inCodigo=@inCodigo");

			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
				 new Connection.ParametrosSql("@inCodigo", model.inCodigo)
				,new Connection.ParametrosSql("@teDescricao", model.teDescricao)
				,new Connection.ParametrosSql("@teCor", model.teCor)
				,new Connection.ParametrosSql("@teSigla", model.teSigla)
				,new Connection.ParametrosSql("@teCaminho_Imagem", model.teCaminho_Imagem)
			};

			try
			{
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiM = "OK";
				return true;
			}
			catch (Exception e)
			{
				saiM = "Erro - " + e.Message;
				return false;
			}
		}

		/// <summary>
		/// Apaga registo da BD
		/// </summary>
		/// <param name="inCodigo">Código chave do registo a apagar da BD</param>
		/// <param name="saiM">Mensagem de erro ou Ok de tudo certo</param>
		public bool ApagaRegisto(int inCodigo, out string saiM)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("DELETE FROM tbFuncionarios_Grupos");
			sql.Append("\t\t    WHERE inCodigo=@inCodigo");

			List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
				new Connection.ParametrosSql("@inCodigo", inCodigo)
			};
				
			try
			{
				coneccao.SetExecuta(sql.ToString(), parametros);
				saiM = "OK";
				return true;
			}
			catch (Exception e)
			{
				saiM = "Erro - "+e.Message;
				return false;
			}
		}

		private int GetMaxInCodigo()
		{
			// Current maximum plus 1, or 1 when the table is empty because ISNULL turns the
			// missing maximum into 0.
			return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbFuncionarios_Grupos"))+1;
		}
	}
}
