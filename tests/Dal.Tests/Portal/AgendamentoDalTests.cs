/*
 * Tests the scheduling DAL. Appointments are added for a plate and listed in pages with a total
 * count and an optional customer filter, then edited, ranked by the top-five vehicle query, and
 * deleted. A separate test replaces a connection-string entry in the loaded configuration at run
 * time to show that the parameterless constructor connects through it.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class AgendamentoDalTests
    {
        private readonly AgendamentoDal dal = new AgendamentoDal(StandIn.ConnectionString(nameof(AgendamentoDalTests)));

        /// <summary>
        /// The first argument is used as both the plate and the creating user, so listing by it
        /// lists that plate's appointments.
        /// </summary>
        private void Novo(string utilizador, int estado, int cliente, DateTime data, string titulo) =>
            Assert.True(dal.AdicionaRegisto(new AgendamentosModel { IdEstado = estado, IdCliente = cliente, Matricula = utilizador, Titulo = titulo, Descricao = "Revisão d'óleo", Kms = 120000, Data = data, DataCriacao = new DateTime(2024, 1, 2), UtilizadorCriacao = utilizador }, out var mensagem), mensagem);

        [Fact]
        public void Agendamentos_AdicionaListaPaginadaAlteraApaga()
        {
            Novo("AA-11-BB", 1, 5, new DateTime(2024, 5, 1, 9, 0, 0), "Revisão");
            Novo("AA-11-BB", 1, 5, new DateTime(2024, 6, 1, 9, 0, 0), "Pneus");
            Novo("CC-22-DD", 2, 6, new DateTime(2024, 7, 1, 9, 0, 0), "Travões");

            // Arguments are plate, page, page size and customer (0 for any customer). With a page
            // size of 1 the first page holds the later appointment, and the total still counts
            // both.
            var pagina = dal.DevolveRegistos("AA-11-BB", 1, 1, 0, out var total);
            Assert.Equal(2, total);
            var agendamento = Assert.Single(pagina);
            Assert.Equal("Pneus", agendamento.Titulo);
            Assert.Equal(120000, agendamento.Kms);
            // Page 2 holds the earlier appointment.
            Assert.Equal("Revisão", Assert.Single(dal.DevolveRegistos("AA-11-BB", 2, 1, 0, out _)).Titulo);
            // Customer 6 has no appointments for this plate, which belong to customer 5, so
            // nothing comes back.
            Assert.Empty(dal.DevolveRegistos("AA-11-BB", 1, 10, 6, out _));

            agendamento.Titulo = "Pneus e alinhamento";
            agendamento.Data = new DateTime(2024, 6, 2, 10, 30, 0);
            // The update must keep the new date's hour and minutes, as the re-read below checks.
            Assert.True(dal.AlterarRegisto(agendamento, out var mensagem), mensagem);
            agendamento = dal.DevolveRegistoId(agendamento.Id);
            Assert.Equal("Pneus e alinhamento", agendamento.Titulo);
            Assert.Equal(new DateTime(2024, 6, 2, 10, 30, 0), agendamento.Data);

            // For this reference date, and with no customer filter, only the first plate is
            // ranked.
            Assert.Equal(new[] { "AA-11-BB" }, dal.DevolveTop5VeiculosAgendados(new DateTime(2024, 5, 15), 0).Select(t => t.Matricula));
            // Filtering the ranking by customer 6 leaves it empty.
            Assert.Empty(dal.DevolveTop5VeiculosAgendados(new DateTime(2024, 5, 15), 6));

            Assert.True(dal.ApagaRegisto(agendamento.Id, out mensagem), mensagem);
            // Reading a deleted id gives null.
            Assert.Null(dal.DevolveRegistoId(agendamento.Id));
        }

        [Fact]
        public void Agendamentos_ConstrutorSemParametros_LigaPelaConnectionStringBdZensazo()
        {
            var cs = StandIn.ConnectionString(nameof(AgendamentoDalTests) + "_bdZensazo");
            // a coleção já carregada é só de leitura (e o Mono não a relê com RefreshSection): abre-se para lhe pôr a porta do substituto
            var ligacoes = ConfigurationManager.ConnectionStrings;
            // Clears every instance boolean field whose name contains "readonly" on the collection
            // and element base types. Without this, Remove and Add on the loaded collection throw.
            foreach (var campo in typeof(ConfigurationElementCollection).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                         .Concat(typeof(ConfigurationElement).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                         .Where(c => c.FieldType == typeof(bool) && c.Name.IndexOf("readonly", StringComparison.OrdinalIgnoreCase) >= 0))
                campo.SetValue(ligacoes, false);
            // Removing before adding keeps a single entry under that name.
            ligacoes.Remove("bdZensazo");
            ligacoes.Add(new ConnectionStringSettings("bdZensazo", cs));

            // Created through the parameterless constructor, then read back through the explicit
            // connection string, which proves both reach the same database.
            Assert.True(new AgendamentoDal().AdicionaRegisto(new AgendamentosModel { IdEstado = 1, Matricula = "ZZ-99-ZZ", Titulo = "Pela configuração", Data = new DateTime(2024, 8, 1), UtilizadorCriacao = "ZZ-99-ZZ" }, out var mensagem), mensagem);
            Assert.Equal("Pela configuração", Assert.Single(new AgendamentoDal(cs).DevolveRegistos("ZZ-99-ZZ", 1, 10, 0, out _)).Titulo);
        }

        [Fact]
        public void Agendamentos_DevolveRegistos_TotalSoDoCliente()
        {
            // Same plate, two different customers.
            Novo("EE-33-FF", 2, 7, new DateTime(2024, 5, 1), "Revisão");
            Novo("EE-33-FF", 2, 8, new DateTime(2024, 6, 1), "Pneus");
            Assert.Single(dal.DevolveRegistos("EE-33-FF", 1, 10, 7, out var total));
            // The out total counts only customer 7's rows, not every appointment for the plate.
            Assert.Equal(1, total);
        }
    }
}
