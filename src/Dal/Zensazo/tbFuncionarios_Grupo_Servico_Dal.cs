using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
	/// <summary>
	/// Data access for the links between employee groups and services, read together with the group
	/// description and the service (article) designation.
	/// </summary>
	public class tbFuncionarios_Grupo_Servico_Dal
	{

		private Connection coneccao;

		/// <summary>
		/// Construtor, abre ligação à BD. Esta função é a primeira dentro da classe a ser chamada para criar a ligação à BD.
		/// </summary>
		/// <param name="bd">ligação à base de dados em string</param>
		public tbFuncionarios_Grupo_Servico_Dal(string bd)
		{
			coneccao = new Connection(bd);
		}

		/// <summary>
		/// Devolve registos no formato List de model
		/// </summary>
		/// <param name="inGrupo">Código chave, enviar 0 para devolver todos os registos</param>
		public List<tbFuncionarios_Grupo_Servico_Model> DevolveRegistos(int inGrupo, int inServico, int inFuncionario)
		{
			// DISTINCT is needed because the join to tbFuncionarios_Funcionario_Grupo returns one
			// row per employee of the group. Without it each group/service pair would repeat once
			// per member. Left joins keep links whose group or article row is missing, with a null
			// description.
			string sql = "SELECT DISTINCT " +
						"      tbFuncionarios_Grupo_Servico.inGrupo, " +
						"      Grupos.teDescricao 'teDescricaoGrupo', " +
						"      tbFuncionarios_Grupo_Servico.inServico, " +
						"      Artigos.teDesignacao 'teDescricaoServico' " +
						" FROM tbFuncionarios_Grupo_Servico " +
						" left join tbFuncionarios_Grupos Grupos on tbFuncionarios_Grupo_Servico.inGrupo = Grupos.inCodigo " +
						" left join tbArtigos Artigos on tbFuncionarios_Grupo_Servico.inServico = Artigos.inNumero "+
						"left join tbFuncionarios_Funcionario_Grupo FuncionarioGrupo on tbFuncionarios_Grupo_Servico.inGrupo = FuncionarioGrupo.inGrupo " +
						" WHERE tbFuncionarios_Grupo_Servico.inGrupo > 0 ";
			List<Connection.ParametrosSql> p = new List<Connection.ParametrosSql>();

			// A value of 0 or less skips its filter. The fixed clause inGrupo > 0 already leaves
			// out group 0.
			if (inGrupo > 0)
			{
				sql += " AND tbFuncionarios_Grupo_Servico.inGrupo = @inGrupo ";
				p.Add(new Connection.ParametrosSql("@inGrupo", inGrupo));
			}

			if (inServico > 0)
			{
				sql += " AND tbFuncionarios_Grupo_Servico.inServico = @inServico ";
				p.Add(new Connection.ParametrosSql("@inServico", inServico));
			}

			if (inFuncionario > 0)
			{
				// This tests a column of a left join, so when an employee is given, only groups
				// that have that employee remain.
				sql += " AND FuncionarioGrupo.inFuncionario = @inFuncionario ";
				p.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
			}

			sql += " ORDER BY Grupos.teDescricao ASC, Artigos.teDesignacao ASC ";

			return coneccao.GetRegistos(sql, p).Tables[0].AsEnumerable().Select(tabela => new tbFuncionarios_Grupo_Servico_Model(tabela)).ToList();

		}
	}
}
