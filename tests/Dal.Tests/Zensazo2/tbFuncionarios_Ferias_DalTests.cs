/*
 * Covers employee vacation periods. The test first writes three employees straight into
 * `tbFuncionarios`, the third marked inactive. It inserts four vacations, one for each employee
 * plus a second for employee 1. Every list and count below leaves out the inactive employee's
 * vacation, so 3 rows are visible out of 4. The test then checks employee, date, paging and
 * overlap filters, updates an approval flag, and tries both delete methods.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFuncionarios_Ferias_DalTests
    {
        /// <summary>
        /// The connection string is kept in a field so the direct SQL seed and the data-access
        /// object use the same database.
        /// </summary>
        private static readonly string cs = StandIn.ConnectionString(nameof(tbFuncionarios_Ferias_DalTests));
        private readonly tbFuncionarios_Ferias_Dal dal = new tbFuncionarios_Ferias_Dal(cs);
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFuncionarios_Ferias_DevolveRegistos.sql");
        private static readonly DateTime nada = DateTime.MinValue;

        private int Nova(int funcionario, DateTime inicio, DateTime fim)
        {
            // The vacation year is taken from the start date, so a period spanning New Year counts
            // under its starting year.
            var codigo = dal.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = funcionario, dhInicio = inicio, dhFim = fim, inAno = inicio.Year, teObservacoes = "Férias" }, out var mensagem);
            Assert.True(codigo > 0, mensagem);
            return codigo;
        }

        [Fact]
        public void Ferias_InsereFiltraPaginaAlteraApaga()
        {
            // The employees must exist before the lists are read. Employee 3, marked inactive, is
            // what later keeps the fourth vacation out of every result.
            new Connection(cs).SetExecuta("INSERT INTO tbFuncionarios (byCodigo, teNome, loInactivo) VALUES (1, 'Ana', 0), (2, 'Rui', 0), (3, 'Saiu', 1)");
            var agosto = Nova(1, new DateTime(2024, 8, 1), new DateTime(2024, 8, 15));
            var natal = Nova(1, new DateTime(2024, 12, 23), new DateTime(2024, 12, 27));
            var rui = Nova(2, new DateTime(2024, 8, 10), new DateTime(2024, 8, 20));
            // The code is not kept, because this vacation belongs to the inactive employee and is
            // never expected in a result.
            Nova(3, new DateTime(2024, 8, 1), new DateTime(2024, 8, 5));

            Assert.Equal(new[] { agosto, natal }, dal.DevolveRegistos(0, 1, nada, nada, null, null, null, null, out var total, lista).Select(f => f.inCodigo));
            // The August range returns `agosto` and `rui`, leaving out `natal` and the inactive
            // employee's 1–5 August period.
            Assert.Equal(new[] { agosto, rui }, dal.DevolveRegistos(0, null, new DateTime(2024, 8, 1), new DateTime(2024, 8, 31), null, null, null, null, out total, lista).Select(f => f.inCodigo));
            // The visible rows come as `agosto` (1 August), `rui` (10 August) and `natal` (23
            // December), so page 2 of size 2 holds `natal`, and `total` is 3 rather than 4.
            var pagina = dal.DevolveRegistos(0, null, nada, nada, 2, 2, null, null, out total, lista);
            Assert.Equal(natal, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, total);

            // The 14–25 August window overlaps both `agosto` (to the 15th) and `rui` (10–20).
            Assert.Equal(new[] { agosto, rui }, dal.DevolveRegistosExisteFerias(0, null, new DateTime(2024, 8, 14), new DateTime(2024, 8, 25), null, null, null, null, out total, lista).Select(f => f.inCodigo));
            // For employee 1, the window of 5–6 August overlaps only `agosto`.
            Assert.Equal(agosto, Assert.Single(dal.DevolveRegistosExisteFerias(0, 1, new DateTime(2024, 8, 5), new DateTime(2024, 8, 6), null, null, null, null, out total, lista)).inCodigo);
            var ferias = dal.DevolveRegistos(natal, null, nada, nada, null, null, null, null, out total, lista)[0];
            ferias.loAprovado = true;
            Assert.True(dal.AlteraRegisto(ferias, out var mensagem), mensagem);
            // The approved filter (seventh argument) returns `natal`, and `loAlterado` reads back
            // true even though the test never set it.
            ferias = Assert.Single(dal.DevolveRegistos(0, null, nada, nada, null, null, true, null, out total, lista));
            Assert.Equal(natal, ferias.inCodigo);
            Assert.True(ferias.loAlterado);

            // Code `agosto` with employee 2 still reports success, yet the visible count stays at
            // 3, so no row was removed.
            Assert.True(dal.ApagaRegistoFuncionario(agosto, 2, out mensagem), mensagem);
            Assert.Equal(3, dal.DevolveRegistos(0, null, nada, nada, null, null, null, null, out total, lista).Count);
            // Deleting by code alone removes `agosto`, leaving `natal` as employee 1's only
            // vacation.
            Assert.True(dal.ApagaRegisto(agosto, out mensagem), mensagem);
            Assert.Equal(new[] { natal }, dal.DevolveRegistos(0, 1, nada, nada, null, null, null, null, out total, lista).Select(f => f.inCodigo));
        }
    }
}
