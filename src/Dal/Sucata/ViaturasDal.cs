/*
 * Reads vehicle data from the database through a Connection built from the given database string.
 * One method looks up a single vehicle by registration, and the other lists all vehicles joined
 * with their article data. Each method builds a SQL text, runs it through GetRegistos, and turns
 * the rows of the first returned table into model objects.
 */
using Model.Sucata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dal.Sucata
{
    public class ViaturasDal
    {
        //chama a ligação à base de dados 
        Connection coneccao;
        //Nova ligação à Bd 
        public ViaturasDal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is passed through as null.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        public ViaturasModel DevolveDadosViatura(string matricula)
        {
           // Only the year part of dhData_Matricula is returned, as inAno, and teComplementar_3
           // comes back under the alias tePotencia.
           string sql = "select  " +
                         " 		teMatricula, " +
                         " 		teMarca, " +
                         " 		teModelo, " +
                         " 		datepart(year,dhData_Matricula) inAno, " +
                         " 		teCilindrada, " +
                         " 		teComplementar_3 'tePotencia', " +
                         " 		teComplementar_2 , " +
                         " 		teCor " +
                         " 	from tbViaturas " +
                         " where teMatricula='" + EscapaSql(matricula) + "'" ;

            // When no row matches the registration, FirstOrDefault gives null; when several match,
            // only the first is used.
            return coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela  => new Model.Sucata.ViaturasModel(tabela)).FirstOrDefault();
        }


        public List<ViaturasListagemModel> DevolveViaturasExcel()
        {
            // The inner join keeps only vehicles whose registration equals an article reference,
            // so vehicles with no such article are left out, and a vehicle matching several
            // articles appears once per match; rows come oldest first by creation date.
            string sql = "  select " +
                "		teMatricula 'Matricula', " +
                "		teMarca 'Marca', " +
                "		teModelo 'Modelo', " +

                "		teCilindrada 'Cilindrada'," +
                "		teQuilometros 'Kms'," +
                "		teCor 'Cor'," +
                "		teTipo 'Tipo'," +
                "		teNome 'Nome'," +
                "		teContribuinte 'Nif'," +
                "		teCombustivel 'Combustivel'," +
                "		teChassi 'Vin'," +
                "		dhData_Matricula 'DataMatricula'," +
                "		dhData_Livrete 'DataLivrete'," +
                "		teNumero_Motor 'CodigoMotor'," +
                "		teComplementar_1 'CodigoTecdoc'," +
                "		teComplementar_2 'NumeroPortas'," +
                "		teComplementar_3 'Potencia'," +
                "		teComplementar_4 'DataNeutralizacao'," +
                "		teComplementar_5 'Baterias'," +
                "		teComplementar_6 'Pneus'," +
                "		teComplementar_7 'FluidoTravoes'," +
                "		teComplementar_8 'Antigelo'," +
                "		teComplementar_9 'Oleo'," +
                "		teComplementar_10 'Vidros'," +
                "		teComplementar_11 'Gasolina'," +
                "		teComplementar_12 'Gasoleo'," +
                "		teComplementar_13 'Metais'," +
                "		teComplementar_14 'DataDescontaminacao'," +
                "		teComplementar_15 'Matric'," +
                "		teComplementar_16 'DataEntrada'," +
                "		teComplementar_17 'Tara'," +
                "		teReferencia_Segunda 'Referencia'," +
                "		nuStock_Real 'Stock'," +
                "		tbViaturas.loInactivo 'Inativa'," +
                "		tbArtigos.teLocalizacao 'Localizacao'," +
                "		tbViaturas.dhData_Criacao" +
                "	from tbViaturas" +
                "		inner join tbArtigos on tbViaturas.teMatricula=tbArtigos.teReferencia" +
                "	order by tbViaturas.dhData_Criacao";

            // Each row becomes one listing model; an empty result gives an empty list.
            return coneccao.GetRegistos(sql).Tables[0].AsEnumerable().
            Select(tabela=> new Model.Sucata.ViaturasListagemModel(tabela)).ToList();
        }
    }
}
