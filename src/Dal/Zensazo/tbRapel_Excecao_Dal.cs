/*
 * Manages rows of tbRapel_Excecao. Each row is linked to a tbRapel row through inRapel and carries
 * brand, family, subfamily and article-group fields. DevolveRegisto filters a template file by
 * code and by inRapel. AdicionaRegisto lets the database compute the next code inside the insert
 * itself, and ApagaRegisto deletes a row by code.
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
	public class tbRapel_Excecao_Dal
	{
		private Connection coneccao;
		public tbRapel_Excecao_Dal(String bd)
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
		public List<Model.Gestoc.tbRapel_Excecao_Model> DevolveRegisto(int inCodigo, int inRapel, string ficheiro)
		{
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			string sql = QueryPrincipal(ficheiro);
			string s = "";
			if (inCodigo > 0)
			{
				s = "   AND tbRapel_Excecao.inCodigo= @inCodigo ";
				sql = sql.Replace("@inCodigo", s);
				lstParametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
			}
			else
			{
				sql = sql.Replace("@inCodigo", "");
			}
			if (inRapel>0)
			{
				s = "   AND tbRapel_Excecao.inRapel= @inRapel ";
				sql = sql.Replace("@inRapel", s);
				lstParametros.Add(new ParametrosSql("@inRapel", inRapel.ToString()));
			}
			else
			{
				sql = sql.Replace("@inRapel", "");
			}
			DataSet dt = coneccao.GetRegistos(sql, lstParametros);
			return dt.Tables[0].AsEnumerable().Select(tabela => new Model.Gestoc.tbRapel_Excecao_Model(tabela)).ToList();
		}			
		public bool AdicionaRegisto(Model.Gestoc.tbRapel_Excecao_Model modelo, out String saiMensagem,out int saiId)
        {
			saiMensagem = "";
			string sql = "";
			// The new code is computed in the same statement. MAX without GROUP BY yields one row
			// even on an empty table, so ISNULL gives 0 and the first code is 1. UPDLOCK and
			// HOLDLOCK hold the read range for the transaction, so a concurrent insert waits
			// instead of reading the same maximum. OUTPUT returns the stored code as a one-row
			// result.
			sql = "INSERT INTO  tbRapel_Excecao (inCodigo,inRapel,inMarca,inFamilia,inSubFamilia,inArtigo_Grupo) OUTPUT inserted.inCodigo SELECT ISNULL(MAX(inCodigo),0) + 1, @inRapel, @inMarca, @inFamilia, @inSubFamilia, @inArtigo_Grupo FROM tbRapel_Excecao WITH (UPDLOCK, HOLDLOCK)";
			List<ParametrosSql> lstParametros = new List<ParametrosSql>();
			lstParametros.Add(new ParametrosSql("@inRapel",(object)modelo.inRapel));
			lstParametros.Add(new ParametrosSql("@inMarca",(object)modelo.inMarca));
			lstParametros.Add(new ParametrosSql("@inFamilia",(object)modelo.inFamilia));
			lstParametros.Add(new ParametrosSql("@inSubFamilia",(object)modelo.inSubFamilia));
			lstParametros.Add(new ParametrosSql("@inArtigo_Grupo",(object)modelo.inArtigo_Grupo));
			try
			{
				// GetRegistos is used instead of SetExecuta because the OUTPUT row has to be read
				// back.
				DataSet dsInserido = coneccao.GetRegistos(sql, lstParametros);
				// The model receives its code only after the insert succeeds; on failure it keeps
				// its previous value and saiId is 0.
				modelo.inCodigo = Convert.ToInt32(dsInserido.Tables[0].Rows[0][0]);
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
		/// <summary>
		/// Only modelo.inCodigo is read, and only the tbRapel_Excecao row is deleted.
		/// </summary>
		public Boolean ApagaRegisto(Model.Gestoc.tbRapel_Excecao_Model modelo, out String saiMensagem)
        {
			string sql = "";
			
			sql = " DELETE FROM tbRapel_Excecao  WHERE inCodigo=@inCodigo ";
			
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
	}
}
