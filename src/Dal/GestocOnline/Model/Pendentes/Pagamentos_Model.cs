/*
 * Maps result rows of summary queries into five shapes. Two classes share one layout of expected
 * against received amounts with pending totals. Two more hold a name and total per code for two
 * kinds of party, and the last holds seller totals. Every row constructor reads columns as text
 * and parses them with the current culture, so a DBNull column ends in a FormatException. Only
 * TotaisVendedores_Model computes anything: it takes a month number and turns the raw totals into
 * month-level figures.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Pendentes
{
    public class Pagamentos_Model
    {
        public Pagamentos_Model()
        {
            ValorPrevisto = 0.00m;
            ValorTotalRecebido = 0.00m;
            ValorRecebidoAtraso = 0.00m;
            ValorRecebidoAntecipado = 0.00m;
            ValorRecebidoMes = 0.00m;
            TotalPendente = 0.00m;
            TotalPendenteMes = 0.00m;
        }

        public Pagamentos_Model(DataRow row)
        {
            ValorPrevisto = Decimal.Parse(row["ValorPrevisto"].ToString());
            ValorTotalRecebido = Decimal.Parse(row["ValorTotalRecebido"].ToString());
            // The column is ValorRecebidoAtrasado while the property is ValorRecebidoAtraso, so
            // renaming either side means changing the other as well.
            ValorRecebidoAtraso = Decimal.Parse(row["ValorRecebidoAtrasado"].ToString());
            ValorRecebidoAntecipado = Decimal.Parse(row["ValorRecebidoAntecipado"].ToString());
            ValorRecebidoMes = Decimal.Parse(row["ValorRecebidoMes"].ToString());
            TotalPendente = Decimal.Parse(row["TotalPendente"].ToString());
            TotalPendenteMes = Decimal.Parse(row["TotalPendenteMes"].ToString());
        }

        public decimal ValorPrevisto { get; set; }
        public decimal ValorTotalRecebido { get; set; }
        public decimal ValorRecebidoAtraso { get; set; }
        public decimal ValorRecebidoAntecipado { get; set; }
        public decimal ValorRecebidoMes { get; set; }
        public decimal TotalPendente { get; set; }
        public decimal TotalPendenteMes { get; set; }
    }

    /// <summary>
    /// Holds code, name and total for one row. PendentesFornecedores_Model below has the same
    /// columns and parsing.
    /// </summary>
    public class PendentesClientes_Model
    {
        public PendentesClientes_Model()
        {
            inCodigo = 0;
            teNome = "";
            Total = 0.00m;
        }

        public PendentesClientes_Model(DataRow row)
        {
            inCodigo = int.Parse(row["inCodigo"].ToString());
            teNome = row["teNome"].ToString();
            Total = Decimal.Parse(row["Total"].ToString());
        }

        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public decimal Total { get; set; }
    }

    public class PendentesFornecedores_Model
    {
        public PendentesFornecedores_Model()
        {
            inCodigo = 0;
            teNome = "";
            Total = 0.00m;
        }

        public PendentesFornecedores_Model(DataRow row)
        {
            inCodigo = int.Parse(row["inCodigo"].ToString());
            teNome = row["teNome"].ToString();
            Total = Decimal.Parse(row["Total"].ToString());
        }

        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Uses the same fields, column names and parsing as Pagamentos_Model, including the
    /// ValorRecebidoAtrasado column for ValorRecebidoAtraso.
    /// </summary>
    public class Recebimentos_Model
    {
        public Recebimentos_Model()
        {
            ValorPrevisto = 0.00m;
            ValorTotalRecebido = 0.00m;
            ValorRecebidoAtraso = 0.00m;
            ValorRecebidoAntecipado = 0.00m;
            ValorRecebidoMes = 0.00m;
            TotalPendente = 0.00m;
            TotalPendenteMes = 0.00m;
        }

        public Recebimentos_Model(DataRow row)
        {
            ValorPrevisto = decimal.Parse(row["ValorPrevisto"].ToString());
            ValorTotalRecebido = decimal.Parse(row["ValorTotalRecebido"].ToString());
            ValorRecebidoAtraso = decimal.Parse(row["ValorRecebidoAtrasado"].ToString());
            ValorRecebidoAntecipado = decimal.Parse(row["ValorRecebidoAntecipado"].ToString());
            ValorRecebidoMes = decimal.Parse(row["ValorRecebidoMes"].ToString());
            TotalPendente = decimal.Parse(row["TotalPendente"].ToString());
            TotalPendenteMes = decimal.Parse(row["TotalPendenteMes"].ToString());
        }

        public decimal ValorPrevisto { get; set; }
        public decimal ValorTotalRecebido { get; set; }
        public decimal ValorRecebidoAtraso { get; set; }
        public decimal ValorRecebidoAntecipado { get; set; }
        public decimal ValorRecebidoMes { get; set; }
        public decimal TotalPendente { get; set; }
        public decimal TotalPendenteMes { get; set; }
    }

    public class TotaisVendedores_Model
    {
        /// <summary>
        /// The three month-level properties are not set here and stay at 0.
        /// </summary>
        public TotaisVendedores_Model()
        {
            VendasComIva = 0.00m;
            VendasSemIva = 0.00m;
            ValorRecebido = 0.00m;
        }

        /// <summary>
        /// mes is compared only with the month number of DateTime.Now. A month earlier than the
        /// current one copies the totals unchanged. The current month or any later one scales them
        /// to a 30-day figure using the current day of the month.
        /// </summary>
        public TotaisVendedores_Model(DataRow row, int mes)
        {
            VendasComIva = decimal.Parse(row["VendasComIva"].ToString());
            VendasSemIva = decimal.Parse(row["VendasSemIva"].ToString());
            ValorRecebido = decimal.Parse(row["ValorRecebido"].ToString());

            int dia = DateTime.Now.Day;

            if (mes < DateTime.Now.Month)
            {
                VendasComIvaMes = VendasComIva;
                VendasSemIvaMes = VendasSemIva;
                ValorRecebidoMes = ValorRecebido;
            }
            else
            {
                // Example: VendasComIva 1500 on day 10 gives 1500 * 30 / 10 = 4500. On day 30 the
                // value is unchanged, and on day 31 it shrinks slightly. dia is always 1 to 31, so
                // the division is never by zero.
                VendasComIvaMes = (VendasComIva * 30) / dia;
                // Parses the column again instead of reading VendasSemIva, which yields the same
                // value.
                VendasSemIvaMes = (decimal.Parse(row["VendasSemIva"].ToString()) * 30) / dia;
                ValorRecebidoMes = (decimal.Parse(row["ValorRecebido"].ToString()) * 30) / dia;
            }
        }

        public decimal VendasComIva { get; set; }
        public decimal VendasSemIva { get; set; }
        public decimal ValorRecebido { get; set; }
        public decimal VendasComIvaMes { get; set; }
        public decimal VendasSemIvaMes { get; set; }
        public decimal ValorRecebidoMes { get; set; }
    }
}
