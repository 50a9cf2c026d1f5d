/*
 * Plain holder with ids for the record, its state and its client, plus Matricula, Descricao, Kms,
 * the type and number of a generated document, two dates and the creating user. The constructor
 * zeroes or empties each of these.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class OrcamentosModel
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdEstado { get; set; }
        public int IdCliente { get; set; }
        public string Matricula { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Kms is an int here, while OrcamentoModel keeps Kms as a string. Moving values between
        /// the two needs a conversion.
        /// </summary>
        public int Kms { get; set; }
        public string TipoDocumentoGerado { get; set; }
        public int NumeroDocumentoGerado { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorCriacao { get; set; }
        #endregion

        #region Construtores
        public OrcamentosModel()
        {
            Id = 0;
            IdEstado = 0;
            IdCliente = 0;
            Matricula = "";
            Descricao = "";
            Kms = 0;
            TipoDocumentoGerado = "";
            NumeroDocumentoGerado = 0;
            // Both Data and DataCriacao start at 1 January 1980.
            Data = DateTime.Parse("1980-01-01");
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorCriacao = "";
        }
        #endregion
    }
}
