/*
 * Checks tbViaturas_Alertas_Dal by adding two alerts, one through each insert method. It finds
 * them by plate, nature, client, active flag, source document and id list, then marks one as
 * handled. The Alerta helper fixes every other field, so each read can compare stored values with
 * the ones written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViaturas_Alertas_DalTests
    {
        private readonly tbViaturas_Alertas_Dal dal = new tbViaturas_Alertas_Dal(StandIn.ConnectionString(nameof(tbViaturas_Alertas_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Alertas_DevolveRegistos.sql");

        private tbViaturas_Alertas_Model Alerta(string matricula, string natureza, int cliente, string tipo, int numero) => new tbViaturas_Alertas_Model
        {
            teMatricula = matricula, dhData = new DateTime(2024, 3, 4, 9, 30, 0), teResumo = "Revisão", meConteudo = "Trocar óleo e filtros",
            inCliente = cliente, loActivo = true, teNatureza = natureza, teDocumento_Tipo = tipo, inDocumento_Numero = numero,
            dhData_Fim = new DateTime(2024, 4, 1), teOperadores = "1;2", dhAlarme = new DateTime(2024, 3, 30), byOrigem = 2
        };

        [Fact]
        public void Alertas_AdicionaFiltraETrata()
        {
            // AdicionaLinha only reports success, while AdicionaLinhaV2 also returns the new
            // alert's code through id.
            Assert.True(dal.AdicionaLinha(Alerta("AA-11-BB", "OFI", 5, "OR", 10), out var mensagem), mensagem);
            Assert.True(dal.AdicionaLinhaV2(Alerta("CC-22-DD", "PNE", 6, "FT", 20), out var id, out mensagem), mensagem);

            // Searching AA11BB finds the alert stored as AA-11-BB, so the plate filter is expected
            // to ignore the hyphens.
            var a = Assert.Single(dal.DevolveRegistos("AA11BB", null, null, null, ficheiro));
            Assert.Equal("Trocar óleo e filtros", a.meConteudo);
            Assert.Equal(new DateTime(2024, 3, 4, 9, 30, 0), a.dhData);
            Assert.True(a.loActivo);
            Assert.Equal(2, a.byOrigem);
            Assert.Equal(id, Assert.Single(dal.DevolveRegistos(null, "PNE", 6, true, ficheiro)).inCodigo);
            // Nature PNE belongs to client 6, so the same search for client 5 finds nothing; the
            // filters combine.
            Assert.Empty(dal.DevolveRegistos(null, "PNE", 5, null, ficheiro));
            Assert.Equal(id, Assert.Single(dal.DevolveRegistosTipoNrDoc("FT", 20, true, ficheiro)).inCodigo);
            // Codes are sorted before comparing, so the check does not depend on the order the
            // id-list query returns.
            Assert.Equal(new[] { a.inCodigo, id }, dal.DevolveRegistosListaIds(new List<int> { a.inCodigo, id }, ficheiro).Select(x => x.inCodigo).OrderBy(x => x));

            // ColocaComoTratado is expected to make the alert inactive, so it drops out of the
            // active search and appears under false. It is also expected to set dhData_Fim to
            // today in place of the value it was created with.
            Assert.True(dal.ColocaComoTratado(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistosTipoNrDoc("FT", 20, true, ficheiro));
            var tratado = Assert.Single(dal.DevolveRegistosTipoNrDoc("FT", 20, false, ficheiro));
            Assert.Equal(DateTime.Today, tratado.dhData_Fim.Date);
        }
    }
}
