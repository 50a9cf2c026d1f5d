/*
 * Tests tbVendas_Cabecalhos_Temp_Dal against the connection string built for this class and its
 * query file. Headers are added through Novo, read through the nine-argument DevolveRegistos
 * filter, updated and finally deleted.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbVendas_Cabecalhos_Temp_DalTests
    {
        private readonly tbVendas_Cabecalhos_Temp_Dal dal = new tbVendas_Cabecalhos_Temp_Dal(StandIn.ConnectionString(nameof(tbVendas_Cabecalhos_Temp_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbVendas_Cabecalhos_Temp_DevolveRegistos.sql");

        /// <summary>
        /// When numero is 0, Novo passes true so the dal picks the number. The two VD adds are
        /// expected to return consecutive numbers, while FT 90 keeps its own. The total is 12.3
        /// times inMesa, so inMesa 4 gives 49.2, and the signature is ABC followed by inMesa.
        /// </summary>
        private int Novo(string tipo, int numero, short operador, int mesa, DateTime emissao, bool alterado = false)
        {
            var codigo = dal.AdicionaRegisto(new tbVendas_Cabecalhos_Temp_Model
            {
                teDocumento_Tipo = tipo, inDocumento_Numero = numero, dhData_Emissao = emissao, teNome = "Cliente " + mesa, inCliente = 30 + mesa,
                byOperador = operador, byFilial = 1, inMesa = mesa, moTotal_Liquido = 12.3m * mesa, teAssinatura = "ABC" + mesa, loAlterado = alterado
            }, numero == 0, out var mensagem);
            Assert.Equal("OK", mensagem);
            return codigo;
        }

        [Fact]
        public void CabecalhosTemp_AdicionaFiltraAlteraApaga()
        {
            var primeiro = Novo("VD", 0, 2, 4, new DateTime(2024, 7, 1, 13, 0, 0));
            Assert.Equal(primeiro + 1, Novo("VD", 0, 3, 5, new DateTime(2024, 7, 3)));
            Assert.Equal(90, Novo("FT", 90, 2, 6, new DateTime(2024, 6, 1), true));

            // Only inMesa 4 is filtered here. The other zeros, nulls and MinValue leave their
            // filters off.
            var c = Assert.Single(dal.DevolveRegistos("VD", 0, 0, 0, null, null, 4, DateTime.MinValue, ficheiro));
            Assert.Equal(primeiro, c.inDocumento_Numero);
            Assert.Equal(new DateTime(2024, 7, 1, 13, 0, 0), c.dhData_Emissao);
            Assert.Equal(49.2m, c.moTotal_Liquido);
            // The arguments 2 and 1 match the byOperador and byFilial of the first VD and of FT
            // 90, which gives 2.
            Assert.Equal(2, dal.DevolveRegistos("", 0, 2, 1, null, null, 0, DateTime.MinValue, ficheiro).Count);
            // true selects the record added with loAlterado set. false combined with ABC5 selects
            // the second VD.
            Assert.Equal(90, Assert.Single(dal.DevolveRegistos(null, 0, 0, 0, true, null, 0, DateTime.MinValue, ficheiro)).inDocumento_Numero);
            Assert.Equal(primeiro + 1, Assert.Single(dal.DevolveRegistos(null, 0, 0, 0, false, "ABC5", 0, DateTime.MinValue, ficheiro)).inDocumento_Numero);
            // A from-date at midnight still includes the 13:00 emission and excludes the FT
            // emitted a month earlier. Results come back in number order.
            Assert.Equal(new[] { primeiro, primeiro + 1 }, dal.DevolveRegistos(null, 0, 0, 0, null, null, 0, new DateTime(2024, 7, 1), ficheiro).Select(x => x.inDocumento_Numero));

            c.teNome = "Mesa 4 - Rui";
            c.moTotal_Liquido = 60m;
            c.loProducao_Terminada = true;
            Assert.True(dal.AlteraRegisto(c, out var mensagem), mensagem);
            c = Assert.Single(dal.DevolveRegistos("VD", primeiro, 0, 0, null, null, 0, DateTime.MinValue, ficheiro));
            Assert.Equal("Mesa 4 - Rui", c.teNome);
            Assert.Equal(60m, c.moTotal_Liquido);
            Assert.True(c.loProducao_Terminada);

            // After ApagaRegisto, a lookup by type and number returns an empty list.
            Assert.True(dal.ApagaRegisto(c, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos("VD", primeiro, 0, 0, null, null, 0, DateTime.MinValue, ficheiro));
        }
    }
}
