/*
 * Handles transfer-sheet requests (the file's own comments call them 批拨单) by turning each typed
 * request into calls to stored procedures named pr_ipad_pos_sheet_*, and returns the outcome as a
 * JSON string. Each public request method opens its own Database from AppContext.GetConnect and
 * turns off EnableAutoSelect so the "exec" text is sent as written. It disposes the connection
 * before serializing. Exceptions raised while querying are caught and mapped to Codes.FAILED with
 * the exception text, and the response is still serialized. GetBranchInfo and InsertGuid instead
 * work on a Database the caller supplies, and the static Try* helpers convert loose column values
 * with fallbacks.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

using Server.Model;
using Server.PetaPoco;
using Server.Common;
using items_talrorex = Server.Model.items_talrorex;

namespace Server.BLL
{
    /// <summary>
    /// Request methods share one shape: build a Response with an empty Data object, fill it inside
    /// a try block, then serialize whatever state it reached, so a failed call still returns
    /// well-formed JSON.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PmSheet
    {
        public enum SheetState
        {
            /// <summary>
            /// 新增
            /// </summary>
            New,
            Mdi,
            /// <summary>
            /// 审核
            /// </summary>
            Approve,
            Del
        }

        protected SheetState _sheetState;
        protected string _sheetNo = string.Empty;
        protected string _Branchno = string.Empty;

        #region 批拨
        //查询批拨单列表
        public string SelectPmSheet<T>(T request) where T : Model.Request<PmSheetSelRequest>
        {
            Response<PmSheetSelResponse> json = new Response<PmSheetSelResponse>();
            json.Data = new PmSheetSelResponse();
            try
            {
                // The connection lives only for this call; Fetch runs the procedure and maps each
                // result row onto t_pm_sheet_master by column name.
                using (Database db = Common.AppContext.GetConnect())
                {
                    DoSheetQueryParamsEntity queryparams = new DoSheetQueryParamsEntity();
                    queryparams.beginDate = request.Data.begintime;
                    queryparams.endDate = request.Data.endtime;
                    queryparams.ApproveFlag = request.Data.approveFalg;
                    queryparams.branch_no = request.Data.branch_no;
                    queryparams.d_branch_no = request.Data.d_branch_no;
                    queryparams.sheet_no = request.Data.sheet_no;
                    queryparams.oper_id = request.Data.oper_id;
                    queryparams.TransNo = request.Data.TransNo;
                    queryparams.DataGrantBranch = request.Data.DataGrantBranch;
                    queryparams.Index = request.Data.Index;
                    queryparams.Size = request.Data.Size;
                    // A null or empty approval flag is replaced by "%", the SQL wildcard for any
                    // sequence of characters.
                    if (String.IsNullOrEmpty(queryparams.ApproveFlag))
                    {
                        queryparams.ApproveFlag = "%";
                    }
                    //查询批拨单列表
                    db.EnableAutoSelect = false;
                    // The arguments must stay in this exact order to line up with @0 to @11. Size
                    // comes before Index, and the request's BranchNo is followed by the branch_no,
                    // d_branch_no and DataGrantBranch filters.
                    json.Data.master = db.Fetch<items_talrorex.t_pm_sheet_master>("exec pr_ipad_pos_sheet_selectsheet @0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11"
                , queryparams.TransNo, queryparams.sheet_no, queryparams.ApproveFlag, queryparams.oper_id, queryparams.beginDate
                , queryparams.endDate, queryparams.Size, queryparams.Index
                , request.BranchNo, queryparams.branch_no, queryparams.d_branch_no, queryparams.DataGrantBranch);

                    // Success is set only after Fetch returns, so an empty list still counts as
                    // success.
                    json.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // On failure this method puts the text in json.Data.Message rather than
                // json.Message, so clients must read the field this method fills.
                json.Code = Codes.FAILED;
                GLog.WriteLog("SelectPmSheet #1:" + ex.ToString());
                json.Data.Message = ex.Message;
            }

            // Serializes the whole Response, Code and Data included, as UTF-8 JSON. ToArray holds
            // exactly stream.Length bytes, so the decode covers the full payload. The same pattern
            // ends every request method.
            DataContractJsonSerializer js = new DataContractJsonSerializer(json.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                js.WriteObject(stream, json);
                stream.Flush();
                return Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);
            }
        }

        //根据单号查询批拨单明细信息
        public string SelectPmSheetSingle<T>(T request) where T : Request<PmSheetSelRequestSingle>
        {
            Response<PmSheetSelResponseSingle> json = new Response<PmSheetSelResponseSingle>();
            json.Data = new PmSheetSelResponseSingle();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog(" SelectPmSheetSingle:" + request.Data.branch_no + ";" + request.Data.sheet_no);
            }
            try
            {
                using (Database db = Common.AppContext.GetConnect())
                {
                    // If branch_no or sheet_no is empty, no query runs and no Code is assigned, so
                    // the response carries Code's default value and a null master and detail. A
                    // null value for either throws here and is reported as FAILED.
                    if (request.Data.branch_no.Length > 0 && request.Data.sheet_no.Length > 0)
                    {
                        // The first two characters of the sheet number become the transaction
                        // type, for example "AB0001" gives "AB". A sheet number shorter than two
                        // characters throws ArgumentOutOfRangeException, which the catch below
                        // reports as FAILED.
                        string trans_no = request.Data.sheet_no.Substring(0, 2);
                        // isIntroduce is passed unchanged as the third argument of the detail
                        // procedure.
                        string isReadDb = request.Data.isIntroduce;

                        //查询主表信息
                        db.EnableAutoSelect = false;
                        json.Data.master = db.Fetch<items_talrorex.t_pm_sheet_master>("exec pr_ipad_pos_sheet_selectmaster @0,@1", trans_no, request.Data.sheet_no);
                        //查询子表信息
                        db.EnableAutoSelect = false;
                        // Master and detail are two separate reads with no transaction around
                        // them.
                        json.Data.detail = db.Fetch<items_talrorex.t_pm_sheet_detail>("exec pr_ipad_pos_sheet_selectdetail @0,@1,@2", trans_no, request.Data.sheet_no, isReadDb);
                        json.Code = Codes.SUCCESS;
                    }
                }
            }
            catch (Exception ex)
            {
                json.Code = Codes.FAILED;
                GLog.WriteLog("SelectPmSheetSingle #1:" + ex.ToString());
                json.Message = ex.Message;
            }
            //用工具执行转换
            DataContractJsonSerializer js = new DataContractJsonSerializer(json.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                js.WriteObject(stream, json);
                stream.Flush();
                return Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);
            }
        }

        //审核批拨单
        public string ApprovePmSheet<T>(T request) where T : Model.Request<PmSheetApproveRequest>
        {
            Model.Response<PmSheetApproveResponse> json = new Model.Response<PmSheetApproveResponse>();
            json.Data = new PmSheetApproveResponse();
            try
            {
                using (Database db = Common.AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    // Trim throws on any null field, which lands in the catch and yields FAILED
                    // with message "审核失败".
                    string sheet_no = request.Data.sheet_no.Trim();
                    string branch_no = request.Data.master.branch_no.Trim();
                    string trans_no = request.Data.master.trans_no.Trim();
                    string oper_id = request.Data.master.oper_id.Trim();
                    //审核单据;调用存储过程
                    ProcedureResult result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_approvesheet @0,@1,@2,@3", trans_no, branch_no, sheet_no, oper_id).FirstOrDefault();
                    if (result == null)
                    {
                        throw new ApplicationException("exec pr_ipad_pos_sheet_approvesheet 返回 NULL 值");
                    }
                    else if (result.result != "Y")
                    {
                        // Throwing here sends the procedure's own reason to json.Message through
                        // the catch below, while json.Data.message gets the fixed failure text.
                        throw new ApplicationException(result.message);
                    }
                    else if (result.result == "Y")
                    {
                        //选择审核的主信息并返回
                        json.Code = Codes.SUCCESS;
                        // After a successful approval the master row is read again, so the client
                        // receives it as the procedure left it.
                        json.Data.master = db.Fetch<items_talrorex.t_pm_sheet_master>("exec pr_ipad_pos_sheet_selectmaster @0,@1", trans_no, request.Data.sheet_no);
                        json.Data.message = result.message;
                    }
                }
            }
            catch (Exception ex)
            {
                json.Code = Codes.FAILED;
                GLog.WriteLog("ApprovePmSheet #1:" + ex.ToString());
                json.Data.message = "审核失败";
                json.Message = ex.Message;
            }

            DataContractJsonSerializer js = new DataContractJsonSerializer(json.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                js.WriteObject(stream, json);
                stream.Flush();
                return Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);
            }
        }

        //查询分公司信息
        public DataTable GetBranchInfo(string branch_no, Database db)
        {
            // The branch number is passed as a parameter, not concatenated into the SQL. The table
            // holds every column of the matching rows and is empty when the branch is unknown.
            string sql = " select * from t_bd_branch_info where branch_no = @0 ";
            DataTable dt = db.FillDataTable(sql, branch_no);
            return dt;
        }
        //保存批拨单GUID
        public void InsertGuid(string iPadUid, string sheet_no, Database db)
        {
            // A null GUID is rejected before any SQL runs, but an empty string is still accepted.
            if (iPadUid == null)
            {
                throw new Exception("异常标识GUID不能为空!");
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_ipad_pos_sheet(iPadUid,sheet_no) ");
            strSql.Append(" values(@0,@1)");

            // The statement runs on the connection the caller passes in, so it takes part in
            // whatever transaction the caller has open.
            db.Execute(strSql.ToString(), iPadUid, sheet_no);
        }

        #region

        /// <summary>
        /// Null and DBNull both give an empty string. Any other value is converted and trimmed, so
        /// " A01 " gives "A01".
        /// </summary>
        public static string TryStr(object obj)
        {
            return TryStr(obj, string.Empty);
        }

        public static string TryStr(object obj, string defstr)
        {
            if (object.Equals(obj, DBNull.Value) || obj == null) { return defstr; }
            return obj.ToString().Trim();
        }
        public static int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }

        /// <summary>
        /// Null, DBNull and the empty string yield defInt. The yuan and dollar signs are stripped
        /// first, so "￥12" gives 12. Text that int.TryParse rejects, including values outside the
        /// int range, also yields defInt.
        /// </summary>
        public static int TryInt(object obj, int defInt)
        {
            int res = 0;
            if (obj == null || object.Equals(obj, DBNull.Value) || object.Equals(obj, string.Empty)) { return defInt; }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            // int.TryParse rejects a decimal point, so text with one is parsed as a float and cut
            // to its whole part: "3.7" gives 3. Text such as "1.2.3" fails both parses and gives
            // defInt.
            if (obj.ToString().Contains("."))
            {
                float f;
                obj = float.TryParse(obj.ToString(), out f) ? (int)f : obj;
            }
            if (int.TryParse(obj.ToString(), out res)) { return res; } else { return defInt; }
        }
        /// <summary>
        /// Uses the same cleaning as TryInt, but decimal.TryParse keeps the fraction: "$1.50" gives
        /// 1.50, and unparseable text gives defDec. Parsing follows the current culture's number
        /// format.
        /// </summary>
        public static decimal TryDec(object obj, decimal defDec)
        {
            decimal res = 0;
            if (obj == null || object.Equals(obj, DBNull.Value) || object.Equals(obj, string.Empty)) { return defDec; }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            if (decimal.TryParse(obj.ToString(), out res)) { return res; } else { return defDec; }
        }
        #endregion

        /// <summary>
        /// 终止批拨单
        /// </summary>
        public string StopPmSheet<T>(T request) where T : Request<PmSheetDelRequest>
        {
            Response<PmSheetDelResponse> json = new Response<PmSheetDelResponse>();
            json.Data = new PmSheetDelResponse();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        string sheet_no = request.Data.sheet_no;
                        // Takes the same two-character transaction prefix as SelectPmSheetSingle.
                        // A shorter sheet number throws into the inner catch.
                        string trans_no = sheet_no.Substring(0, 2);
                        string oper_id = request.Data.oper_id.ToString();

                        //执行调用终止存储过程
                        db.EnableAutoSelect = false;
                        // Works like the approval call: a single ProcedureResult row whose result
                        // "Y" means the sheet was stopped, and whose message is returned either
                        // way.
                        ProcedureResult result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_stopsheet @0,@1,@2", trans_no, sheet_no, oper_id).FirstOrDefault();
                        if (result == null)
                        {
                            throw new ApplicationException("exec pr_ipad_pos_sheet_stopsheet 返回 NULL 值");
                        }
                        else if (result.result != "Y")
                        {
                            // The procedure's reason reaches the client as json.Message, prefixed
                            // with "终止失败:" by the inner catch.
                            throw new ApplicationException(result.message);
                        }
                        else if (result.result == "Y")
                        {
                            json.Code = Codes.SUCCESS;
                            json.Data.message = result.message;
                        }
                    }
                    catch (Exception ex)
                    {
                        //回滚事务
                        db.AbortTransaction();
                        GLog.WriteLog("StopPmSheet #1:" + ex.ToString());
                        json.Code = Codes.FAILED;
                        json.Message = "终止失败:" + ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {

                // Only failures outside the inner block reach this catch, such as opening the
                // connection. It writes to json.Data.message and does not log.
                json.Code = Codes.FAILED;
                json.Data.message = ex.Message;
            }

            DataContractJsonSerializer js = new DataContractJsonSerializer(json.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                js.WriteObject(stream, json);
                stream.Flush();
                return Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);
            }
        }
        #endregion
    }
}
