/*
 * Data access for the tbTarefas_Predefinidas_Grupos table, which links a predefined task
 * (inTarefa) to a group (inGrupo). Reads start from SQL text loaded from a file, and the optional
 * task and group filters are spliced into it before the query runs through the shared Connection.
 * Inserts and deletes use fixed parameterised statements. The write methods catch any exception
 * and report it through saiMensagem, setting it to "OK" on success and to "Erro: " plus the
 * exception message on failure, with a matching bool result.
 */
namespace Dal.Zensazo
{
   using static Dal.Connection;
   using Model.Gestoc;
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.IO;
   using System.Linq;
   using System.Text;

   /// <summary>
   /// Each instance keeps one Connection built from the database name given to the constructor, and
   /// every method in the class runs through it.
   /// </summary>
   public class tbTarefas_Predefinidas_Grupos_Dal
   {
      private Connection coneccao;

      public tbTarefas_Predefinidas_Grupos_Dal(string bd)
      {
         coneccao = new Connection(bd);
      }

      /// <summary>
      /// Reads the whole file at the given path into a single string and returns it unchanged. A
      /// missing or unreadable file throws from the StreamReader constructor or from ReadToEnd, and
      /// that exception reaches the caller.
      /// </summary>
      internal string QueryPrincipal(string ficheiro)
      {
         var stringBuilder = new StringBuilder();
         var readFile = new StreamReader(ficheiro);
         stringBuilder.Append(readFile.ReadToEnd());
         readFile.Close();
         return stringBuilder.ToString();
      }

      /// <summary>
      /// Devolve os registos da respetiva tabela, filtrados por tarefa e grupo
      /// </summary>
      /// <returns>Lista de registos</returns>
      public List<tbTarefas_Predefinidas_Grupos_Model> DevolveRegistos(int? inTarefa, int? inGrupo, string ficheiro)
      {
         // The SQL file must contain the literal placeholders @inTarefa and @inGrupo where extra
         // WHERE conditions may go. Each placeholder is replaced either by an AND clause that
         // reuses the same name as a real SQL parameter, or by an empty string.
         string criterio = "";
         List<ParametrosSql> parametros = new List<ParametrosSql>();
         string query = QueryPrincipal(ficheiro);

         // Null, zero and negative values all mean no filter on that column. For example, inTarefa
         // = 5 with inGrupo = null filters only on the task, passing "5" as the @inTarefa value.
         if (inTarefa != null && inTarefa > 0)
         {
            criterio = "   AND tbTarefas_Predefinidas_Grupos.inTarefa = @inTarefa ";
            query = query.Replace("@inTarefa", criterio);
            parametros.Add(new ParametrosSql("@inTarefa", inTarefa.ToString()));
         }
         else
         {
            query = query.Replace("@inTarefa", "");
         }

         if (inGrupo != null && inGrupo > 0)
         {
            criterio = "   AND tbTarefas_Predefinidas_Grupos.inGrupo = @inGrupo ";
            query = query.Replace("@inGrupo", criterio);
            parametros.Add(new ParametrosSql("@inGrupo", inGrupo.ToString()));
         }
         else
         {
            query = query.Replace("@inGrupo", "");
         }


         // Only the first result table is read, and each of its rows becomes one model through the
         // model's DataRow constructor.
         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTarefas_Predefinidas_Grupos_Model(tabela)).ToList();
      }

      /// <summary>
      /// Adiciona um registo à respetiva tabela, a operação é recebida por parâmetros
      /// </summary>
      /// <returns>True se adicionar</returns>
      /// <returns>e mensagem (OUT) com o texto recebido do sistema</returns>
      public bool AdicionaRegisto(tbTarefas_Predefinidas_Grupos_Model modelo, out string saiMensagem)
      {
         string insert = "INSERT INTO tbTarefas_Predefinidas_Grupos(" +
                         "     inTarefa," +
                         "     inGrupo" +
                         " ) VALUES (" +
                         "     @inTarefa," +
                         "     @inGrupo" +
                         " )";

         // Both values come straight from the model, and together they form the link being
         // created.
         var param = new List<ParametrosSql>
         {
                new ParametrosSql("@inTarefa", modelo.inTarefa),
                new ParametrosSql("@inGrupo", modelo.inGrupo)
        };

         try
         {
            this.coneccao.SetExecuta(insert, param);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro: " + ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Apaga um registo à respetiva tabela, a operação é recebida por parâmetros
      /// </summary>
      /// <returns>True se apagar</returns>
      /// <returns>e mensagem (OUT) com o texto recebido do sistema</returns>
      public bool ApagaRegisto(int inTarefa, int inGrupo, out string saiMensagem)
      {
         // Removes one link, matched on both the task and the group.
         string delete = "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa=@inTarefa AND inGrupo=@inGrupo";

         var param = new List<ParametrosSql>
         {
                new ParametrosSql("@inTarefa", inTarefa),
                new ParametrosSql("@inGrupo", inGrupo)
        };

         try
         {
            this.coneccao.SetExecuta(delete, param);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro: " + ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Apaga todos os registos através do inTarefa
      /// </summary>
      /// <param name="inTarefa"></param>
      /// <param name="saiMensagem"></param>
      /// <returns></returns>
      public bool ApagaRegistoInTarefa(int inTarefa, out string saiMensagem)
      {
         // Removes every group link of the task in one statement. If no rows match, it still
         // reports "OK" and returns true.
         string delete = "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa=@inTarefa";

         var param = new List<ParametrosSql>
         {
                new ParametrosSql("@inTarefa", inTarefa),
        };

         try
         {
            this.coneccao.SetExecuta(delete, param);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro: " + ex.Message;
            return false;
         }
      }
   }
}
