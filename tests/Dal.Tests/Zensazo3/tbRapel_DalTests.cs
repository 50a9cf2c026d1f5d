/*
 * Adds a supplier rebate and a customer rebate through tbRapel_Dal, then filters them by entity
 * type, entity, category and date range, and finally updates and deletes one. DateTime.MinValue in
 * both date arguments leaves the period unfiltered, and 0 or null leaves the other filters off.
 */
using System;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbRapel_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbRapel_DalTests));

        [Fact]
        public void Rapel_AdicionaFiltraPorEntidadeCategoriaEPeriodo()
        {
            var dal = new tbRapel_Dal(cs);
            var f = Bd.Q("tbRapel_DevolveRegisto");
            var nada = DateTime.MinValue;
            var rapel = new tbRapel_Model { teEntidade_Tipo = "F", inEntidade = 4, inMarca = 1, teCategoria = "A", teNome = "Rapel BOSCH", moTotal_Compras = 10000m, dhData_Inicio = new DateTime(2024, 1, 1), dhData_Fim = new DateTime(2024, 12, 31), moPercentagem_Devolucao = 2.5m, moTotal_Compras_Maximo = 50000m };
            // AdicionaRegisto passes out the message first and then the new code. The second
            // rebate must get the next code.
            Assert.True(dal.AdicionaRegisto(rapel, out var msg, out var id), msg);
            var cliente = new tbRapel_Model { teEntidade_Tipo = "C", inEntidade = 9, teCategoria = "B", teNome = "Rapel cliente", dhData_Inicio = new DateTime(2023, 1, 1), dhData_Fim = new DateTime(2023, 12, 31) };
            Assert.True(dal.AdicionaRegisto(cliente, out msg, out var id2), msg);
            Assert.Equal(id + 1, id2);

            // Type "F" returns only the supplier rebate. Its decimal percentage and its end date
            // must survive the round trip.
            var lido = Assert.Single(dal.DevolveRegisto(0, "F", 0, null, nada, nada, f));
            Assert.Equal(2.5m, lido.moPercentagem_Devolucao);
            Assert.Equal(new DateTime(2024, 12, 31), lido.dhData_Fim);
            // Entity 9 with category "B" picks out the customer rebate.
            Assert.Equal(id2, Assert.Single(dal.DevolveRegisto(0, null, 9, "B", nada, nada, f)).inCodigo);
            // March to June 2024 falls inside the 2024 rebate and outside the 2023 one, so only
            // the supplier rebate matches.
            Assert.Equal(id, Assert.Single(dal.DevolveRegisto(0, null, 0, null, new DateTime(2024, 3, 1), new DateTime(2024, 6, 30), f)).inCodigo);

            lido.teNome = "Rapel BOSCH 2024";
            Assert.True(dal.AlteraRegisto(lido, out msg), msg);
            Assert.Equal("Rapel BOSCH 2024", dal.DevolveRegisto(id, null, 0, null, nada, nada, f)[0].teNome);
            // ApagaRegisto takes the model that was read back. After it runs, reading that code
            // returns nothing.
            Assert.True(dal.ApagaRegisto(lido, out msg), msg);
            Assert.Empty(dal.DevolveRegisto(id, null, 0, null, nada, nada, f));
        }
    }
}
