/*
 * Exercises tbOperadores_Dal against a tbOperadores table that the constructor empties and refills
 * with three operators before each test, since xUnit builds a new instance for every test. Only
 * operator 1 gets a key, the value GetEncriptaPasswordGestoc returns for "abc". Operators 2 and
 * 250 have empty keys, and operator 2's mail columns are NULL. The tests cover the search filters,
 * password and login checks, login by password alone, and the mail and name lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocSistema;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbOperadores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbOperadores_DalTests));
        private readonly tbOperadores_Dal dal = new tbOperadores_Dal(cs);
        /// <summary>
        /// The same query file serves the searches and both password checks.
        /// </summary>
        private readonly string ficheiro = StandIn.Ficheiro("Querys/GestocSistema/tbOperadores_DevolveRegistos.sql");

        public tbOperadores_DalTests()
        {
            var coneccao = new Connection(cs);
            coneccao.SetExecuta("DELETE FROM tbOperadores");
            coneccao.SetExecuta("INSERT INTO tbOperadores (byNumero, byCodigo, teNome, teChave, teMail, teMail_SMTP, loMail_Protocolo_SSL, inMail_Porta) " +
                "VALUES (1, 11, 'Ana Sousa', @chave, 'ana@oficina.pt', 'smtp.oficina.pt', 1, 587), (2, 12, 'Rui Ramos', '', NULL, NULL, NULL, NULL), (250, 13, 'Ana Sistema', '', '', '', 0, 0)",
                new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@chave", dal.GetEncriptaPasswordGestoc("abc")) });
        }

        [Fact]
        public void DevolveRegistos_PorNomeNumeroOuCodigo()
        {
            // The name filter "ana" returns only operator 1, although operator 250's name also
            // contains it; with no filter, all three come back ordered by name.
            var porNome = dal.DevolveRegistos("ana", 0, 0, ficheiro);
            Assert.Equal(1, Assert.Single(porNome).byNumero);
            Assert.Equal("Rui Ramos", Assert.Single(dal.DevolveRegistos("", 2, 0, ficheiro)).teNome);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos("", 0, 12, ficheiro)).byNumero);
            // Name, number and code all pointing at operator 1 still give a single result.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos("ana", 1, 11, ficheiro)).byNumero);
            Assert.Equal(new[] { "Ana Sistema", "Ana Sousa", "Rui Ramos" }, dal.DevolveRegistos("", 0, 0, ficheiro).Select(x => x.teNome));
        }

        [Fact]
        public void Senhas_ValidadasPelaChaveEncriptada()
        {
            Assert.True(dal.ValidaSenhaOperador(1, "abc", ficheiro));
            Assert.False(dal.ValidaSenhaOperador(1, "abcd", ficheiro));
            // An empty stored key never matches, even for a password that operator 1's key
            // accepts.
            Assert.False(dal.ValidaSenhaOperador(2, "abc", ficheiro));

            // Name matching ignores case; a password equal to the third argument also logs in as
            // operator 1, unless the fifth argument is false.
            Assert.Equal(1, dal.DevolveRegistoValidaLogin("ANA SOUSA", "abc", "mestra", ficheiro).byNumero);
            Assert.Equal(1, dal.DevolveRegistoValidaLogin("Ana Sousa", "mestra", "mestra", ficheiro).byNumero);
            Assert.Equal(0, dal.DevolveRegistoValidaLogin("Ana Sousa", "mestra", "mestra", ficheiro, false).byNumero);
            // A failed login returns a record with byNumero 0 rather than null, both for a wrong
            // and for an empty password.
            Assert.Equal(0, dal.DevolveRegistoValidaLogin("Ana Sousa", "xyzw", "mestra", ficheiro).byNumero);
            Assert.Equal(0, dal.DevolveRegistoValidaLogin("Ana Sousa", "", ficheiro: ficheiro).byNumero);
        }

        [Fact]
        public void Login_SoPelaSenha_RecusaUmaSenhaPartilhada()
        {
            // With an empty name and the last argument true, the password alone picks operator 1;
            // once operator 2 gets the same key, the result becomes 0.
            Assert.Equal(1, dal.DevolveRegistoValidaLogin("", "abc", "mestra", ficheiro, true, true).byNumero);
            // This change lasts only for this test, since the next test's constructor reloads the
            // table.
            new Connection(cs).SetExecuta("UPDATE tbOperadores SET teChave = @chave WHERE byNumero = 2",
                new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@chave", dal.GetEncriptaPasswordGestoc("abc")) });
            Assert.Equal(0, dal.DevolveRegistoValidaLogin("", "abc", "mestra", ficheiro, true, true).byNumero);
        }

        [Fact]
        public void DadosEmailENomes()
        {
            var email = dal.DevolveDadosEmailOperador(1);
            Assert.Equal("ana@oficina.pt", email.teMail);
            Assert.Equal("smtp.oficina.pt", email.teMail_SMTP);
            Assert.True(email.loMail_Protocolo_SSL);
            Assert.Equal(587, email.inMail_Porta);
            // NULL mail columns come back as empty text.
            Assert.Equal("", dal.DevolveDadosEmailOperador(2).teMail);

            Assert.Equal(new[] { "Ana Sousa", "Rui Ramos" }, dal.DevolveNomeOperador(new List<int> { 1, 2 }).OrderBy(x => x));
            // An empty list of numbers gives an empty result rather than an error.
            Assert.Empty(dal.DevolveNomeOperador(new List<int>()));
        }
    }
}
