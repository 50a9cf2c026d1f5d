/*
 * Reads and writes time records in tbTempos. A record with nuTempo = 0 counts as an employee's
 * open timing. DevolveRegisto and DevolveRegistoByDataInicio load a SQL file and turn its
 * placeholders into optional filters. AdicionaRegisto inserts a record, usually open.
 * AlteraRegisto closes an employee's open records: it first asks CalculaTempoGestoc for the
 * elapsed seconds, then writes the end time and duration. Write methods return a bool and put "OK"
 * or the exception message into saiMensagem.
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
   /// Classe tbTempos_Dal
   /// </summary> 
   public class tbTempos_Dal
   {
      private Connection coneccao;

      public tbTempos_Dal(string bd)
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
      /// Devolve registo da tbTempos
      /// </summary>
      /// <param name="idOperador">Filtro do operador</param>
      /// <param name="dataIni">Filtro Data Início</param>
      /// <param name="dataFim">Filtro Data Fim</param>
      /// <param name="tipoDocumento">Filtro Tipo de Documento</param>
      /// <param name="numeroDocumento">Filtro Número de Documento</param>
      /// <param name="tempoAtivo">Tempo ativo.</param>
      /// <param name="ficheiro">Caminho do Ficheiro .sql</param>
      /// <returns>Devolve registo da tbTempos</returns>
      public List<tbTempos_Model> DevolveRegisto(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo, string ficheiro)
      {
         // The SQL file must hold the placeholders @operador, @tipoDocumento, @numeroDocumento,
         // @nuTempo, @dataInicio and @dataFim. Each one becomes an AND clause with its own SQL
         // parameter, or an empty string when that filter is off.
         var parametros = new List<ParametrosSql>();
         var query = this.QueryPrincipal(ficheiro);

         string criterio = "";
         // Zero or a negative id means no employee filter. The same applies to numeroDocumento
         // below, and a null or empty tipoDocumento skips the type filter.
         if (idOperador > 0)
         {
            criterio = "   AND inFuncionario= @inFuncionario ";
            query = query.Replace("@operador", criterio);
            parametros.Add(new ParametrosSql("@inFuncionario", idOperador.ToString()));
         }
         else query = query.Replace("@operador", "");

         if (!string.IsNullOrEmpty(tipoDocumento))
         {
            criterio = "   AND teDocumento_Tipo= @teDocumento_Tipo ";
            query = query.Replace("@tipoDocumento", criterio);
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", tipoDocumento.ToString()));
         }
         else query = query.Replace("@tipoDocumento", "");

         if (numeroDocumento > 0)
         {
            criterio = "   AND inDocumento_Numero= @inDocumento_Numero ";
            query = query.Replace("@numeroDocumento", criterio);
            parametros.Add(new ParametrosSql("@inDocumento_Numero", numeroDocumento.ToString()));
         }
         else query = query.Replace("@numeroDocumento", "");

         // When tempoAtivo is true, only open records are kept, because the filter matches nuTempo
         // = 0.
         if (tempoAtivo)
         {
            criterio = "   AND nuTempo=@nuTempo ";
            query = query.Replace("@nuTempo", criterio);
            parametros.Add(new ParametrosSql("@nuTempo", 0));
         }
         else query = query.Replace("@nuTempo", "");

         // DateTime.MinValue marks an unused date bound, so default(DateTime) turns the filter
         // off.
         if (dataIni != DateTime.MinValue)
         {
            criterio = "   AND dhInicio>= @dhInicio ";
            query = query.Replace("@dataInicio", criterio);
            // The bound is sent as text in the form yyyy-MM-dd HH:mm:ss, with second precision and
            // 24-hour time.
            parametros.Add(new ParametrosSql("@dhInicio", dataIni.ToString("yyyy-MM-dd HH:mm:ss").ToString()));
         }
         else query = query.Replace("@dataInicio", "");

         if (dataFim != DateTime.MinValue)
         {
            criterio = "   AND dhFim <= @dhFim ";
            query = query.Replace("@dataFim", criterio);
            parametros.Add(new ParametrosSql("@dhFim", dataFim.ToString("yyyy-MM-dd HH:mm:ss").ToString()));
         }
         else query = query.Replace("@dataFim", "");

         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTempos_Model(tabela)).ToList();
      }


      /// <summary>
      /// Same filters as DevolveRegisto, except that the end bound is checked against dhInicio
      /// instead of dhFim. Records are therefore chosen by when they started, whatever their end
      /// time.
      /// </summary>
      public List<tbTempos_Model> DevolveRegistoByDataInicio(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo, string ficheiro)
      {
         var parametros = new List<ParametrosSql>();
         var query = this.QueryPrincipal(ficheiro);

         string criterio = "";
         if (idOperador > 0)
         {
            criterio = "   AND inFuncionario= @inFuncionario ";
            query = query.Replace("@operador", criterio);
            parametros.Add(new ParametrosSql("@inFuncionario", idOperador.ToString()));
         }
         else query = query.Replace("@operador", "");

         if (!string.IsNullOrEmpty(tipoDocumento))
         {
            criterio = "   AND teDocumento_Tipo= @teDocumento_Tipo ";
            query = query.Replace("@tipoDocumento", criterio);
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", tipoDocumento.ToString()));
         }
         else query = query.Replace("@tipoDocumento", "");

         if (numeroDocumento > 0)
         {
            criterio = "   AND inDocumento_Numero= @inDocumento_Numero ";
            query = query.Replace("@numeroDocumento", criterio);
            parametros.Add(new ParametrosSql("@inDocumento_Numero", numeroDocumento.ToString()));
         }
         else query = query.Replace("@numeroDocumento", "");

         if (tempoAtivo)
         {
            criterio = "   AND nuTempo=@nuTempo ";
            query = query.Replace("@nuTempo", criterio);
            parametros.Add(new ParametrosSql("@nuTempo", 0));
         }
         else query = query.Replace("@nuTempo", "");

         if (dataIni != DateTime.MinValue)
         {
            criterio = "   AND dhInicio>= @dhInicio ";
            query = query.Replace("@dataInicio", criterio);
            parametros.Add(new ParametrosSql("@dhInicio", dataIni.ToString("yyyy-MM-dd HH:mm:ss").ToString()));
         }
         else query = query.Replace("@dataInicio", "");

         if (dataFim != DateTime.MinValue)
         {
            // Both date bounds apply to dhInicio here, so the range becomes dataIni <= dhInicio <=
            // dataFim.
            criterio = "   AND dhInicio <= @dhFim ";
            query = query.Replace("@dataFim", criterio);
            parametros.Add(new ParametrosSql("@dhFim", dataFim.ToString("yyyy-MM-dd HH:mm:ss").ToString()));
         }
         else query = query.Replace("@dataFim", "");

         return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbTempos_Model(tabela)).ToList();
      }

      /// <summary>
      /// Adiciona tempo na operação do documento
      /// </summary>
      /// <param name="modelo"></param>
      /// <param name="saiMensagem"></param>
      /// <returns></returns>
      public bool AdicionaRegisto(tbTempos_Model modelo, out string saiMensagem)
      {
         saiMensagem = "";
         string insert = "";

         // Adiciona Tempo
         insert = "INSERT INTO [tbTempos]" +
            "           (" +
            "              [inFuncionario]" +
            "             ,[inDocumento_Numero]" +
            "             ,[inArtigo]" +
            "             ,[inOperacao]" +
            "             ,[dhInicio]" +
            "             ,[dhFim]" +
            "             ,[nuTempo]" +
            "             ,[inIntegracao]" +
            "             ,[teDocumento_Tipo]" +
            "             ,[loServico_Linha]" +
            "             ,[inMotivo_Ocupacao]" +
            "          )" +
            "       VALUES" +
            "          (" +
            "              @inFuncionario" +
            "             ,@inDocumento_Numero" +
            "             ,@inArtigo" +
            "             ,@inOperacao" +
            "             ,@dhInicio" +
            "             ,@dhFim" +
            "             ,@nuTempo" +
            "             ,@inIntegracao" +
            "             ,@teDocumento_Tipo" +
            "             ,@loServico_Linha" +
            "             ,@inMotivo_Ocupacao" +
            "          )";

         // Every column of the insert is taken from the model as is; no value is defaulted or
         // checked here.
         var param = new List<ParametrosSql>();
         param.Add(new ParametrosSql("@inFuncionario", modelo.inFuncionario));
         param.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
         param.Add(new ParametrosSql("@inArtigo", modelo.inArtigo));
         param.Add(new ParametrosSql("@inOperacao", modelo.inOperacao));
         param.Add(new ParametrosSql("@dhInicio", modelo.dhInicio));
         param.Add(new ParametrosSql("@dhFim", modelo.dhFim));
         param.Add(new ParametrosSql("@nuTempo", modelo.nuTempo));
         param.Add(new ParametrosSql("@inIntegracao", modelo.inIntegracao));
         param.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
         param.Add(new ParametrosSql("@loServico_Linha", modelo.loServico_Linha));
         param.Add(new ParametrosSql("@inMotivo_Ocupacao", modelo.inMotivo_Ocupacao));
         try
         {
            this.coneccao.SetExecuta(insert, param);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Altera registo da tabala tbTempos
      /// </summary>
      /// <param name="modelo"></param>
      /// <param name="inicioNovaOr"></param>
      /// <param name="saiMensagem"></param>
      /// <returns></returns>
      public bool AlteraRegisto(tbTempos_Model modelo, DateTime? inicioNovaOr, out string saiMensagem)
      {
         string query = "";
         // With no inicioNovaOr, the open records are closed at the current local time. Otherwise
         // they are closed at the given instant.
         DateTime dataFim = inicioNovaOr.HasValue ? Convert.ToDateTime(inicioNovaOr) : DateTime.Now;

         // A result of 0 stands for failure: no open record was found, or the calculation threw. A
         // real duration of exactly 0 seconds is refused in the same way.
         float nuTempo = CalculaTempoGestoc(modelo.inFuncionario, dataFim);
         if (nuTempo == 0)
         {
            saiMensagem = "Erro Grave: Erro ao calcular tempos";
            return false;
         }

         // Closes every open record (nuTempo = 0) of the employee, giving them all the same end
         // time, duration and inIntegracao. The duration comes from the first row that
         // CalculaTempoGestoc read.
         query = " UPDATE tbTempos "
            + " SET dhFim = @dataFim,"
            + "      nuTempo = @nuTempo,"
            + "      inIntegracao= @inIntegracao "
            + "  WHERE inFuncionario = @inFuncionario and nuTempo = 0 ";

         var param = new List<ParametrosSql>();
         param.Add(new ParametrosSql("@dataFim", dataFim));
         param.Add(new ParametrosSql("@nuTempo", nuTempo));
         param.Add(new ParametrosSql("@inFuncionario", modelo.inFuncionario));
         param.Add(new ParametrosSql("@inIntegracao", modelo.inIntegracao));

         try
         {
            this.coneccao.SetExecuta(query.ToString(), param);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Calcula tempo em segundos da operação gestoc
      /// </summary>
      /// <param name="inFuncionario">Operador do tempo</param>
      /// <param name="dataFim">Data fim da operação</param>
      /// <returns></returns>
      private float CalculaTempoGestoc(int inFuncionario, DateTime dataFim)
      {
         // Counts seconds from dhInicio to @dataFim. When that difference is negative, both
         // instants fall on the same calendar day and @dataFim's year is not 1980, it adds the
         // seconds left in dhInicio's day to the seconds since midnight of @dataFim. For example,
         // a start at 10:00 and an end at 09:00 on that day give 50399 + 32400 = 82799.
         string query = "SELECT "
            + "CASE "
            + "         WHEN Datediff(second, dhinicio, @dataFim) < 0 "
            + "              AND Replace(CONVERT(VARCHAR(10), dhinicio, 101), '-', '/') =" +
            "                   Replace(CONVERT(VARCHAR(10), CAST(@dataFim AS datetime), 101), '-', '/') "
            + "              AND Year(@dataFim) <> '1980' THEN "
            + "         Datediff(second, dhinicio, CONVERT(VARCHAR(10), dhinicio, 112) + ' ' + '23:59:59') "
            + "         + Datediff(second, CONVERT(VARCHAR(10), CAST(@dataFim AS datetime), 112) +"
            + "          ' ' + '00:00:00', @dataFim) "
            + "         ELSE Datediff(second, dhinicio, @dataFim) "
            + "        END"
            + " FROM   tbTempos"
            + " WHERE  inFuncionario = @inFuncionario"
            + "        AND nutempo = 0 ";

         var param = new List<ParametrosSql>();
         param.Add(new ParametrosSql("@inFuncionario", inFuncionario));
         param.Add(new ParametrosSql("@dataFim", dataFim));
         try
         {
            var result = coneccao.GetRegistos(query, param);
            // No open record for the employee gives 0, which AlteraRegisto treats as failure.
            if (result.Tables[0].Rows.Count == 0) return 0;

            // Only the first row's value is used, even if the employee has several open records.
            // Parsing failures fall into the catch and give 0.
            return float.Parse(result.Tables[0].Rows[0].ItemArray[0].ToString());
         }
         catch (Exception)
         {
            return 0;
         }
      }
   }
}
