/*
 * Reads and updates document numbering series through the Connection created from the bd argument.
 * DevolveSerieDocumento finds the active series (teSerie_Estado 'A') for a document type, entity
 * type and branch. AlteraRegisto writes a model's inNumerador back to the rows that have the same
 * three keys.
 */
using Model;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dal.Zensazo
{
    public class tbDocumentos_Serie_Dal
    {
        private Connection coneccao;

        public tbDocumentos_Serie_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public tbDocumentos_Serie_Model DevolveSerieDocumento(string tipoEntidade, string tipoDocumento, int byFilial)
        {
            string query = "select * from tbDocumentos_Serie where teDocumento=@teDocumento and teEntidade_Tipo=@teEntidadeTipo and byFilial=@byFilial AND teSerie_Estado='A' ";
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();
            // Null type strings are bound as empty text.
            listaParamSql.Add(new Connection.ParametrosSql("@teDocumento", tipoDocumento ?? ""));
            listaParamSql.Add(new Connection.ParametrosSql("@teEntidadeTipo", tipoEntidade ?? ""));
            listaParamSql.Add(new Connection.ParametrosSql("@byFilial", (object)byFilial));
            // Returns the model for the first matching row, or null when no active series matches.
            return coneccao.GetRegistos(query, listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDocumentos_Serie_Model (tabela)).ToList().FirstOrDefault();
        }

        public bool AlteraRegisto(tbDocumentos_Serie_Model modelo, out string saiMensagem)
        {
            bool retorno = false;
            saiMensagem = "";

            try
            {
                // The UPDATE does not check teSerie_Estado, so it changes every row with the same
                // document, entity type and branch, whether active or not.
                var sql = "UPDATE tbDocumentos_Serie SET inNumerador = @inNumerador WHERE teDocumento = @teDocumento and teEntidade_Tipo = @teEntidadeTipo and byFilial = @byFilial;";
                List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();
                listaParamSql.Add(new Connection.ParametrosSql("@inNumerador", modelo.inNumerador.ToString()));
                listaParamSql.Add(new Connection.ParametrosSql("@teDocumento", modelo.teDocumento));
                listaParamSql.Add(new Connection.ParametrosSql("@teEntidadeTipo", modelo.teEntidade_Tipo));
                listaParamSql.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));

                coneccao.SetExecuta(sql, listaParamSql);
                retorno = true;
                saiMensagem = "OK";
            }
            catch (Exception e)
            {
                // Any exception is caught here: the method returns false and the message starts
                // with "Erro - ", while on success it returns true with "OK".
                saiMensagem = "Erro - " + e.Message;
            }

            return retorno;
        }
    }
}
