/*
 * Checks Web_Viaturas_Documentos_Temp_Dal: adding temporary trip documents, then listing them by
 * operator, by document number and type, or by creation date, with 0, "" and DateTime.MinValue
 * meaning no filter. It also checks that ApagaRegisto removes one record by its number.
 */
using System;
using System.Linq;
using Dal.PelneRex;
using Model.RotaMais;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viaturas_Documentos_Temp_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viaturas_Documentos_Temp_DalTests));

        [Fact]
        public void DocumentosTemp_NovoListaEApaga()
        {
            var dal = new Web_Viaturas_Documentos_Temp_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viaturas_Documentos_Temp_DevolveRegistos.sql");
            var id = dal.AdicionaRegisto(new Web_Viaturas_Documentos_Temp_Model { teMatricula = "11-AA-11", byOperador = 2, inDocumento_Numero = 30, teDocumento_Tipo = "GT", dhData_Criacao = new DateTime(2024, 10, 5, 9, 0, 0) }, out var mensagem);
            Assert.Equal("OK", mensagem);
            dal.AdicionaRegisto(new Web_Viaturas_Documentos_Temp_Model { teMatricula = "11-AA-11", byOperador = 3, inDocumento_Numero = 31, teDocumento_Tipo = "GR", dhData_Criacao = new DateTime(2024, 9, 1) }, out mensagem);

            // Operator 2 matches only document 30, and its creation time comes back with the hours
            // kept.
            var doc = Assert.Single(dal.DevolveRegistos(0, 2, 0, "", DateTime.MinValue, ficheiro));
            Assert.Equal(30, doc.inDocumento_Numero);
            Assert.Equal(new DateTime(2024, 10, 5, 9, 0, 0), doc.dhData_Criacao);
            // Number 31 together with type 'GR' picks the second document.
            Assert.Equal(31, Assert.Single(dal.DevolveRegistos(0, 0, 31, "GR", DateTime.MinValue, ficheiro)).inDocumento_Numero);
            // A 1 October date keeps the 5 October record and drops the 1 September one.
            Assert.Equal(id, Assert.Single(dal.DevolveRegistos(0, 0, 0, "", new DateTime(2024, 10, 1), ficheiro)).inCodigo);

            // After the delete, only document 31 is left in the unfiltered list.
            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            Assert.Equal(31, Assert.Single(dal.DevolveRegistos(0, 0, 0, "", DateTime.MinValue, ficheiro)).inDocumento_Numero);
        }
    }
}
