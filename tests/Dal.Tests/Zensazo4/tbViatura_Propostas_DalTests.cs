/*
 * Tests tbViatura_Propostas_Dal against three PV sale headers with one proposal per header, all
 * created once for the class and shared by both tests. One test reads, updates and re-inserts
 * proposal 1. The other checks that each DevolveRegistos filter selects the expected proposals,
 * several of them through header columns, and that paging reports the full count.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViatura_Propostas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbViatura_Propostas_DalTests));
        private readonly tbViatura_Propostas_Dal dal = new tbViatura_Propostas_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViatura_Propostas_DevolveRegistos.sql");

        static tbViatura_Propostas_DalTests()
        {
            // Header values are chosen so each filter picks a distinct subset. Two names contain
            // Ana, header 2 has an e-mail contact and closing number 50, header 1 has a mobile
            // number, and header 3 is the only one in branch 2.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teNome, teContribuinte, teContacto, teTelemovel, dhData_Inicio, byVendedor, byFilial, inFecho_Numero) VALUES "
                + "('PV', 1, 'Ana Sousa', '123456789', '', '912345678', '2024-02-01', 1, 1, 0), ('PV', 2, 'Rui Costa', '987654321', 'rui@x.pt', '', '2024-03-01', 2, 1, 50),"
                + " ('PV', 3, 'Ana Lima', '111222333', '', '', '2024-04-01', 1, 2, 0)");
            var dal = new tbViatura_Propostas_Dal(cs);
            // Proposal n gets value 15000.5 × n, brand 10 + n and dhData_MatriculaRetoma on day n.
            // Only proposal 2 has state 2 and only proposal 1 sets loIUC.
            for (int n = 1; n <= 3; n++)
                Assert.True(dal.NovaViatura_Propostas(new tbViatura_Propostas_Model
                {
                    inDocumento_Numero = n, teDocumento_Tipo = "PV", inEstado = n == 2 ? 2 : 1, teDesignacao = "Proposta " + n, inMarcaProposta = 10 + n,
                    inModeloProposta = 20, moValorProposta = 15000.5m * n, teMatriculaRetoma = "AA-00-0" + n, loIUC = n == 1,
                    dhData_MatriculaRetoma = new DateTime(2015, 1, n), dhData_Contacto = new DateTime(2024, 1, n, 15, 0, 0)
                }, out var mensagem), mensagem);
        }

        /// <summary>
        /// Wraps DevolveRegistos for type PV with every filter off by default; two further integer
        /// filters are always passed as 0.
        /// </summary>
        private System.Collections.Generic.List<tbViatura_Propostas_Model> Lista(int codigo = 0, int estado = 0, int pagina = 0, int registos = 0,
            DateTime inicio = default, DateTime fim = default, string nome = null, string contribuinte = null, string contacto = null, int marca = 0, int filial = 0, int vendedor = 0)
            => dal.DevolveRegistos(codigo, "PV", estado, ficheiro, pagina, registos, inicio, fim, nome, contribuinte, contacto, marca, 0, 0, filial, vendedor);

        [Fact]
        public void Propostas_NovaLeAtualiza()
        {
            var p = Assert.Single(Lista(codigo: 1));
            Assert.Equal("Proposta 1", p.teDesignacao);
            Assert.Equal(15000.5m, p.moValorProposta);
            Assert.True(p.loIUC);
            Assert.Equal(new DateTime(2024, 1, 1, 15, 0, 0), p.dhData_Contacto);

            p.teDesignacao = "Proposta revista";
            p.moDescontoProposta = 250m;
            p.loVendida = true;
            Assert.True(dal.AtualizaViatura_Propostas(p, out var mensagem), mensagem);
            p = Assert.Single(Lista(codigo: 1));
            Assert.Equal("Proposta revista", p.teDesignacao);
            Assert.Equal(250m, p.moDescontoProposta);
            Assert.True(p.loVendida);
            // dhData_MatriculaRetoma was not touched, and the test expects the update to leave it
            // as inserted.
            Assert.Equal(new DateTime(2015, 1, 1), p.dhData_MatriculaRetoma);

            // Re-inserting an existing proposal is expected to fail with a message that starts
            // with Erro - and carries the database's primary key error text.
            Assert.False(dal.NovaViatura_Propostas(p, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);
            Assert.Contains("PRIMARY KEY", mensagem);
        }

        [Fact]
        public void Propostas_FiltrosDoCabecalhoEPaginacao()
        {
            // Code 50 is expected to find proposal 2 through its header's inFecho_Numero, while
            // code 1 above found proposal 1 by document number.
            Assert.Equal(2, Assert.Single(Lista(codigo: 50)).inDocumento_Numero);
            Assert.Equal(2, Assert.Single(Lista(estado: 2)).inDocumento_Numero);
            // Both Ana headers match and come back in the order 3, 1.
            Assert.Equal(new[] { 3, 1 }, Lista(nome: "Ana").Select(x => x.inDocumento_Numero));
            // The contact filter is expected to search both teContacto (rui@) and teTelemovel
            // (91234).
            Assert.Equal(2, Assert.Single(Lista(contacto: "rui@")).inDocumento_Numero);
            Assert.Equal(1, Assert.Single(Lista(contacto: "91234")).inDocumento_Numero);
            Assert.Equal(3, Assert.Single(Lista(contribuinte: "111")).inDocumento_Numero);
            // Only header 2's start date falls inside this range.
            Assert.Equal(2, Assert.Single(Lista(inicio: new DateTime(2024, 2, 15), fim: new DateTime(2024, 3, 15))).inDocumento_Numero);
            Assert.Equal(new[] { 3, 1 }, Lista(vendedor: 1).Select(x => x.inDocumento_Numero));
            Assert.Equal(3, Assert.Single(Lista(filial: 2)).inDocumento_Numero);
            Assert.Equal(1, Assert.Single(Lista(marca: 11)).inDocumento_Numero);

            // With the order 3, 2, 1 and two rows per page, page 2 holds only proposal 1, and
            // Total still reports all 3 matches.
            var pagina = Lista(pagina: 2, registos: 2);
            Assert.Equal(1, Assert.Single(pagina).inDocumento_Numero);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
