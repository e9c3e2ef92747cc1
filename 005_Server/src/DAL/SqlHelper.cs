/*
 * SQL Server implementation of IDBHelper over ADO.NET. Each query, non-query, reader and scalar
 * method has a connection overload and a transaction overload, and every one builds a new
 * SqlCommand through PrepareCommand. PrepareCommand opens the connection if needed, rewrites ? and
 * : placeholders outside quoted literals to @, attaches the transaction and adds the parameters,
 * turning null values into DBNull. After execution the parameters are cleared from the command so
 * the same DbParameter objects can go to another call. Several connection overloads rewrap a
 * SqlException as a plain Exception that carries only its message.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Server.DAL
{
    class SqlHelper : IDBHelper
    {

        /// <summary>
        /// 开始一个事务
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <returns>数据库事务</returns>
        public DbTransaction BeginTransaction(DbConnection conn)
        {
            //转换为SqlConnection
            SqlConnection connection = (SqlConnection)conn;

            //打开事务
            SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

            // The transaction runs at ReadUncommitted, so its reads can see rows that other
            // transactions have not committed. The cast above throws InvalidCastException for a
            // connection that is not a SqlConnection.
            return transaction;
        }


        /// <summary>
        /// 开始一个事务
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <param name="level">指定连接的事务锁定行为</param>
        /// <returns>连接事务指定</returns>
        public DbTransaction BeginTransaction(DbConnection conn, IsolationLevel level)
        {
            //强制转换为SqlConnection
            SqlConnection connection = (SqlConnection)conn;

            //开启事务
            SqlTransaction transaction = connection.BeginTransaction(level);

            // The caller picks the level. Commands that use the transaction must run on this same
            // connection, which PrepareCommand ensures through trans.Connection.
            return transaction;
        }



        /// <summary>
        /// 给定连接的数据库用假设参数执行一个sql命令（返回数据集）
        /// </summary>
        /// <param name="conn">一个现有的数据库连接</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">命令文本</param>
        /// <param name="cmdParms">执行命令所用参数的集合</param>
        /// <returns>查询结果数据集</returns>
        public DataSet ExecuteQuery(DbConnection conn, CommandType cmdType, string cmdText,
            params DbParameter[] cmdParms)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // No transaction is attached, so SqlClient rejects the command if the
                    // connection already has an open local transaction.
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        // The first result set goes into a table named ds; later result sets get
                        // ds1, ds2 and so on.
                        sda.Fill(ds,"ds");

                        // Clearing detaches the parameters, because a SqlParameter that belongs to
                        // one command's collection cannot be added to another.
                        cmd.Parameters.Clear();
                        return ds;
                    }
                }

            }
            catch (SqlException e)
            {
                // Only the message survives; the SqlException's error number and other details are
                // not passed on.
                throw new Exception(e.Message);
            }


        }

        /// <summary>
        /// 用现有的数据库事务执行一个sql命令(返回数据集)
        /// </summary>
        /// <param name="trans">一个现有的事物</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">存储过程名称或命令文本</param>
        /// <param name="cmdParms">存储过程参数</param>
        /// <returns>查询结果数据集</returns>
        public DataSet ExecuteQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {

            try
            {
                SqlCommand cmd = new SqlCommand();
                // The command runs on the transaction's own connection, so the caller passes only
                // the transaction.
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);

                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                sda.Fill(ds, "ds");
                cmd.Parameters.Clear();
                return ds;
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }

        }


        /// <summary>
        /// 给定连接的数据库用假设参数执行一个sql命令（不返回数据集）
        /// </summary>
        /// <param name="conn">一个现有的数据库连接</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">命令文本</param>
        /// <param name="cmdParms">执行命令所用参数的集合</param>
        /// <returns>执行命令所影响的行数</returns>
        public int ExecuteTransactSql(DbConnection conn, CommandType cmdType, string cmdText,
            params DbParameter[] cmdParms)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                    // Returns the number of rows affected; SqlClient reports -1 for statements
                    // that affect no rows, such as DDL.
                    int val = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return val;
                }

            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// 用现有的数据库事务执行一个sql命令(不返回数据集)
        /// </summary>
        /// <param name="trans">一个现有的事物</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">存储过程名称或命令文本</param>
        /// <param name="cmdParms">存储过程参数</param>
        /// <returns>返回命令所影响的行数</returns>
        public int ExecuteTransactSql(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {

            // There is no catch here, so the caller sees the original SqlException.
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;

        }

        /// <summary>
        /// 给定连接的数据库用假设参数执行一个sql命令。
        /// </summary>
        /// <param name="conn">一个现有的数据库连接</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">命令文本</param>
        /// <param name="cmdParms">执行命令所用参数的集合</param>
        /// <returns>包含命令结果集的DbDataReader</returns>
        public DbDataReader ExecuteReader(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                    // SingleResult limits the reader to the first result set. Disposing the
                    // command does not close the reader, and no CloseConnection flag is set, so
                    // the caller must close the reader, and the connection stays open afterwards.
                    SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleResult);

                    cmd.Parameters.Clear();
                    return dr;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 用现有的数据库事务执行一个sql命令。
        /// </summary>
        /// <param name="trans">一个现有的事物</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">存储过程名称或命令文本</param>
        /// <param name="cmdParms">存储过程参数</param>
        /// <returns>包含命令结果集的DbDataReader</returns>
        public DbDataReader ExecuteReader(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
            // The same reader rules as the connection overload apply, but the reader runs inside
            // trans.
            SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleResult);

            cmd.Parameters.Clear();
            return dr;
        }

        /// <summary>
        /// 给定连接的数据库用假设参数执行一个sql命令，返回结果集中第一行第一列的值
        /// </summary>
        /// <param name="conn">一个现有的数据库连接</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">命令文本。</param>
        /// <param name="cmdParms">SqlParameters作为一个数组输入到命令中去</param>
        /// <returns>返回结果集中第一行第一列的值</returns>
        public object ExecuteScalar(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                    // Returns the first column of the first row, null when there are no rows, and
                    // DBNull.Value when that cell is NULL.
                    object val = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    return val;
                }

            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }


        }

        /// <summary>
        /// 用现有的数据库事务执行一个sql命令，返回结果集中第一行第一列的值
        /// </summary>
        /// <param name="trans">一个现有的事物</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">存储过程名称或命令文本</param>
        /// <param name="cmdParms">存储过程参数</param>
        /// <returns>返回结果集中第一行第一列的值</returns>
        public object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
            // Same scalar rules, but inside trans and with no catch, so exceptions pass through
            // unchanged.
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// 执行备命令前需要进行的准备
        /// </summary>
        /// <param name="cmd">数据库命令对象</param>
        /// <param name="conn">数据库连接对象</param>
        /// <param name="trans">事务</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="cmdText">命令文本</param>
        /// <param name="cmdParms">参数列表</param>
        private static void PrepareCommand(DbCommand cmd, DbConnection conn, DbTransaction trans,
                                    CommandType cmdType, string cmdText,DbParameter[] cmdParms)
        {
            // The placeholder rewrite runs only when parameters are passed and replaces every ?
            // and : outside quoted literals, so "WHERE id=?id" becomes "WHERE id=@id" while
            // '12:30' stays as it is.
            if (cmdParms != null && cmdParms.Length > 0)
            {
                //问号自动加上 @ 符号
                cmdText = Regex.Replace(cmdText, "'[^']*'|[?:]", m => m.Length > 1 ? m.Value : "@");
            }

            // Any state other than Open triggers Open, so callers may pass a closed connection; it
            // is left open afterwards.
            if (conn.State != ConnectionState.Open)
            {
                //这里做判断非常重要 有些时候 不能正确打开数据库连接
                conn.Open();
            }
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // Transaction is set only when one is given. The transaction overloads pass
            // trans.Connection as conn, so the two always match.
            if (trans != null)
            {
                cmd.Transaction = trans;
            }

            cmd.CommandType = cmdType;

            if (cmdParms != null)
            {
                // Parameter names get the same rewrite, which changes the caller's own DbParameter
                // objects. A null Value becomes DBNull.Value because SqlClient treats a null value
                // as a parameter that was not supplied.
                foreach (DbParameter parm in cmdParms)
                {
                    //为了跨数据库运行，将参数符号问号转换为@
                    parm.ParameterName = parm.ParameterName.Replace("?", "@").Replace(":", "@");

                    //当值为空时，传递DBNull
                    if (parm.Value == null)
                    {
                        parm.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parm);
                }
            }

        }

    }
}
