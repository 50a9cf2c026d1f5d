/*
 * Carries one menu page entry, by controller, page name, description, menu, menu text and order,
 * plus a flag marking whether it is selected, and is built empty or from a DataRow.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbPaginas_Model
    {
        public string Controller { get; set; }
        public string Pagina { get; set; }
        public string DesignacaoPagina { get; set; }
        public string Menu { get; set; }
        public string TextoMenu { get; set; }
        public int OrdemMenu { get; set; }

        public bool Seleccionado { get; set; }
        public tbPaginas_Model()
        {
            Controller = "";
            Pagina = "";
            DesignacaoPagina = "";
            Menu = "";
            TextoMenu = "";
            OrdemMenu = 0;
            Seleccionado = false;
        }

        /// <summary>
        /// There are no normalising setters here, so a DBNull string column leaves its property
        /// null.
        /// </summary>
        public tbPaginas_Model(DataRow dataRow)
        {
            Controller = dataRow.Field<string>("Controller");
            Pagina = dataRow.Field<string>("Pagina");
            DesignacaoPagina = dataRow.Field<string>("DesignacaoPagina");
            Menu = dataRow.Field<string>("Menu");
            TextoMenu = dataRow.Field<string>("TextoMenu");
            OrdemMenu = dataRow.Field<int>("OrdemMenu");
            // Only a value whose text is exactly "1" gives true; "0", DBNull (text "") or any
            // other text give false.
            Seleccionado = bool.Parse(dataRow["Seleccionado"].ToString()=="1"?"true":"false");
        }
    }
}
