/*
 * Manages the image rows of articles in tbWebS_ArtigosImagens through one Connection built from a
 * database name. Rows are identified by the pair of article and order number, and the caller
 * supplies both because no code is generated here. Reads can fetch the images of one article,
 * every row, or just whether an article has any image. Writes report their outcome as a flag and a
 * message, and inserts also run WebTrataCamposNulls in the same batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Dal.Zensazo
{
    public class tbWebS_ArtigosImagens_Dal
    {
        /// <summary>
        /// Created in the constructor and used by every read and write below.
        /// </summary>
        private Connection coneccao;

        public tbWebS_ArtigosImagens_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }



        /// <summary>
        /// Returns every image of article id, which may be an empty list. The integer id is
        /// formatted straight into the SQL text instead of being passed as a parameter.
        /// </summary>
        public List<Model.Zensazo.tbWebS_ArtigosImagens_Model> DevolveRegisto(int id)
        {
            string query = "select\tinArtigo,inOrdem,teCaminho,dhData,teUtilizador  from tbWebS_ArtigosImagens"
                + string.Format(" where inArtigo={0}", id);

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select
            (
                tabela => new Model.Zensazo.tbWebS_ArtigosImagens_Model(tabela)
            ).ToList();
        }
        /// <summary>
        /// Returns all image rows of every article.
        /// </summary>
        public List<Model.Zensazo.tbWebS_ArtigosImagens_Model> DevolveRegistos()
        {
            string query = "select\tinArtigo,inOrdem,teCaminho,dhData,teUtilizador  from tbWebS_ArtigosImagens";

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select
            (
                tabela => new Model.Zensazo.tbWebS_ArtigosImagens_Model(tabela)
            ).ToList();
        }
        /// <summary>
        /// True when at least one image row exists for the article, whatever its order number.
        /// </summary>
        public bool ExisteRegisto(int id)
        {
            string query = "SELECT COUNT(*) FROM tbWebS_ArtigosImagens WHERE inArtigo=" + id;
            return int.Parse(coneccao.GetValor(query)) > 0;
        }

        /// <summary>
        /// The whole key, inArtigo and inOrdem, comes from the model. If a row with the same pair
        /// already exists, the error message reports the outcome. The integer fields are sent as
        /// strings, while dhData is passed as it is on the model.
        /// </summary>
        public bool AdicionaRegisto(Model.Zensazo.tbWebS_ArtigosImagens_Model model, out string saiMensagem)
        {
            StringBuilder command = new StringBuilder();
            command.Append(@" INSERT INTO tbWebS_ArtigosImagens");
            command.Append(" (");
            command.Append(@"          inArtigo");
            command.Append(@"          ,inOrdem");
            command.Append(" \t\t    ,teCaminho");
            command.Append(" \t\t    ,dhData");
            command.Append(" \t\t    ,teUtilizador");
            command.Append(" )");
            command.Append(" VALUES");
            command.Append(" (");
            command.Append(" \t\t        @inArtigo");
            command.Append(" \t\t       ,@inOrdem");
            command.Append(" \t\t       ,@teCaminho");
            command.Append(" \t\t       ,@dhData");
            command.Append(" \t\t       ,@teUtilizador");
            command.Append(" )");
            // Runs in the same command text after the insert and passes this table name to
            // WebTrataCamposNulls.
            command.Append("EXEC WebTrataCamposNulls 'tbWebS_ArtigosImagens'");

            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();
            listSql.Add(new Connection.ParametrosSql("@inArtigo", model.inArtigo.ToString()));
            listSql.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem.ToString()));
            listSql.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));
            listSql.Add(new Connection.ParametrosSql("@dhData", model.dhData));
            listSql.Add(new Connection.ParametrosSql("@teUtilizador", model.teUtilizador));


            try
            {
                coneccao.SetExecuta(command.ToString(), listSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the single image that matches the pair of article and order number. Other images
        /// of the same article are left in place.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inOrdem, out string saiMensagem)
        {
            string insert = "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo = @inArtigo AND inOrdem = @inOrdem";

            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>{
 new Connection.ParametrosSql("@inArtigo", inArtigo),
 new Connection.ParametrosSql("@inOrdem", inOrdem)};
            try
            {
                coneccao.SetExecuta(insert, listSql);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
