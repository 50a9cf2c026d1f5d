/*
 * Holds one campaign record whose setters normalize input. Any null or empty string is stored as
 * "", and any date before 1900-01-01 is raised to that date. After construction, the normalized
 * string properties never return null and the dates never fall below that floor. The constructor
 * sends its defaults through the same setters, stamping creation and change with the "ACTIVEX"
 * user and the current local time.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas
{
    public class TbCampanhas
    {
        private string _subTitulo;
        private string _titulo;
        private string _descricao;
        private DateTime _dataInicio;
        private DateTime _dataFim;
        private string _imagem;
        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;

        /// <summary>
        /// Field initializers run before the constructor body, so this floor is already set when
        /// the constructor assigns DataInicio and DataFim to it.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");
        public int Id { get; set; }
        public string Titulo { get => _titulo; set => _titulo = string.IsNullOrEmpty(value) ? "" : value; }
        public string SubTitulo { get => _subTitulo; set => _subTitulo = string.IsNullOrEmpty(value) ? "" : value; }
        public string Descricao { get => _descricao; set => _descricao = string.IsNullOrEmpty(value) ? "" : value; }
        /// <summary>
        /// Clamp example: default(DateTime), year 1, becomes the 1900 floor, while any value at or
        /// above the floor is stored unchanged.
        /// </summary>
        public DateTime DataInicio { get => _dataInicio; set => _dataInicio = value < _dataMinima ? _dataMinima : value; }
        public DateTime DataFim { get => _dataFim; set => _dataFim = value < _dataMinima ? _dataMinima : value; }
        public string Imagem { get => _imagem; set => _imagem = string.IsNullOrEmpty(value) ? "" : value; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get => _utilizadorCriacao; set => _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataCriacao { get => _dataCriacao; set => _dataCriacao = value < _dataMinima ? _dataMinima : value; }
        public string UtilizadorAlteracao { get => _utilizadorAlteracao; set => _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataAlteracao { get => _dataAlteracao; set => _dataAlteracao = value < _dataMinima ? _dataMinima : value; }
        /// <summary>
        /// The constructor does not set IdMembro, so it stays 0 until assigned.
        /// </summary>
        public int IdMembro { get; set; }

        public TbCampanhas()
        {
            Id = 0;
            Titulo = "";
            SubTitulo = "";
            Descricao = "";
            DataInicio = _dataMinima;
            DataFim = _dataMinima;
            Imagem = "";
            Ativo= true;
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            // DateTime.Now is read twice, so DataCriacao and DataAlteracao can differ by a few
            // ticks.
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;
        }
    }
}
