/*
 * Checks tbViatura_Propostas_Conteudo_Dal by adding content records for proposals 3 and 4, reading
 * them back by proposal number, by record id and by document type, and deleting one. A 0 id or
 * number and a null type are passed where that filter is not wanted, and the test expects those
 * calls to return the wider set.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViatura_Propostas_Conteudo_DalTests
    {
        private readonly tbViatura_Propostas_Conteudo_Dal dal = new tbViatura_Propostas_Conteudo_Dal(StandIn.ConnectionString(nameof(tbViatura_Propostas_Conteudo_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViatura_Propostas_Conteudo_DevolveRegistos.sql");

        [Fact]
        public void Conteudo_AdicionaFiltraApaga()
        {
            // AdicionaRegisto returns the new record id and reports OK. The creation time includes
            // hours, so the read below checks that the time of day is stored too.
            var id = dal.AdicionaRegisto(new tbViatura_Propostas_Conteudo_Model { inDocumento_Numero_Proposta = 3, teDocumento_Tipo = "PV", teCaminho = "/prop/3/foto.jpg", dhData_Criacao = new DateTime(2024, 6, 1, 12, 0, 0), byOperador = 4 }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var outro = dal.AdicionaRegisto(new tbViatura_Propostas_Conteudo_Model { inDocumento_Numero_Proposta = 4, teDocumento_Tipo = "PV", teCaminho = "/prop/4/doc.pdf", dhData_Criacao = new DateTime(2024, 6, 2), byOperador = 4 }, out mensagem);

            var c = Assert.Single(dal.DevolveRegistos(0, 3, "PV", ficheiro));
            Assert.Equal(id, c.inRegisto);
            Assert.Equal("/prop/3/foto.jpg", c.teCaminho);
            Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 0), c.dhData_Criacao);
            Assert.Equal(4, c.byOperador);
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(outro, 0, null, ficheiro)).inRegisto);
            // Both records share type PV, so a type-only filter returns two.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "PV", ficheiro).Count);

            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(0, 3, "PV", ficheiro));
        }
    }
}
