/*
 * Runs the document-format DAL through inserts, reads filtered by id, designation text and format
 * text, an update and a delete. Ids are checked only as positive values returned by
 * AdicionaRegisto, but the unfiltered count of 2 expects an empty table.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_FormatoDocumento_DalTests
    {
        [Fact]
        public void FormatoDocumento_AdicionaFiltraAtualizaApaga()
        {
            var dal = new tbWeb_FormatoDocumento_Dal(StandIn.ConnectionString("Z5_Web_FormatoDocumento"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_FormatoDocumento_DevolveRegistos.sql");
            var id = dal.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Documento PDF", teFormato = "pdf", teUtilizadorCriacao = "admin", dhDataCriacao = new DateTime(2024, 1, 2) }, out var mensagem);
            Assert.True(id > 0, mensagem);
            var imagem = dal.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Imagem", teFormato = "png" }, out mensagem);

            Assert.Equal(2, dal.DevolveRegistos(0, "", "", ficheiro).Count);
            // The format filter matches part of the value, so pn finds only the png row.
            Assert.Equal(imagem, Assert.Single(dal.DevolveRegistos(0, "", "pn", ficheiro)).inId);
            // The designation filter PDF matches only the first row, whose creation date reads
            // back unchanged.
            var formato = Assert.Single(dal.DevolveRegistos(0, "PDF", "", ficheiro));
            Assert.Equal(new DateTime(2024, 1, 2), formato.dhDataCriacao);

            formato.teObservacao = "Só leitura";
            Assert.True(dal.AtualizaRegisto(formato, out mensagem), mensagem);
            Assert.Equal("Só leitura", Assert.Single(dal.DevolveRegistos(id, "", "", ficheiro)).teObservacao);
            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            // A read by the deleted id returns an empty list.
            Assert.Empty(dal.DevolveRegistos(id, "", "", ficheiro));
        }
    }
}
