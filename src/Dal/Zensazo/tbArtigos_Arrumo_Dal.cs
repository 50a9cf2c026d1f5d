/*
 * Inserts, updates, deletes and reads stock-location rows in tbArtigos_Arrumo, each row keyed by
 * warehouse, article and location. Every method builds a fixed SQL statement with named parameters
 * and hands it to the Connection created in the constructor. The three write methods catch any
 * exception and report through the out message. They return true with "OK" or false with "Erro - "
 * followed by the exception text, so callers must check the result rather than expect a throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Model.Gestoc;

namespace Dal.Zensazo
{
    public class tbArtigos_Arrumo_Dal
    {
        private Connection coneccao;

        public tbArtigos_Arrumo_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Booleans are sent as 1 or 0. The change date is sent as text in yyyy-MM-dd form, so its
        /// time of day is dropped. The stock is sent as its string form with any comma turned into
        /// a dot, so 12,5 under a comma-decimal culture is sent as 12.5.
        /// </summary>
        public bool AdicionaRegisto(tbArtigos_Arrumo_Model model , out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("INSERT INTO tbArtigos_Arrumo (byArmazem,inArtigo,inLocalizacao,loPrincipal,dhData_Alteracao,nuStock)");
            strSQL.Append(" VALUES (@byArmazem,@inArtigo,@inLocalizacao,@loPrincipal,@dhData_Alteracao,@nuStock)");

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@byArmazem", (object)model.byArmazem),
                new Connection.ParametrosSql("@inArtigo", (object)model.inArtigo),
                new Connection.ParametrosSql("@inLocalizacao", (object)model.inLocalizacao),
                new Connection.ParametrosSql("@loPrincipal", (object)(model.loPrincipal ? 1 : 0)),
                new Connection.ParametrosSql("@dhData_Alteracao", model.dhData_Alteracao.ToString("yyyy-MM-dd")),
                new Connection.ParametrosSql("@nuStock", model.nuStock.ToString().Replace(",", "."))
            };

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
        /// Only nuStock and the change date are written, and rows are matched on all three key
        /// columns. The date comes from the server's GETDATE(), so model.dhData_Alteracao is
        /// ignored here.
        /// </summary>
        public bool AtualizaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("UPDATE tbArtigos_Arrumo ");
            strSQL.Append("SET nuStock=@nuStock , dhData_Alteracao=GETDATE() WHERE byArmazem=@byArmazem AND inArtigo=@inArtigo and inLocalizacao=@inLocalizacao ");

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@nuStock", model.nuStock.ToString().Replace(",", ".")),
                new Connection.ParametrosSql("@byArmazem", (object)model.byArmazem),
                new Connection.ParametrosSql("@inArtigo", (object)model.inArtigo),
                new Connection.ParametrosSql("@inLocalizacao", (object)model.inLocalizacao)
            };

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
        /// Deletes the rows matching all three key columns. The result reflects only whether
        /// SetExecuta threw; a key that matches no row is not checked here.
        /// </summary>
        public bool ApagaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("DELETE FROM tbArtigos_Arrumo WHERE byArmazem=@byArmazem AND inArtigo=@inArtigo and inLocalizacao=@inLocalizacao ");

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@byArmazem", (object)model.byArmazem),
                new Connection.ParametrosSql("@inArtigo", (object)model.inArtigo),
                new Connection.ParametrosSql("@inLocalizacao", (object)model.inLocalizacao)
            };

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
         /// The argument order is article first, then warehouse, unlike the column order in the
         /// WHERE clause. Returns the first matching row as a model, or null when the query yields
         /// no rows.
         /// </summary>
         public tbArtigos_Arrumo_Model DevolveRegisto(int inArtigo, int byArmazem, int inLocalizacao)
        {

            string strQry = "";
            strQry = "SELECT *  FROM tbArtigos_Arrumo WHERE byArmazem=@byArmazem AND inArtigo=@inArtigo and inLocalizacao=@inLocalizacao ";

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@byArmazem", (object)byArmazem),
                new Connection.ParametrosSql("@inArtigo", (object)inArtigo),
                new Connection.ParametrosSql("@inLocalizacao", (object)inLocalizacao)
            };

            tbArtigos_Arrumo_Model Modelo = (from tabela in coneccao.GetRegistos(strQry, parms).Tables[0].AsEnumerable()
             select new tbArtigos_Arrumo_Model(tabela)).FirstOrDefault();

            return Modelo;
        }
    }
}
