/*
 * Tests TbCampanhasDal, whose campaigns belong to a member. The test adds two campaigns under
 * different members, lists them by member, edits one and deletes it, reading each change back by
 * id.
 */
using System;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Clientes;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbCampanhasDalTests
    {
        private readonly TbCampanhasDal dal = new TbCampanhasDal(StandIn.ConnectionString(nameof(TbCampanhasDalTests)));

        [Fact]
        public void Campanhas_AdicionaListaPorMembroAlteraApaga()
        {
            // Success, message and new id come back through out parameters. The second campaign is
            // added without dates.
            Assert.True(dal.AdicionaRegisto(new TbCampanhas { Titulo = "Pneus", DataInicio = new DateTime(2024, 6, 1), DataFim = new DateTime(2024, 6, 30), IdMembro = 7 }, out var mensagem, out var id), mensagem);
            Assert.True(dal.AdicionaRegisto(new TbCampanhas { Titulo = "Óleo", IdMembro = 8 }, out mensagem, out var outro), mensagem);

            var campanha = Assert.Single(dal.DevolveTodos(7));
            Assert.Equal(id, campanha.Id);
            Assert.Equal("Pneus", campanha.Titulo);
            Assert.Equal(new DateTime(2024, 6, 30), campanha.DataFim);
            // Ativo was never set on the model, yet it reads back as true, so the insert sets it.
            Assert.True(campanha.Ativo);
            Assert.Equal(outro, Assert.Single(dal.DevolveTodos(8)).Id);

            campanha.Titulo = "Pneus de verão";
            campanha.Ativo = false;
            // The third out value is ignored, because only success and the message matter here.
            Assert.True(dal.AlteraRegisto(campanha, out mensagem, out _), mensagem);
            campanha = dal.DevolveRegistoPeloId(id);
            Assert.Equal("Pneus de verão", campanha.Titulo);
            Assert.False(campanha.Ativo);

            Assert.True(dal.ApagaRegisto(id, out mensagem, out _), mensagem);
            // Looking up a deleted id gives null.
            Assert.Null(dal.DevolveRegistoPeloId(id));
        }
    }
}
