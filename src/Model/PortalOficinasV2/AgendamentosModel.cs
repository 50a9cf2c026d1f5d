/*
 * Holds a record with ids, a Matricula, Titulo, Descricao, Kms, two dates and UtilizadorCriacao.
 * It offers only a parameterless constructor, so values are assigned through the setters after
 * creation.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class AgendamentosModel
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdEstado { get; set; }
        public int IdCliente { get; set; }
        public string Matricula { get; set; }
        public string Titulo { get; set; }
        public string Descricao { get; set; }
        public int Kms { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorCriacao { get; set; }
        #endregion

        #region Construtores
        public AgendamentosModel()
        {
            Id = 0;
            IdEstado = 0;
            IdCliente = 0;
            Matricula = "";
            Titulo = "";
            Descricao = "";
            Kms = 0;
            // Data and DataCriacao both start at midnight on 1980-01-01, not at DateTime.MinValue
            // or the current time.
            Data = DateTime.Parse("1980-01-01");
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorCriacao = "";
        }
        #endregion
    }
}
