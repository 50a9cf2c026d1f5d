/*
 * Runs holidays through add, several lookups, update and delete. AdicionaRegisto returns the new
 * code, and the two codes must be consecutive.
 */
using System;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFeriados_DalTests
    {
        private readonly tbFeriados_Dal dal = new tbFeriados_Dal(StandIn.ConnectionString(nameof(tbFeriados_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFeriados_DevolveRegistos.sql");

        [Fact]
        public void Feriados_NovoListaAlteraApaga()
        {
            var natal = dal.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2024, 12, 25), teDescricao = "Natal" }, out var mensagem);
            Assert.True(natal > 0, mensagem);
            var ano = dal.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2025, 1, 1), teDescricao = "Ano Novo" }, out mensagem);
            Assert.Equal(natal + 1, ano);

            // Code 0 and DateTime.MinValue leave only the text filter, and "nata" matches part of
            // "Natal".
            var feriado = Assert.Single(dal.DevolveRegistos(0, DateTime.MinValue, "nata", lista));
            Assert.Equal(new DateTime(2024, 12, 25), feriado.dhData_Feriado);
            // A date of 26 Dec leaves out Christmas and keeps New Year, so the date acts as a
            // lower bound.
            Assert.Equal(ano, Assert.Single(dal.DevolveRegistos(0, new DateTime(2024, 12, 26), "", lista)).inCodigo);
            // The December interval holds only Christmas.
            Assert.Equal(natal, Assert.Single(dal.DevolveRegistosIntervaloDatas(new DateTime(2024, 12, 1), new DateTime(2024, 12, 31), lista)).inCodigo);
            // The single-record lookup by exact date uses its own query file.
            Assert.Equal("Ano Novo", dal.DevolveRegistoUnico(new DateTime(2025, 1, 1), StandIn.Ficheiro("Querys/tbFeriados_DevolveRegistoUnico.sql")).teDescricao);

            feriado.teDescricao = "Dia de Natal";
            Assert.True(dal.AlteraRegisto(feriado, out mensagem), mensagem);
            // Reading by code confirms the new description.
            Assert.Equal("Dia de Natal", dal.DevolveRegistos(natal, DateTime.MinValue, "", lista)[0].teDescricao);

            Assert.True(dal.ApagaRegisto(natal, out mensagem), mensagem);
            // After the delete, the same code returns nothing.
            Assert.Empty(dal.DevolveRegistos(natal, DateTime.MinValue, "", lista));
        }
    }
}
