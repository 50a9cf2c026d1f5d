using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Horario_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inFuncionario { get; set; }
        public int inPeriodo { get; set; }
        /// <summary>
        /// Each day is an _Inicio/_Fim pair of full DateTime values. Nothing in this class checks
        /// that the end is later than the start, so both values are kept exactly as stored or
        /// assigned.
        /// </summary>
        public DateTime dhSegunda_Inicio { get; set; }
        public DateTime dhSegunda_Fim { get; set; }
        public DateTime dhTerca_Inicio { get; set; }
        public DateTime dhTerca_Fim { get; set; }
        public DateTime dhQuarta_Inicio { get; set; }
        public DateTime dhQuarta_Fim { get; set; }
        public DateTime dhQuinta_Inicio { get; set; }
        public DateTime dhQuinta_Fim { get; set; }
        public DateTime dhSexta_Inicio { get; set; }
        public DateTime dhSexta_Fim { get; set; }
        public DateTime dhSabado_Inicio { get; set; }
        public DateTime dhSabado_Fim { get; set; }
        public DateTime dhDomingo_Inicio { get; set; }
        public DateTime dhDomingo_Fim { get; set; }
        /// <summary>
        /// loAlterado is read from the row like any other column and is never set by this class
        /// after construction.
        /// </summary>
        public bool loAlterado { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Horario_Model()
        {
            inCodigo = 0;
            inFuncionario = 0;
            inPeriodo = 0;
            // Each default is parsed on its own and gives midnight with DateTimeKind.Unspecified.
            // As a result, every default start and end compares equal, and a default day has zero
            // length (Fim − Inicio = 0).
            dhSegunda_Inicio = DateTime.Parse("1980-01-01");
            dhSegunda_Fim = DateTime.Parse("1980-01-01");
            dhTerca_Inicio = DateTime.Parse("1980-01-01");
            dhTerca_Fim = DateTime.Parse("1980-01-01");
            dhQuarta_Inicio = DateTime.Parse("1980-01-01");
            dhQuarta_Fim = DateTime.Parse("1980-01-01");
            dhQuinta_Inicio = DateTime.Parse("1980-01-01");
            dhQuinta_Fim = DateTime.Parse("1980-01-01");
            dhSexta_Inicio = DateTime.Parse("1980-01-01");
            dhSexta_Fim = DateTime.Parse("1980-01-01");
            dhSabado_Inicio = DateTime.Parse("1980-01-01");
            dhSabado_Fim = DateTime.Parse("1980-01-01");
            dhDomingo_Inicio = DateTime.Parse("1980-01-01");
            dhDomingo_Fim = DateTime.Parse("1980-01-01");
            loAlterado = false;
        }

        public tbFuncionarios_Horario_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inFuncionario = Convert.ToInt32(linha["inFuncionario"]);
            inPeriodo = Convert.ToInt32(linha["inPeriodo"]);
            // Convert.ToDateTime throws InvalidCastException on DBNull. A day with no stored time
            // therefore makes the whole row fail to load instead of falling back to the default
            // date.
            dhSegunda_Inicio = Convert.ToDateTime(linha["dhSegunda_Inicio"]);
            dhSegunda_Fim = Convert.ToDateTime(linha["dhSegunda_Fim"]);
            dhTerca_Inicio = Convert.ToDateTime(linha["dhTerca_Inicio"]);
            dhTerca_Fim = Convert.ToDateTime(linha["dhTerca_Fim"]);
            dhQuarta_Inicio = Convert.ToDateTime(linha["dhQuarta_Inicio"]);
            dhQuarta_Fim = Convert.ToDateTime(linha["dhQuarta_Fim"]);
            dhQuinta_Inicio = Convert.ToDateTime(linha["dhQuinta_Inicio"]);
            dhQuinta_Fim = Convert.ToDateTime(linha["dhQuinta_Fim"]);
            dhSexta_Inicio = Convert.ToDateTime(linha["dhSexta_Inicio"]);
            dhSexta_Fim = Convert.ToDateTime(linha["dhSexta_Fim"]);
            dhSabado_Inicio = Convert.ToDateTime(linha["dhSabado_Inicio"]);
            dhSabado_Fim = Convert.ToDateTime(linha["dhSabado_Fim"]);
            dhDomingo_Inicio = Convert.ToDateTime(linha["dhDomingo_Inicio"]);
            dhDomingo_Fim = Convert.ToDateTime(linha["dhDomingo_Fim"]);
            // Convert.ToBoolean maps a numeric value by nonzero test, so 1 gives true and 0 gives
            // false. It parses the text "True"/"False", but text such as "1" throws
            // FormatException.
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
        }
        #endregion
    }
}
