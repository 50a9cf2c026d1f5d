/*
 * Manages rows of tbRapel. Each row holds an entity, product grouping fields, purchase totals and
 * their maxima, a percentage, and a start and end date. DevolveRegisto builds a filtered query
 * from a template file. AdicionaRegisto assigns the next code through GetMaxInCodigo and inserts,
 * AlteraRegisto rewrites every column of an existing row, and ApagaRegisto removes a row by code.
 * The write methods catch exceptions and return the raw exception message, without the "Erro - "
 * prefix.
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
	public class tbRapel_Dal
	{
		private Connection coneccao;
		public tbRapel_Dal(String bd)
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
		public List<Model.Gestoc.tbRapel_Model> DevolveRegisto(int inCodigo, string teEntidadeTipo, int inEntidade, string teCategoria, DateTime dataInicio, DateTime dataFim, string ficheiro)
		{
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			string sql = QueryPrincipal(ficheiro);
			string s = "";
			if (inCodigo > 0)
			{
				s = "   AND tbRapel.inCodigo= @inCodigo ";
				sql = sql.Replace("@inCodigo", s);
				lstParametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
			}
			else
			{
				sql = sql.Replace("@inCodigo", "");
			}
			if (!string.IsNullOrEmpty(teEntidadeTipo))
			{
				s = "   AND tbRapel.teEntidade_Tipo= @teEntidade_Tipo ";
				sql = sql.Replace("@tipoEntidade", s);
				lstParametros.Add(new ParametrosSql("@teEntidade_Tipo", teEntidadeTipo));
			}
			else
			{
				sql = sql.Replace("@tipoEntidade", "");
			}
			if(!string.IsNullOrEmpty(teCategoria))
			{
				s = "   AND tbRapel.teCategoria= @teCategoria ";
				sql = sql.Replace("@teCategoria", s);
				lstParametros.Add(new ParametrosSql("@teCategoria", teCategoria));
			}
			else
			{
				sql = sql.Replace("@teCategoria", "");
			}
			if(inEntidade>0)
			{
				s = "   AND tbRapel.inEntidade= @inEntidade ";
				sql = sql.Replace("@inEntidade", s);
				lstParametros.Add(new ParametrosSql("@inEntidade", inEntidade.ToString()));
			}
			else
			{
				sql = sql.Replace("@inEntidade", "");
			}
			// The date filter applies only when both dates are set; if either one is
			// DateTime.MinValue, neither bound is used.
			if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
			{
				// Keeps rows whose period covers the whole requested range. dhData_Inicio must be
				// on or before midnight of dataInicio, and dhData_Fim must be on or after midnight
				// of dataFim. Both dates are written into the SQL text as yyyy-MM-dd literals, so
				// no parameter is added for them.
				s = "   AND  '" + dataInicio.ToString("yyyy-MM-dd") + " 00:00:00'>=tbRapel.dhData_Inicio  AND '" + dataFim.ToString("yyyy-MM-dd") + "'<=tbRapel.dhData_Fim ";
				sql = sql.Replace("@data", s);

			}
			else
			{
				sql = sql.Replace("@data", "");
			}
			DataSet dt = coneccao.GetRegistos(sql, lstParametros);
			return dt.Tables[0].AsEnumerable().Select(tabela => new Model.Gestoc.tbRapel_Model(tabela)).ToList();
		}			
		/// <summary>
		/// On success saiId is the new code; on failure it is 0 and saiMensagem holds the exception
		/// message.
		/// </summary>
		public bool AdicionaRegisto(Model.Gestoc.tbRapel_Model modelo, out String saiMensagem,out int saiId)
        {
			saiMensagem = "";
			string sql = "";
			// The code is written into the caller's model before the insert and stays there even
			// if the insert fails. GetMaxInCodigo runs outside the try, so a failure while reading
			// the maximum is thrown rather than reported.
			modelo.inCodigo = GetMaxInCodigo();
			sql = "INSERT INTO  tbRapel (inCodigo,teEntidade_Tipo,inEntidade,inMarca,teCategoria,inFamilia,inSubFamilia,inArtigo_Grupo,teNome,moTotal_Compras,moTotal_Quantidade,dhData_Inicio,dhData_Fim,moPercentagem_Devolucao,moTotal_Compras_Maximo,moTotal_Quantidade_Maximo) VALUES(@inCodigo, @teEntidade_Tipo, @inEntidade, @inMarca, @teCategoria, @inFamilia, @inSubFamilia, @inArtigo_Grupo, @teNome, @moTotal_Compras, @moTotal_Quantidade, @dhData_Inicio, @dhData_Fim, @moPercentagem_Devolucao,@moTotal_Compras_Maximo,@moTotal_Quantidade_Maximo)";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			lstParametros.Add(new ParametrosSql("@inCodigo",(object)modelo.inCodigo));
			lstParametros.Add(new ParametrosSql("@teEntidade_Tipo",modelo.teEntidade_Tipo));
			lstParametros.Add(new ParametrosSql("@inEntidade",(object)modelo.inEntidade));
			lstParametros.Add(new ParametrosSql("@inMarca", (object)modelo.inMarca));
			lstParametros.Add(new ParametrosSql("@teCategoria", modelo.teCategoria));
			lstParametros.Add(new ParametrosSql("@inFamilia", (object)modelo.inFamilia));
			lstParametros.Add(new ParametrosSql("@inSubFamilia", (object)modelo.inSubFamilia));
			lstParametros.Add(new ParametrosSql("@inArtigo_Grupo", (object)modelo.inArtigo_Grupo));
			lstParametros.Add(new ParametrosSql("@teNome",modelo.teNome));
			lstParametros.Add(new ParametrosSql("@moTotal_Compras", (object)modelo.moTotal_Compras));
			lstParametros.Add(new ParametrosSql("@moTotal_Quantidade", (object)modelo.moTotal_Quantidade));
			lstParametros.Add(new ParametrosSql("@dhData_Inicio", (object)modelo.dhData_Inicio));
			lstParametros.Add(new ParametrosSql("@dhData_Fim",(object)modelo.dhData_Fim));
			lstParametros.Add(new ParametrosSql("@moPercentagem_Devolucao", (object)modelo.moPercentagem_Devolucao));
			lstParametros.Add(new ParametrosSql("@moTotal_Compras_Maximo", (object)modelo.moTotal_Compras_Maximo));
			lstParametros.Add(new ParametrosSql("@moTotal_Quantidade_Maximo", (object)modelo.moTotal_Quantidade_Maximo));
			try
			{
				coneccao.SetExecuta(sql, lstParametros);
				saiMensagem = "OK";
				saiId = modelo.inCodigo;
				return true;
			}
			catch (Exception e)
			{

				 saiMensagem = e.Message;
				saiId = 0;
				return false;
			}

		}
		public Boolean AlteraRegisto(Model.Gestoc.tbRapel_Model modelo, out String saiMensagem)
        {
			 string sql = "";
			
				 // Every column except inCodigo is overwritten, and inCodigo selects the row. The
				 // model must be complete, because any field left at its default is stored as that
				 // value.
				 sql = " UPDATE tbRapel SET teEntidade_Tipo=@teEntidade_Tipo,inEntidade=@inEntidade,inMarca=@inMarca,teCategoria=@teCategoria,inFamilia=@inFamilia,inSubFamilia=@inSubFamilia,inArtigo_Grupo=@inArtigo_Grupo,teNome=@teNome,moTotal_Compras=@moTotal_Compras,moTotal_Quantidade=@moTotal_Quantidade,dhData_Inicio=@dhData_Inicio,dhData_Fim=@dhData_Fim,moTotal_Compras_Maximo=@moTotal_Compras_Maximo,moTotal_Quantidade_Maximo=@moTotal_Quantidade_Maximo,moPercentagem_Devolucao=@moPercentagem_Devolucao WHERE inCodigo=@inCodigo ";
			
				List<ParametrosSql> lstParametros = new List<ParametrosSql>  
			{
				
				new ParametrosSql("@inCodigo", (object)modelo.inCodigo),
			new ParametrosSql("@teEntidade_Tipo", modelo.teEntidade_Tipo),
			new ParametrosSql("@inEntidade", (object)modelo.inEntidade),
			new ParametrosSql("@inMarca", (object)modelo.inMarca),
			new ParametrosSql("@teCategoria", modelo.teCategoria),
			new ParametrosSql("@inFamilia", (object)modelo.inFamilia),
			new ParametrosSql("@inSubFamilia", (object)modelo.inSubFamilia),
			new ParametrosSql("@inArtigo_Grupo", (object)modelo.inArtigo_Grupo),
			new ParametrosSql("@teNome", modelo.teNome),
			new ParametrosSql("@moTotal_Compras", (object)modelo.moTotal_Compras),
			new ParametrosSql("@moTotal_Quantidade", (object)modelo.moTotal_Quantidade),
			new ParametrosSql("@dhData_Inicio", (object)modelo.dhData_Inicio),
			new ParametrosSql("@dhData_Fim", (object)modelo.dhData_Fim),
			new ParametrosSql("@moPercentagem_Devolucao", (object)modelo.moPercentagem_Devolucao),
			new ParametrosSql("@moTotal_Compras_Maximo", (object)modelo.moTotal_Compras_Maximo),
			new ParametrosSql("@moTotal_Quantidade_Maximo", (object)modelo.moTotal_Quantidade_Maximo)
			};
			// A code that matches no row still returns true, because no affected-row count is
			// checked.
			try
			{
				coneccao.SetExecuta(sql.ToString(), lstParametros);
				saiMensagem = "OK";
					return true;
			}
			catch (Exception e)
			{

				saiMensagem = e.Message;
				return false;

			}
		}
		/// <summary>
		/// Only modelo.inCodigo is read; the rest of the model is ignored.
		/// </summary>
		public Boolean ApagaRegisto(Model.Gestoc.tbRapel_Model modelo, out String saiMensagem)
        {
			string sql = "";
			
			sql = " DELETE FROM tbRapel  WHERE inCodigo=@inCodigo ";
			
			List<ParametrosSql> lstParametros = new List<ParametrosSql>  
			{
			new ParametrosSql("@inCodigo", (object)modelo.inCodigo)
			};
			try
			{
				coneccao.SetExecuta(sql.ToString(), lstParametros);
				saiMensagem = "OK";
				return true;
			}
			catch (Exception e)
			{

				saiMensagem = e.Message;
				return false;

			}
		}
		/// <summary>
		/// Current maximum code plus one; an empty table yields 1.
		/// </summary>
		private int GetMaxInCodigo()

		{

			return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbRapel")) + 1;

		}
	}
}
