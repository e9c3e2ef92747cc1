/*
 * Saves a presale order from POS sale lines into t_pm_sheet_master and t_pm_sheet_detail under a
 * newly drawn YS number, in one transaction, and answers that number. The master's operator, sale
 * man and memo come from the first line, and its totals are summed over all lines. Any error
 * aborts the transaction and becomes a FAILED response.
 */
using System;
using System.Linq;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 预售单: saved as a sheet of type YS in the sheet tables PmSheet reads.
    /// </summary>
    public class Sale_Ysd : Base
    {
        public string SaveYsdDetail<T>(T request) where T : Request<YsdSaveRequest>
        {
            Response<Server.Model.PmSheet.YsdSaveResponse> response = new Response<Server.Model.PmSheet.YsdSaveResponse>();
            try
            {
                // A null or empty detail list is refused before a connection is opened.
                if (request.Data.detail == null || request.Data.detail.Count == 0)
                {
                    throw new ApplicationException("无预售商品!");
                }
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // The number is drawn inside the transaction; GetSheetNo checks YS numbers
                        // against t_pm_sheet_master. The number is then tied to the device's
                        // iPadUid.
                        string sheetNo = new GetSheetNo().GetNewSheetNo("YS", request.BranchNo, db);
                        new PdSheet().InsertGuid(request.Data.iPadUid, sheetNo, db);
                        // The request's branch fills both branch_no and d_branch_no, and flow_no
                        // is kept as the memo; null amounts count as 0, so lines with sale_money
                        // 10 and 3 and quantities 2 and 1 give sheet_amt 13 and total_qty 3.
                        db.Execute("insert into t_pm_sheet_master(sheet_no, trans_no, branch_no, d_branch_no, approve_flag, order_status, oper_date, oper_id, order_man, sheet_amt, total_qty, memo)"
                            + " values(@0, 'YS', @1, @1, '0', '0', getdate(), @2, @3, @4, @5, @6)",
                            sheetNo, request.BranchNo, request.Data.detail[0].oper_id, request.Data.detail[0].sale_man,
                            request.Data.detail.Sum(d => d.sale_money ?? 0), request.Data.detail.Sum(d => d.sale_qnty ?? 0), request.Data.detail[0].flow_no);
                        foreach (t_rm_saleflow line in request.Data.detail)
                        {
                            // The sale quantity fills both order_qty and real_qty, and sale_price
                            // fills both valid_price and sale_price.
                            db.Execute("insert into t_pm_sheet_detail(sheet_no, item_no, order_qty, real_qty, orgi_price, valid_price, sale_price, sub_amt)"
                                + " values(@0, @1, @2, @2, @3, @4, @4, @5)",
                                sheetNo, line.item_no, line.sale_qnty ?? 0, line.source_price ?? 0, line.sale_price ?? 0, line.sale_money ?? 0);
                        }
                        db.CompleteTransaction();
                        // The response data is set only after the commit succeeds.
                        response.Data = new Server.Model.PmSheet.YsdSaveResponse() { sheet_no = sheetNo };
                        response.Code = Codes.SUCCESS;
                        response.Message = "单据[" + sheetNo + "]保存成功!";
                    }
                    catch (Exception ex)
                    {
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("SaveYsdDetail:" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("SaveYsdDetail:" + ex.ToString());
            }
            return ObjectToJsonString(response);
        }
    }
}
