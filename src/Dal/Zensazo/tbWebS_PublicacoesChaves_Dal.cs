/*
 * Reads and updates key/value rows of tbWebS_PublicacoesChaves through the Connection built in the
 * constructor. DevolveRegisto lists the keys of one publication, optionally narrowed to a single
 * key. AtualizaRegisto rewrites the value, date and user of one key.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
   public class tbWebS_PublicacoesChaves_Dal
    {
        Connection coneccao;
        public tbWebS_PublicacoesChaves_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// The publication id is formatted into the SQL. teChave is added as an exact-match
        /// parameter only when it has non-blank text, so null, empty or whitespace returns every
        /// key of the publication. An id with no rows gives an empty list.
        /// </summary>
        public List<tbWebS_PublicacoesChaves_Model> DevolveRegisto( int id,string teChave)
        {
            string sql = @"SELECT
      inPublicacao,
      teChave,
      teValor,
      dhData,
      teUtilizador
  FROM tbWebS_PublicacoesChaves "+
                        string.Format(" WHERE inPublicacao={0}", id);

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            if (!string.IsNullOrWhiteSpace(teChave))
            {
                sql += " AND teChave = @teChave";
                param.Add(new Connection.ParametrosSql("@teChave", teChave));
            }


            var resSql = this.coneccao.GetRegistos(sql, param).Tables[0].AsEnumerable()
             .Select(tabela => new tbWebS_PublicacoesChaves_Model(tabela)).ToList();

            return resSql;
        }


        /// <summary>
        /// Matches the row on both inPublicacao and teChave and never changes those two columns.
        /// The number of changed rows is not read, so a missing pair still returns true with OK
        /// unless SetExecuta throws.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_PublicacoesChaves_Model model, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder strTrx = new StringBuilder();
            strTrx.Append("UPDATE tbWebS_PublicacoesChaves");
            strTrx.Append(" SET");
            strTrx.Append("\t\t    teValor = @teValor");
            strTrx.Append("\t\t    ,dhData = @dhData");
            strTrx.Append("\t\t    ,teUtilizador = @teUtilizador");
            strTrx.Append(" WHERE");
            strTrx.Append("\t\t     inPublicacao = @inPublicacao ");
            strTrx.Append(" AND");
            strTrx.Append("\t\t     teChave = @teChave ");


            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();          
            // inPublicacao is passed as its string form, while the other values are passed as they
            // are on the model.
            param.Add(new Connection.ParametrosSql("@inPublicacao", model.inPublicacao.ToString()));
            param.Add(new Connection.ParametrosSql("@teChave", model.teChave));            
            param.Add(new Connection.ParametrosSql("@teValor", model.teValor));
            param.Add(new Connection.ParametrosSql("@dhData", model.dhData));
            param.Add(new Connection.ParametrosSql("@teUtilizador", model.teUtilizador));
            // Any exception from SetExecuta becomes a false return, with "Erro - " plus the
            // message in saiMensagem.
            try
            {
                this.coneccao.SetExecuta(strTrx.ToString(), param);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }



    }
}
