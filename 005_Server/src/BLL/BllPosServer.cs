/*
 * Wraps the SQL behind the server's handheld-POS features: registering devices, reading and
 * writing install and status data, a logging switch, and the data behind report queries. Every
 * call goes through the shared DbHelper. Most methods take a DbTransaction from the caller and
 * leave commit and rollback to that caller. GetServerDateTime uses no transaction, and GetUserInfo
 * opens and ends its own. Writes return the affected row count, and some of them fall back to an
 * insert when the update matches nothing. GetReportData picks a stored procedure by report id,
 * reads its column and format outputs, and may run a second totals procedure.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using static Server.DAL.DALHelper;

namespace Server.BLL
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own, so calls share nothing between them
    /// except the transaction the caller passes in.
    /// </summary>
    public class BllPosServer
    {
        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetServerDateTime()
        {
            // getdate() runs on the database server, so the time comes from the database clock and
            // not from the clock of the machine running this code.
            string strSql = "select getdate() as timeNow";

            object obj = DbHelper.ExecuteScalar(CommandType.Text, strSql);
            // ExecuteScalar hands back the single value of the one-row result, and it is converted
            // straight to a DateTime.
            return Convert.ToDateTime(obj);
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="adrress"></param>
        /// <param name="tel"></param>
        public static bool GetUserInfo(out string username, out string adrress, out string tel)
        {
            // The outputs are set to empty first, so a caller still gets empty strings when the
            // procedure returns no row or the call fails.
            username = adrress = tel = String.Empty;
            DbTransaction trans = null;

            try
            {
                // The method opens and ends its own transaction around the procedure call, so it
                // needs no transaction from the caller.
                trans = DbHelper.BeginTransaction();
                using (DbDataReader dr = DbHelper.ExecuteReader(trans, CommandType.StoredProcedure, "pr_ipad_pos_getcominfo"))
                {
                    // Only the first row is read, and its first three columns are taken by
                    // position. If there is no row, the outputs stay empty and the method still
                    // returns true.
                    if (dr.Read())
                    {
                        username = dr[0].ToString();
                        adrress = dr[1].ToString();
                        tel = dr[2].ToString();
                    }
                }
                // Commit comes after the using block, so the reader is closed before the
                // transaction ends. Setting trans to null afterwards keeps the catch block from
                // rolling back a transaction that was already committed.
                trans.Commit();
                trans = null;

                return true;
            }
            catch (Exception e)
            {
                // trans is non-null here only when the failure came before the commit, so only an
                // open transaction is rolled back.
                if (trans != null)
                {
                    trans.Rollback();
                    trans = null;
                }
                Gfunc.WriteLog("获取用户信息出错：" + e.Message);
            }
            // Reached only through the catch path. Callers see false and an entry in the log, not
            // an exception.
            return false;

        }

        /// <summary>
        /// 获取微POS注册信息和主机分配的安装信息
        /// </summary>
        /// <param name="trans"></param>
        public static DataSet GetDevicePosInfo(DbTransaction trans)
        {
            StringBuilder sb = new StringBuilder();
            // The left join keeps every registered device, even one with no install row. For such
            // a device isnull turns branchNo and posId into '', while lasttime, orderFlag and memo
            // come back as NULL.
            sb.Append("select a.iPadUid,a.iPadName, isnull(b.branchNo,'') as branchNo, isnull(b.posId,'') as posId, b.lasttime, b.orderFlag,b.memo ,a.apkVersion");
            sb.Append(" from t_evmetor_register_info a left join t_ipad_pos_info b ");
            sb.Append(" on a.iPadUid = b.iPadUid");
            DataSet ds = DbHelper.ExecuteQuery(trans, CommandType.Text, sb.ToString());
            return ds;
        }

        /// <summary>
        /// 获取微POS信息
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static DataSet GetPosInfo(DbTransaction trans)
        {
            StringBuilder sb = new StringBuilder();
            // Lists only the registration table, ordered by lastdate ascending. flow_id is
            // included so a caller can pass it back to UpdateDevicePosInfo or DelateDevicePosInfo.
            sb.Append("select a.iPadUid,a.iPadName,a.devType,a.lastdate,a.flow_id from t_evmetor_register_info a order by lastdate");
            DataSet ds = DbHelper.ExecuteQuery(trans, CommandType.Text, sb.ToString());
            return ds;
        }

        /// <summary>
        /// 获取已安装客户端的门店收银机号
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static string GetDevicePosMaxPosId(DbTransaction trans)
        {
            StringBuilder sb = new StringBuilder();
            // MAX over an empty table, or over a column that holds only NULLs, gives one NULL row.
            // The check below turns that case into "".
            sb.Append("select Max(posId) from t_ipad_pos_info");

            object obj = DbHelper.ExecuteScalar(trans, CommandType.Text, sb.ToString());
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return "";
            }
            // Any padding is trimmed before the highest posId is returned.
            return obj.ToString().Trim();
        }

        /// <summary>
        /// 更新服务器端IPAD注册信息
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="devId"></param>
        /// <param name="branchNo"></param>
        /// <param name="devType"></param>
        /// <param name="lastdate"></param>
        /// <param name="flow_id"></param>
        public static int UpdateDevicePosInfo(DbTransaction trans, string devId, string branchNo, string devType,string lastdate,string flow_id)
        {
            // An empty flow_id means the device has no registration row yet, so a new row is
            // inserted.
            if (string.IsNullOrEmpty(flow_id))
            {
                // The insert stamps lastDate with DateTime.Now from this machine and does not use
                // the lastdate argument. It also supplies no flow_id value.
                string sqlInsert = "insert into t_evmetor_register_info (iPadUid,iPadName,lastDate,devType) values(@devId, @branchNo, @now, @devType)"; 
                int ret = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlInsert,    
                            DbHelper.CreateInDbParameter("@devId", DbType.AnsiString, devId),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, branchNo),
                            DbHelper.CreateInDbParameter("@now", DbType.DateTime, DateTime.Now),
                            DbHelper.CreateInDbParameter("@devType", DbType.AnsiStringFixedLength, devType));
                return ret;
            }
            else
            {
                
                // flow_id must be a whole number in text form. Text like "abc" makes
                // Convert.ToInt32 throw a FormatException before any SQL runs.
                int iflow_id = Convert.ToInt32(flow_id);
                // Matches the row by flow_id and overwrites all four fields, including iPadUid
                // itself. This lets a device id be reassigned to an existing row.
                string sqlUpdate = "update t_evmetor_register_info set iPadUid = @devId,iPadName = @branchNo, devType = @devType, lastDate = @lastdate where flow_id = @flow_id";
                int result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlUpdate,                  
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, branchNo),
                            DbHelper.CreateInDbParameter("@devType", DbType.AnsiString, devType),
                            DbHelper.CreateInDbParameter("@lastdate", DbType.AnsiString, lastdate),
                            DbHelper.CreateInDbParameter("@devId", DbType.AnsiString, devId),
                            DbHelper.CreateInDbParameter("@flow_id", DbType.AnsiString, iflow_id)   
                            );
                // When no row has this flow_id, for example because it was deleted in the
                // meantime, the device is inserted as new. A flow_id of 7 with no row 7 makes the
                // update return 0, and then the insert returns 1.
                if (result == 0)
                {
                    sqlUpdate = "insert into t_evmetor_register_info (iPadUid,iPadName,lastDate,devType) values(@devId, @branchNo, @now, @devType)";
                    result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlUpdate,
                                DbHelper.CreateInDbParameter("@devId", DbType.AnsiString, devId),
                                DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, branchNo),
                                DbHelper.CreateInDbParameter("@now", DbType.DateTime, DateTime.Now),
                                DbHelper.CreateInDbParameter("@devType", DbType.AnsiStringFixedLength, devType));
                }
                // Returns the row count of whichever statement ran last: the update, or the insert
                // that followed it.
                return result;
            }
            
        }
        /// <summary>
        /// 更新收银机状态信息（微POS线上）
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="branchNo"></param>
        /// <param name="posId"></param>
        public static int Update_pos_statusInfo(DbTransaction trans, string branchNo, string posId)
        {
                // Writes the branchNo argument into the hostip column of the status row for this
                // posId. If no row has that posId, nothing is inserted and the method returns 0.
                string sqlUpdate = "update t_sys_pos_status set hostip = @branchNo  where posId = @posId";
                int result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlUpdate,                  
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, branchNo),
                            DbHelper.CreateInDbParameter("@posId", DbType.AnsiString, posId)                
                            );
                return result;
        }

        /// <summary>
        /// 更新微POS记录日志开关
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="is_writelog"></param>
        public static int Update_pos_AndoridWriteLog(DbTransaction trans, string is_writelog)
        {
            // The switch is kept as one row of the system variable table under the fixed id
            // 'AndoridWriteLog'.
            string sqlUpdate = "update t_sys_system set sys_var_value = @is_writelog  where sys_var_id  = 'AndoridWriteLog'";
            int result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlUpdate,
                        DbHelper.CreateInDbParameter("@is_writelog", DbType.AnsiString, is_writelog)
                        );
            // Together with the insert below, this forms an upsert: update the row first, and
            // create it only when the update touched no row. The method therefore returns 1 in
            // both cases when a single row is involved.
            if (result == 0)
            {
                sqlUpdate = "insert into t_sys_system (sys_var_id,sys_var_name,sys_var_value) values('AndoridWriteLog','微POS记录日志', @is_writelog)";
                result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlUpdate,
                            DbHelper.CreateInDbParameter("@is_writelog", DbType.AnsiString, is_writelog)
                            );
            }
            return result;
        }

        /// <summary>
        /// 获取微POS记录日志开关
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static string Get_pos_AndoridWriteLog(DbTransaction trans)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select sys_var_value from t_sys_system where sys_var_id  = 'AndoridWriteLog'");

            object obj = DbHelper.ExecuteScalar(trans, CommandType.Text, sb.ToString());
            // A missing row and a NULL value both come back as "", so callers cannot tell an unset
            // switch from an empty one.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return "";
            }
            return obj.ToString().Trim();
        }

        /// <summary>
        /// 取得微POS注册信息
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="devId"></param>
        /// <param name="branchNo"></param>
        /// <param name="posId"></param>
        public static void GetDevicePosInfo(DbTransaction trans, string devId, out string branchNo, out string posId)
        {
            // Looks up the install info of one device. The reader is closed on both the success
            // path and the error path, so the same transaction's connection can run the next
            // command.
            string sqlQuery = "select branchNo, posId from t_ipad_pos_info where iPadUid = @devId";
            DbDataReader reader = null;

            branchNo = string.Empty;
            posId = string.Empty;

            try
            {
                reader = DbHelper.ExecuteReader(trans, CommandType.Text, sqlQuery, DbHelper.CreateInDbParameter("@devId", DbType.AnsiString, devId));
                // Only the first row counts. If the device has no install row, both outputs stay
                // empty strings.
                if (reader.Read())
                {
                    branchNo = reader[0].ToString().Trim();
                    posId = reader[1].ToString().Trim();
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // The reader is closed before the exception is passed on to the caller.
                if (reader != null) { reader.Close(); }
                throw ex;
            }
        }

        /// <summary>
        /// 清理注册信息与主信息一致
        /// </summary>
        /// <param name="trans"></param>
        public static void CleanDevicePosInfo(DbTransaction trans)
        {
            // Removes install rows whose device no longer has a registration row, so the install
            // table only refers to registered devices. ExecuteScalar is used and its result is
            // ignored. What matters is the delete it runs.
            string sqlQuery = "delete from t_ipad_pos_info where iPadUid not in (select iPadUid from t_evmetor_register_info)";
            DbHelper.ExecuteScalar(trans, CommandType.Text, sqlQuery);
        }

        /// <summary>
        /// 删除注册信息
        /// </summary>
        /// <param name="iPadUid">流水号</param>
        /// <param name="trans"></param>
        public static void DelateDevicePosInfo(DbTransaction trans, int iPadUid)
        {
            // Despite the parameter name, the value is matched against flow_id, the serial number
            // that GetPosInfo returns. The install row of that device is not removed here, and
            // CleanDevicePosInfo clears it.
            string sqlQuery = "delete from t_evmetor_register_info where flow_id = @iPadUid";
            DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlQuery, DbHelper.CreateInDbParameter("@iPadUid", DbType.AnsiString, iPadUid));
        }

        /// <summary>
        /// 获取微POS框查询门店数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetBranchInfo(DbTransaction trans)
        {
            DbHelper.CreateInDbParameter("@columns", DbType.AnsiString, "");
            // The procedure is run with no parameters. The parameter built on the line above is
            // never passed to it.
            DataSet ds = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure, "pr_ipad_pos_branchinfo");
            return ds;
        }

        /// <summary>
        /// 获取微POS框查询收银机数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetPosidInfo(DbTransaction trans)
        {
            // Returns the stored procedure's result as it comes, with no parameters and no
            // post-processing.
            DataSet ds = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure, "pr_ipad_pos_pos_setup");
            return ds;
        }

        /// <summary>
        /// 获取微POS端查询报表数据
        /// </summary>
        /// <returns></returns>
        public static void GetReportData(string[] msgArray, DbTransaction trans,
            ref string columns, ref string formats, ref DataTable dtData, ref DataTable dtTotal)
        {
            DataSet dsTemp = null;
            DataSet dsTotal = null;
            columns = string.Empty;
            formats = string.Empty;
            DbParameter[] inParms = null;

            // msgArray[0] holds the report id. msgArray[1] is the operator id, which only reports
            // 103 and 201 use. From index 2 on come the filters of each report, in fixed
            // positions.
            int reportId = Gfunc.IntParse(msgArray[0]);
            switch (reportId)
            {
                case 101:   // 商品销售流水
                    {
                        // Report 101 reads up to index 11, so it needs at least 12 entries. An
                        // array of 11 throws here, before any parameter is built.
                        if (msgArray.Length < 12)
                        {
                            throw new ApplicationException("查询参数不正确！");
                        }

                        // The two output parameters come first, so after the query inParms[0] and
                        // inParms[1] hold the column list and the format list. Their sizes of 1024
                        // and 512 cap how much text the procedure can return in them.
                        inParms = new DbParameter[]{
                            DbHelper.CreateOutDbParameter("@columns", DbType.AnsiString, 1024),
                            DbHelper.CreateOutDbParameter("@formats", DbType.AnsiString, 512),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                            DbHelper.CreateInDbParameter("@dtStart", DbType.AnsiString, msgArray[3]),
                            DbHelper.CreateInDbParameter("@dtEnd", DbType.AnsiString, msgArray[4]),
                            DbHelper.CreateInDbParameter("@cashier", DbType.AnsiString, msgArray[5]),
                            DbHelper.CreateInDbParameter("@saleMan", DbType.AnsiString, msgArray[6]),
                            DbHelper.CreateInDbParameter("@saleWay", DbType.AnsiString, msgArray[7]),
                            DbHelper.CreateInDbParameter("@flowNo", DbType.AnsiString, msgArray[8]),
                            DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[9]),
                            DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[10]),
                            DbHelper.CreateInDbParameter("@vipNo", DbType.AnsiString, msgArray[11])};
                        dsTemp = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                            "pr_ipad_pos_rpt_itemsaleflow", inParms);
                        // Output values are only filled in after ExecuteQuery has run, so they
                        // must be read after the call. A DBNull output turns into "" through
                        // ToString.
                        columns = inParms[0].Value.ToString();
                        formats = inParms[1].Value.ToString();
                        // dtTotal is cleared first, so a report with empty formats gives the
                        // caller null totals and not a table left over from an earlier call.
                        dtTotal = null;
                        // A non-empty format list signals that totals exist. The totals procedure
                        // then gets the same inputs without the two outputs, which is why a fresh
                        // parameter array is built.
                        if (!string.IsNullOrEmpty(formats))
                        {
                            inParms = new DbParameter[]{
                                DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                                DbHelper.CreateInDbParameter("@dtStart", DbType.AnsiString, msgArray[3]),
                                DbHelper.CreateInDbParameter("@dtEnd", DbType.AnsiString, msgArray[4]),
                                DbHelper.CreateInDbParameter("@cashier", DbType.AnsiString, msgArray[5]),
                                DbHelper.CreateInDbParameter("@saleMan", DbType.AnsiString, msgArray[6]),
                                DbHelper.CreateInDbParameter("@saleWay", DbType.AnsiString, msgArray[7]),
                                DbHelper.CreateInDbParameter("@flowNo", DbType.AnsiString, msgArray[8]),
                                DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[9]),
                                DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[10]),
                                DbHelper.CreateInDbParameter("@vipNo", DbType.AnsiString, msgArray[11])};
                            dsTotal = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                                "pr_ipad_pos_rpt_itemsaleflow_total", inParms);
                        }
                        break;
                    }
                case 102:   // 付款方式销售流水
                    {
                        // Report 102 has no class or brand filters. Its vipNo sits at index 9, so
                        // 10 entries are enough.
                        if (msgArray.Length < 10)
                        {
                            throw new ApplicationException("查询参数不正确！");
                        }

                        inParms = new DbParameter[]{
                            DbHelper.CreateOutDbParameter("@columns", DbType.AnsiString, 1024),
                            DbHelper.CreateOutDbParameter("@formats", DbType.AnsiString, 512),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                            DbHelper.CreateInDbParameter("@dtStart", DbType.AnsiString, msgArray[3]),
                            DbHelper.CreateInDbParameter("@dtEnd", DbType.AnsiString, msgArray[4]),
                            DbHelper.CreateInDbParameter("@cashier", DbType.AnsiString, msgArray[5]),
                            DbHelper.CreateInDbParameter("@saleMan", DbType.AnsiString, msgArray[6]),
                            DbHelper.CreateInDbParameter("@saleWay", DbType.AnsiString, msgArray[7]),
                            DbHelper.CreateInDbParameter("@flowNo", DbType.AnsiString, msgArray[8]),
                            DbHelper.CreateInDbParameter("@vipNo", DbType.AnsiString, msgArray[9])};
                        dsTemp = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                            "pr_ipad_pos_rpt_salepayflow", inParms);
                        columns = inParms[0].Value.ToString();
                        formats = inParms[1].Value.ToString();
                        dtTotal = null;
                        if (!string.IsNullOrEmpty(formats))
                        {
                            inParms = new DbParameter[]{
                                DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                                DbHelper.CreateInDbParameter("@dtStart", DbType.AnsiString, msgArray[3]),
                                DbHelper.CreateInDbParameter("@dtEnd", DbType.AnsiString, msgArray[4]),
                                DbHelper.CreateInDbParameter("@cashier", DbType.AnsiString, msgArray[5]),
                                DbHelper.CreateInDbParameter("@saleMan", DbType.AnsiString, msgArray[6]),
                                DbHelper.CreateInDbParameter("@saleWay", DbType.AnsiString, msgArray[7]),
                                DbHelper.CreateInDbParameter("@flowNo", DbType.AnsiString, msgArray[8]),
                                DbHelper.CreateInDbParameter("@vipNo", DbType.AnsiString, msgArray[9])};
                            dsTotal = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                                "pr_ipad_pos_rpt_salepayflow_total", inParms);
                        }
                        break;
                    }
                case 103:   // 商品销售日统计表
                    {
                        // Report 103 passes the operator id from index 1, and its last filter,
                        // supNo, is at index 10, so it needs 11 entries.
                        if (msgArray.Length < 11)
                        {
                            throw new ApplicationException("查询参数不正确！");
                        }

                        inParms = new DbParameter[]{
                            DbHelper.CreateOutDbParameter("@columns", DbType.AnsiString, 1024),
                            DbHelper.CreateOutDbParameter("@formats", DbType.AnsiString, 512),
                            DbHelper.CreateInDbParameter("@operId", DbType.AnsiString, msgArray[1]),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                            DbHelper.CreateInDbParameter("@dateBegin", DbType.AnsiString, msgArray[3]),
                            DbHelper.CreateInDbParameter("@dateEnd", DbType.AnsiString, msgArray[4]),
                            DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[5]),
                            DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[6]),
                            DbHelper.CreateInDbParameter("@itemNo", DbType.AnsiString, msgArray[7]),
                            DbHelper.CreateInDbParameter("@itemSubNo", DbType.AnsiString, msgArray[8]),
                            DbHelper.CreateInDbParameter("@itemRem", DbType.AnsiString, msgArray[9]),
                            DbHelper.CreateInDbParameter("@supNo", DbType.AnsiString, msgArray[10])};
                        dsTemp = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                            "pr_ipad_pos_rpt_saledaytotal", inParms);
                        columns = inParms[0].Value.ToString();
                        formats = inParms[1].Value.ToString();
                        dtTotal = null;
                        if (!string.IsNullOrEmpty(formats))
                        {
                            inParms = new DbParameter[]{
                                DbHelper.CreateInDbParameter("@operId", DbType.AnsiString, msgArray[1]),
                                DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                                DbHelper.CreateInDbParameter("@dateBegin", DbType.AnsiString, msgArray[3]),
                                DbHelper.CreateInDbParameter("@dateEnd", DbType.AnsiString, msgArray[4]),
                                DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[5]),
                                DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[6]),
                                DbHelper.CreateInDbParameter("@itemNo", DbType.AnsiString, msgArray[7]),
                                DbHelper.CreateInDbParameter("@itemSubNo", DbType.AnsiString, msgArray[8]),
                                DbHelper.CreateInDbParameter("@itemRem", DbType.AnsiString, msgArray[9]),
                                DbHelper.CreateInDbParameter("@supNo", DbType.AnsiString, msgArray[10])};
                            dsTotal = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                                "pr_ipad_pos_rpt_saledaytotal_sum", inParms);
                        }
                        break;
                    }
                case 201:   // 实时库存表
                    {
                        // Report 201 takes a separate queryBranchNo at index 3 next to the
                        // caller's branchNo at index 2, and ends with itemName at index 9, so it
                        // needs 10 entries.
                        if (msgArray.Length < 10)
                        {
                            throw new ApplicationException("查询参数不正确！");
                        }

                        inParms = new DbParameter[]{
                            DbHelper.CreateOutDbParameter("@columns", DbType.AnsiString, 1024),
                            DbHelper.CreateOutDbParameter("@formats", DbType.AnsiString, 512),
                            DbHelper.CreateInDbParameter("@operId", DbType.AnsiString, msgArray[1]),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                            DbHelper.CreateInDbParameter("@queryBranchNo", DbType.AnsiString, msgArray[3]),
                            DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[4]),
                            DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[5]),
                            DbHelper.CreateInDbParameter("@itemNo", DbType.AnsiString, msgArray[6]),
                            DbHelper.CreateInDbParameter("@itemSubNo", DbType.AnsiString, msgArray[7]),
                            DbHelper.CreateInDbParameter("@itemRem", DbType.AnsiString, msgArray[8]),
                            DbHelper.CreateInDbParameter("@itemName", DbType.AnsiString, msgArray[9])};
                        dsTemp = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                            "pr_ipad_pos_rpt_itemstock", inParms);
                        columns = inParms[0].Value.ToString();
                        formats = inParms[1].Value.ToString();
                        dtTotal = null;
                        if (!string.IsNullOrEmpty(formats))
                        {
                            inParms = new DbParameter[]{
                            DbHelper.CreateInDbParameter("@operId", DbType.AnsiString, msgArray[1]),
                            DbHelper.CreateInDbParameter("@branchNo", DbType.AnsiString, msgArray[2]),
                            DbHelper.CreateInDbParameter("@queryBranchNo", DbType.AnsiString, msgArray[3]),
                            DbHelper.CreateInDbParameter("@clsNo", DbType.AnsiString, msgArray[4]),
                            DbHelper.CreateInDbParameter("@brandNo", DbType.AnsiString, msgArray[5]),
                            DbHelper.CreateInDbParameter("@itemNo", DbType.AnsiString, msgArray[6]),
                            DbHelper.CreateInDbParameter("@itemSubNo", DbType.AnsiString, msgArray[7]),
                            DbHelper.CreateInDbParameter("@itemRem", DbType.AnsiString, msgArray[8]),
                            DbHelper.CreateInDbParameter("@itemName", DbType.AnsiString, msgArray[9])};
                            dsTotal = DbHelper.ExecuteQuery(trans, CommandType.StoredProcedure,
                                "pr_ipad_pos_rpt_itemstock_total", inParms);
                        }

                        break;
                    }
                default:
                    // Any other id ends the call with an exception that quotes the raw text of
                    // msgArray[0], so "999" reads "(#999)".
                    throw new ApplicationException("未知的报表查询(#" + msgArray[0] + ")！");

            }

            // 取得结果集
            if (dsTemp != null) { dtData = dsTemp.Tables[0]; }
            // Only the first table of each result set is handed back. dtTotal stays null when no
            // totals query ran.
            if (dsTotal != null) { dtTotal = dsTotal.Tables[0]; }
        }
    }
}
