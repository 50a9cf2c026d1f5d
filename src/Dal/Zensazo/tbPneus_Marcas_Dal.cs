/*
 * Gives read-only access to tbPneus_Marcas. DevolveRegistos loads a SQL template from a file,
 * fills its filter and paging tokens, and maps each returned row to a model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model;

namespace Dal.Zensazo
{
	public class tbPneus_Marcas_Dal
	{
		private Connection coneccao;
		public tbPneus_Marcas_Dal(String bd)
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
		public List<Model.Gestoc.tbPneus_Marcas_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
		{
			String condicao = "";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			string sql = QueryPrincipal(ficheiro);
			if (id > 0)
			{
				condicao = "   AND tbPneus_Marcas.inCodigo = @inCodigo ";
				sql = sql.Replace("@inCodigo", condicao);
				lstParametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
			}
			else
			{
				sql = sql.Replace("@inCodigo", "");
			}
			if (string.IsNullOrEmpty(designacao) == false)
			{
				condicao = "   AND tbPneus_Marcas.teDescricao LIKE '%'+@teDescricao+'%' ";
				sql = sql.Replace("@teDescricao", condicao);
				lstParametros.Add(new ParametrosSql("@teDescricao", designacao));
			}
			else
			{
				sql = sql.Replace("@teDescricao", "");
			}
			// No ORDER BY is appended here, and SQL Server accepts OFFSET/FETCH only after one, so
			// the template must end with its own ordering. Page 2 with 10 rows gives offset 10,
			// which returns rows 11 to 20.
			if (pagina > 0 && numeroRegistos > 0)
			{
				pagina -= 1;
				int offset = (pagina.Value * numeroRegistos.Value);
				sql += String.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);
				sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
			}
			else
			{
				sql = sql.Replace("@paginado", "0 Total");
			}
			DataSet dt = coneccao.GetRegistos(sql, lstParametros);
			return dt.Tables[0].AsEnumerable().Select(tabela => new Model.Gestoc.tbPneus_Marcas_Model(tabela)).ToList();
		}
	}
}
