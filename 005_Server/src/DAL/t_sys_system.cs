/*
 * Maps rows of the t_sys_system table to and from Server.Model.t_sys_system objects through
 * parameterized SQL run by DbHelper. Each public operation first asks one of the static
 * Prepare*Command methods for the SQL text and parameter array, then runs it either on its own or
 * inside a DbTransaction the caller supplies. Reads go through PrepareModel, which copies eight
 * columns by name into a new model, so any query feeding it must return all of them. The key in
 * every keyed command is sys_var_id, passed as an AnsiString parameter named @in_sys_var_id.
 */
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;

namespace Server.DAL
{
	/// <summary>
	/// 数据访问类:t_sys_system
	/// </summary>
	public class t_sys_system : DALHelper
	{
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Server.Model.t_sys_system model)
		{
			StringBuilder strSql;
			DbParameter[] parms;
            // Returns the row count reported by ExecuteNonQuery; the insert supplies only id,
            // name, value and desc, so the other columns read back by PrepareModel are not set by
            // this statement.
            PrepareAddCommand(model, out  strSql, out  parms);
			return DbHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parms);
		}
        /// <summary>
        /// Same insert as Add(model) but run on the given transaction, so it is committed or rolled
        /// back together with the caller's other work.
        /// </summary>
        public int Add(DbTransaction trans, Server.Model.t_sys_system model)
        {
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareAddCommand(model, out  strSql, out  parms);
            return DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), parms);
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Server.Model.t_sys_system model)
		{
            StringBuilder strSql;
            DbParameter[] parms;
            // Only sys_var_value is changed; a return of 0 means no row has this sys_var_id.
            PrepareUpdateCommand(model, out  strSql, out  parms); return DbHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parms);
		}
        public int Update(DbTransaction trans, Server.Model.t_sys_system model)
        {
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareUpdateCommand(model, out  strSql, out  parms);
            return DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), parms);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string sys_var_id)
		{
            StringBuilder strSql;
            DbParameter[] parms;
            // Returns the number of rows removed, which is 0 when the id does not exist.
            PrepareDeleteCommand(sys_var_id, out  strSql, out  parms);
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parms);
		}
        public int Delete(DbTransaction trans, string sys_var_id)
        {
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareDeleteCommand(sys_var_id, out  strSql, out  parms);
            return DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), parms);
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Server.Model.t_sys_system GetModel(string sys_var_id)
		{
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareGetModelCommand(sys_var_id, out  strSql, out  parms);
			// The reader is disposed when the using block ends, so GetModel(dr) copies the row
			// into a model before returning. Only the first matching row is read, and null is
			// returned when nothing matches.
			using (DbDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strSql.ToString(), parms))
			{
				if (dr.Read())
				{
					return GetModel(dr);
				}
				else
				{
					return null;
				}
			}
        }
        public Server.Model.t_sys_system GetModel(DbTransaction trans, string sys_var_id)
        {
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareGetModelCommand(sys_var_id, out  strSql, out  parms);
            // Runs the same select on the caller's transaction, so the lookup takes part in that
            // transaction's work.
            using (DbDataReader dr = DbHelper.ExecuteReader(trans, CommandType.Text, strSql.ToString(), parms))
            {
                if (dr.Read())
                {
                    return GetModel(dr);
                }
                else
                {
                    return null;
                }
            }
        }
		
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string sys_var_id)
		{
            StringBuilder strSql;
            DbParameter[] parms;
            PrepareExistCommand(sys_var_id, out  strSql, out  parms);
            object obj = DbHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parms);
			// The COUNT(1) scalar is converted to a string and parsed instead of cast, so the
			// conversion does not depend on the numeric type the provider returns. For example, a
			// scalar of 1 becomes "1", then 1, and 1 > 0 gives true.
			return int.Parse(obj.ToString())>0;
		}
		/// <summary>
		/// 得到记录条数
		/// </summary>
		public int GetCount()
		{
			// The null is cast to DbParameter[] so the call picks the overload that takes a
			// parameter array.
			object obj = DbHelper.ExecuteScalar(CommandType.Text, "SELECT count(*) FROM t_sys_system", (DbParameter[])null);
			return int.Parse(obj.ToString());
		}
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public List<Server.Model.t_sys_system> GetList()
        {
            // Reads every row of the table; an empty table gives an empty list, not null.
            StringBuilder strSql = new StringBuilder("SELECT * FROM t_sys_system");
            using (DbDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strSql.ToString(), (DbParameter[])null))
            {
                List<Server.Model.t_sys_system> list = GetList(dr);
                return list;
            }
        }
		#endregion  BasicMethod

		#region  backup

        /// <summary>
        /// Copies the reader's current row, so the caller must already have called Read and
        /// received true.
        /// </summary>
        private Server.Model.t_sys_system GetModel(DbDataReader dr)
        {
            Server.Model.t_sys_system model = new Server.Model.t_sys_system();
            PrepareModel(model, dr);
            return model;
        }
        /// <summary>
        /// 获取一个实体列表
        /// </summary>
        private List<Server.Model.t_sys_system> GetList(DbDataReader dr)
        {
            List<Server.Model.t_sys_system> list = new List<Server.Model.t_sys_system>();
            // Each Read moves to the next row, and GetModel copies it before the loop advances
            // again.
            while (dr.Read())
            {
                list.Add(GetModel(dr));
            }
            return list;
        }

       

		#endregion  backup

        #region commands
        internal static void PrepareAddCommand(Server.Model.t_sys_system model, out StringBuilder strSql, out DbParameter[] parms)
        {
            strSql = new StringBuilder();
            strSql.Append("INSERT INTO t_sys_system(");
            // The column list order matches the order of the VALUES placeholders on the next
            // lines.
            strSql.Append("sys_var_id, sys_var_name, sys_var_value, sys_var_desc)");
            strSql.Append(" VALUES (");
            strSql.Append("@in_sys_var_id, @in_sys_var_name, @in_sys_var_value, @in_sys_var_desc)");
            parms = new DbParameter[] {
					DbHelper.CreateInDbParameter("@in_sys_var_id", System.Data.DbType.AnsiString, model.sys_var_id),
					DbHelper.CreateInDbParameter("@in_sys_var_name", System.Data.DbType.AnsiString, model.sys_var_name),
					DbHelper.CreateInDbParameter("@in_sys_var_value", System.Data.DbType.AnsiString, model.sys_var_value),
					DbHelper.CreateInDbParameter("@in_sys_var_desc", System.Data.DbType.AnsiString, model.sys_var_desc)};
        }
        internal static void PrepareUpdateCommand(Server.Model.t_sys_system model, out StringBuilder strSql, out DbParameter[] parms)
        {
            strSql = new StringBuilder();
            strSql.Append("UPDATE t_sys_system SET ");
            // Only the value column is written; name and desc stay as inserted, and the id is used
            // solely to find the row.
            strSql.Append("sys_var_value=@in_sys_var_value");
            strSql.Append(" WHERE sys_var_id=@in_sys_var_id");
            parms = new DbParameter[] {
					DbHelper.CreateInDbParameter("@in_sys_var_value", System.Data.DbType.AnsiString, model.sys_var_value),
					DbHelper.CreateInDbParameter("@in_sys_var_id", System.Data.DbType.AnsiString, model.sys_var_id)};
        }
        internal static void PrepareDeleteCommand(string sys_var_id, out StringBuilder strSql, out DbParameter[] parms)
        {
            strSql = new StringBuilder();
            strSql.Append("DELETE FROM t_sys_system");
            strSql.Append(" WHERE sys_var_id=@in_sys_var_id");
            parms = new DbParameter[] {
					DbHelper.CreateInDbParameter("@in_sys_var_id", System.Data.DbType.AnsiString, sys_var_id)			};
        }
        internal static void PrepareExistCommand(string sys_var_id, out StringBuilder strSql, out DbParameter[] parms)
        {
            strSql = new StringBuilder();
            // COUNT(1) always returns one row even when nothing matches, so Exists receives 0
            // rather than an empty result.
            strSql.Append("SELECT COUNT(1) FROM t_sys_system");
            strSql.Append(" WHERE sys_var_id=@in_sys_var_id");
            parms = new DbParameter[] {
					DbHelper.CreateInDbParameter("@in_sys_var_id", System.Data.DbType.AnsiString, sys_var_id)			};
        }
        internal static void PrepareGetModelCommand(string sys_var_id, out StringBuilder strSql, out DbParameter[] parms)
        {
            strSql = new StringBuilder();
            // Selects all columns because PrepareModel reads columns beyond the four that Add
            // writes.
            strSql.Append("SELECT * FROM t_sys_system");
            strSql.Append(" WHERE sys_var_id=@in_sys_var_id");
            parms = new DbParameter[] {
					DbHelper.CreateInDbParameter("@in_sys_var_id", System.Data.DbType.AnsiString, sys_var_id)			};
        }
        internal static void PrepareModel(Server.Model.t_sys_system model, DbDataReader dr)
        {
            // Every column goes through DALHelper.GetString; is_changed, sys_ver_flag, sys_inited
            // and memo are read here but never written by Add or Update.
            model.sys_var_id = DALHelper.GetString(dr["sys_var_id"]);
            model.sys_var_name = DALHelper.GetString(dr["sys_var_name"]);
            model.sys_var_value = DALHelper.GetString(dr["sys_var_value"]);
            model.is_changed = DALHelper.GetString(dr["is_changed"]);
            model.sys_var_desc = DALHelper.GetString(dr["sys_var_desc"]);
            model.sys_ver_flag = DALHelper.GetString(dr["sys_ver_flag"]);
            model.sys_inited = DALHelper.GetString(dr["sys_inited"]);
            model.memo = DALHelper.GetString(dr["memo"]);
        }
        #endregion
    }

}
