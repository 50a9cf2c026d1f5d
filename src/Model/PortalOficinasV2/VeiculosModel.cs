/*
 * Plain holder for a vehicle's details: Matricula, Chassi, make and model with image text,
 * registration and document dates, engine and body data, colour, door count, a set of tyre fields
 * for the front (Dianteiro) and rear (Traseiro) axle, DescricaoEstado, and seguro and inspeção
 * dates. The constructor empties every string, zeroes the ints and sets all four dates to 1
 * January 1980.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class VeiculosModel
    {
        #region Propriedades
        public string Matricula { get; set; }
        public string Chassi { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public DateTime DataMatricula { get; set; }
        public string Combustivel { get; set; }
        /// <summary>
        /// Cilindrada, Cavalos and Kms are strings, not numbers. Sorting or sums on them need a
        /// parse first.
        /// </summary>
        public string Cilindrada { get; set; }
        public string Cavalos { get; set; }
        public string Kms { get; set; }
        public string Motor { get; set; }
        public string Tipo { get; set; }
        public DateTime DataLivrete { get; set; }
        public string Cor { get; set; }
        public int NumeroPortas { get; set; }
        /// <summary>
        /// PneuDianteiroMarca is an int, while the other front tyre fields are strings.
        /// </summary>
        public int PneuDianteiroMarca { get; set; }
        public string PneuDianteiroLargura { get; set; }
        public string PneuDianteiroAltura { get; set; }
        public string PneuDianteiroJante { get; set; }
        public string PneuDianteiroIndiceCarga { get; set; }
        public string PneuDianteiroIndiceVelocidade { get; set; }
        /// <summary>
        /// The rear tyre fields repeat the front ones, with the same int-for-make and
        /// string-for-the-rest split.
        /// </summary>
        public int PneuTraseiroMarca { get; set; }
        public string PneuTraseiroLargura { get; set; }
        public string PneuTraseiroAltura { get; set; }
        public string PneuTraseiroJante { get; set; }
        public string PneuTraseiroIndiceCarga { get; set; }
        public string PneuTraseiroIndiceVelocidade { get; set; }
        public string ImagemMarca { get; set; }
        public string ImagemModelo { get; set; }
        public string DescricaoEstado { get; set; }
        public DateTime DataSeguro { get; set; }
        public DateTime DataInspecao { get; set; }
        #endregion

        #region Construtores
        public VeiculosModel()
        {
            Matricula = "";
            Chassi = "";
            Marca = "";
            Modelo = "";
            // DataMatricula, DataLivrete, DataSeguro and DataInspecao all start at 1 January 1980,
            // so an unset date reads as that day.
            DataMatricula = DateTime.Parse("1980-01-01");
            Combustivel = "";
            Cilindrada = "";
            Cavalos = "";
            Kms = "";
            Motor = "";
            Tipo = "";
            DataLivrete = DateTime.Parse("1980-01-01");
            Cor = "";
            // NumeroPortas and both tyre make ints start at 0.
            NumeroPortas = 0;
            PneuDianteiroMarca = 0;
            PneuDianteiroLargura = "";
            PneuDianteiroAltura = "";
            PneuDianteiroJante = "";
            PneuDianteiroIndiceCarga = "";
            PneuDianteiroIndiceVelocidade = "";
            PneuTraseiroMarca = 0;
            PneuTraseiroLargura = "";
            PneuTraseiroAltura = "";
            PneuTraseiroJante = "";
            PneuTraseiroIndiceCarga = "";
            PneuTraseiroIndiceVelocidade = "";
            ImagemMarca = "";
            ImagemModelo = "";
            DescricaoEstado = "";
            DataSeguro = DateTime.Parse("1980-01-01");
            DataInspecao = DateTime.Parse("1980-01-01");
        }
        #endregion
    }
}
