using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Zensazo;

namespace Dal.Zensazo
{
	public class tbFuncionarios_Funcionario_Grupo_Dal
	{
		private Connection coneccao;

		/// <summary>
		/// Construtor, abre ligação à BD. Esta função é a primeira dentro da classe a ser chamada para criar a ligação à BD.
		/// </summary>
		/// <param name="bd">ligação à base de dados em string</param>
		public tbFuncionarios_Funcionario_Grupo_Dal(string bd)
		{
			coneccao = new Connection(bd);
		}

		/// <summary>
		/// Reads the whole file as the base query text. A relative path resolves against the
		/// process working directory.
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
		/// <param name="idFuncionario">Id do Funcionario, a passar sempre. O ID é a chave primária inCodigo na tabela tbFuncionarios</param>
		/// <param name="inGrupo">Grupo do Funcionario, a passar sempre. O ID é a chave primária inCodigo na tabela tbFuncionarios_Grupos</param>
		public List<tbFuncionarios_Funcionario_Grupo_Model> DevolveRegistos(int idFuncionario, int inGrupo, int byFilial , bool? loInactivo , string ficheiro)
		{
			string sql = "";
			List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();
			string query = QueryPrincipal(ficheiro);
			// The query file must contain the @inFuncionario, @inGrupo, @byFilial and @loInactivo
			// placeholders. Each becomes an AND clause or empty text, so a value of 0 or less
			// drops that filter.
			if (idFuncionario > 0)
			{
				sql += "   AND tbFuncionarios_Funcionario_Grupo.inFuncionario= @inFuncionario ";
				// The inserted clause keeps @inFuncionario as the parameter name. Replace makes
				// one pass, so the new text is not replaced again.
				query = query.Replace("@inFuncionario", sql);
				p.Add(new Connection.ParametrosSql("@inFuncionario", idFuncionario));
			}
			else
				query = query.Replace("@inFuncionario", "");
			if (inGrupo > 0)
			{
				sql = "   AND tbFuncionarios_Funcionario_Grupo.inGrupo= @inGrupo ";
				query = query.Replace("@inGrupo", sql);
				p.Add(new Connection.ParametrosSql("@inGrupo", inGrupo));
			}
			else
				query = query.Replace("@inGrupo", "");

			if (byFilial > 0)
			{
				sql = "   AND tbFuncionarios.byFilial= @byFilial ";
				query = query.Replace("@byFilial", sql);
				p.Add(new Connection.ParametrosSql("@byFilial", byFilial));
			}
			else
				query = query.Replace("@byFilial", "");
			// Null skips the active filter. True and false both filter.
			if (loInactivo != null )
			{
				sql = "   AND tbFuncionarios.loInactivo= @loInactivo ";
				query = query.Replace("@loInactivo", sql);
				p.Add(new Connection.ParametrosSql("@loInactivo", loInactivo));
			}
			else
				query = query.Replace("@loInactivo", "");

			// Only the first result table is read, with one model per row.
			return coneccao.GetRegistos(query, p).Tables[0].AsEnumerable().Select(tabela => new tbFuncionarios_Funcionario_Grupo_Model(tabela)).ToList();

		}



	}
}
