/*
 * Handles price-change sheets. PriceEffectSave writes or rewrites a sheet's master and detail
 * rows. PriceEffectApprove flags the sheet and copies its new prices onto t_bd_item_info. Each
 * method works inside one transaction, answers the master as stored, and turns any exception into
 * an abort and a FAILED response. Save always stores approve_flag '0', and Approve only updates a
 * sheet whose flag is not '1', so a sheet can be rewritten until it is approved and never
 * afterwards.
 */
using System;
using System.Linq;
using Server.Common;
using Server.Model;
using Server.Model.items_talrorex;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 调价单: saved under a new number, approved once, which puts the new prices on the items.
    /// </summary>
    public class PriceEffect : Base
    {
        /// <summary>
        /// Shared by both methods to read back the stored master.
        /// </summary>
        private const string SelectMaster = "select * from t_pc_price_flow_master where sheet_no=@0";

        public string PriceEffectSave<T>(T request) where T : Request<PriceEffectRequest>
        {
            Response<PriceEffectResponse> response = new Response<PriceEffectResponse>() { Data = new PriceEffectResponse() };
            try
            {
                t_pc_price_flow_master master = request.Data.master;
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        string sheetNo = request.Data.sheet_no;
                        // No sheet number means a new sheet: a number is drawn from this table's
                        // series and tied to the device's iPadUid within the same transaction.
                        if (string.IsNullOrEmpty(sheetNo))
                        {
                            sheetNo = SaleJC.GetSheetNo(master.trans_no.Trim(), "t_pc_price_flow_master", request.BranchNo, db);
                            new PdSheet().InsertGuid(request.Data.iPadUid, sheetNo, db);
                        }
                        else if (db.Fetch<t_pc_price_flow_master>(SelectMaster, sheetNo).Any(m => m.approve_flag == "1"))
                        {
                            // An approved sheet is refused; an existing number with no master row
                            // is simply written fresh.
                            throw new ApplicationException("单据[" + sheetNo + "]已审核,不能修改!");
                        }
                        // A save replaces the sheet: the old detail and master rows are deleted
                        // and rewritten, so lines left out of the request disappear.
                        db.Execute("delete from t_pc_price_flow_detail where sheet_no=@0", sheetNo);
                        db.Execute("delete from t_pc_price_flow_master where sheet_no=@0", sheetNo);
                        // The master is stored unapproved with the server's getdate(); branch_no
                        // falls back to the request's branch when the master gives none.
                        db.Execute("insert into t_pc_price_flow_master(sheet_no, trans_no, branch_no, approve_flag, oper_date, valid_date, chgtype, oper_id, branchlist, other1)"
                            + " values(@0, @1, @2, '0', getdate(), @3, @4, @5, @6, @7)",
                            sheetNo, master.trans_no.Trim(), master.branch_no ?? request.BranchNo, master.valid_date, master.chgtype, master.oper_id, master.branchlist, master.other1);
                        foreach (t_pc_price_flow_detail line in request.Data.detail)
                        {
                            // Old prices come from the item table at save time, price into
                            // old_price and sale_price into old_price1; an item_no missing from
                            // t_bd_item_info inserts no row and raises no error.
                            db.Execute("insert into t_pc_price_flow_detail(sheet_no, item_no, price_type, start_date, end_date, old_price, new_price, old_price1, new_price1)"
                                + " select @0, item_no, @1, @2, @3, price, @4, sale_price, @5 from t_bd_item_info where item_no=@6",
                                sheetNo, line.price_type, line.start_date, line.end_date, line.new_price, line.new_price1, line.item_no);
                        }
                        // sheet_amt holds the number of detail lines, not a sum of money; for
                        // example, three items saved give 3.
                        db.Execute("update t_pc_price_flow_master set sheet_amt=(select count(1) from t_pc_price_flow_detail where sheet_no=@0) where sheet_no=@0", sheetNo);
                        // Read before the commit, so the answer shows the rows just written.
                        response.Data.master = db.Fetch<t_pc_price_flow_master>(SelectMaster, sheetNo).FirstOrDefault();
                        db.CompleteTransaction();
                        response.Data.message = "单据[" + sheetNo + "]保存成功!";
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("PriceEffectSave:" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("PriceEffectSave:" + ex.ToString());
            }
            return ObjectToJsonString(response);
        }

        public string PriceEffectApprove<T>(T request) where T : Request<PriceEffectApproveRequest>
        {
            Response<PriceEffectApproveResponse> response = new Response<PriceEffectApproveResponse>() { Data = new PriceEffectApproveResponse() };
            try
            {
                string sheetNo = request.Data.sheet_no.Trim();
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // The approve_flag<>'1' condition makes this one update both the existence
                        // check and the once-only guard; zero rows means the sheet is missing or
                        // already approved.
                        if (db.Execute("update t_pc_price_flow_master set approve_flag='1', confirm_man=@0, work_date=getdate() where sheet_no=@1 and approve_flag<>'1'",
                            request.Data.master.oper_id, sheetNo) == 0)
                        {
                            throw new ApplicationException("单据[" + sheetNo + "]不存在或已审核!");
                        }
                        // 新进价 goes to price, 新零售价1 to sale_price; a new price left at 0 keeps the item's price.
                        db.Execute("update t_bd_item_info set price=coalesce((select d.new_price from t_pc_price_flow_detail d where d.sheet_no=@0 and d.item_no=t_bd_item_info.item_no and d.new_price<>0), price),"
                            + " sale_price=coalesce((select d.new_price1 from t_pc_price_flow_detail d where d.sheet_no=@0 and d.item_no=t_bd_item_info.item_no and d.new_price1<>0), sale_price)"
                            + " where item_no in (select item_no from t_pc_price_flow_detail where sheet_no=@0)", sheetNo);
                        // Save answers only the first matching row, while this answers the whole
                        // fetched list.
                        response.Data.master = db.Fetch<t_pc_price_flow_master>(SelectMaster, sheetNo);
                        // The approval flag and the item prices commit together, so a failure in
                        // either leaves both unchanged.
                        db.CompleteTransaction();
                        response.Data.message = "单据[" + sheetNo + "]审核成功!";
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("PriceEffectApprove:" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("PriceEffectApprove:" + ex.ToString());
            }
            return ObjectToJsonString(response);
        }
    }
}
