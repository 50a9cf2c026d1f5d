/*
 * Declares a SQL Server data-access contract. Read methods return results as a DataSet, DataTable,
 * XmlReader, string or bool, and write methods return a bool or an int. Several methods take raw
 * SQL text, with overloads that also accept a list of SqlParameter objects.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace PortalDasOficinas.Dal.AdoNet.Sql
{
    public interface IConnection
    {
        #region Get Execution

        string BaseDados();

        DataSet GetRecordsDs(string sql, List<SqlParameter> sqlParameter);

        DataSet GetRecordsDs(string strsql);

        string GetDatabaseName();

        DataSet GetPrimaryKey(string tableName);

        string GetValue(string strsql);

        string GetValue(string strsql, List<SqlParameter> sqlParameter);

        XmlReader GetRecordXml(string strsql);

        DataTable GetRecordsDt(string strsql);

        DataTable GetTableSchema(string query);

        bool GetAsRecords(string strsql);

        bool GetAsRecords(string strsql, List<SqlParameter> sqlParameter);

        #endregion

        #region  SET

        /// <summary>
        /// The SET methods report their outcome to callers only through these bool and int return
        /// values.
        /// </summary>
        bool SetExecute(string strsql);

        bool SetExecute(string strsql, List<SqlParameter> sqlParameter);

        int SetExecuteScalar(string strsql);

        int SetExecuteScalar(string strsql, List<SqlParameter> sqlParameter);

        #endregion
    }
}
