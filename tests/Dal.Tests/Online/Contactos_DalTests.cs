/*
 * Seeds two contacts and their prospecting entries once per class in the static constructor, then
 * checks lookups by code and by name and the prospecting list of one contact. Both tests share the
 * seeded rows and only read them.
 */
using Dal.ZensazoOnline.Data.Contactos.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class Contactos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Contactos_DalTests));
        private readonly Contactos_Dal dal = new Contactos_Dal(cs);

        static Contactos_DalTests()
        {
            // Contact 2 has NULL phone, email and seller, and contact 1 has two prospecting rows
            // with different loEstado values, so null handling and the flag are both covered.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbContactos (inCodigo, teNome, teLocalidade, teTelefone, teEmail, teVendedor) VALUES "
                + "(1, 'Auto Peças Braga', 'Braga', '253000000', 'geral@apbraga.pt', 'Rui'), (2, 'Garagem Lusa', 'Lisboa', NULL, NULL, NULL);"
                + "INSERT INTO tbContactos_Prospecao (inContacto, teCondicao, loEstado, teObservacoes) VALUES "
                + "(1, 'Visita feita', 1, 'Interessado em pneus'), (1, 'Proposta enviada', 0, NULL), (2, 'Sem contacto', 0, NULL)");
        }

        [Fact]
        public void Contactos_PorCodigoEPorNome()
        {
            var ficheiro = StandIn.Ficheiro("Querys/Contactos_DevolveRegistos.sql");
            var braga = Assert.Single(dal.DevolveRegistos(1, "", ficheiro));
            Assert.Equal("Auto Peças Braga", braga.Nome);
            Assert.Equal("253000000", braga.Telefone);
            Assert.Equal("Rui", braga.Vendedor);

            // A part of the name is enough to find "Garagem Lusa".
            var lusa = Assert.Single(dal.DevolveRegistos(0, "Lusa", ficheiro));
            Assert.Equal(2, lusa.Id);
            // The NULL email is expected back as an empty string.
            Assert.Equal("", lusa.Email);
            // Code 0 with an empty name returns every contact.
            Assert.Equal(2, dal.DevolveRegistos(0, "", ficheiro).Count);
        }

        [Fact]
        public void Prospecao_DoContacto()
        {
            var prospecao = dal.DevolveProspecao(1, StandIn.Ficheiro("Querys/Contactos_DevolveProspecao.sql"));
            Assert.Equal(2, prospecao.Count);
            Assert.Equal("Visita feita", prospecao[0].Condicao);
            Assert.True(prospecao[0].Estado);
            Assert.Equal("Interessado em pneus", prospecao[0].Observacoes);
            Assert.False(prospecao[1].Estado);
            // A NULL teObservacoes is expected as an empty string, in the same way as the contact
            // email.
            Assert.Equal("", prospecao[1].Observacoes);
        }
    }
}
