/*
 * Holds one slide entry: description, display order, path, active flag, and creation and change
 * audit data. It is built with defaults or parsed from a DataRow.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Slides
{
    public class tbSlides_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public string Designacao { get; set; }
        public int Ordem { get; set; }
        public string Caminho { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        public tbSlides_Model()
        {
            Id = 0;
            Designacao = "";
            Ordem = 0;
            Caminho = "";
            Ativo = false;
            UtilizadorCriacao = "";
            UtilizadorAlteracao = "";
            // Both audit dates default to 1980-01-01 and Ativo to false, so a new slide starts
            // inactive.
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        public tbSlides_Model(DataRow linha)
        {
            Id = int.Parse(linha["Id"].ToString());
            Designacao = linha["Designacao"].ToString();
            Ordem = int.Parse(linha["Ordem"].ToString());
            Caminho = linha["Caminho"].ToString();
            // bool.Parse accepts the True or False text a boolean column gives, in any letter
            // case. An empty string from DBNull, or 0 and 1 as text, throws FormatException.
            Ativo = bool.Parse(linha["Ativo"].ToString());
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataCriacao = DateTime.Parse(linha["DataCriacao"].ToString());
            DataAlteracao = DateTime.Parse(linha["DataAlteracao"].ToString());
        }
        #endregion
    }
}
