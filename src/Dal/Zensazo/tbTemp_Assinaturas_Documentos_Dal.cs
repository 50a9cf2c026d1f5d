/*
 * Prepares a temporary signature row for a document in tbTemp_Assinaturas_Documentos, keyed by
 * document number and type. It deletes any earlier row for that key, inserts a new one with an
 * image read from a file by SQL Server, and then fills the responsible person's image from a
 * second file. When data-processing authorisation is given, it also flags the vehicle tied to the
 * sales document. The steps run in that order, and the first one that fails returns false with
 * "Erro - " plus the message; steps already run are not undone here.
 */
using static Dal.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dal.Zensazo
{
   public class tbTemp_Assinaturas_Documentos_Dal
   {
      private Connection coneccao;

      public tbTemp_Assinaturas_Documentos_Dal(string bd)
      {
         coneccao = new Connection(bd);
      }

      /// <summary>
      /// Cria registo na tbTemp_Assinaturas_Documentos
      /// </summary>
      /// <param name="inDocumentoNumero"></param>
      /// <param name="teDocumentoTipo"></param>
      /// <param name="caimho"></param>
      /// <param name="saiMensagem"></param>
      /// <returns></returns>
      public bool CriaRegistoTemporario(int inDocumentoNumero, string teDocumentoTipo, string caimho, string caminhoResponsavel, bool autorizoTratamentoDados, out string saiMensagem)
      {
         // The same two parameters are reused by the delete, the insert and the update, so all
         // three act on the same document key. A null type is sent as an empty string.
         var param = new List<ParametrosSql>
         {
            new ParametrosSql("@inDocumento_Numero", inDocumentoNumero),
            new ParametrosSql("@teDocumento_Tipo", teDocumentoTipo ?? "")
         };

         // Clearing the key first keeps the insert below from adding a second row for the same
         // document.
         var sql = "delete from tbTemp_Assinaturas_Documentos where inDocumento_Numero=@inDocumento_Numero and teDocumento_Tipo=@teDocumento_Tipo";
         try
         {
            coneccao.SetExecuta(sql, param);
            saiMensagem = "OK";
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro - " + ex.Message;
            return false;
         }

         // OPENROWSET(BULK ..., SINGLE_BLOB) makes the database server read the file, so the path
         // must be reachable from that server. It returns the file's contents as one BulkColumn
         // value. Single quotes are doubled because the path is embedded inside a SQL string
         // literal.
         sql = "Insert Into tbTemp_Assinaturas_Documentos(inDocumento_Numero,teDocumento_Tipo, imImagem) "
                                   + "Select @inDocumento_Numero ,@teDocumento_Tipo, BulkColumn "
                                   + "from Openrowset(Bulk '" + caimho?.Replace("'", "''") + "', Single_Blob) as Image  ";

         try
         {
            coneccao.SetExecuta(sql, param);
            saiMensagem = "OK";
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro - " + ex.Message;
            return false;
         }


         // responsável técnico
         sql = "UPDATE [tbTemp_Assinaturas_Documentos] SET [imImagemResponsavel] = " +
                  "(Select * from Openrowset(Bulk '" + caminhoResponsavel?.Replace("'", "''") + "', Single_Blob) as Image)" +
         "		WHERE inDocumento_Numero = @inDocumento_Numero" +
         "      AND teDocumento_Tipo = @teDocumento_Tipo";

         try
         {
            // This update needs the row inserted just before it, and it loads the responsible
            // person's image the same way from caminhoResponsavel.
            coneccao.SetExecuta(sql, param);
            saiMensagem = "OK";
         }
         catch (Exception ex)
         {
            saiMensagem = "Erro - " + ex.Message;
            return false;
         }

         if (autorizoTratamentoDados)
         {
            // The teProcesso value of the matching sales header is used as the vehicle plate
            // number. This lookup sits outside a try block, so its exceptions go to the caller
            // instead of into saiMensagem.
            sql = "select teProcesso from tbVendas_Cabecalhos where  inDocumento_Numero=" + inDocumentoNumero + " and teDocumento_Tipo='" + teDocumentoTipo?.Replace("'", "''") + "'";
            var teMatricula = coneccao.GetValor(sql);
            try
            {
               sql = "update tbViaturas set loAutorizo_Transmissao_Dados=1 where teMatricula=@teMatricula";
               coneccao.SetExecuta(sql, new List<ParametrosSql> { new ParametrosSql("@teMatricula", teMatricula ?? "") });
               saiMensagem = "OK";
            }
            catch (Exception ex)
            {
               saiMensagem = "Erro - " + ex.Message;
               return false;
            }
         }


         // Reached only after every step has succeeded, and saiMensagem then holds "OK".
         return true;
      }
   }
}
