/*
 * Plain holder for a message record. It has client, operator and document identifiers, title and
 * detail text, a type id, a date, three flags (Lida, Aceite, Broadcast), a SocketKey string, a
 * Matricula and a dossier id. The constructor zeroes the numbers, empties the strings and sets all
 * three flags to false.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class MensagensModel
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        /// <summary>
        /// IdOperador is a byte, so it only holds values from 0 to 255. A larger id cannot be
        /// stored here.
        /// </summary>
        public byte IdOperador { get; set; }
        public string NomeOperador { get; set; }
        public string Titulo { get; set; }
        public string Detalhe { get; set; }
        public int IdTipo { get; set; }
        public DateTime Data { get; set; }
        public bool Lida { get; set; }
        public bool Aceite { get; set; }
        public bool Broadcast { get; set; }
        public string SocketKey { get; set; }
        public string Matricula { get; set; }
        public int IdDossier { get; set; }
        #endregion

        #region Construtores
        public MensagensModel()
        {
            Id = 0;
            IdCliente = 0;
            TipoDocumento = "";
            NumeroDocumento = 0;
            IdOperador = 0;
            NomeOperador = "";
            Titulo = "";
            Detalhe = "";
            IdTipo = 0;
            // A message with no date set carries 1 January 1980 rather than DateTime.MinValue.
            Data = DateTime.Parse("1980-01-01");
            Lida = false;
            Aceite = false;
            Broadcast = false;
            SocketKey = "";
            Matricula = "";
            IdDossier = 0;
        }
        #endregion
    }
}
