/*
 * Runs the web-user DAL, keyed by user name, through inserts, a duplicate check, existence checks,
 * filtered and paged reads, an update and a delete. DevolveRegistos takes user name, client id,
 * three more text filters, page, page size, an out page count and the query file; empty text, 0
 * and null mean no filter or no paging. AdicionaRegisto returns true or false rather than an id.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Utilizadores_DalTests
    {
        [Fact]
        public void Utilizadores_AdicionaExisteFiltraPaginaAtualizaApaga()
        {
            var dal = new tbWeb_Utilizadores_Dal(StandIn.ConnectionString("Z5_Web_Utilizadores"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Utilizadores_DevolveRegistos.sql");
            Assert.True(dal.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "ana", Nome = "Ana Silva", Email = "ana@oficina.pt", NifRegisto = "123456789", IdCliente = 7, Ativo = true, AgregadoNumeroAdultos = 2, DataCriacao = new DateTime(2024, 1, 5) }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "bruno", Nome = "Bruno Silva", Email = "bruno@mail.pt", IdCliente = 7 }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "carla", Nome = "Carla Dias", IdCliente = 8 }, out mensagem), mensagem);
            // A second insert with an existing user name fails with an error text starting with
            // Erro - instead of throwing.
            Assert.False(dal.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "ana" }, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);
            // ExisteUtilizador reports true for a stored name and false for one never added.
            Assert.True(dal.ExisteUtilizador("bruno", out mensagem));
            Assert.False(dal.ExisteUtilizador("duarte", out mensagem));

            // The fourth argument matches part of the e-mail; only the first user's address
            // contains that text.
            var ana = Assert.Single(dal.DevolveRegistos("", 0, "", "oficina", "", null, null, out var totalPaginas, ficheiro));
            Assert.Equal("ana", ana.Utilizador);
            Assert.True(ana.Ativo);
            Assert.Equal(2, ana.AgregadoNumeroAdultos);
            Assert.Equal(new DateTime(2024, 1, 5), ana.DataCriacao);
            // Client 8 has only the third user.
            Assert.Equal("carla", Assert.Single(dal.DevolveRegistos("", 8, "", "", "", null, null, out totalPaginas, ficheiro)).Utilizador);

            // The fifth argument matches part of the full name, hitting the first two users; page
            // 2 of size 1 returns the second, with Total 2 on the row and 2 pages out.
            var pagina = dal.DevolveRegistos("", 0, "", "", "Silva", 2, 1, out totalPaginas, ficheiro);
            Assert.Equal("bruno", Assert.Single(pagina).Utilizador);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, totalPaginas);

            ana.Telemovel = "912345678";
            ana.Validado = true;
            Assert.True(dal.AtualizaRegisto(ana, out mensagem), mensagem);
            ana = Assert.Single(dal.DevolveRegistos("ana", 0, "", "", "", null, null, out totalPaginas, ficheiro));
            Assert.Equal("912345678", ana.Telemovel);
            Assert.True(ana.Validado);
            Assert.True(dal.ApagaRegisto("ana", out mensagem), mensagem);
            // After the delete, the name no longer exists.
            Assert.False(dal.ExisteUtilizador("ana", out mensagem));
        }
    }
}
