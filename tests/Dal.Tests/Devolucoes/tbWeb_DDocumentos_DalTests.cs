/*
 * Tests the document lookups of tbWeb_DDocumentos_Dal against four sale headers that are seeded
 * once for the class. DevolveRegistos filters by a type list, an exact number, a type, a start
 * date, a client and a request. DevolveRegistos_ByNumeroDocumento matches numbers that contain the
 * given digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DDocumentos_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DDocumentos_DalTests));
        /// <summary>
        /// Static and lazy, so the insert runs once per class even though xUnit builds a new
        /// instance for each test. Each test reads Value first, so the rows exist whichever test
        /// runs first.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(bd).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byTipo, inEntidade, dhData_Emissao, teRequisicao) VALUES " +
                "('FT', 15, 1, 7, '2024-03-05 10:00:00', 'REQ-9'), ('FT', 21, 1, 8, '2024-01-05 10:00:00', ''), ('GR', 115, 2, 7, '2024-03-06 11:00:00', 'REQ-9'), ('EN', 16, 3, 7, '2024-03-07 12:00:00', '')",
                new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly tbWeb_DDocumentos_Dal dal = new tbWeb_DDocumentos_Dal(bd);

        [Fact]
        public void Documentos_FiltraPorTiposClienteDataRequisicao()
        {
            Assert.True(dados.Value);
            var tipos = new List<string> { "FT", "GR" };
            // Types FT and GR, client 7, from 1 March: FT 15 and GR 115 match. FT 21 belongs to
            // client 8 and EN 16 has a type outside the list.
            var doCliente = dal.DevolveRegistos(tipos, "", "", new DateTime(2024, 3, 1), 7, "");
            Assert.Equal(new[] { 15, 115 }, doCliente.Select(x => x.NumeroDocumento).OrderBy(x => x));

            // Empty strings, zero and DateTime.MinValue leave those filters off, so number, type
            // and request alone single out FT 15.
            var fatura = Assert.Single(dal.DevolveRegistos(tipos, "15", "FT", DateTime.MinValue, 0, "REQ-9"));
            Assert.Equal(("FT", 1, 7, "REQ-9"), (fatura.TipoDocumento, fatura.ByTipo, fatura.Cliente, fatura.Requisicao));
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), fatura.DataEmissao);
            // GR 115 contains the digits 15 but is not returned, so this method compares the whole
            // number.
            Assert.Empty(dal.DevolveRegistos(new List<string> { "GR" }, "15", "", DateTime.MinValue, 0, ""));
        }

        [Fact]
        public void Documentos_PorNumeroContido()
        {
            Assert.True(dados.Value);
            // An empty type list applies no type filter. FT 15 and GR 115 contain "15"; FT 21 and
            // EN 16 do not.
            var documentos = dal.DevolveRegistos_ByNumeroDocumento(new List<string>(), "15", "", DateTime.MinValue, 0);
            Assert.Equal(new[] { "FT", "GR" }, documentos.Select(x => x.TipoDocumento).OrderBy(x => x));
            // Types GR and EN with client 7 and digits "11" leave only GR 115, since EN 16 lacks
            // those digits.
            Assert.Equal(115, Assert.Single(dal.DevolveRegistos_ByNumeroDocumento(new List<string> { "GR", "EN" }, "11", "", DateTime.MinValue, 7)).NumeroDocumento);
        }
    }
}
