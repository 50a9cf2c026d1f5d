/*
 * Holds a contact's identity, address, communication channels, classification and notes, all as
 * strings except the integer Id. The parameterless constructor starts every string empty. The
 * DataRow constructor fills each property from the column of the same name.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Contactos
{
    public class Contactos_Model
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public string Segundo_Nome { get; set; }

        public string Morada { get; set; }

        public string Localidade { get; set; }

        public string Codigo_Postal { get; set; }

        public string Telefone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public string Site { get; set; }

        public string Sms { get; set; }

        public string Contacto_Preferencial { get; set; }

        public string Zona { get; set; }

        public string SubZona { get; set; }

        public string Categoria { get; set; }

        public string Gestor { get; set; }

        public string Contacto { get; set; }

        public string Nib { get; set; }

        public string Actividade { get; set; }

        public string Contribuinte { get; set; }

        public string Vendedor { get; set; }

        public string Observacoes { get; set; }

        /// <summary>
        /// Every string starts empty, so a new contact has no null fields.
        /// </summary>
        public Contactos_Model()
        {
            this.Id = 0;
            this.Nome = "";
            this.Segundo_Nome = "";
            this.Morada = "";
            this.Localidade = "";
            this.Codigo_Postal = "";
            this.Telefone = "";
            this.Fax = "";
            this.Email = "";
            this.Site = "";
            this.Sms = "";
            this.Contacto_Preferencial = "";
            this.Zona = "";
            this.SubZona = "";
            this.Categoria = "";
            this.Gestor = "";
            this.Contacto = "";
            this.Nib = "";
            this.Actividade = "";
            this.Contribuinte = "";
            this.Vendedor = "";
            this.Observacoes = "";
        }

        public Contactos_Model(DataRow linha)
        {
            // Id is converted from the column's text, so any numeric column type works. A null Id
            // gives an empty string, and Convert.ToInt32 then throws a FormatException.
            this.Id = Convert.ToInt32(linha["Id"].ToString());
            // The direct string casts require each column to exist and hold a non-null string. A
            // DBNull value or a non-text column type throws an InvalidCastException, and a missing
            // column throws an ArgumentException, so the query must return all twenty-one text
            // columns.
            this.Nome = (string)linha["Nome"];
            this.Segundo_Nome = (string)linha["Segundo_Nome"];
            this.Morada = (string)linha["Morada"];
            this.Localidade = (string)linha["Localidade"];
            this.Codigo_Postal = (string)linha["Codigo_Postal"];
            this.Telefone = (string)linha["Telefone"];
            this.Fax = (string)linha["Fax"];
            this.Email = (string)linha["Email"];
            this.Site = (string)linha["Site"];
            this.Sms = (string)linha["Sms"];
            this.Contacto_Preferencial = (string)linha["Contacto_Preferencial"];
            this.Zona = (string)linha["Zona"];
            this.SubZona = (string)linha["SubZona"];
            this.Categoria = (string)linha["Categoria"];
            this.Gestor = (string)linha["Gestor"];
            this.Contacto = (string)linha["Contacto"];
            this.Nib = (string)linha["Nib"];
            this.Actividade = (string)linha["Actividade"];
            this.Contribuinte = (string)linha["Contribuinte"];
            this.Vendedor = (string)linha["Vendedor"];
            this.Observacoes = (string)linha["Observacoes"];
        }
    }
}
