/*
 * Carries the header fields of a temporary document tied to a user name and a client id, with
 * type, name, address, tax number, seller and warehouse ids. The parameterless constructor gives
 * zero ids and empty strings. The other constructor copies a DataRow column for column, so the
 * row's column names must match the property names.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Encomendas
{
    public class tbEncomendasTemp_Cab_Model
    {
        #region Propriedades

        public int Id { get; set; }
        public string Utilizador { get; set; }
        public int IdCliente { get; set; }
        public string TipoDocumento { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string LocalidadePostal { get; set; }
        public string CodigoPostal { get; set; }
        public string Nif { get; set; }
        public int IdTipo { get; set; }
        public int IdVendedor { get; set; }
        public int IdArmazem { get; set; }

        #endregion Propriedades

            #region Construtores

        public tbEncomendasTemp_Cab_Model()
        {
            Id = 0;
            Utilizador = "";
            IdCliente = 0;
            TipoDocumento = "";
            Nome = "";
            Morada = "";
            LocalidadePostal = "";
            CodigoPostal = "";
            Nif = "";
            IdTipo = 0;
            IdVendedor = 0;
            IdArmazem = 0;
        }

        /// <summary>
        /// Integer columns are read with Field&lt;int&gt;, which throws if the value is DBNull.
        /// Text columns go through ToString, so a DBNull there becomes an empty string instead of
        /// failing.
        /// </summary>
        public tbEncomendasTemp_Cab_Model(DataRow dataRow)
        {
            Id = dataRow.Field<int>("Id");
            Utilizador = dataRow["Utilizador"].ToString();
            IdCliente = dataRow.Field<int>("IdCliente");
            TipoDocumento = dataRow["TipoDocumento"].ToString();
            Nome = dataRow["Nome"].ToString();
            Morada = dataRow["Morada"].ToString();
            LocalidadePostal = dataRow["LocalidadePostal"].ToString();
            CodigoPostal = dataRow["CodigoPostal"].ToString();
            Nif = dataRow["Nif"].ToString();
            IdTipo = dataRow.Field<int>("IdTipo");
            IdVendedor = dataRow.Field<int>("IdVendedor");
            IdArmazem = dataRow.Field<int>("IdArmazem");
        }

        #endregion Construtores
    }
}
