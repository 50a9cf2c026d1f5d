/*
 * Runs the employee-absence data-access class. The helper `Nova` inserts one absence and fails the
 * test unless the insert returns a positive code. The test creates two absences for employee 1 and
 * one for employee 2. It then checks filtering by employee, date range, approval, reason and page,
 * and the overlap query `DevolveRegistosExisteAusencia`. Finally it records a rejection with a
 * manager note, deletes one absence and counts what is left.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFuncionarios_Ausencias_DalTests
    {
        private readonly tbFuncionarios_Ausencias_Dal dal = new tbFuncionarios_Ausencias_Dal(StandIn.ConnectionString(nameof(tbFuncionarios_Ausencias_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFuncionarios_Ausencias_DevolveRegistos.sql");
        /// <summary>
        /// `DateTime.MinValue` is passed wherever a date filter should not apply, and the
        /// expectations below show that no date restriction is used then.
        /// </summary>
        private static readonly DateTime nada = DateTime.MinValue;

        /// <summary>
        /// Inserts an absence whose observation text is built from the employee number and returns
        /// its code.
        /// </summary>
        private int Nova(int funcionario, int motivo, DateTime inicio, DateTime fim, bool aprovado)
        {
            var codigo = dal.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = funcionario, inMotivo = motivo, dhData_Inicio = inicio, dhData_Fim = fim, loAprovado = aprovado, teObservacao = "Ausência " + funcionario }, out var mensagem);
            Assert.True(codigo > 0, mensagem);
            return codigo;
        }

        [Fact]
        public void Ausencias_AdicionaFiltraPaginaAlteraApaga()
        {
            var marco = Nova(1, 1, new DateTime(2024, 3, 4), new DateTime(2024, 3, 6), true);
            var abril = Nova(1, 2, new DateTime(2024, 4, 1), new DateTime(2024, 4, 2), false);
            var outro = Nova(2, 1, new DateTime(2024, 3, 5), new DateTime(2024, 3, 5), false);

            // A second argument of 1 keeps only employee 1, giving `marco` and `abril` in code
            // order.
            Assert.Equal(new[] { marco, abril }, dal.DevolveRegistos(0, 1, 0, 0, 0, nada, nada, null, null, lista).Select(a => a.inCodigo));
            // The March range keeps `marco` (4–6 March) and `outro` (5 March) and leaves out
            // `abril`, which falls in April.
            Assert.Equal(new[] { marco, outro }, dal.DevolveRegistos(0, 0, 0, 0, 0, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), null, null, lista).Select(a => a.inCodigo));
            // Filtering on approved = true leaves only `marco`, the single absence inserted as
            // approved.
            Assert.Equal(marco, Assert.Single(dal.DevolveRegistos(0, 0, 0, 0, 0, nada, nada, true, null, lista)).inCodigo);
            // A third argument of 2 keeps only `abril`, the single absence created with reason 2.
            Assert.Equal(abril, Assert.Single(dal.DevolveRegistos(0, 0, 2, 0, 0, nada, nada, null, null, lista)).inCodigo);
            // With the fourth and fifth arguments both 2, the second page of two rows holds only
            // the third absence, while `Total` still reports all 3.
            var pagina = dal.DevolveRegistos(0, 0, 0, 2, 2, nada, nada, null, null, lista);
            Assert.Equal(abril, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
            // The 5–10 March window returns `marco` even though it starts on the 4th, so this
            // query matches periods that overlap the window and not only periods inside it.
            Assert.Equal(new[] { marco, outro }, dal.DevolveRegistosExisteAusencia(0, 0, 0, 0, 0, new DateTime(2024, 3, 5), new DateTime(2024, 3, 10), null, null, lista).Select(a => a.inCodigo));
            // Employee 1 on the single day of 5 March overlaps only `marco`, because `outro`
            // belongs to employee 2.
            Assert.Equal(marco, Assert.Single(dal.DevolveRegistosExisteAusencia(0, 1, 0, 0, 0, new DateTime(2024, 3, 5), new DateTime(2024, 3, 5), null, null, lista)).inCodigo);

            // A nonzero first argument selects the absence by code, and the end date is expected
            // to come back unchanged.
            var ausencia = dal.DevolveRegistos(abril, 0, 0, 0, 0, nada, nada, null, null, lista)[0];
            Assert.Equal(new DateTime(2024, 4, 2), ausencia.dhData_Fim);
            ausencia.loRejeitado = true;
            ausencia.teObservacoesGestor = "Sem substituto";
            Assert.True(dal.AlteraRegisto(ausencia, out var mensagem), mensagem);
            // The rejected filter (ninth argument) now finds only `abril`, whose manager note must
            // have been saved by `AlteraRegisto`.
            ausencia = Assert.Single(dal.DevolveRegistos(0, 0, 0, 0, 0, nada, nada, null, true, lista));
            Assert.Equal("Sem substituto", ausencia.teObservacoesGestor);

            // After the delete, the unfiltered list drops from three rows to two.
            Assert.True(dal.ApagaRegisto(abril, out mensagem), mensagem);
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, 0, 0, nada, nada, null, null, lista).Count);
        }
    }
}
