/*
 * Checks tbContactos_Dal. NovoContacto returns consecutive codes and reports OK, and
 * DevolveRegistos filters by a name fragment and by client, with empty or null meaning no filter.
 * The e-mail, principal flag and birth date are read back unchanged.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbContactos_DalTests
    {
        [Fact]
        public void Contactos_NovoEFiltraPorNomeECliente()
        {
            var dal = new tbContactos_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbContactos_DalTests)));
            var ficheiro = StandIn.Ficheiro("Querys/tbContactos_DevolveRegistos.sql");

            var ana = dal.NovoContacto(new tbContactos_Model { teNome = "Ana Costa", inCliente = 4, teMail = "ana@oficina.pt", loPrincipal = true, dhData_Nascimento = new DateTime(1990, 2, 3) }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var rui = dal.NovoContacto(new tbContactos_Model { teNome = "Rui Costa", inCliente = 5 }, out mensagem);
            Assert.Equal(ana + 1, rui);

            // Costa matches both names, expected in creation order.
            Assert.Equal(new[] { ana, rui }, dal.DevolveRegistos("Costa", null, ficheiro).Select(c => c.inCodigo));
            var lido = Assert.Single(dal.DevolveRegistos("", 4, ficheiro));
            Assert.Equal("ana@oficina.pt", lido.teMail);
            Assert.True(lido.loPrincipal);
            Assert.Equal(new DateTime(1990, 2, 3), lido.dhData_Nascimento);
            // Name and client together narrow the result to Rui.
            Assert.Equal(rui, Assert.Single(dal.DevolveRegistos("Rui", 5, ficheiro)).inCodigo);
        }
    }
}
