/*
 * Tests the attachment-type DAL. NovoRegisto returns success plus the new id through an out
 * parameter. The tests then cover reading by id, a list filtered by id and a designation fragment,
 * an update and a delete, and an insert against an unreachable server that must fail with a
 * message instead of an exception.
 */
using System;
using Dal.GestocOnline.Data.TipoAnexos.Classes;
using Dal.GestocOnline.Model.TipoAnexos;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbTipoAnexos_DalTests
    {
        private readonly tbTipoAnexos_Dal dal = new tbTipoAnexos_Dal(StandIn.ConnectionString(nameof(tbTipoAnexos_DalTests)));

        /// <summary>
        /// Creates an active type with fixed dates and returns its id. The id must be positive for
        /// a successful insert.
        /// </summary>
        private int Novo(string designacao)
        {
            Assert.True(dal.NovoRegisto(new tbTipoAnexo_Model
            {
                Designacao = designacao, Ativo = true, UtilizadorCriacao = "admin",
                DataCriacao = new DateTime(2024, 2, 3, 4, 5, 6), DataAlteracao = new DateTime(2024, 2, 3)
            }, out var mensagem, out var id), mensagem);
            Assert.True(id > 0);
            return id;
        }

        [Fact]
        public void TipoAnexos_NovoListaAlteraApaga()
        {
            var id = Novo("Ficha técnica");
            var outro = Novo("Certificado");

            var tipo = dal.DevolveRegistosPorId(id);
            Assert.Equal("Ficha técnica", tipo.Designacao);
            Assert.True(tipo.Ativo);
            // The creation date must come back with its time of day intact.
            Assert.Equal(new DateTime(2024, 2, 3, 4, 5, 6), tipo.DataCriacao);

            // With id 0 the text acts alone as a designation fragment filter, matching only the
            // second type.
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(0, "Certif")).Id);
            // A non-zero id combines with the text filter: the first type's id with the second
            // type's fragment matches nothing.
            Assert.Empty(dal.DevolveRegistos(id, "Certif"));
            // An empty fragment with id 0 lists both types.
            Assert.Equal(2, dal.DevolveRegistos(0, "").Count);

            tipo.Designacao = "Ficha de segurança";
            tipo.Ativo = false;
            tipo.UtilizadorAlteracao = "gestor";
            Assert.True(dal.AlteraRegisto(tipo, out var mensagem), mensagem);
            tipo = dal.DevolveRegistosPorId(id);
            Assert.Equal("Ficha de segurança", tipo.Designacao);
            Assert.False(tipo.Ativo);
            // The update also writes the altering user, not just the designation and the active
            // flag.
            Assert.Equal("gestor", tipo.UtilizadorAlteracao);

            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            // Reading a deleted id gives null rather than an empty model.
            Assert.Null(dal.DevolveRegistosPorId(id));
        }

        [Fact]
        public void TipoAnexos_ErroDaBaseDeDados_DevolveMensagem()
        {
            // Port 1 with a one-second timeout and pooling off makes the connection attempt fail
            // quickly on each call.
            var semBaseDados = new tbTipoAnexos_Dal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            Assert.False(semBaseDados.NovoRegisto(new tbTipoAnexo_Model(), out var mensagem, out var id));
            Assert.StartsWith("Erro - ", mensagem);
            // On failure the out id stays 0 and the message carries the "Erro - " prefix.
            Assert.Equal(0, id);
        }
    }
}
