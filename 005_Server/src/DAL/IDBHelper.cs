/*
 * Contract for running SQL over an ADO.NET provider with five operations: beginning a transaction,
 * filling a DataSet, running a non-query, opening a reader and reading a scalar. The transaction
 * forms let a command join a transaction begun through the same interface; DBHelper uses it with
 * SqlHelper.
 */
using System.Data;
using System.Data.Common;

namespace Server.DAL
{
    /// <summary>
    /// 数据库操作接口: 每个操作都有连接和事务两种重载
    /// </summary>
    public interface IDBHelper
    {
        DbTransaction BeginTransaction(DbConnection conn);

        /// <summary>
        /// Lets the caller choose the isolation level, which the other overload leaves to the
        /// implementation.
        /// </summary>
        DbTransaction BeginTransaction(DbConnection conn, IsolationLevel level);

        DataSet ExecuteQuery(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        DataSet ExecuteQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        int ExecuteTransactSql(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        int ExecuteTransactSql(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        DbDataReader ExecuteReader(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        DbDataReader ExecuteReader(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        object ExecuteScalar(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);

        object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms);
    }
}
