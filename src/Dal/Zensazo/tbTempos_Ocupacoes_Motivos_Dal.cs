/*
 * Maintains the reasons linked to each time occupation in tbTempos_Ocupacoes_Motivos. Reads load a
 * SQL file and hand the inOcupacao filter to Connection.QueryBuilder. Inserts pick their own
 * inCodigo through GetMaxInCodigo and return it to the caller. Updates and deletes address a row
 * by that code, and each write reports its outcome through saiMensagem.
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

   public class tbTempos_Ocupacoes_Motivos_Dal
   {
      private Connection coneccao;

      public tbTempos_Ocupacoes_Motivos_Dal(string bd)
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
      /// Devolve Registo na tabela tbTempos_Ocupacoes_Motivos
      /// </summary>
      /// <param name="inOcupacao">Filtro de Ocupação</param>
      /// <param name="ficheiro">Caminho do ficheiro .SQL</param>
      /// <returns>Registo na tabela tbTempos_Ocupacoes_Motivos</returns>
      public List<tbTempos_Ocupacoes_Motivos_Model> DevolveRegistos(int inOcupacao, string ficheiro)
      {
         var query = this.QueryPrincipal(ficheiro);

         // Filters are given as column name and value pairs, with the names taken from
         // tbTempos_Ocupacoes_Motivos.
         var filtros = new List<(string, object)>()
         {
                ("inOcupacao", inOcupacao)
         };

         // QueryBuilder receives the query by reference, so the text used below is whatever it
         // leaves in query, run together with the parameters it returns.
         var parametros = coneccao.QueryBuilder("tbTempos_Ocupacoes_Motivos", filtros, ref query);

         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTempos_Ocupacoes_Motivos_Model(tabela)).ToList();
      }

      /// <summary>
      /// Adiciona registo na tabela tbTempos_Ocupacoes_Motivos
      /// </summary>
      /// <param name="modelo">Modelo</param>
      /// <param name="saiMensagem">Saí Mensagem</param>
      /// <returns>Adiciona registo na tabela tbTempos_Ocupacoes_Motivos</returns>
      public int AdicionaRegisto(tbTempos_Ocupacoes_Motivos_Model modelo, out string saiMensagem)
      {
         saiMensagem = "";
         string insert = "";

         // The new code is read before the insert, as the highest code plus one.
         int inCodigo = GetMaxInCodigo();

         insert = "INSERT INTO tbTempos_Ocupacoes_Motivos" +
            "          (" +
            "              inCodigo" +
            "             ,inOcupacao" +
            "             ,teDescricao" +
            "          )" +
            "       VALUES" +
            "          (" +
            "              @inCodigo" +
            "             ,@inOcupacao" +
            "             ,@teDescricao" +
            "          )";

         var param = new List<ParametrosSql>()
         {
             new ParametrosSql("@inCodigo", inCodigo),
             new ParametrosSql("@inOcupacao", modelo.inOcupacao),
             new ParametrosSql("@teDescricao", modelo.teDescricao),
         };

         try
         {
            this.coneccao.SetExecuta(insert, param);
            saiMensagem = "OK";
            // Returns the new code on success and 0 on failure, so callers test the result against
            // 0 instead of using a bool.
            return inCodigo;
         }
         catch (System.Exception ex)
         {
            saiMensagem = ex.Message;
            return 0;
         }
      }

      /// <summary>
      /// Altera registo na tabela tbTempos_Ocupacoes_Motivos
      /// </summary>
      /// <param name="modelo">Modelo</param>
      /// <param name="saiMensagem">Saí Mensagem</param>
      /// <returns>Altera registo na tabela tbTempos_Ocupacoes_Motivos</returns>
      public bool AlteraRegisto(tbTempos_Ocupacoes_Motivos_Model modelo, out string saiMensagem)
      {
         string query = "";
         // Changes the occupation and description of the row with the model's inCodigo. The code
         // itself is never changed here.
         query = " UPDATE tbTempos_Ocupacoes_Motivos "
               + " SET inOcupacao = @inOcupacao,"
               + "      teDescricao = @teDescricao"
               + "   WHERE inCodigo = @inCodigo";

         var param = new List<ParametrosSql>()
            {
                new ParametrosSql("@inOcupacao", modelo.inOcupacao),
                new ParametrosSql("@teDescricao", modelo.teDescricao),
                new ParametrosSql("@inCodigo", modelo.inCodigo)
            };

         try
         {
            this.coneccao.SetExecuta(query.ToString(), param);
            saiMensagem = "OK";
            return true;
         }
         catch (System.Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Apaga registo na tabela tbTempos_Ocupacoes_Motivos
      /// </summary>
      /// <param name="inCodigo">Código do registo</param>
      /// <param name="saiMensagem">Saí Mensagem</param>
      /// <returns>Apaga registo na tabela tbTempos_Ocupacoes_Motivos</returns>
      public bool ApagaRegisto(int inCodigo, out string saiMensagem)
      {
         string query = "DELETE FROM tbTempos_Ocupacoes_Motivos WHERE inCodigo = @inCodigo";

         var param = new List<ParametrosSql>()
            {
                new ParametrosSql("@inCodigo", inCodigo)
            };

         try
         {
            coneccao.SetExecuta(query, param);
            // Success here sets a different message than "OK", unlike the other methods in this
            // class, and failures are prefixed with "Erro - ".
            saiMensagem = "Registo apagado com sucesso!";
            return true;
         }
         catch (System.Exception ex)
         {
            saiMensagem = "Erro - " + ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Devolve proximo codigo no registo na tabela tbTempos_Ocupacoes_Motivos
      /// </summary>
      /// <returns>Devolve proximo codigo no registo na tabela tbTempos_Ocupacoes_Motivos</returns>
      private int GetMaxInCodigo()
      {
         // ISNULL turns an empty table's MAX into 0, so the first code is 1. For example, existing
         // codes 1, 2 and 7 give 8. The value comes back as text and is parsed with int.Parse.
         return int.Parse(this.coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbTempos_Ocupacoes_Motivos")) + 1;
      }
   }
}
