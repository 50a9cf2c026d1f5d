/*
 * Carries one vehicle row for a listing: identification, owner name and tax number, technical
 * data, document dates, decontamination quantities and entry data, plus stock, an inactive flag,
 * location and creation time. Most columns are kept as text, including dates and counts such as
 * Kms and DataEntrada, so they arrive formatted as the database value renders. Only DataLivrete,
 * DataMatricula and dhData_Criacao are parsed to DateTime, each falling back to 1980-01-01 when
 * null. Stock and Inativa are the only other typed values.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ViaturasListagemModel
    {
        #region Propriedades
        public string Matricula { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string Cilindrada { get; set; }
        /// <summary>
        /// Kms, NumeroPortas, Potencia and Tara stay strings, so numeric sorting or arithmetic on
        /// them needs parsing first.
        /// </summary>
        public string Kms { get; set; }
        public string Cor { get; set; }
        public string Tipo { get; set; }
        public string Nome { get; set; }
        public string Nif { get; set; }
        public string Combustivel { get; set; }
        public string Vin { get; set; }
        public DateTime DataLivrete { get; set; }
        public DateTime DataMatricula { get; set; }
        public string CodigoMotor { get; set; }
        public string CodigoTecdoc { get; set; }
        public string NumeroPortas { get; set; }
        public string Potencia { get; set; }
        public string DataNeutralizacao { get; set; }
        public string Baterias { get; set; }
        public string Pneus { get; set; }
        public string FluidoTravoes { get; set; }
        public string Antigelo { get; set; }
        public string Oleo { get; set; }
        public string Vidros { get; set; }
        public string Gasolina { get; set; }
        public string Gasoleo { get; set; }
        public string Metais { get; set; }
        public string DataDescontaminacao { get; set; }
        public string Matric { get; set; }
        public string DataEntrada { get; set; }
        public string Tara { get; set; }
        public string Referencia { get; set; }
        public decimal Stock { get; set; }
        public bool Inativa { get; set; }
        public string Localizacao { get; set; }
        public DateTime dhData_Criacao { get; set; }
        #endregion

        #region Construtores
        public ViaturasListagemModel(DataRow linha)
        {
            Matricula = linha["Matricula"].ToString();
            Marca = linha["Marca"].ToString();
            Modelo = linha["Modelo"].ToString();
            Cilindrada = linha["Cilindrada"].ToString();
            Kms = linha["Kms"].ToString();
            Cor = linha["Cor"].ToString();
            Tipo = linha["Tipo"].ToString();
            Nome = linha["Nome"].ToString();
            Nif = linha["Nif"].ToString();
            Combustivel = linha["Combustivel"].ToString();
            Vin = linha["Vin"].ToString();
            // A null date becomes 1980-01-01, so a row whose stored date really is 1980-01-01
            // cannot be told apart from a missing one.
            DataLivrete = linha["DataLivrete"] == DBNull.Value ? DateTime.Parse("1980-01-01") : DateTime.Parse(linha["DataLivrete"].ToString());
            DataMatricula = linha["DataMatricula"] == DBNull.Value ? DateTime.Parse("1980-01-01") : DateTime.Parse(linha["DataMatricula"].ToString());
            CodigoMotor = linha["CodigoMotor"].ToString();
            CodigoTecdoc = linha["CodigoTecdoc"].ToString();
            NumeroPortas = linha["NumeroPortas"].ToString();
            Potencia = linha["Potencia"].ToString();
            // DataNeutralizacao, DataDescontaminacao and DataEntrada are kept as text, so a date
            // column arrives in the current culture's default format and a null one as an empty
            // string.
            DataNeutralizacao = linha["DataNeutralizacao"].ToString();
            Baterias = linha["Baterias"].ToString();
            Pneus = linha["Pneus"].ToString();
            FluidoTravoes = linha["FluidoTravoes"].ToString();
            Antigelo = linha["Antigelo"].ToString();
            Oleo = linha["Oleo"].ToString();
            Vidros = linha["Vidros"].ToString();
            Gasolina = linha["Gasolina"].ToString();
            Gasoleo = linha["Gasoleo"].ToString();
            Metais = linha["Metais"].ToString();
            DataDescontaminacao = linha["DataDescontaminacao"].ToString();
            Matric = linha["Matric"].ToString();
            DataEntrada = linha["DataEntrada"].ToString();
            Tara = linha["Tara"].ToString();
            Referencia = linha["Referencia"].ToString();
            // Stock is decimal and 0 when null; decimal.Parse reads the current-culture text the
            // value produced.
            Stock = linha["Stock"] == DBNull.Value ? 0 : decimal.Parse(linha["Stock"].ToString());
            // A bit value or a nonzero number turns into true; the DBNull test comes first because
            // Convert.ToBoolean throws InvalidCastException on DBNull.
            Inativa = linha["Inativa"] == DBNull.Value ? false : Convert.ToBoolean(linha["Inativa"]);
            Localizacao = linha["Localizacao"].ToString();
            // The creation time uses the same null fallback and text round trip as the other two
            // parsed dates, so fractional seconds are lost.
            dhData_Criacao = linha["dhData_Criacao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : DateTime.Parse(linha["dhData_Criacao"].ToString());
        }
        #endregion
    }
}
