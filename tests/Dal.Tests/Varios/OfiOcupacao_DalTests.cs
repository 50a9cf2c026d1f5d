/*
 * Checks that OfiOcupacao_Dal lists occupation types and each employee's latest occupation. The
 * constructor resets the three tables before each test.
 */
using System;
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiOcupacao_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiOcupacao_DalTests));
        private readonly OfiOcupacao_Dal dal = new OfiOcupacao_Dal(cs);

        public OfiOcupacao_DalTests()
        {
            new Connection(cs).SetExecuta("DELETE FROM tbOcupacoes; DELETE FROM tbFuncionarios; DELETE FROM tbFuncionarios_Ocupacoes; " +
                "INSERT INTO tbOcupacoes (inCodigo, teDescricao, teCor, webOrdem) VALUES (1, 'Em servico', 'verde', 2), (2, 'Pausa', 'amarelo', 1); " +
                "INSERT INTO tbFuncionarios (byCodigo, teNome) VALUES (5, 'Joao'), (6, 'Maria'); " +
                "INSERT INTO tbFuncionarios_Ocupacoes (inFuncionario, inOcupacao, dhData) VALUES (5, 1, '2024-10-01 08:00:00'), (5, 2, '2024-10-01 12:00:00'), (6, 1, '2024-10-01 09:00:00')");
        }

        [Fact]
        public void DevolveOcupacao_PelaOrdemWeb()
        {
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiOcupacao_DevolveOcupacao.sql");
            // Code 0 returns all types sorted by webOrdem, so Pausa (1) comes before Em servico
            // (2).
            Assert.Equal(new[] { "Pausa", "Em servico" }, dal.DevolveOcupacao(0, ficheiro).Select(x => x.teDescricao));
            // Code 1 returns just that type.
            Assert.Equal("verde", Assert.Single(dal.DevolveOcupacao(1, ficheiro)).teCor);
        }

        [Fact]
        public void DevolveRegistos_AUltimaOcupacaoDeCadaFuncionario()
        {
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiOcupacao_DevolveUltimaOcupacao.sql");
            // Employee 5 has two entries. The 12:00 Pausa is newer than the 08:00 entry, so it is
            // the one returned.
            var joao = Assert.Single(dal.DevolveRegistos(5, ficheiro));
            Assert.Equal("Pausa", joao.teOcupacao);
            Assert.Equal(new DateTime(2024, 10, 1, 12, 0, 0), joao.dhData);
            // With 0, each employee gets one row, including employee 6's single 09:00 entry.
            Assert.Equal(new[] { "Joao", "Maria" }, dal.DevolveRegistos(0, ficheiro).Select(x => x.teFuncionario));
        }
    }
}
