/*
 * Holds one tbWeb_Agendamento record with its state, client, Matricula, texts, Kms, two dates and
 * Total. It starts empty or is read from a DataRow that must carry all eleven columns.
 */
using System;
using System.Data;

namespace Model
{
    public class tbWeb_Agendamento_Model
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
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Agendamento_Model()
        {
            Id = 0;
            IdEstado = 0;
            IdCliente = 0;
            Matricula = "";
            Titulo = "";
            Descricao = "";
            Kms = 0;
            Data = DateTime.Parse("1980-01-01");
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorCriacao = "";
            Total = 0;
        }

        public tbWeb_Agendamento_Model(DataRow linha)
        {
            Id = int.Parse(linha["Id"].ToString());
            IdEstado = int.Parse(linha["IdEstado"].ToString());
            IdCliente = int.Parse(linha["IdCliente"].ToString());
            Matricula = linha["Matricula"].ToString();
            Titulo = linha["Titulo"].ToString();
            Descricao = linha["Descricao"].ToString();
            // int.Parse accepts only whole numbers, so a Kms value with a fractional part, or a
            // DBNull, makes construction throw FormatException.
            Kms = int.Parse(linha["Kms"].ToString());
            // Data and DataCriacao go through text and back with DateTime.Parse, so both must be
            // present; a DBNull gives an empty string and throws.
            Data = DateTime.Parse(linha["Data"].ToString());
            DataCriacao = DateTime.Parse(linha["DataCriacao"].ToString());
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
