/*
 * Declares the SQL helper used by the data layer. SELECTs return a DataSet, a single value or a
 * has-rows flag, and executes run changes, each with or without a ParametrosSql list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Dal
{
    public interface IConnection
    {
        #region EXECUTE SQL QUERY WITH PARAMETERS

        /// <summary>
        /// Takes a table name and name/value pairs, may rewrite the query passed by ref, and
        /// returns the matching parameter list.
        /// </summary>
        List<Connection.ParametrosSql> QueryBuilder(string tabela, List<(string parametros, object valor)> parametros, ref string query);

        #endregion

        #region FUNÇÕES SQL - SELECTS

        DataSet GetRegistos(string strsql);
        DataSet GetRegistos(string strsql, List<Connection.ParametrosSql> p);

        string GetValor(string strsql);
        string GetValor(string strsql, List<Connection.ParametrosSql> p);

        bool GetTemRegistos(string strsql);
        bool GetTemRegistos(string strsql, List<Connection.ParametrosSql> p);

        #endregion

        #region FUNÇÕES SQL - INSERTS / UPPDATES / DELETES

        void SetExecuta(string strsql);
        int SetExecuta(string strsql, List<Connection.ParametrosSql> p);

        #endregion
    }
}
