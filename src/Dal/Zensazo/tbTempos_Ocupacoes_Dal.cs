/*
 * Reads and updates the time-occupation types in tbTempos_Ocupacoes. DevolveRegistos loads its
 * base query from a SQL file and can narrow it to one code. AlteraRegisto rewrites every editable
 * column of the row selected by inCodigo, using values from the model.
 */
namespace Dal.Zensazo
{
   using static Dal.Connection;
   using Model.Gestoc;
   using System.Collections.Generic;
   using System.Data;
   using System.IO;
   using System.Linq;
   using System.Text;

   public class tbTempos_Ocupacoes_Dal
   {
      private Connection coneccao;

      public tbTempos_Ocupacoes_Dal(string bd)
      {
         this.coneccao = new Connection(bd);
      }

      internal string QueryPrincipal(string ficheiro)
      {
         StringBuilder stringBuilder = new StringBuilder();
         StreamReader readFile = new StreamReader(ficheiro);
         stringBuilder.Append(readFile.ReadToEnd());
         readFile.Close();
         return stringBuilder.ToString();
      }

      /// <summary>
      /// Devolve lista de registos da tabela de ocupações de tempo
      /// </summary>
      /// <param name="inCodigo">Filtro do código</param>
      /// <param name="ficheiro">Caminho do ficheiro .sql</param>
      /// <returns>Devolve lista de ocupações de tempo</returns>
      public List<tbTempos_Ocupacoes_Model> DevolveRegistos(int inCodigo, string ficheiro)
      {

         var parametros = new List<ParametrosSql>();
         var query = this.QueryPrincipal(ficheiro);

         // The filter is added to the end of the file's SQL, so that SQL must end where a WHERE
         // clause is allowed. A code of zero or less returns every row.
         if (inCodigo > 0) query += $" Where inCodigo = {inCodigo} ";

         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTempos_Ocupacoes_Model(tabela)).ToList();
      }

      /// <summary>
      /// Altera registo da tabela tbTempos_Ocupações
      /// </summary>
      /// <param name="modelo">Modelo</param>
      /// <param name="saiMensagem">Saí Mensagem</param>
      /// <returns>Altera registo da tabela tbTempos_Ocupações</returns>
      public bool AlteraRegisto(tbTempos_Ocupacoes_Model modelo, out string saiMensagem)
      {
         string query = "";
         // All listed columns are overwritten from the model, so a caller changing one field must
         // pass a fully loaded model. If no row has that inCodigo, nothing changes and the method
         // still returns true.
         query = " UPDATE tbTempos_Ocupacoes "
               + " SET teDesignacao = @teDesignacao"
               + "      ,teDescricao = @teDescricao"
               + "      ,loInterna = @loInterna"
               + "      ,teCor = @teCor"
               + "      ,byProdutividade = @byProdutividade"
               + "      ,byPresente = @byPresente"
               + "      ,webAtivo = @webAtivo"
               + "      ,webOrdem = @webOrdem"
               + "      ,loAlterado = @loAlterado"
               + "      ,loMotivo = @loMotivo "
               + "  WHERE inCodigo = @inCodigo";

         var param = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", modelo.inCodigo),
                new ParametrosSql("@teDesignacao", modelo.teDesignacao),
                new ParametrosSql("@teDescricao", modelo.teDescricao),
                new ParametrosSql("@loInterna", modelo.loInterna),
                new ParametrosSql("@teCor", modelo.teCor),
                new ParametrosSql("@byProdutividade", modelo.byProdutividade),
                new ParametrosSql("@byPresente", modelo.byPresente),
                new ParametrosSql("@webAtivo", modelo.webAtivo),
                new ParametrosSql("@webOrdem", modelo.webOrdem),
                new ParametrosSql("@loAlterado", modelo.loAlterado),
                new ParametrosSql("@loMotivo", modelo.loMotivo)
            };

         try
         {
            this.coneccao.SetExecuta(query.ToString(), param);
            saiMensagem = "OK";
            return true;
         }
         catch (System.Exception ex)
         {
            // On failure saiMensagem carries only the exception message, without the "Erro" prefix
            // used elsewhere.
            saiMensagem = ex.Message;
            return false;
         }
      }
   }
}
