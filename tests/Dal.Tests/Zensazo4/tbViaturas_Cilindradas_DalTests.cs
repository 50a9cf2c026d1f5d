/*
 * Checks tbViaturas_Cilindradas_Dal against a database for the CRUD path and against an address
 * with no database for the error path. DevolveRegistos is expected to filter by code, by text
 * within the description and by article, with 0, an empty string or null leaving a filter off.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViaturas_Cilindradas_DalTests
    {
        private readonly tbViaturas_Cilindradas_Dal dal = new tbViaturas_Cilindradas_Dal(StandIn.ConnectionString(nameof(tbViaturas_Cilindradas_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Cilindradas_DevolveRegistos.sql");

        [Fact]
        public void Cilindradas_AdicionaFiltraAlteraApaga()
        {
            var id = dal.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Até 1250 cc", inArtigo = 7, inArtigo_IUC = 8 }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var outro = dal.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Mais de 2500 cc", inArtigo = 9 }, out mensagem);
            // The second insert is expected to get the code right after the first.
            Assert.Equal(id + 1, outro);

            // 1250 matches only the first description, and article 9 matches only the second
            // record's inArtigo.
            var c = Assert.Single(dal.DevolveRegistos(0, "1250", 0, ficheiro));
            Assert.Equal(id, c.inCodigo);
            Assert.Equal(8, c.inArtigo_IUC);
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(0, "", 9, ficheiro)).inCodigo);
            Assert.Equal("Mais de 2500 cc", Assert.Single(dal.DevolveRegistos(outro, null, 0, ficheiro)).teDescricao);

            c.teDescricao = "Até 1300 cc";
            Assert.True(dal.AlteraRegisto(c, out mensagem), mensagem);
            Assert.Equal("Até 1300 cc", Assert.Single(dal.DevolveRegistos(id, "", 0, ficheiro)).teDescricao);

            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(id, "", 0, ficheiro));
        }

        [Fact]
        public void Cilindradas_SemBaseDeDados_DevolveZeroEMensagem()
        {
            // Port 1 on the loopback address with a one-second timeout and no pooling, where the
            // test expects no server to answer, so the call fails quickly.
            var semBaseDados = new tbViaturas_Cilindradas_Dal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            // A failed connection is expected to come back as false with a message starting Erro
            // -, not as an exception.
            Assert.False(semBaseDados.AlteraRegisto(new tbViaturas_Cilindradas_Model(), out var mensagem));
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
