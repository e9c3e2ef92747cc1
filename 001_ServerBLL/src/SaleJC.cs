/*
 * Backs a POS deposit-and-pickup flow, where goods from a sale are left at the store and collected
 * later. Two read methods call stored procedures keyed by branch and flow number. Two write
 * methods, in one transaction, insert rows into t_rm_saleflow_jc and adjust jc_qty on
 * t_rm_saleflow, and can also post an inventory ledger sheet (a header, detail rows, then an
 * approval flag). Every public endpoint returns a Response envelope as a JSON string. GetSheetNo
 * issues sheet numbers from the per-branch counter in t_sys_sheetno_flow, and each SQL builder's
 * placeholders @0..@n must match, by position, the object array from its paired parameter method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Server.Model;
using Server.PetaPoco;
using Server.Common;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Server.BLL
{
    /// <summary>
    /// 寄存相关
    /// </summary>
    [Serializable]
    [DataContract]
    public class SaleJC
    {
        /// <summary>
        /// 线程锁对象
        /// </summary>
        private static readonly object LOCKTEMPSHEETNO = new Object();

        /// <summary>
        /// 线程锁对象
        /// </summary>
        private static readonly object LOCKSHEETNO = new Object();

        /// <summary>
        /// 线程锁对象 - 在POS中生成单号
        /// </summary>
        private static readonly object LOCKSALESHEETNO = new Object();
        /// <summary>
        /// 获得可寄存商品数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public string GetSaleFlowJcData<T>(T request)
            where T : Request<BillInfoRequest>
        {
            // Data stays null when parameters are rejected or the query fails, so clients must
            // check Code before reading Data.
            Response<List<SaleFlowJcDataResponse>> result = new Response<List<SaleFlowJcDataResponse>>();
            if (AppContext.IsDebug)
                GLog.WriteLog("GetSaleFlowJcData:" + request.BranchNo + "," + request.Data.FlowNo);

            // Only empty strings are rejected here; null values pass this check and go on to the
            // procedure.
            if (request.BranchNo != "" && request.Data.FlowNo != "")
            {
                // The procedure takes the branch number as @0 and the flow number as @1, in the
                // same order as the Fetch arguments below.
                var sql = "exec pr_ipad_pos_saleflowjc @0,@1";
                try
                {
                    using (Database db = AppContext.GetConnect())
                    {
                        // Turning off PetaPoco's auto-select stops it from prepending a SELECT
                        // clause, which an exec statement would not accept.
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        result.Data = db.Fetch<SaleFlowJcDataResponse>(sql, request.BranchNo, request.Data.FlowNo);
                        db.CompleteTransaction();
                    }
                    // Success is set even when the procedure returns no rows, so an empty list
                    // means nothing is available, not an error.
                    result.Code = Codes.SUCCESS;
                    result.Message = "OK";
                }
                catch (Exception ex)
                {
                    result.Code = Codes.FAILED;
                    result.Message = ex.Message;
                    GLog.WriteLog("GetSaleFlowJcData:" + ex.Message);
                }
            }
            else
            {
                result.Code = Codes.FAILED;
                result.Message = "获取可寄存的商品信息参数请求格式错误!";
            }

            // Serialization runs outside the try blocks, so an error here reaches the caller
            // instead of becoming a FAILED response.
            var jSerializer = new DataContractJsonSerializer(result.GetType());
            using (var ms = new MemoryStream())
            {
                jSerializer.WriteObject(ms, result);
                ms.Flush();
                // ms.Length equals the length of the ToArray copy, so the whole JSON buffer is
                // decoded as UTF-8.
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 商品寄存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public string SaveSaleFlowJc<T>(T request)
            where T : Request<SaveSaleflowJCRequest>
        {
            // Message is not set on success here, while TakeSaleFlowJc sets "OK".
            Response<ProcedureResult> result = new Response<ProcedureResult>();
            ProcedureResult data = new ProcedureResult();
            if (AppContext.IsDebug)
                GLog.WriteLog("SaveSaleFlowJc:" + request.Data.saleflowJC + "," + request.Data.item_oo);

            // The outer catch handles failures before the transaction starts, such as GetConnect,
            // and anything thrown by AbortTransaction in the inner catch.
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        //开始事务
                        db.BeginTransaction();

                        //单号
                        bool softAddOrDel = false; //商品寄存:false 或 商品取货:true - 库存软件设置 
                        string softSheetNo = string.Empty; //设置默认值
                        // The request-level item_oo decides whether one ledger sheet is created
                        // for the whole request; each line's own item_oo decides whether it gets a
                        // detail row.
                        softAddOrDel = request.Data.item_oo;
                        // One timestamp is used for the ledger header's oper_date and work_date
                        // and is returned to the client as serVerDate.
                        DateTime serVerDate = DateTime.Now; //保证寄存表与明细表的日期时间相同 
                        //存在寄存库存软件开关灯
                        if (softAddOrDel)
                        {
                            // The sheet number is drawn on the same connection and transaction, so
                            // the counter bump in t_sys_sheetno_flow rolls back with everything
                            // else on failure.
                            softSheetNo = GetSheetNo("OO", "t_im_sheet_master", request.BranchNo, db); //台帐单号
                            ///库存软件 台帐单头表
                            string sql_im_sheet_master = GetIMSheetMasterSql();
                            // The header is written before the loop because the detail rows carry
                            // the same softSheetNo.
                            db.Execute(sql_im_sheet_master, GetIMSheetMasterParamete(request.Data.saleflowJC, softSheetNo, serVerDate, request.BranchNo));
                        }

                        //循环处理  
                        foreach (var jcModel in request.Data.saleflowJC)
                        {
                            //库存软件 台帐单明细表  
                            if (jcModel.item_oo && jcModel.item_flag != "1")
                            {
                                // This filter matches the one in GetIMSheetMasterParamete, so the
                                // header's sheet_amt equals the sum of sale_money over exactly
                                // these detail lines.
                                db.Execute(GetIMSheetDetailSql(), GetIMSheetDetailtParamete(jcModel, softSheetNo));
                            }

                            // item_flag picks the targets: "1" skips the ledger detail, "2" skips
                            // the POS tables, and any other value writes both. The update
                            // arguments jc_qty, flow_no and flow_id map to @0, @1 and @2.
                            if (jcModel.item_flag != "2")
                            {
                                //POS软件 寄存取货表
                                db.Execute(GetInsetJcSql(), GetInsetJcParamete(jcModel));
                                //POS软件 修改销售流水寄存状态及数量 - 寄存取货 减去对应数量
                                db.Execute(UpdateSaleflowSql(jcModel), jcModel.jc_qty, jcModel.flow_no, jcModel.flow_id);
                            }
                        }

                        // The header was inserted with approve_flag '0' and is flipped to '1' only
                        // after all detail rows are written.
                        if (softAddOrDel)
                        {
                            //更新台账标志
                            string sql_update_sheet_master = "update t_im_sheet_master set approve_flag ='1' where sheet_no = @0";
                            db.Execute(sql_update_sheet_master, softSheetNo);
                        }
                        //完成事务
                        db.CompleteTransaction();
                        // The response carries the shared timestamp so the client can match it to
                        // the stored rows.
                        data.result = "Y";
                        data.message = "寄存商品成功！";
                        data.serVerDate = serVerDate;
                        result.Data = data;
                        result.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        //发生异常，中断事务
                        db.AbortTransaction();
                        // After the abort none of the inserts, updates or the counter change
                        // persist, and Data stays null.
                        result.Code = Codes.FAILED;
                        result.Message = ex.Message;
                        GLog.WriteLog("SaveSaleFlowJc:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                result.Code = Codes.FAILED;
                result.Message = ex.Message;
                GLog.WriteLog("SaveSaleFlowJc:" + ex.Message);
            }

            var jSerializer = new DataContractJsonSerializer(result.GetType());
            using (var ms = new MemoryStream())
            {
                jSerializer.WriteObject(ms, result);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 获得要取货的商品信息- 寄存取货用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public string GetTakeSaleFlowJCData<T>(T request)
            where T : Request<BillInfoRequest>
        {
            // Same flow as GetSaleFlowJcData, but it calls the _get procedure for goods already
            // deposited, and Message is left unset on success.
            Response<List<SaleFlowJcDataResponse>> result = new Response<List<SaleFlowJcDataResponse>>();
            if (AppContext.IsDebug)
                GLog.WriteLog("GetTakeSaleFlowJCData:" + request.BranchNo + "," + request.Data.FlowNo);

            if (request.BranchNo != "" && request.Data.FlowNo != "")
            {
                var sql = "exec pr_ipad_pos_saleflowjc_get @0,@1";
                try
                {
                    using (Database db = AppContext.GetConnect())
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        result.Data = db.Fetch<SaleFlowJcDataResponse>(sql, request.BranchNo, request.Data.FlowNo);
                        db.CompleteTransaction();
                    }
                    result.Code = Codes.SUCCESS;
                }
                catch (Exception ex)
                {
                    result.Code = Codes.FAILED;
                    result.Message = ex.Message;
                    GLog.WriteLog("GetTakeSaleFlowJCData:" + ex.Message);
                }
            }
            else
            {
                result.Code = Codes.FAILED;
                result.Message = "获取已寄存的商品信息参数请求格式错误!";
            }

            var jSerializer = new DataContractJsonSerializer(result.GetType());
            using (var ms = new MemoryStream())
            {
                jSerializer.WriteObject(ms, result);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 商品取货
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public string TakeSaleFlowJc<T>(T request)
            where T : Request<SaveSaleflowJCRequest>
        {
            // Apart from messages, this body does the same work as SaveSaleFlowJc. Whether
            // quantities are added or subtracted is decided per line by sell_way in
            // UpdateSaleflowSql, not by which method is called.
            Response<ProcedureResult> result = new Response<ProcedureResult>();
            ProcedureResult data = new ProcedureResult();
            if (AppContext.IsDebug)
                GLog.WriteLog("TakeSaleFlowJc:" + request.Data.saleflowJC + "," + request.Data.item_oo);

            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // An empty saleflowJC list makes the [0] index below throw, so the transaction
                    // is aborted and FAILED is returned.
                    try
                    {
                        //开始事务
                        db.BeginTransaction();
                        //单号
                        string salesNo = request.Data.saleflowJC[0].flow_no;
                        bool softAddOrDel = false; //商品寄存:false 或 商品取货:true - 库存软件设置  
                        softAddOrDel = request.Data.item_oo;
                        string softSheetNo = string.Empty; //设置默认值
                        string sql_im_sheet_master = string.Empty;
                        DateTime serVerDate = DateTime.Now; //保证寄存表与明细表的日期时间相同  

                        // As in SaveSaleFlowJc, the ledger header and sheet number exist only when
                        // the request-level item_oo is true.
                        if (softAddOrDel)
                        {
                            softSheetNo = GetSheetNo("OO", "t_im_sheet_master", request.BranchNo, db);
                            ///库存软件 台帐单头表
                            sql_im_sheet_master = GetIMSheetMasterSql();
                            db.Execute(sql_im_sheet_master, GetIMSheetMasterParamete(request.Data.saleflowJC, softSheetNo, serVerDate, request.BranchNo));
                        }

                        //循环处理  
                        foreach (var jcModel in request.Data.saleflowJC)
                        {
                            //库存软件 台帐单明细表  
                            if (jcModel.item_oo && jcModel.item_flag != "1")
                            {
                                // Same per-line ledger filter as SaveSaleFlowJc, kept consistent
                                // with the header total.
                                db.Execute(GetIMSheetDetailSql(), GetIMSheetDetailtParamete(jcModel, softSheetNo));
                            }


                            // Lines with item_flag "2" touch only the ledger; the rest record a
                            // t_rm_saleflow_jc row and adjust the sale line's jc_qty.
                            if (jcModel.item_flag != "2")
                            {
                                //POS软件 寄存取货表
                                db.Execute(GetInsetJcSql(), GetInsetJcParamete(jcModel));
                                //POS软件 修改销售流水寄存状态及数量 - 寄存取货 减去对应数量
                                db.Execute(UpdateSaleflowSql(jcModel), jcModel.jc_qty, jcModel.flow_no, jcModel.flow_id);
                            }
                        }

                        if (softAddOrDel)
                        {
                            //更新台账标志
                            string sql_update_sheet_master = "update t_im_sheet_master set approve_flag ='1' where sheet_no = @0";
                            db.Execute(sql_update_sheet_master, softSheetNo);
                        }
                        //完成事务
                        db.CompleteTransaction();
                        data.result = "Y";
                        data.message = "寄存取货成功！";
                        data.serVerDate = serVerDate;
                        result.Data = data;
                        result.Code = Codes.SUCCESS;
                        // Unlike SaveSaleFlowJc, this path also sets Message to "OK".
                        result.Message = "OK";
                    }
                    catch (Exception ex)
                    {
                        //发生异常，中断事务
                        db.AbortTransaction();
                        result.Code = Codes.FAILED;
                        result.Message = ex.Message;
                        GLog.WriteLog("TakeSaleFlowJc:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                result.Code = Codes.FAILED;
                result.Message = ex.Message;
                GLog.WriteLog("TakeSaleFlowJc:" + ex.Message);
            }

            var jSerializer = new DataContractJsonSerializer(result.GetType());
            using (var ms = new MemoryStream())
            {
                jSerializer.WriteObject(ms, result);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 获取可用单号 - 库存软件用
        /// </summary>
        /// <param name="sheetFlag"></param>
        /// <param name="masterTableName"></param>
        /// <param name="branchNo"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static string GetSheetNo(string sheetFlag, string masterTableName, string branchNo, Database db)
        {
            // The static lock makes concurrent calls in this process read and bump the counter one
            // at a time, because the read-then-update below is not one statement.
            lock (LOCKSHEETNO)
            {
                string result = string.Empty;
                // Starts at 1; it is only replaced on the same-day path.
                Int32 next = 1;
                #region 当前部门当前单据类型是否存在
                StringBuilder valueSql = new StringBuilder();
                // An empty sheetFlag skips all queries and returns an empty string.
                if (sheetFlag != "")
                {
                    valueSql.Append(" SELECT sheet_value ");
                    valueSql.Append(" FROM t_sys_sheetno_flow    ");
                    valueSql.Append(" WHERE sheet_id =@0 ");
                    valueSql.Append(" and branch_no=@1 ");
                    // A missing row and a null sheet_value both take this branch, which inserts a
                    // new counter row.
                    if (db.Query<string>(valueSql.ToString(), sheetFlag, branchNo).FirstOrDefault() == null)
                    {
                        //单子不存在新增
                        string insertSql = "insert into t_sys_sheetno_flow(sheet_id,branch_no,sheet_value,temp_value,last_time)";
                        insertSql += "values(@0,@1,'1','0',getdate())";
                        db.Execute(insertSql, sheetFlag, branchNo);
                        // A new counter stores '1' and issues sequence 0001. For example, flag
                        // "OO" and branch "01" give "OO01", then six date digits, then "0001".
                        result = sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd") + "0001";
                    }
                    else
                    {
                        //单子存在，取单号
                        string value = db.Query<string>(valueSql.ToString(), sheetFlag, branchNo).FirstOrDefault(); //flow No 无自增时使用
                        string updateSql = string.Empty;

                        // Both sides are yyyy-MM-dd text: convert style 121 cut to char(10) keeps
                        // only the date. The left side comes from the application server clock and
                        // the right side from the database's getdate().
                        string machineDate = DateTime.Now.ToString("yyyy-MM-dd");//机器日期 
                        string storedDate = db.Query<string>("SELECT convert(char(10),last_time,121) FROM t_sys_sheetno_flow  WHERE sheet_id =@0 and branch_no=@1", sheetFlag, branchNo).FirstOrDefault();//数据库日期                   

                        if (machineDate == storedDate)
                        {
                            // On the same day the stored value is the last number issued, and the
                            // new one is that plus 1. For example, stored "7" issues 0008 and
                            // stores 8, and a stored 0 is treated as 1, so it issues 0002.
                            next = int.Parse(value);
                            if (next == 0)
                            {
                                next = 1;
                            }
                            if (next < 9999)
                            {
                                updateSql = "Update t_sys_sheetno_flow set sheet_value = " + (next + 1).ToString() + ",last_time=getdate()  WHERE sheet_id =@0 and branch_no=@1";
                                value = (next + 1).ToString();
                            }
                            else
                            {
                                // Once the stored value reaches 9999 the sequence wraps, so the
                                // next sheet gets 0001 and the counter stores 1.
                                updateSql = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id =@0 and branch_no=@1";
                                value = "1";
                            }
                            result = sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd") + value.PadLeft(4, '0');

                        }
                        else
                        {
                            //判断当天此部门的单子是否存在
                            string table = masterTableName; //默认使用库存软件表 ，t_rm_tmpsaleflow
                            // On a new day the number starts at 0001, but it is first checked
                            // against the target table, since numbers with today's prefix may
                            // already exist.
                            result = sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd") + "0001";
                            string billNoName = "sheet_no";
                            // "PS" looks up plan_no in masterTableName, "PT" looks up flow_no in
                            // t_rm_saleflow, and every other flag looks up sheet_no in
                            // masterTableName.
                            if (sheetFlag == "PS")
                            {
                                billNoName = "plan_no";
                            }
                            else if (sheetFlag == "PT")
                            {
                                table = "t_rm_saleflow";
                                billNoName = "flow_no";
                            }

                            string haveSql = "select count(1) from " + table + " where " + billNoName + "=@0";
                            // count(1) is read as a Boolean, so any nonzero count means 0001 is
                            // already taken.
                            if (db.Single<Boolean>(haveSql, result))
                            {
                                //当天此部门的存在，取大的数
                                string queryMaxSheetSql = "select max(" + billNoName + ") from " + table + " where " + billNoName + " like @0";
                                // Because the suffix is zero-padded to four digits, the string max
                                // is also the highest sequence for the prefix.
                                string maxSheetNo = db.Single<string>(queryMaxSheetSql, sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd") + "%").Trim();


                                // The digits after the prefix are parsed and incremented. For
                                // example, a max ending "0012" gives 13, so the sheet ends 0013
                                // and the counter stores 13.
                                int updateNext = int.Parse(maxSheetNo.Substring((sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd")).Length)) + 1;
                                result = sheetFlag + branchNo + DateTime.Now.ToString("yyMMdd") + updateNext.ToString().PadLeft(4, '0');
                                updateSql = "Update t_sys_sheetno_flow set sheet_value = '" + updateNext + "',last_time=getdate() WHERE sheet_id =@0 and branch_no=@1";
                            }
                            else
                            {
                                // 0001 is free, so it is issued and the counter is reset to 1.
                                updateSql = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id =@0 and branch_no=@1";
                            }
                        }
                        // Both the same-day and new-day branches persist their counter value here,
                        // inside the caller's transaction.
                        db.Execute(updateSql, sheetFlag, branchNo);
                    }
                }
                #endregion
                return result;
            }
        }

        /// <summary>
        /// 库存软件 台帐单头表 sql
        /// </summary>
        public string GetIMSheetMasterSql()
        {
            // 15 columns map in order to @0..@14, matching the array built by
            // GetIMSheetMasterParamete.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_im_sheet_master ( ");
            strSql.Append("sheet_no , voucher_no , trans_no , db_no , branch_no , coin_no , approve_flag , oper_date , ");
            strSql.Append("work_date , order_man , oper_id , confirm_man , sheet_amt , com_flag , memo");
            strSql.Append(") values (");
            strSql.Append("@0, @1, @2, @3, @4, @5, @6, ");
            strSql.Append("@7, @8, @9, @10, @11, @12,@13,@14 )");
            strSql.Append(";");
            return strSql.ToString();
        }

        /// <summary>
        /// 库存软件 台帐单头表 sql 主键参数
        /// </summary>
        /// <param name="jcList">商品列表</param>
        /// <param name="sheetNo">单号</param>
        /// <param name="branch_no">机构</param>
        /// <returns></returns>
        public object[] GetIMSheetMasterParamete(List<SaveSaleflowJC> jcList, string sheetNo, DateTime serVerDate, string branch_no)
        {
            // Only lines that get a ledger detail row are summed, and a null sale_money counts as
            // 0. For example, eligible lines of 10 and null with another line flagged "1" give 10.
            decimal sumSaleMoney = 0; //总销售金额

            foreach (var jc in jcList)
            {
                if (jc.item_oo && jc.item_flag != "1")
                {
                    sumSaleMoney += jc.sale_money ?? 0;
                }
            }
            // Header fields come from the first line. sell_way "A" gives "+" with the deposit
            // memo; any other value gives "-" with the pickup memo.
            string sellWay = jcList[0].sell_way == "A" ? "+" : "-"; //寄存：+ 取货：- 
            string memo = jcList[0].sell_way == "A" ? "商品寄存" : "商品取货";
            // In order: sheet_no, voucher_no from the first flow_no, trans_no "OO", db_no as the
            // sign, branch, coin "RMB", approve_flag "0", oper_date and work_date from the same
            // millisecond timestamp, order_man and oper_id from the first line's oper_id, empty
            // confirm_man, the total, com_flag "0", and the memo.
            return new object[] { sheetNo, jcList[0].flow_no, "OO", sellWay, branch_no, "RMB", "0", serVerDate.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                serVerDate.ToString("yyyy-MM-dd HH:mm:ss.fff"), jcList[0].oper_id, jcList[0].oper_id, "", sumSaleMoney, "0", memo };
        }

        /// <summary>
        /// 库存软件 台帐单明细表 sql
        /// </summary>
        /// <returns></returns>
        public string GetIMSheetDetailSql()
        {
            // Six columns map in order to @0..@5 of GetIMSheetDetailtParamete.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_im_sheet_detail ( ");
            strSql.Append("sheet_no , item_no , real_qty , valid_price , sale_price , memo");
            strSql.Append(") values (");
            strSql.Append("@0 ,@1 ,@2 ,@3 ,@4 ,@5");
            strSql.Append(") ");
            return strSql.ToString();
        }

        /// <summary>
        /// 库存软件 台账单明细表 sql参数
        /// </summary>
        /// <param name="model">商品行数据</param>
        /// <param name="sheetNo">单号</param>
        /// <returns></returns>
        public object[] GetIMSheetDetailtParamete(SaveSaleflowJC model, string sheetNo)
        {
            string memo = model.sell_way == "A" ? "商品寄存" : "商品取货";
            // real_qty takes jc_qty, valid_price takes cost_price, and null numbers become 0.
            return new object[] { sheetNo, model.item_no, model.jc_qty ?? 0, model.cost_price ?? 0, model.sale_price ?? 0, memo };
        }


        /// <summary>
        /// POS软件 寄存取货表 sql
        /// </summary>
        public string GetInsetJcSql()
        {
            // 18 columns map in order to @0..@17 of GetInsetJcParamete.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_rm_saleflow_jc ( ");
            strSql.Append("flow_no , flow_id , branch_no ,item_no,source_price , sale_price , cost_price,sale_qnty,");
            strSql.Append(" sale_money, sell_way,oper_id ,sale_man,oper_date,card_id,card_no, jc_flag, jc_qty,ret_qty");
            strSql.Append(") values (");
            strSql.Append("@0,@1,@2,@3,@4,@5,");
            strSql.Append("@6,@7,@8,@9,@10,@11,");
            strSql.Append("@12,@13,@14,@15,@16,@17");
            strSql.Append(") ");
            return strSql.ToString();
        }

        /// <summary>
        /// POS软件 寄存取货表 sql主键参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public object[] GetInsetJcParamete(SaveSaleflowJC model)
        {
            // sale_qnty receives jc_qty with null turned to 0, while the jc_qty and ret_qty
            // columns receive the model values unchanged, nulls included.
            return new object[] { model.flow_no, model.flow_id, model.branch_no, model.item_no,
                model.source_price ?? 0, model.sale_price ?? 0, model.cost_price ?? 0,model.jc_qty ?? 0,
                model.sale_money ?? 0,model.sell_way,model.oper_id,model.sale_man ,model.oper_date,model.card_id
                , model.card_no,model.jc_flag,model.jc_qty,model.ret_qty };
        }


        /// <summary>
        /// POS软件 修改销售流水 sql参数
        /// </summary>
        /// <param name="jc"></param>
        /// <returns></returns>
        private string UpdateSaleflowSql(SaveSaleflowJC jc)
        {
            //寄存减去寄存中的数量，取货减去取走的数量
            StringBuilder strSql = new StringBuilder();
            // "A" adds the line's quantity to the sale line's running jc_qty and "G" subtracts it;
            // a null jc_qty counts as 0, and both set jc_flag '1'. For example, depositing 3 gives
            // 3, and a later pickup of 2 leaves 1.
            if (jc.sell_way == "A")
                strSql.Append(@" update t_rm_saleflow set jc_flag='1',jc_qty=isnull(jc_qty,0)+@0 where flow_no=@1 and flow_id=@2");
            if (jc.sell_way == "G")
                strSql.Append(@" update t_rm_saleflow set jc_flag='1',jc_qty=isnull(jc_qty,0)-@0 where flow_no=@1 and flow_id=@2");

            // For any sell_way other than "A" or "G", the returned SQL is an empty string.
            return strSql.ToString();
        }
    }
}
