/*
 * Lists, adds, changes and removes promotions in tbWeb_Promocoes, and lists the file paths
 * attached to a promotion. Each listing method pairs a COUNT(*) query with a paged SELECT that
 * shares its filter. It runs the count first and maps rows through DataTableToEntityList using the
 * aliases Id, Titulo, Descricao, DataInicio and DataFim. Write methods build literal SQL, quoting
 * text through TrataTexto and formatting dates as yyyy-MM-dd HH:mm:ss. They report failures in
 * saiMensagem, appending any inner exception message.
 */
using System;
using System.Collections.Generic;

using PortalDasOficinas.Dal.AdoNet;
using Model.PortalOficinasV2;
using System.Data;

namespace Dal.PortalOficinasV2
{
    /// <summary>
    ///     Accessor class for the table tbWeb_Promocoes
    /// </summary>
    public class PromocoesDal
    {
        /// <summary>
        /// Connection set by either constructor and used by every query of the instance.
        /// </summary>
        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        #region Instancia da conecção

        public PromocoesDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        public PromocoesDal(string connectionString)
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection(connectionString);
        }

        #endregion

        #region Get Registos


        /// <summary>
        /// Returns page pagina (1-based) of all promotions, newest start date first. When inCodigo
        /// is above 0, only that promotion is returned. totalRegistos receives the count under the
        /// same filter. Example: pagina 2 with 10 rows gives OFFSET(10) ROWS FETCH NEXT(10).
        /// </summary>
        public List<PromocoesModel> DevolveTodos(int pagina, int numeroRegistos, int inCodigo, out int totalRegistos)
        {
            // Makes the page 0-based for the offset computation.
            pagina--;

            string sqlCount = "SELECT COUNT(*) FROM tbWeb_Promocoes ";
            string sqlSelect = @"SELECT 
                                    inCodigo 'Id',
                                    tePromocao_Assunto 'Titulo',
                                    tePromocao 'Descricao',
                                    dhDataInicio 'DataInicio',
                                    dhDataFim 'DataFim'
                                FROM tbWeb_Promocoes ";

            // The same WHERE is appended to both texts so that the count matches the paged set.
            if (inCodigo > 0)
            {
                sqlSelect += "WHERE inCodigo=" + inCodigo.ToString();
                sqlCount += "WHERE inCodigo=" + inCodigo.ToString();
            }

            // ORDER BY uses the column alias DataInicio, which SQL Server accepts there.
            // OFFSET/FETCH cannot run without an ORDER BY.
            sqlSelect += @" order by DataInicio desc " +
                         String.Format(" OFFSET({0}) ROWS FETCH NEXT({1}) ROWS ONLY", (pagina * numeroRegistos), numeroRegistos);

            totalRegistos = int.Parse(_con.GetValue(sqlCount));

            return _con.GetRecordsDs(sqlSelect).Tables[0].DataTableToEntityList<PromocoesModel>();
        }

        /// <summary>
        /// Works like DevolveTodos, but keeps only promotions whose date window contains today:
        /// dhDataInicio on or before today and dhDataFim on or after today. Both are compared with
        /// yyyy-MM-dd text taken from DateTime.Now on the machine running this code.
        /// </summary>
        public List<PromocoesModel> DevolveAtivas(int pagina, int numeroRegistos, int inCodigo, out int totalRegistos)
        {
            pagina--;

            // Read once so that the count and the select test the same day.
            var hoje = DateTime.Now;

            string sqlCount = "SELECT COUNT(*) FROM tbWeb_Promocoes where dhDataInicio <= '" + hoje.ToString("yyyy-MM-dd") + "' and dhDataFim >= '" + hoje.ToString("yyyy-MM-dd") + "'";
            // The base condition inCodigo >= 1 gives the later clauses a WHERE to join with AND.
            string sqlSelect = @"SELECT 
                                    inCodigo 'Id',
                                    tePromocao_Assunto 'Titulo',
                                    tePromocao 'Descricao',
                                    dhDataInicio 'DataInicio',
                                    dhDataFim 'DataFim'
                                FROM tbWeb_Promocoes WHERE inCodigo >= 1 ";

            if (inCodigo > 0)
            {
                sqlSelect = sqlSelect + " AND inCodigo=" + inCodigo.ToString();
                sqlCount = sqlCount + " AND inCodigo=" + inCodigo.ToString();
            }

            sqlSelect = sqlSelect + " AND dhDataInicio <= '" + hoje.ToString("yyyy-MM-dd") + "' and dhDataFim >= '" + hoje.ToString("yyyy-MM-dd") + "'";

            sqlSelect += @" order by DataInicio desc " +
                          String.Format(" OFFSET({0}) ROWS FETCH NEXT({1}) ROWS ONLY", (pagina * numeroRegistos), numeroRegistos);

            totalRegistos = int.Parse(_con.GetValue(sqlCount));

            return _con.GetRecordsDs(sqlSelect).Tables[0].DataTableToEntityList<PromocoesModel>();
        }

        /// <summary>
        /// Returns the file paths of promotion inCodigo in the order of their content codes, under
        /// the alias Ficheiro.
        /// </summary>
        public List<PromocaoConteudoModel> DevolveFicheiros(int inCodigo)
        {
            var sqlSelect = @"  select teCaminho 'Ficheiro'
                                    from tbWeb_Promocoes_Conteudo
                                    where inPromocao=" + inCodigo.ToString() + @"
                                    order by inCodigo";

            return _con.GetRecordsDs(sqlSelect).Tables[0].DataTableToEntityList<PromocaoConteudoModel>();
        }


        #endregion

        #region Alter Registos

        /// <summary>
        /// Inserts a promotion under the code from GetMaxInCodigo and returns that code in
        /// idPromocao. On failure idPromocao is 0 and the method returns false. The INSERT names no
        /// columns, so the values must follow the table's column order: code, subject, text, start,
        /// end and a final '1'.
        /// </summary>
        public bool AdicionaRegisto(PromocoesModel model, out int idPromocao, out string saiMensagem)
        {
            var max = GetMaxInCodigo();

            string LSql = "";

            LSql = "INSERT INTO tbWeb_Promocoes VALUES ("
               + String.Format("'{0}',", max)
               + "'" + TrataTexto(model.Titulo) + "','" + TrataTexto(model.Descricao)
               + "','" + model.DataInicio.ToString("yyyy-MM-dd HH:mm:ss") + "','" + model.DataFim.ToString("yyyy-MM-dd HH:mm:ss")
               + "','1')";

            saiMensagem = "";

            try
            {
                _con.SetExecute(LSql);
                idPromocao = max;
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                idPromocao = 0;
                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Rewrites the subject, text and both dates of the promotion whose code is model.Id. It
        /// returns true whenever the statement runs, whether or not a row matched.
        /// </summary>
        public bool AlterarRegisto(PromocoesModel model, out string saiMensagem)
        {
            string LSql = "";

            LSql = "UPDATE tbWeb_Promocoes SET "
               + "tePromocao_Assunto='" + TrataTexto(model.Titulo) + "', "
               + "tePromocao='" + TrataTexto(model.Descricao) + "', "
               + "dhDataInicio='" + model.DataInicio.ToString("yyyy-MM-dd HH:mm:ss") + "', "
               + "dhDataFim='" + model.DataFim.ToString("yyyy-MM-dd HH:mm:ss") + "' "
               + "WHERE inCodigo=" + model.Id.ToString();

            saiMensagem = "";

            try
            {
                _con.SetExecute(LSql);
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;

                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the promotion whose code is model.Id; no other field of the model is used.
        /// </summary>
        public bool ApagaRegisto(PromocoesModel model, out string saiMensagem)
        {
            string LSql = "";

            LSql = String.Format("DELETE FROM  tbWeb_Promocoes " +
                                 " WHERE inCodigo='{0}'",
                                 model.Id);

            saiMensagem = "";

            try
            {
                _con.SetExecute(LSql);
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;

                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }
            }

            return false;
        }

        #endregion



        #region Apoio

        /// <summary>
        /// Next promotion code is the highest inCodigo plus one. ISNULL makes it 1 on an empty
        /// table.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(_con.GetValue("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Promocoes")) + 1;
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a '...' SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string TrataTexto(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        #endregion


    }
}
