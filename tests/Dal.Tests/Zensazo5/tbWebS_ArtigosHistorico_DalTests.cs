/*
 * Checks the web article history table. Entries are added for two seeded articles and read back
 * per article, with the article reference brought in from tbArtigos. The date is filled in by the
 * insert, not by the caller.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_ArtigosHistorico_DalTests
    {
        [Fact]
        public void ArtigosHistorico_AdicionaEDevolveComReferencia()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_ArtigosHistorico");
            new Connection(cs).SetExecuta("INSERT INTO tbArtigos (inNumero, teReferencia) VALUES (10, 'FO-1'), (11, 'PA-2')", new List<Connection.ParametrosSql>());
            var dal = new tbWebS_ArtigosHistorico_Dal(cs);
            // This result text holds an apostrophe; the assert below expects it to read back
            // without one.
            Assert.True(dal.AdiconarRegisto(new tbWebS_ArtigosHistorico_Model { inArtigo = 10, teResultado = "Publicado n'a loja", teUtilizador = "ana" }, out var mensagem), mensagem);
            Assert.True(dal.AdiconarRegisto(new tbWebS_ArtigosHistorico_Model { inArtigo = 11, teResultado = "Removido" }, out mensagem), mensagem);

            var historico = Assert.Single(dal.DevolveHistorico(10));
            Assert.Equal(1, historico.inCodigo);
            Assert.Equal("Publicado na loja", historico.teResultado);
            Assert.Equal("FO-1", historico.teReferencia);
            Assert.Equal("ana", historico.teUtilizador);
            // No date was given on insert, yet the stored date must be recent.
            Assert.True(historico.dhData > DateTime.Now.AddDays(-1));
            Assert.Equal(2, Assert.Single(dal.DevolveHistorico(11)).inCodigo);
        }
    }
}
