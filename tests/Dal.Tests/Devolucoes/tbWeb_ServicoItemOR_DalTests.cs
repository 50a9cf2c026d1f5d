/*
 * Runs a service line on an order document through adding from the catalogue by reference, listing
 * with filters, reading the document view, updating and deleting. The seed holds one group, two
 * catalogue items and one dossier content row whose origin matches the transaction code of the
 * first line added, so the joined group and file columns can be checked. Every call reuses one
 * static connection string, so rows added here stay in that database.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_ServicoItemOR_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_ServicoItemOR_DalTests));
        private readonly tbWeb_ServicoItemOR_Dal dal = new tbWeb_ServicoItemOR_Dal(bd);

        [Fact]
        public void ServicosOR_AdicionaDoCatalogoListaAtualizaApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_ServicoItemOR_DevolveRegistos.sql");
            // The items' IdGrupo 1 relies on the group being the first row inserted, and teOrigem
            // 'TX-9' equals the CodigoTransacao given to the oil line, which is how that line
            // later shows fotos/oleo.jpg.
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_ServicoGrupo (Designacao) VALUES ('Oleos e filtros');" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao, ReferenciaGestoc) VALUES (1, 'S-OLEO', 'Mudança de óleo', 'MO01'), (1, 'S-FILTRO', 'Filtro de ar', 'MO02');" +
                "INSERT INTO tbDossier_Conteudo (inCodigo, teOrigem, teChave) VALUES (1, 'TX-9', 'fotos/oleo.jpg')", new List<Connection.ParametrosSql>());

            // The return value is the new Id and must be positive; mensagem carries the error text
            // that the assertion prints on failure.
            var oleo = dal.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "OR", DocNum = 5, Referencia = "S-OLEO", CodigoTransacao = "TX-9", UtilizadorCriacao = "rui", Observacao = "5W30" }, out var mensagem);
            Assert.True(oleo > 0, mensagem);
            // A second line on OR 5, plus one on OR 6 sharing the S-OLEO reference, gives the
            // document filter two matches and the reference filter two matches across documents.
            var filtro = dal.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "OR", DocNum = 5, Referencia = "S-FILTRO", Observacao = "" }, out mensagem);
            dal.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "OR", DocNum = 6, Referencia = "S-OLEO", Observacao = "" }, out mensagem);

            // Id set and every other filter blank or zero: exactly one row is expected.
            var servico = Assert.Single(dal.DevolveRegistos(oleo, "", 0, "", ficheiro));
            // IdServico 1 and designation come from catalogue item S-OLEO, Estado starts as
            // "Criado", and nmGrupo is the group name upper-cased ("Oleos e filtros" becomes
            // "OLEOS E FILTROS").
            Assert.Equal((1, "Mudança de óleo", "MO01", "Criado", (short)1, "OLEOS E FILTROS", "fotos/oleo.jpg"), (servico.IdServico, servico.Designacao, servico.ReferenciaGestoc, servico.Estado, servico.Ordem, servico.nmGrupo, servico.nmFicheiro));
            // Filtering by DocTipo "OR" and DocNum 5 returns the two OR 5 lines in the order they
            // were added.
            Assert.Equal(new[] { oleo, filtro }, dal.DevolveRegistos(0, "OR", 5, "", ficheiro).Select(x => x.Id));
            Assert.Equal(2, dal.DevolveRegistos(0, "", 0, "S-OLEO", ficheiro).Count);

            // Unlike DevolveRegistos, this lookup takes no query file, only the document type and
            // number.
            var daFicha = dal.GetServicosOR("OR", 5);
            Assert.Equal(new[] { "S-OLEO", "S-FILTRO" }, daFicha.Select(x => x.Referencia));
            Assert.Equal(("TX-9", "OLEOS E FILTROS", "fotos/oleo.jpg", "5W30", (short)1), (daFicha[0].nmCodigoTransacao, daFicha[0].nmGrupo, daFicha[0].nmFicheiro, daFicha[0].Observacao, daFicha[0].Ordem));
            // The filter line has no matching dossier row, and the file name is expected to come
            // back as an empty string, not null.
            Assert.Equal("", daFicha[1].nmFicheiro);

            // The object read back is changed in place and saved.
            servico.Estado = "Concluído";
            servico.UtilizadorAlteracao = "ana";
            Assert.True(dal.AtualizaRegisto(servico, out mensagem), mensagem);
            Assert.Equal(("Concluído", "ana"), (dal.DevolveRegistos(oleo, "", 0, "", ficheiro)[0].Estado, dal.DevolveRegistos(oleo, "", 0, "", ficheiro)[0].UtilizadorAlteracao));

            Assert.True(dal.ApagaRegisto(oleo, out mensagem), mensagem);
            // After deletion, a lookup by the same Id returns no rows.
            Assert.Empty(dal.DevolveRegistos(oleo, "", 0, "", ficheiro));
        }
    }
}
