/*
 * Seeds two employee groups, links tasks 10 and 11 to them through
 * tbTarefas_Predefinidas_Grupos_Dal, then filters the links and deletes them one at a time and by
 * task.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTarefas_Predefinidas_Grupos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTarefas_Predefinidas_Grupos_DalTests));

        [Fact]
        public void TarefasGrupos_AdicionaFiltraEApaga()
        {
            // These group rows supply the teDescricao_Grupo names that the links return.
            Bd.Sql(cs, "INSERT INTO tbFuncionarios_Grupos (inCodigo, teDescricao) VALUES (1, 'Mecânica'), (2, 'Pintura')");
            var dal = new tbTarefas_Predefinidas_Grupos_Dal(cs);
            var f = Bd.Q("tbTarefas_Predefinidas_Grupos_DevolveRegistos");
            foreach (var (tarefa, grupo) in new[] { (10, 1), (10, 2), (11, 1) })
                Assert.True(dal.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = tarefa, inGrupo = grupo }, out var msg), msg);

            // Task 10 returns its two links with their group names, and group 1 as the second
            // argument returns tasks 10 and 11.
            Assert.Equal(new[] { "Mecânica", "Pintura" }, dal.DevolveRegistos(10, null, f).Select(x => x.teDescricao_Grupo));
            Assert.Equal(new[] { 10, 11 }, dal.DevolveRegistos(null, 1, f).Select(x => x.inTarefa));
            // ApagaRegisto removes only the link between task 10 and group 2, and
            // ApagaRegistoInTarefa later drops every link of task 11. Null and 0 both turn off a
            // filter.
            Assert.True(dal.ApagaRegisto(10, 2, out var saiMensagem), saiMensagem);
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(10, 0, f)).inGrupo);
            Assert.True(dal.ApagaRegistoInTarefa(11, out saiMensagem), saiMensagem);
            Assert.Empty(dal.DevolveRegistos(11, null, f));
        }
    }
}
