/*
 * Wraps one SqlConnection and passes each command to a SqlHelper through IDBHelper, handing it
 * either the held connection or a transaction the caller got from BeginTransaction. Open has to
 * come before any command or transaction. Calling Open again closes the old connection first, and
 * Close sets the field back to null so that IsOpen reports false. Parameters are built as
 * SqlParameter objects, so the helper receives SQL Server parameters.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Server.DAL
{
    /// <summary>
    /// 数据库操作对象: 一个 SqlConnection, 操作交给 SqlHelper
    /// </summary>
    public class DBHelper
    {
        private readonly IDBHelper helper = new SqlHelper();

        private SqlConnection connection;

        public void Open(string connectString)
        {
            Close();
            connection = new SqlConnection(connectString);
            // If Open throws, the field already holds the new, unopened connection, so IsOpen
            // reports false and a later Close still works.
            connection.Open();
        }

        public void Close()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
        }

        public bool IsOpen()
        {
            return connection != null && connection.State == ConnectionState.Open;
        }

        public DbTransaction BeginTransaction()
        {
            return helper.BeginTransaction(connection);
        }

        public DbParameter CreateInDbParameter(string name, DbType type, object value)
        {
            return new SqlParameter(name, type) { Value = value, Direction = ParameterDirection.Input };
        }

        public DbParameter CreateOutDbParameter(string name, DbType type, int size)
        {
            // Size matters for variable-length outputs: SqlClient rejects a string output
            // parameter whose size is zero.
            return new SqlParameter() { ParameterName = name, DbType = type, Size = size, Direction = ParameterDirection.Output };
        }

        public int ExecuteNonQuery(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteTransactSql(connection, cmdType, cmdText, cmdParms);
        }

        public int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteTransactSql(trans, cmdType, cmdText, cmdParms);
        }

        public DataSet ExecuteQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteQuery(trans, cmdType, cmdText, cmdParms);
        }

        public DbDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            // The reader keeps the held connection busy, so close it before running another
            // command on that connection, unless the connection string enables MARS.
            return helper.ExecuteReader(connection, cmdType, cmdText, cmdParms);
        }

        public DbDataReader ExecuteReader(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteReader(trans, cmdType, cmdText, cmdParms);
        }

        public object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteScalar(connection, cmdType, cmdText, cmdParms);
        }

        public object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return helper.ExecuteScalar(trans, cmdType, cmdText, cmdParms);
        }
    }
}
