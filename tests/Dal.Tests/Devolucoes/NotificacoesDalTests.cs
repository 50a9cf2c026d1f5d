/*
 * Checks that only report notifications scheduled for the current weekday and current time are
 * returned. Report 1 has two schedules for today, one at now and one a minute later, and report
 * Outro is scheduled for the next day at now. The single match shows that both the
 * one-minute-later row and the other day are filtered out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Notificacoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class NotificacoesDalTests
    {
        private static readonly string bd = StandIn.ConnectionString("NotificacoesDalTests");

        [Fact]
        public void Notificacoes_SoAsAgendadasParaEsteDiaEMinuto()
        {
            var agora = DateTime.Now;
            // Adds 1 to the .NET DayOfWeek so that Sunday is 1 and Saturday is 7, the numbering
            // stored in SqlWeekDay.
            var diaSemana = (int)agora.DayOfWeek + 1;
            var p = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@agora", agora), new Connection.ParametrosSql("@seguinte", agora.AddMinutes(1)),
                new Connection.ParametrosSql("@dia", diaSemana), new Connection.ParametrosSql("@outroDia", diaSemana % 7 + 1)
            };
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_NotificacoesRelatorios (Nome, CaminhoReport, ModeloHtml, Html) VALUES ('Vendas do dia', 'Reports/Vendas.rdlc', 'vendas.html', '<p>{0}</p>'), ('Outro', '', '', '');" +
                "INSERT INTO tbWeb_NotificacoesAgenda (IdRelatorio, IdEmpresa, IdGruposFuncionarios, IdFuncionarios, EmailGeral, SqlWeekDay, HoraEnvio) VALUES " +
                "(1, 2, 3, 4, 'geral@oficina.pt', @dia, @agora), (1, 2, 3, 4, 'geral@oficina.pt', @dia, @seguinte), (2, 0, 0, 0, '', @outroDia, @agora)", p);

            var notificacao = Assert.Single(new NotificacoesDal(bd).DevolveNotificacoes().Where(x => x.Nome == "Vendas do dia"));
            Assert.Equal(("Reports/Vendas.rdlc", "vendas.html", "<p>{0}</p>"), (notificacao.CaminhoReport, notificacao.ModeloHtml, notificacao.Html));
            Assert.Equal((2, 3, 4, "geral@oficina.pt"), (notificacao.IdEmpresa, notificacao.IdGruposFuncionarios, notificacao.IdFuncionarios, notificacao.EmailGeral));
            Assert.DoesNotContain(new NotificacoesDal(bd).DevolveNotificacoes(), x => x.Nome == "Outro");
        }
    }
}
