/*
 * Serves count-sheet requests by calling stored procedures through a PetaPoco Database and
 * returning every outcome, success or failure, as a UTF-8 JSON string of a Response<T>. Each
 * request method opens its own connection, maps request fields to positional procedure parameters
 * and, for writes, checks a ProcedureResult whose result must be "Y" before reading the affected
 * sheet back. Any exception becomes Codes.FAILED plus a GLog entry. The new-sheet save paths get a
 * fresh number from GetSheetNo and record it with the client's iPadUid through InsertGuid before
 * the save procedure runs. The fields _sheetNo, _Branchno and _sheetState are written during a
 * save and read later in the same call; they stay on the instance afterwards.
 */
using Server.Common;
using Server.Model;
using Server.PetaPoco;
using System;
using System.Linq;
using System.Text;

namespace Server.BLL
{
    /// <summary>
    /// 盘点单业务处理类
    /// </summary>
    public class PdSheet
    {
        /// <summary>
        /// 保存盘点单
        /// </summary>
        public string SavePdSheet<T>(T request) where T : Request<PdSheetSaveRequest>
        {

            // Creates a count-sheet header: gets a new "PD" number, logs it against the iPadUid,
            // runs the save procedure, then reads the stored header back into
            // response.Data.master. Data is allocated up front so the catch block and the
            // serializer always have an object to fill.
            Response<PdSheetSaveResponse> response = new Response<PdSheetSaveResponse>();

            response.Data = new PdSheetSaveResponse();

            try
            {
                // The using block disposes the connection on both the success and the exception
                // path; the JSON is built after the block closes.
                using (Database db = AppContext.GetConnect())
                {
                    // Fixed transaction code for this sheet type; it is passed to the numbering
                    // call and again as the type argument of the read-back query.
                    string transNo = "PD";

                    GetSheetNo getSheet = new GetSheetNo();
                    // A null or empty number stops the save before anything is inserted, so no log
                    // row or header is written without a sheet number.
                    string sheet = getSheet.GetNewSheetNo(transNo, request.BranchNo, db);
                    if (string.IsNullOrEmpty(sheet))
                    {
                        throw (new Exception("单号获取失败！"));
                    }

                    // Stored on the instance because the save and read-back procedures below take
                    // it from this._sheetNo rather than from the local.
                    _sheetNo = sheet;
                    //获取单号，插入唯一标识和单号到ipad日志

                    InsertGuid(request.Data.iPadUid, _sheetNo, db);

                    // Trim throws NullReferenceException on a null branch_no, which lands in the
                    // catch as a failed save.
                    _Branchno = request.Data.master.branch_no.Trim();

                    var branchNo = request.BranchNo;
                    // Turning off auto-select stops PetaPoco from prefixing the SQL with a
                    // generated SELECT, so the "exec ..." text is sent as written.
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Arguments bind by position (@0..@6): the new sheet number, then the master's
                    // date, range, branch, check class, operator and memo. Only the first returned
                    // row is used.
                    var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_savepdsheet @0,@1,@2,@3,@4,@5,@6",
                        this._sheetNo,
                        request.Data.master.oper_date,
                        request.Data.master.oper_range,
                        request.Data.master.branch_no,
                        request.Data.master.check_cls,
                        request.Data.master.oper_id,
                        request.Data.master.memo
                        ).FirstOrDefault();
                    // The transaction is committed before the result is inspected, so whatever the
                    // procedure did stays committed even when it reports a non-"Y" result.
                    db.CompleteTransaction();

                    // No row from the procedure counts as a failure, with a message naming the
                    // procedure.
                    if (result == null)
                    {
                        throw new ApplicationException("exec pr_ipad_pos_sheet_savepdsheet 返回 NULL 值");
                    }
                    // Any result other than "Y" carries the procedure's own message to the client
                    // through the catch block, which copies ex.Message into response.Message.
                    if (result.result != "Y")
                    {
                        throw new ApplicationException(result.message);
                    }
                    if (result.result == "Y")
                    {
                        response.Code = Codes.SUCCESS;

                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // Reads the saved header back; the three 1s fill the positions that
                        // SelectPdSheet uses for page size, page index and approve flag, and
                        // branchNo is the request-level BranchNo, not the trimmed master branch.
                        response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdsheet @0,@1,@2,@3,@4,@5",
                            this._sheetNo,
                            transNo,
                            1,
                            1,
                            1,
                            branchNo
                            ).FirstOrDefault();
                        db.CompleteTransaction();
                        response.Data.message = result.message;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack included, goes to the log; the client only gets
                // ex.Message.
                GLog.WriteLog("SavePdSheet #1:" + ex.ToString());
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
            }
            // Serialization sits outside the try, so a JSON string is returned whether the code is
            // SUCCESS or FAILED.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // The serializer is built from the runtime type so the concrete
                // Response<PdSheetSaveResponse> data contract is written.
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                // Decodes the written bytes as UTF-8; for example a 200-byte stream yields the
                // string for bytes 0 through 199.
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 查询盘点单
        /// </summary>
        public string SelectPdSheet<T>(T request) where T : Request<PdSheetSelRequest>
        {
            // Pages through count-sheet headers for the caller's branch and picks the query
            // procedure from type_id.
            Response<PdSheetSelResponse> response = new Response<PdSheetSelResponse>();
            response.Data = new PdSheetSelResponse();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // The query entity only gathers trans_no, Index and Size from the request; its
                    // values are passed straight to the procedure.
                    DoSheetQueryParamsEntity queryParams = new DoSheetQueryParamsEntity();
                    queryParams.TransNo = request.Data.trans_no;
                    queryParams.Index = request.Data.Index;
                    queryParams.Size = request.Data.Size;
                    // The literal "%" goes in as the sheet-number argument instead of a specific
                    // number.
                    string sheetNo = "%";
                    var approveflag = request.Data.approveflag;

                    var branchNo = request.BranchNo;
                    var typeId = request.Data.type_id;
                    // Only the type codes "L", "P" and "D" go to the report procedure, which takes
                    // type_id as a seventh argument; any other value, null included, uses the
                    // standard list procedure.
                    if (typeId == "L" || typeId == "P" || typeId == "D")
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // Both branches bind Size before Index, so the procedures receive page
                        // size at @2 and page index at @3.
                        response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdsheet_report @0,@1,@2,@3,@4,@5,@6",
                        sheetNo, queryParams.TransNo, queryParams.Size, queryParams.Index, approveflag, branchNo, typeId);
                        db.CompleteTransaction();
                    }
                    else
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdsheet @0,@1,@2,@3,@4,@5",
                        sheetNo, queryParams.TransNo, queryParams.Size, queryParams.Index, approveflag, branchNo);
                        db.CompleteTransaction();
                    }
                    response.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // Unlike the save methods, the error text here goes into response.Data.Message
                // rather than response.Message.
                response.Code = Codes.FAILED;
                GLog.WriteLog("SelectPdSheet #1:" + ex.ToString());
                response.Data.Message = ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 查询进销存盘点单
        /// </summary>
        public string SelectCrSheet<T>(T request) where T : Request<CrSheetSelRequest>
        {
            // Lists check masters for the caller's branch, one page at a time, through a single
            // procedure with no type switch.
            Response<CrSheetSelResponse> response = new Response<CrSheetSelResponse>();
            response.Data = new CrSheetSelResponse();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    DoSheetQueryParamsEntity queryParams = new DoSheetQueryParamsEntity();
                    queryParams.TransNo = request.Data.trans_no;
                    queryParams.Index = request.Data.Index;
                    queryParams.Size = request.Data.Size;
                    string sheetNo = "%";

                    // The request branch is trimmed here; a null BranchNo throws and the call
                    // returns FAILED.
                    string branchNo = request.BranchNo.Trim();

                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Arguments bind as sheet pattern "%", trans_no, Size, Index and the trimmed
                    // branch, in that order.
                    response.Data.master = db.Fetch<t_im_check_master>("exec pr_ipad_pos_sheet_selectcrsheet @0,@1,@2,@3,@4",
                        sheetNo, queryParams.TransNo, queryParams.Size, queryParams.Index, branchNo);
                    db.CompleteTransaction();
                    response.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                GLog.WriteLog("SelectCrSheet #1:" + ex.ToString());
                response.Data.Message = ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 查询进销存单明细
        /// </summary>
        public string SelectCrSheetSingle<T>(T request) where T : Request<CrSheetSelRequestSingle>
        {
            // Returns one check sheet with its master row and all its detail rows.
            Response<CrSheetSelResponseSingle> response = new Response<CrSheetSelResponseSingle>();
            response.Data = new CrSheetSelResponseSingle();

            // The requested sheet number is logged only when the application runs in debug mode.
            if (AppContext.IsDebug) { GLog.WriteLog(" SelectCrSheetSingle:" + request.Data.sheet_no); }
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // An empty or null sheet number is rejected before any query runs.
                    if (string.IsNullOrEmpty(request.Data.sheet_no))
                    {
                        throw new Exception("单号传递为空！");
                    }
                    // The first two characters of the sheet number are its type prefix, e.g.
                    // "CR00012" gives "CR"; a one-character number makes Substring throw and the
                    // call fails.
                    string transNo = request.Data.sheet_no.Substring(0, 2);
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Master and detail are read inside one transaction, so both come from the
                    // same transactional context.
                    response.Data.master = db.Fetch<t_im_check_master>("exec pr_ipad_pos_sheet_selectcrmaster @0",
                        request.Data.sheet_no).FirstOrDefault();
                    db.EnableAutoSelect = false;
                    // All detail rows are kept as a list, while only the first master row is used.
                    response.Data.detail = db.Fetch<t_im_check_detail>("exec pr_ipad_pos_sheet_selectcrdetail @0",
                        request.Data.sheet_no);
                    db.CompleteTransaction();
                    response.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // Only the code is set on failure here; the exception text is written to the log
                // but not to the response.
                response.Code = Codes.FAILED;
                GLog.WriteLog("SelectCrSheetSingle #1:" + ex.ToString());
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 保存进销存盘点单
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public string SaveCrSheet<T>(T request) where T : Request<CrSheetSaveRequest>
        {
            // Saves a check sheet by staging its master and detail rows in temp tables and then
            // letting a procedure apply them; an empty sheet_no means create, otherwise modify.
            Response<CrSheetSaveResponse> response = new Response<CrSheetSaveResponse>();
            response.Data = new CrSheetSaveResponse();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // The sheet state is decided solely by whether request.Data.sheet_no is
                    // present.
                    if (string.IsNullOrEmpty(request.Data.sheet_no))
                    {
                        _sheetState = SheetState.New;
                    }
                    else
                    {
                        _sheetNo = request.Data.sheet_no;
                        _sheetState = SheetState.Mdi;
                    }

                    // New sheets get a number from the master's trans_no and the request branch,
                    // then have that number logged against the iPadUid, as in SavePdSheet.
                    if (_sheetState == SheetState.New)
                    {
                        GetSheetNo getSheet = new GetSheetNo();
                        var sheet = getSheet.GetNewSheetNo(request.Data.master.trans_no, request.BranchNo, db);
                        if (string.IsNullOrEmpty(sheet))
                        {
                            throw (new Exception("单号获取失败！"));
                        }
                        _sheetNo = sheet;

                        //获取单号，插入唯一标识和单号到ipad日志

                        InsertGuid(request.Data.iPadUid, _sheetNo, db);

                        _Branchno = request.Data.master.branch_no.Trim();
                    }
                    else if (_sheetState == SheetState.Mdi)
                    {
                        // When modifying, the number used from here on is the master's trimmed
                        // sheet_no, which replaces the request-level value assigned just above.
                        _sheetNo = request.Data.master.sheet_no.Trim();
                    }
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Branch is reassigned for both the new and the modify paths because the
                    // temp-data delete below filters on it.
                    _Branchno = request.Data.master.branch_no.Trim();
                    // Staged rows for this sheet are removed first so that re-saving the same
                    // number does not leave older rows next to the new ones.
                    Sheet_temp_data.delete_temp_check_master_data(db, this._Branchno, this._sheetNo);

                    Sheet_temp_data.delete_temp_check_detail_data(db, this._sheetNo);

                    // Master and detail rows are staged under this._sheetNo, so a new sheet's rows
                    // carry the number obtained above rather than anything the client sent.
                    Sheet_temp_data.insert_temp_check_master_data(db, request.Data.master, this._sheetNo);
                    Sheet_temp_data.insert_temp_check_detail_data(db, request.Data.detail, this._sheetNo);
                    db.CompleteTransaction();
                    // The save procedure receives the trimmed trans_no; a null value throws here,
                    // after the staging transaction has already committed.
                    string transNo = request.Data.master.trans_no.Trim();
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Staging and the procedure run in two separate transactions; the procedure is
                    // expected to read the rows staged under this._sheetNo.
                    var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_savecrsheet @0,@1", this._sheetNo, transNo).FirstOrDefault();
                    db.CompleteTransaction();

                    if (result == null)
                    {
                        throw new ApplicationException("exec pr_ipad_pos_sheet_savecrsheet 返回 NULL 值");
                    }
                    if (result.result != "Y")
                    {
                        throw new ApplicationException(result.message);
                    }
                    if (result.result == "Y")
                    {
                        response.Code = Codes.SUCCESS;
                        db.EnableAutoSelect = false;
                        // The read-back runs outside any explicit transaction and returns the
                        // stored master for the saved number.
                        response.Data.master = db.Fetch<Server.Model.t_im_check_master>("exec pr_ipad_pos_sheet_selectcrmaster @0", this._sheetNo).FirstOrDefault();
                        response.Data.message = result.message;
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                GLog.WriteLog("SaveCrSheet #1:" + ex.ToString());
                response.Message = ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 删除进销存盘点单(master和detail表)
        /// </summary>
        public string DelCrSheet<T>(T request) where T : Request<CrSheetDelRequest>
        {
            // Deletes a check sheet's master and detail rows through one procedure keyed by type
            // prefix and sheet number.
            Response<CrSheetDelResponse> response = new Response<CrSheetDelResponse>();
            response.Data = new CrSheetDelResponse();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // The inner try logs procedure and parsing errors and prefixes the returned
                    // message; the outer catch only handles errors outside it, such as a failed
                    // connection, and does not log.
                    try
                    {
                        string sheetNo = request.Data.sheet_no;
                        // The type prefix is the first two characters, e.g. "CR0005" gives "CR"; a
                        // null or short number throws and is handled by the inner catch.
                        string transNo = sheetNo.Substring(0, 2);

                        db.EnableAutoSelect = false;
                        // The prefix goes first and the full number second, which is the reverse
                        // of the order used by the save procedure.
                        var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_deletecrsheet @0,@1", transNo, sheetNo).FirstOrDefault();
                        if (result == null)
                        {
                            throw new ApplicationException("exec pr_ipad_pos_sheet_deletecrsheet 返回 NULL 值");
                        }
                        if (result.result != "Y")
                        {
                            throw new ApplicationException(result.message);
                        }
                        if (result.result == "Y")
                        {

                            response.Code = Codes.SUCCESS;
                            response.Data.result = result.result;
                            response.Data.message = result.message;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Aborting before logging means failures reach the log and the response
                        // after the abort call.
                        db.AbortTransaction();

                        GLog.WriteLog("DelCrSheet #1:" + ex.ToString());
                        response.Code = Codes.FAILED;
                        response.Message = "删除失败:" + ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here put the text in response.Data.message without a prefix, while
                // inner failures use response.Message with "删除失败:".
                response.Code = Codes.FAILED;
                response.Data.message = ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }


        /// <summary>
        /// 保存盘点单
        /// </summary>
        public string SavePdSheetDetail<T>(T request) where T : Request<PdSheetSaveRequestSingle>
        {
            // Writes one procedure call per detail line of an existing sheet, all inside one
            // transaction, then reads the header back.
            Response<PdSheetSaveResponseSingle> response = new Response<PdSheetSaveResponseSingle>();

            response.Data = new PdSheetSaveResponseSingle();

            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // The transaction is opened before the sheet and operator fields are trimmed,
                    // so a null field throws with the transaction already open.
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    string sheetNo = request.Data.master.sheet_no.Trim();
                    string operId = request.Data.master.oper_id.Trim();
                    string itemNo = string.Empty;

                    string branchNo = string.Empty;
                    string processStatus = string.Empty;
                    bool isBreakFlag = true;
                    var BranchNo = request.BranchNo;
                    // Detail lines are processed in request order; the loop stops at the first
                    // line whose result is not "Y".
                    foreach (var item in request.Data.detail)
                    {
                        itemNo = item.item_no;
                        branchNo = item.branch_no;
                        processStatus = item.process_status;
                        // Each line sends the sheet number, the line's branch, item number,
                        // process status and the master's operator.
                        var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_savePdsheetdetail @0,@1,@2,@3,@4", sheetNo, branchNo, itemNo, processStatus, operId).FirstOrDefault();
                        // A failing line aborts the whole transaction, so lines saved earlier in
                        // the loop are rolled back too, and its message is returned with "保存失败:"
                        // in front.
                        if (result.result != "Y")
                        {
                            isBreakFlag = false;
                            db.AbortTransaction();
                            throw new ApplicationException(result.message);
                        }
                    }
                    // Commits only when every detail line returned "Y".
                    db.CompleteTransaction();
                    // The prefix from the sheet number is the type argument for the header query,
                    // e.g. "PD0010" gives "PD".
                    var transNo = sheetNo.Substring(0, 2).Trim();

                    if (isBreakFlag)
                    {
                        //序列化返回前端
                        response.Code = Codes.SUCCESS;

                        // Reads the header back with the same 1, 1, 1 arguments as SavePdSheet and
                        // the request-level BranchNo.
                        response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdsheet @0,@1,@2,@3,@4,@5",
                                sheetNo,
                                transNo,
                                1,
                                1,
                                1,
                                BranchNo
                                ).FirstOrDefault();

                        response.Data.result = "Y";
                        response.Message = "单据[" + sheetNo + "]保存成功!";
                    }
                    else
                    {
                        response.Code = Codes.FAILED;
                        response.Data.result = "N";
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                GLog.WriteLog("SavePdSheetDetail #1:" + ex.ToString());
                response.Data.result = "N";
                response.Message = "保存失败:" + ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 盘点单审核
        /// </summary>
        public string ApprovePdSheet<T>(T request) where T : Request<PdSheetApproveRequest>
        {
            // Approves a count sheet through a procedure, then returns its refreshed header.
            Response<PdSheetApproveResponse> response = new Response<PdSheetApproveResponse>();

            response.Data = new PdSheetApproveResponse();

            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    string sheetNo = request.Data.sheet_no.Trim();
                    // Prefix and number are both taken from request.Data.sheet_no; the prefix is
                    // trimmed after it is cut, so "P 123" would give "P".
                    string transNo = request.Data.sheet_no.Substring(0, 2).Trim();
                    string operId = request.Data.master.oper_id.Trim();
                    var BranchNo = request.BranchNo;
                    // Arguments bind as type prefix, trimmed sheet number and trimmed operator id,
                    // with no explicit transaction around the call.
                    var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_approvePdsheet @0,@1,@2", transNo, sheetNo, operId).FirstOrDefault();

                    if (result == null)
                    {
                        throw new ApplicationException("exec pr_ipad_pos_sheet_approvePdsheet 返回 NULL 值");
                    }
                    if (result.result != "Y")
                    {
                        throw new ApplicationException(result.message);
                    }
                    if (result.result == "Y")
                    {
                        //序列化返回前端
                        response.Code = Codes.SUCCESS;

                        // Reads the approved header back using the same positional arguments as
                        // the other read-backs; a missing row leaves master null while the code
                        // stays SUCCESS.
                        response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdsheet @0,@1,@2,@3,@4,@5",
                            sheetNo,
                            transNo,
                            1,
                            1,
                            1,
                            BranchNo
                            ).FirstOrDefault();
                        response.Data.result = "Y";
                        response.Message = result.message;
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                GLog.WriteLog("ApprovePdSheet #1:" + ex.ToString());
                response.Message = "审核失败:" + ex.Message;
                response.Data.result = "N";
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }
        /// <summary>
        /// 查询盘点汇总信息
        /// </summary>
        public string SelectPdSheetSingle<T>(T request) where T : Request<PdSheetSelRequestSingle>
        {
            // Builds the count summary for one sheet and then returns its master row and summary
            // rows.
            Response<PdSheetSelResponseSingle> response = new Response<PdSheetSelResponseSingle>();
            response.Data = new PdSheetSelResponseSingle();

            if (AppContext.IsDebug) { GLog.WriteLog(" SelectPdSheetSingle:" + request.Data.sheet_no); }
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    if (string.IsNullOrEmpty(request.Data.sheet_no))
                    {
                        throw new Exception("单号传递为空！");
                    }

                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // The summary procedure runs and commits first; its ProcedureResult decides
                    // whether the master and summary rows are read at all.
                    var result = db.Fetch<ProcedureResult>("exec pr_ipad_pos_sheet_selectpdsum @0", request.Data.sheet_no).FirstOrDefault();
                    db.CompleteTransaction();


                    // SUCCESS is set before the result is checked, but a null or non-"Y" result
                    // throws and the catch overwrites it with FAILED.
                    response.Code = Codes.SUCCESS;
                    if (result == null)
                    {
                        throw new ApplicationException("exec pr_ipad_pos_sheet_selectpdsum 返回 NULL 值");
                    }
                    if (result.result != "Y")
                    {
                        throw new ApplicationException(result.message);
                    }

                    // The type prefix is computed here, after the summary has already run.
                    string transNo = request.Data.sheet_no.Substring(0, 2);
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // The master and the summary rows are read in separate transactions, each
                    // committed right after its query.
                    response.Data.master = db.Fetch<t_im_check_init>("exec pr_ipad_pos_sheet_selectpdmaster @0",
                        request.Data.sheet_no).FirstOrDefault();
                    db.CompleteTransaction();
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // The summary rows come back as a list of t_im_check_sum.
                    response.Data.detail = db.Fetch<t_im_check_sum>("exec pr_ipad_pos_sheet_selectpddetail @0",
                        request.Data.sheet_no);
                    db.CompleteTransaction();
                    response.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                GLog.WriteLog("SelectPdSheetSingle #1:" + ex.ToString());
                response.Message = ex.Message;
            }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(response.GetType());
                serializer.WriteObject(ms, response);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// SHEET状态
        /// </summary>
        public enum SheetState
        {
            /// <summary>新单</summary>
            New = 0,
            /// <summary>修改</summary>
            Mdi = 1,
            /// <summary>审核</summary>
            Approve = 2,
            /// <summary>删除</summary>
            Del = 3
        }


        #region protected field

        /// <summary>sheet_no</summary>
        protected string _sheetNo = string.Empty;

        /// <summary>
        /// Branch of the sheet being saved, taken trimmed from the request master; SaveCrSheet
        /// reads it when clearing staged master rows.
        /// </summary>
        protected string _Branchno = string.Empty;

        /// <summary>SHEET状态</summary>
        protected SheetState _sheetState;

        #endregion

        /// <summary>
        /// 插入iPad异常数据
        /// </summary>
        /// <param name="iPadUid">iPadUid标识</param>
        /// <param name="sheet_no">单号</param>
        /// <param name="db">数据库实例</param>
        public void InsertGuid(string iPadUid, string sheet_no, Database db)
        {
            // Only null is rejected; an empty iPadUid is still inserted.
            if (iPadUid == null)
            {
                throw new Exception("异常标识GUID不能为空!");
            }
            StringBuilder strSql = new StringBuilder();
            // One row links the client's iPadUid to the sheet number, with both values bound as @0
            // and @1 rather than concatenated into the SQL.
            strSql.Append("insert into t_ipad_pos_sheet(iPadUid,sheet_no) ");

            strSql.Append(" values(@0,@1)");

            db.Execute(strSql.ToString(),
                    iPadUid,
                    sheet_no);

        }
    }
}
