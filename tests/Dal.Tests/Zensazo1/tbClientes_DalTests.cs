/*
 * Tests the tbClientes_Dal listing, lookup and write methods against three clients that the static
 * constructor creates once through NovoCliente. Postal code 3 and locality 5 are inserted first so
 * that Auto Silva can reference them and DevolveDadosClientes can return their descriptions. Lista
 * wraps the long DevolveRegistos signature with defaults that disable every filter, so each
 * assertion sets only the criterion it checks. AtualizaEApaga creates and deletes its own client
 * and leaves the shared ones untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbClientes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbClientes_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbClientes_DevolveRegistos.sql");
        private static readonly tbClientes_Dal dal = new tbClientes_Dal(cs);
        /// <summary>
        /// These hold the identifiers returned by NovoCliente, and the assertions compare against
        /// them instead of fixed numbers.
        /// </summary>
        private static readonly int silva, sousa, antigo;

        static tbClientes_DalTests()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCodigos_Postais (inCodigo, teDescricao) VALUES (3, '4700-001'); INSERT INTO tbLocalidades (inCodigo, teDescricao) VALUES (5, 'Braga')");
            // The teNIB values S-1 and S-2 are the keys that the Tornevan lookups search for
            // later.
            silva = Novo(new tbClientes_Model { teNome = "Auto Silva", teContribuinte = "501 234 567", teTelefone = "253000001", byVendedor = 2, inCodigo_Postal = 3, inLocalidade = 5, teNIB = "S-1" });
            sousa = Novo(new tbClientes_Model { teNome = "Oficina Sousa", teContribuinte = "502000000", teSMS = "919999999", byVendedor = 1, teNIB = "S-2" });
            antigo = Novo(new tbClientes_Model { teNome = "Antigo Cliente", teContribuinte = "503000000", loInactivo = true });
        }

        /// <summary>
        /// Adds a client and returns its new identifier. The test fails with the DAL's message when
        /// that identifier is not positive.
        /// </summary>
        private static int Novo(tbClientes_Model cliente)
        {
            var id = dal.NovoCliente(cliente, out var mensagem);
            Assert.True(id > 0, mensagem);
            return id;
        }

        /// <summary>
        /// Maps named optional arguments onto DevolveRegistos by position. Ordering is fixed at
        /// inCodigo, and pagina and registos stay null unless a test pages.
        /// </summary>
        private static List<tbClientes_Model> Lista(string nome = "", int id = 0, string nif = "", bool? inativo = null, string contacto = "", bool? nifContido = null, int vendedor = 0, int? pagina = null, int? registos = null) =>
            dal.DevolveRegistos(nome, id, nif, pagina, registos, inativo, contacto, "inCodigo", "", nifContido, null, vendedor, ficheiro);

        [Fact]
        public void DevolveRegistos_FiltraPelosCriteriosDoCaller()
        {
            // Consecutive identifiers let the ordering and paging checks below name clients
            // without reading them first.
            Assert.Equal(sousa + 1, antigo);
            var cliente = Assert.Single(Lista(id: silva));
            Assert.Equal("Auto Silva", cliente.teNome);
            Assert.Equal(2, cliente.byVendedor);
            Assert.Equal(sousa, Assert.Single(Lista(nome: "Sousa")).inCodigo);
            // With nifContido true the NIF matches as a substring. Without it, 234 finds no
            // client, as the next line expects.
            Assert.Equal(silva, Assert.Single(Lista(nif: "234", nifContido: true)).inCodigo);
            Assert.Empty(Lista(nif: "234"));
            Assert.Equal(antigo, Assert.Single(Lista(inativo: true)).inCodigo);
            Assert.Equal(sousa, Assert.Single(Lista(contacto: "9199")).inCodigo);
            Assert.Equal(silva, Assert.Single(Lista(vendedor: 2)).inCodigo);
            // Ordering by teNome DESC gives Oficina Sousa, Auto Silva, Antigo Cliente.
            Assert.Equal(new[] { sousa, silva, antigo }, dal.DevolveRegistos("", 0, "", null, null, null, "", "teNome DESC", "", null, null, 0, ficheiro).Select(c => c.inCodigo));

            // Page 2 with 2 rows per page, ordered by inCodigo, holds only the third client. Total
            // still reports all 3 matches.
            var pagina = Lista(pagina: 2, registos: 2);
            Assert.Equal(antigo, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }

        [Fact]
        public void DevolveRegistosV2_ENome_DevolvemOModeloSimples()
        {
            // Here the NIF has no spaces, although Auto Silva was stored with them, and a match is
            // still expected.
            Assert.Equal(silva, Assert.Single(dal.DevolveRegistosV2("", 0, "501234567", null, null, null, "", null, "", false, null, 0, ficheiro)).inCodigo);
            Assert.Equal(sousa, dal.DevolveClienteNome("Oficina Sousa", ficheiro).inCodigo);
            Assert.Equal("Oficina Sousa", dal.DevolveClienteEntidadeIdTornevan("S-2", ficheiro).teNome);
            Assert.Equal(2, dal.DevolveClientesEntidadeIdTornevan(new List<string> { "S-1", "S-2" }, ficheiro).Count);
            Assert.True(dal.VerificaExisteSocioTornevan("S-1"));
        }

        [Fact]
        public void DevolveDadosClientes_DoClienteOuDaUltimaVenda()
        {
            // The NIF lookup resolves postal code 3 and locality 5 into the descriptions inserted
            // by the static constructor.
            var dados = dal.DevolveDadosClientes("501 234 567");
            Assert.Equal(silva, dados.inEntidade);
            Assert.Equal("4700-001", dados.nmCodigoPostal);
            Assert.Equal("Braga", dados.nmLocalidade);

            // A sale to an unregistered buyer, entity 0, makes DevolveDadosClientes fall back to
            // the data on that sale for its NIF.
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teNome, teContribuinte, teCodigo_Postal, teLocalidade, dhData_Emissao) " +
                "VALUES ('FT', 1, 0, 'Consumidor Final', '999888777', '1000-001', 'Lisboa', '2024-01-02')");
            Assert.Equal("Lisboa", dal.DevolveDadosClientes("999888777").nmLocalidade);
            // An unknown NIF yields an object with an empty name rather than null.
            Assert.Equal("", dal.DevolveDadosClientes("000").teNome);
        }

        [Fact]
        public void AtualizaEApaga()
        {
            var id = Novo(new tbClientes_Model { teNome = "Temporário" });
            var cliente = Assert.Single(Lista(id: id));
            cliente.teMail = "geral@temporario.pt";
            cliente.loInactivo = true;
            Assert.True(dal.AtualizaCliente(cliente, out var mensagem), mensagem);
            cliente = Assert.Single(Lista(id: id));
            Assert.Equal("geral@temporario.pt", cliente.teMail);
            Assert.True(cliente.loInactivo);

            cliente.teNome = "Definitivo";
            // AtualizaCliente_Zensazo changes the name. DevolveRegistosDevolucoes, given only the
            // identifier with the other filters empty or null, reads it back.
            Assert.True(dal.AtualizaCliente_Zensazo(cliente, out mensagem), mensagem);
            Assert.Equal("Definitivo", Assert.Single(dal.DevolveRegistosDevolucoes(id, "", "", "", null, null, null, null, ficheiro)).teNome);

            // After ApagaCliente the identifier no longer lists.
            Assert.True(dal.ApagaCliente(id, out mensagem), mensagem);
            Assert.Empty(Lista(id: id));
        }
    }
}
