/*
 * Reads and writes vehicle alert rows in tbViaturas_Alertas through a Connection built from the
 * database name given to the constructor. The read methods load a SQL template from a file with
 * QueryPrincipal. They replace its @teMatricula, @teNatureza, @inCliente and @loActivo tokens with
 * filter conditions or with nothing, then map each row of the first result table to a
 * tbViaturas_Alertas_Model. Every token has to be replaced before the query runs, because the
 * template text is sent to the server as it is. The write methods build fixed INSERT and UPDATE
 * statements and report failure through a bool and an out message instead of throwing.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbViaturas_Alertas_Dal
    {
        /// <summary>
        /// Shared by every query of the instance and created once from the database name.
        /// </summary>
        private Connection coneccao;
        public tbViaturas_Alertas_Dal(string bd)
        {
            coneccao = new Connection(bd); 
        }

        /// <summary>
        /// Returns the whole file text unchanged; the caller chooses the path, and the file is
        /// expected to hold the SELECT with the tokens the Devolve methods replace.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sJsonQuerie = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            sJsonQuerie.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sJsonQuerie.ToString();
        }
        /// <summary>
        /// Every filter is optional: a blank plate or nature, a null or non-positive inCliente, or
        /// a null loActivo leaves its token empty, so with all four missing the template runs
        /// unfiltered.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistos(string teMatricula, string teNatureza, int? inCliente, bool? loActivo, string ficheiro)
        {
            string soma1 = "";
            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            string sQuery = QueryPrincipal(ficheiro);
            if(!string.IsNullOrWhiteSpace(teMatricula))
            {
                // Hyphens are removed from both the column and the value, so 'AA-00-BB' and
                // 'AA00BB' match the same plate.
                soma1 += " AND  Replace(tbViaturas_Alertas.teMatricula, '-', '') = @teMatricula";
                // string.Replace does not rescan the text it inserts, so the @teMatricula inside
                // the new condition is left as the parameter name for SQL.
                sQuery = sQuery.Replace("@teMatricula", soma1);
                oParametros.Add(new Connection.ParametrosSql("@teMatricula", teMatricula.Replace("-", "")));
            }
            else
            {
                sQuery = sQuery.Replace("@teMatricula", "");
            }
            if (!string.IsNullOrWhiteSpace(teNatureza))
            {
                soma1 += " AND tbViaturas_Alertas.teNatureza = @teNatureza";
                sQuery = sQuery.Replace("@teNatureza", soma1);
                oParametros.Add(new Connection.ParametrosSql("@teNatureza", teNatureza));
            }
            else
            {
                sQuery = sQuery.Replace("@teNatureza", "");
            }
            // Zero or a negative client number counts as no filter.
            if (inCliente != null && inCliente > 0)
            {
                soma1 += " AND tbViaturas_Alertas.inCliente = @inCliente";
                sQuery = sQuery.Replace("@inCliente", soma1);
                oParametros.Add(new Connection.ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                sQuery = sQuery.Replace("@inCliente", "");
            }
            // false is a real filter that selects inactive alerts; only null skips it.
            if (loActivo != null)
            {
                soma1 += " AND tbViaturas_Alertas.loActivo = @loActivo";
                sQuery = sQuery.Replace("@loActivo", soma1);
                oParametros.Add(new Connection.ParametrosSql("@loActivo", loActivo));
            }
            else
            {
                sQuery = sQuery.Replace("@loActivo", "");
            }
            // Only the first table returned by GetRegistos is read, and each DataRow is passed to
            // the model constructor.
            var lReg = (from tabela in coneccao.GetRegistos(sQuery, oParametros).Tables[0].AsEnumerable()
                        select new tbViaturas_Alertas_Model(tabela)).ToList();
            return lReg;
        }
        public List<tbViaturas_Alertas_Model> DevolveRegistosTipoNrDoc(string tipoDoc, int? nrDoc, bool? loActivo, string ficheiro)
        {
            string soma1 = "";
            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            string sQuery = QueryPrincipal(ficheiro);
            if (!string.IsNullOrWhiteSpace(tipoDoc))
            {
                soma1 += " AND  tbViaturas_Alertas.teDocumento_Tipo = @teMatricula";
                sQuery = sQuery.Replace("@teMatricula", soma1);
                oParametros.Add(new Connection.ParametrosSql("@teMatricula", tipoDoc));
            }
            else
            {
                sQuery = sQuery.Replace("@teMatricula", "");
            }
            // A null or non-positive number skips the document number filter.
            if (nrDoc != null && nrDoc > 0)
            {
                soma1 += " AND tbViaturas_Alertas.inDocumento_Numero = @teNatureza";
                sQuery = sQuery.Replace("@teNatureza", soma1);
                oParametros.Add(new Connection.ParametrosSql("@teNatureza", nrDoc));
            }
            else
            {
                sQuery = sQuery.Replace("@teNatureza", "");
            }

            // This lookup has no client filter, so that token is always cleared.
            sQuery = sQuery.Replace("@inCliente", "");
            if (loActivo != null)
            {
                soma1 += " AND tbViaturas_Alertas.loActivo = @loActivo";
                sQuery = sQuery.Replace("@loActivo", soma1);
                oParametros.Add(new Connection.ParametrosSql("@loActivo", loActivo));
            }
            else
            {
                sQuery = sQuery.Replace("@loActivo", "");
            }
            var lReg = (from tabela in coneccao.GetRegistos(sQuery, oParametros).Tables[0].AsEnumerable()
                        select new tbViaturas_Alertas_Model(tabela)).ToList();
            return lReg;
        }

        /// <summary>
        /// The ids are joined as plain integers into an IN list appended to the end of the
        /// template, so the template has to end where an AND condition can follow. For example, [3,
        /// 7] appends ' AND inCodigo IN (3,7) '. An empty list adds no filter, and a null list
        /// throws at Any.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistosListaIds(List<int> listaIds, string ficheiro)
        {
            string sQuery = QueryPrincipal(ficheiro);
            if (listaIds.Any())
            {
                string cods = string.Join(",", listaIds);
                sQuery = sQuery + " AND inCodigo IN (" + cods + ") ";
            }
            // All four tokens are cleared so none reaches the server, since this call sends no
            // parameters.
            sQuery = sQuery.Replace("@teMatricula", "");
            sQuery = sQuery.Replace("@teNatureza", "");
            sQuery = sQuery.Replace("@inCliente", "");
            sQuery = sQuery.Replace("@loActivo", "");
            var lReg = (from tabela in coneccao.GetRegistos(sQuery).Tables[0].AsEnumerable()
                        select new tbViaturas_Alertas_Model(tabela)).ToList();
            return lReg;
        }

        /// <summary>
        /// Returns true with 'OK' when the statement runs without an exception; otherwise it
        /// returns false with the exception message.
        /// </summary>
        public bool AdicionaLinha(tbViaturas_Alertas_Model modelo, out string saiMensagem)
        {
            saiMensagem = "OK";

            string sQuery = "";

            // The new inCodigo is computed inside the INSERT as MAX plus one, under UPDLOCK and
            // HOLDLOCK. An empty table gives ISNULL(NULL,1)+1 = 2, and a table whose highest code
            // is 40 gives 41. WebTrataCamposNulls runs after the insert with the table name.
            sQuery = @" INSERT INTO tbViaturas_Alertas
      (inCodigo
      , teMatricula
      , dhData
      , teResumo
      , meConteudo
      , inCliente
      , loActivo
      , teNatureza
      , teDocumento_Tipo
      , inDocumento_Numero
      , dhData_Fim
      , teOperadores
      , dhAlarme
      , byOrigem)  VALUES 
      ((SELECT ISNULL(MAX(inCodigo),1) + 1 FROM tbViaturas_Alertas WITH (UPDLOCK, HOLDLOCK)),
      @teMatricula,
      @dhData,
      @teResumo,
      @meConteudo,
      @inCliente,
      @loActivo,
      @teNatureza,
      @teDocumento_Tipo,
      @inDocumento_Numero,
      @dhData_Fim,
      @teOperadores,
      @dhAlarme,
      @byOrigem) 
      EXEC WebTrataCamposNulls 'tbViaturas_Alertas'";

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            oParametros.Add(new Connection.ParametrosSql("@teMatricula", modelo.teMatricula));
            oParametros.Add(new Connection.ParametrosSql("@dhData", modelo.dhData));
            oParametros.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            oParametros.Add(new Connection.ParametrosSql("@meConteudo", modelo.meConteudo));
            // The client, active flag, document number and origin are sent as their ToString text,
            // and the database converts them to the column types.
            oParametros.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@loActivo", modelo.loActivo.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@teNatureza", modelo.teNatureza));
            oParametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            oParametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim));
            oParametros.Add(new Connection.ParametrosSql("@teOperadores", modelo.teOperadores));
            oParametros.Add(new Connection.ParametrosSql("@dhAlarme", modelo.dhAlarme));
            oParametros.Add(new Connection.ParametrosSql("@byOrigem", modelo.byOrigem.ToString()));

            try
            {
                coneccao.SetExecuta(sQuery, oParametros);
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Does the same insert as AdicionaLinha, but OUTPUT INSERTED.inCodigo returns the new key
        /// as a one-row result, so it runs through GetRegistos instead of SetExecuta.
        /// </summary>
        public bool AdicionaLinhaV2(tbViaturas_Alertas_Model modelo, out int saiId, out string saiMensagem)
        {
            saiMensagem = "OK";

            string sQuery = "";

            sQuery = @" INSERT INTO tbViaturas_Alertas
      (inCodigo
      , teMatricula
      , dhData
      , teResumo
      , meConteudo
      , inCliente
      , loActivo
      , teNatureza
      , teDocumento_Tipo
      , inDocumento_Numero
      , dhData_Fim
      , teOperadores
      , dhAlarme
      , byOrigem) OUTPUT INSERTED.inCodigo VALUES 
      ((SELECT ISNULL(MAX(inCodigo),1) + 1 FROM tbViaturas_Alertas WITH (UPDLOCK, HOLDLOCK)),
      @teMatricula,
      @dhData,
      @teResumo,
      @meConteudo,
      @inCliente,
      @loActivo,
      @teNatureza,
      @teDocumento_Tipo,
      @inDocumento_Numero,
      @dhData_Fim,
      @teOperadores,
      @dhAlarme,
      @byOrigem) 
      EXEC WebTrataCamposNulls 'tbViaturas_Alertas'";

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            oParametros.Add(new Connection.ParametrosSql("@teMatricula", modelo.teMatricula));
            oParametros.Add(new Connection.ParametrosSql("@dhData", modelo.dhData));
            oParametros.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            oParametros.Add(new Connection.ParametrosSql("@meConteudo", modelo.meConteudo));
            oParametros.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@loActivo", modelo.loActivo.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@teNatureza", modelo.teNatureza));
            oParametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            oParametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim));
            oParametros.Add(new Connection.ParametrosSql("@teOperadores", modelo.teOperadores));
            oParametros.Add(new Connection.ParametrosSql("@dhAlarme", modelo.dhAlarme));
            oParametros.Add(new Connection.ParametrosSql("@byOrigem", modelo.byOrigem.ToString()));

            try
            {
                // The first cell of the first row of the first table is the inserted inCodigo. Any
                // failure, including an empty result, goes to the catch and leaves saiId at 0.
                saiId = Convert.ToInt32(coneccao.GetRegistos(sQuery, oParametros).Tables[0].Rows[0].ItemArray[0]);
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                saiId = 0;
                return false;
            }
        }

        /// <summary>
        /// Marks an alert as handled by clearing loActivo and setting dhData_Fim to the server's
        /// GETDATE. The int code is written straight into the statement without parameters. Success
        /// only means no exception was raised, and the message is then empty instead of 'OK'.
        /// </summary>
        public bool ColocaComoTratado(int inCodigo, out string saiMensagem)
        {
            string sQuery = @"UPDATE tbViaturas_Alertas SET 
    loActivo=0,
    dhData_Fim=GETDATE() " +
            $"WHERE inCodigo={inCodigo}";

            try
            {
                coneccao.SetExecuta(sQuery);
                saiMensagem = "";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

    }
}
