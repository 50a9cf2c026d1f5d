/*
 * Adds two absence reasons, expecting the message "OK" and consecutive codes. It then reads one
 * reason by code and renames it, lists all reasons, and deletes the second reason, checking that
 * only the first remains.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFuncionarios_Ausencias_Motivos_DalTests
    {
        private readonly tbFuncionarios_Ausencias_Motivos_Dal dal = new tbFuncionarios_Ausencias_Motivos_Dal(StandIn.ConnectionString(nameof(tbFuncionarios_Ausencias_Motivos_DalTests)));

        [Fact]
        public void AusenciasMotivos_AdicionaAlteraApaga()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbFuncionarios_Ausencias_Motivos_DevolveRegistos.sql");
            // On success the message is exactly "OK", and the returned value is the new code.
            var doenca = dal.AdicionaRegisto(new tbFuncionarios_Ausencias_Motivos_Model { teDescricao = "Doença", teCor = "#ff0000" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var formacao = dal.AdicionaRegisto(new tbFuncionarios_Ausencias_Motivos_Model { teDescricao = "Formação", teCor = "#00ff00" }, out mensagem);
            Assert.Equal(doenca + 1, formacao);

            // A nonzero code returns just that reason, and the colour is expected to match what
            // was inserted.
            var motivo = Assert.Single(dal.DevolveRegistos(doenca, ficheiro));
            Assert.Equal("#ff0000", motivo.teCor);
            motivo.teDescricao = "Baixa médica";
            Assert.True(dal.AlteraRegisto(motivo, out mensagem), mensagem);
            // Passing 0 lists every reason. The renamed description shows that `AlteraRegisto`
            // stored the change.
            Assert.Equal(new[] { "Baixa médica", "Formação" }, dal.DevolveRegistos(0, ficheiro).Select(m => m.teDescricao));

            Assert.True(dal.ApagaRegisto(formacao, out mensagem), mensagem);
            // After deleting `formacao`, the full list holds only `doenca`.
            Assert.Equal(doenca, Assert.Single(dal.DevolveRegistos(0, ficheiro)).inCodigo);
        }
    }
}
