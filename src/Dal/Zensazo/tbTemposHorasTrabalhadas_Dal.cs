/*
 * Loads hours-worked records from a SQL file, optionally restricted to a set of guide numbers. The
 * restriction is written into the file's @numeroDocumentos placeholder before the query runs, and
 * each row of the first result table becomes a tbTemposHorasTrabalhadas_Model.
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

   public class tbTemposHorasTrabalhadas_Dal
   {
      private Connection coneccao;

      public tbTemposHorasTrabalhadas_Dal(string bd)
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
      /// Devolve a lista de horas a faturar de um documenro ou de uma lista de documentos
      /// </summary>
      /// <param name="numeroDocumentos">Lista de documentos</param>
      /// <param name="ficheiro">Ficheiro SQL</param>
      /// <returns></returns>
      public List<tbTemposHorasTrabalhadas_Model> DevolveRegistos(List<int> numeroDocumentos, string ficheiro)
      {
         string query = QueryPrincipal(ficheiro);
         var parametros = new List<ParametrosSql>();
         // An empty list removes the placeholder, so no document filter applies. A null list
         // throws from Any().
         if (numeroDocumentos.Any())
         {
            string criterio = " AND tbVendas_Guias_Linhas.inGuia_Numero IN (";
            foreach (int numeroDocumento in numeroDocumentos)
            {
               criterio += $"{numeroDocumento},";
            }
            // Drops the trailing comma left by the loop. For example, the list [12, 15] produces "
            // AND tbVendas_Guias_Linhas.inGuia_Numero IN (12,15) ".
            criterio = criterio.Substring(0, criterio.Length - 1) + ") ";
            query = query.Replace("@numeroDocumentos", criterio);
         }
         else
         {
            query = query.Replace("@numeroDocumentos", "");
         }

         // The numbers are written into the SQL text as integers, so the parameter list stays
         // empty.
         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTemposHorasTrabalhadas_Model(tabela)).ToList();
      }
   }
}
