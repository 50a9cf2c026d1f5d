/*
 * Checks tbViaturas_Imagens_Dal by inserting two images, reading them back by brand, model and
 * model series, and deleting one. The database starts empty, so InsereRegisto is expected to
 * return codes 1 and 2 in insertion order.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Imagens_DalTests
    {
        [Fact]
        public void Imagens_InsereFiltraApaga()
        {
            var dal = new tbViaturas_Imagens_Dal(StandIn.ConnectionString("Z5_Viaturas_Imagens"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Imagens_DevolveRegistos.sql");
            var data = new DateTime(2023, 6, 7, 8, 9, 10);
            Assert.Equal(1, dal.InsereRegisto(new tbViaturas_Imagens_Model { inViatura_Marca = 1, inViatura_Modelo = 2, inViatura_Modelo_Serie = 3, teCaminho_Imagem = "/img/clio.png", dhData_Criacao = data, byOperador = 9 }, out var mensagem));
            Assert.Equal(2, dal.InsereRegisto(new tbViaturas_Imagens_Model { inViatura_Marca = 1, inViatura_Modelo = 5, teCaminho_Imagem = "/img/megane.png" }, out mensagem));

            // -1 is passed for any of brand, model or series that should not filter, and both
            // images share brand 1.
            Assert.Equal(2, dal.DevolveRegistos(1, -1, -1, ficheiro).Count);
            var imagem = Assert.Single(dal.DevolveRegistos(1, 2, 3, ficheiro));
            Assert.Equal("/img/clio.png", imagem.teCaminho_Imagem);
            Assert.Equal(data, imagem.dhData_Criacao);
            Assert.Equal(9, imagem.byOperador);
            // Only the second image has model 5, so it is found by model alone.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(-1, 5, -1, ficheiro)).inCodigo);

            Assert.True(dal.ApagaRegisto(imagem, out mensagem), mensagem);
            // Series 3 belonged only to the deleted image, so nothing is left.
            Assert.Empty(dal.DevolveRegistos(-1, -1, 3, ficheiro));
        }
    }
}
