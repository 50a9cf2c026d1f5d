/*
 * Checks tbClientes_Contactos_Dal.DevolveRegistos, which returns the contacts of one client or,
 * when the client is 0, all contacts.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbClientes_Contactos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbClientes_Contactos_DalTests));

        [Fact]
        public void DevolveRegistos_ContactosDoClienteOuTodos()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbClientes_Contactos (inCodigo, inCliente, teNome, teTelefone, teEmail) VALUES " +
                "(1, 4, 'Ana', '910000001', 'ana@oficina.pt'), (2, 4, 'Rui', '910000002', ''), (3, 5, 'Eva', '910000003', '')");
            var dal = new tbClientes_Contactos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbClientes_Contactos_DevolveRegistos.sql");

            // Client 4 owns two of the three inserted contacts, Ana and Rui, expected in that
            // order with Ana's e-mail intact.
            var contactos = dal.DevolveRegistos(4, ficheiro);
            Assert.Equal(new[] { "Ana", "Rui" }, contactos.Select(c => c.teNome));
            Assert.Equal("ana@oficina.pt", contactos[0].teEmail);
            // Zero means no client filter, so all three rows come back.
            Assert.Equal(3, dal.DevolveRegistos(0, ficheiro).Count);
        }
    }
}
