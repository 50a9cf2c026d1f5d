/*
 * Holds one customer search: who searched, for which customer, the search term and date, two
 * yes/no flags and two record counts. It is either filled with defaults or parsed from a query
 * row.
 */
using Dal.GestocOnline.Model.Utilizadores;
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Artigos
{
    public class tbPesquisasClientes_Model
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string UtilizadorPesquisa { get; set; }

        public string NomeCliente { get; set; }

        public string TermoPesquisa { get; set; }

        public DateTime Data { get; set; }

        public bool Comprado { get; set; }

        public bool Existe { get; set; }

        public int NumeroRegistos { get; set; }

        public int TotalRegistos { get; set; }

        public tbPesquisasClientes_Model()
        {
            this.Id = 0;
            this.IdCliente = 0;
            this.UtilizadorPesquisa = "";
            this.NomeCliente = "";
            this.TermoPesquisa = "";
            this.Data =  DateTime.Parse("1990-01-01");
            this.Comprado = false;
            this.Existe = false;
            this.NumeroRegistos = 0;
            this.TotalRegistos = 0;
        }

        public tbPesquisasClientes_Model(DataRow row)
        {
            this.Id = int.Parse(row["Id"].ToString());
            this.IdCliente = int.Parse(row["IdCliente"].ToString());
            this.UtilizadorPesquisa = row["UtilizadorPesquisa"].ToString();
            this.NomeCliente = row["NomeCliente"].ToString();
            this.TermoPesquisa = row["TermoPesquisa"].ToString();
            // The date text is parsed under the current culture, so the query must return a format
            // that culture understands.
            this.Data =  DateTime.Parse(row["Data"].ToString());
            // The flags are true only when the column text is exactly "1"; any other value,
            // including null, reads as false.
            this.Comprado = row["Comprado"].ToString() == "1";
            this.Existe = row["Existe"].ToString() == "1";
            this.NumeroRegistos = int.Parse(row["NumeroRegistos"].ToString());
            // TotalRegistos is read from the column named Total, not TotalRegistos.
            this.TotalRegistos = int.Parse(row["Total"].ToString());
        }
    }
}
