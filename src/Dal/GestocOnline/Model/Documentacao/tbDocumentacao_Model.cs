/*
 * Holds one document entry: its attachment type, order, path, active flag, and creation and change
 * audit fields. It is either defaulted or parsed from a query row, and that row must also supply
 * the nmTipoAnexo column.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Documentacao
{
    public class tbDocumentacao_Model
    {
        public int Id { get; set; }

        public int IdTipoAnexo { get; set; }

        public string Designacao { get; set; }

        public int Ordem { get; set; }

        public string Caminho { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }

        public string nmTipoAnexo { get; set; }

        public tbDocumentacao_Model()
        {
            this.Id = 0;
            this.IdTipoAnexo = 0;
            this.Designacao = "";
            this.Ordem = 0;
            this.Caminho = "";
            this.Ativo = false;
            this.UtilizadorCriacao = "";
            this.UtilizadorAlteracao = "";
            // Both dates default to 1980-01-01 instead of DateTime.MinValue.
            this.DataCriacao = DateTime.Parse("1980-01-01");
            this.DataAlteracao = DateTime.Parse("1980-01-01");
            this.nmTipoAnexo = "";
        }

        public tbDocumentacao_Model(DataRow linha)
        {
            this.Id = int.Parse(linha["Id"].ToString());
            this.IdTipoAnexo = int.Parse(linha["IdTipoAnexo"].ToString());
            this.Designacao = linha["Designacao"].ToString();
            this.Ordem = int.Parse(linha["Ordem"].ToString());
            this.Caminho = linha["Caminho"].ToString();
            // bool.Parse accepts only the texts True or False, ignoring case and surrounding
            // spaces, which is what a bit column gives. A column holding 1, 0 or null throws a
            // FormatException.
            this.Ativo = bool.Parse(linha["Ativo"].ToString());
            this.UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            this.UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            // Dates are parsed from their text under the current culture, so a null date throws.
            this.DataCriacao = DateTime.Parse(linha["DataCriacao"].ToString());
            this.DataAlteracao = DateTime.Parse(linha["DataAlteracao"].ToString());
            this.nmTipoAnexo = linha["nmTipoAnexo"].ToString();
        }
    }
}
