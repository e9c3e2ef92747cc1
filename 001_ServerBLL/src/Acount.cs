/*
 * Turns a POS settlement request into rows of the sale, payment and promotion flow tables, then
 * answers JSON built from a stored procedure's readback. SettleAcount takes the flow number from
 * the first sale line, checks the payment table for it after the transaction has begun, and only
 * then inserts. It reads the payment lines back and picks a member card number. Any exception
 * becomes a FAILED response instead of propagating. SettleConfirm hands its request to BillInfo,
 * so a client can settle a sale and then read the bill back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 结算
    /// </summary>
    public class Acount : Base
    {
        /// <summary>
        /// Writes a sale's lines, payments and promotions in one transaction, under the request's
        /// branch and operator, and answers the payment lines as stored. A flow already settled is
        /// refused.
        /// </summary>
        public string SettleAcount<T>(T request) where T : Request<SettleAcountListRequest>
        {
            Response<SettleAcountRespone> response = new Response<SettleAcountRespone>();
            try
            {
                // Null lists become empty lists, so the single count check below covers both
                // missing and empty input.
                List<t_rm_saleflow> sales = request.Data.ListSaleFlow ?? new List<t_rm_saleflow>();
                List<t_rm_payflow> pays = request.Data.ListPayFlow ?? new List<t_rm_payflow>();
                // A sale needs at least one sale line and one payment line; if either is empty,
                // the call fails before any connection is opened.
                if (sales.Count == 0 || pays.Count == 0)
                {
                    throw new ApplicationException("无结算数据!");
                }
                // Every row is stored under the first sale line's flow_no; the flow_no carried on
                // the other sale, payment or promotion lines is not used.
                string flowNo = sales[0].flow_no;
                // Taken once, so every row of this settlement gets the same oper_date.
                DateTime now = DateTime.Now;
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        // With auto-select off, PetaPoco sends the count and exec statements as
                        // written instead of completing them into a select of the model's columns.
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // The check counts payment rows for this branch and flow inside the
                        // transaction. A match throws into the inner catch, which aborts before
                        // any row is written.
                        if (db.Single<int>("select count(1) from t_rm_payflow where branch_no=@0 and flow_no=@1", request.BranchNo, flowNo) > 0)
                        {
                            throw new ApplicationException("交易[" + flowNo + "]已结算!");
                        }
                        foreach (t_rm_saleflow item in sales)
                        {
                            // Null amounts on a sale line become 0, while the operator and date
                            // come from the request and the server clock rather than from the
                            // line.
                            db.Execute("insert into t_rm_saleflow(flow_id, flow_no, branch_no, item_no, source_price, sale_price, sale_qnty, sale_money, sell_way, oper_id, sale_man, oper_date, spec_flag, pref_amt, card_id, card_no)"
                                + " values(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)",
                                item.flow_id, flowNo, request.BranchNo, item.item_no, item.source_price ?? 0, item.sale_price ?? 0, item.sale_qnty ?? 0, item.sale_money ?? 0,
                                item.sell_way, request.Data.OperId, item.sale_man, now, item.spec_flag, item.pref_amt ?? 0, item.card_id, item.card_no);
                        }
                        foreach (t_rm_payflow pay in pays)
                        {
                            db.Execute("insert into t_rm_payflow(flow_id, flow_no, branch_no, sale_amount, pay_way, sell_way, card_no, card_id, vip_no, coin_no, coin_rate, pay_amount, oper_date, oper_id, sale_man, memo, voucher_no)"
                                + " values(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)",
                                pay.flow_id, flowNo, request.BranchNo, pay.sale_amount, pay.pay_way, pay.sell_way, pay.card_no, pay.card_id, pay.vip_no,
                                pay.coin_no, pay.coin_rate, pay.pay_amount, now, request.Data.OperId, pay.sale_man, pay.memo, pay.voucher_no);
                        }
                        // Promotions are optional, so a null list inserts nothing; their amounts
                        // are passed as given, without the 0 defaults used for sale lines.
                        foreach (t_rm_protion_flow pro in request.Data.ListProtionFlow ?? new List<t_rm_protion_flow>())
                        {
                            db.Execute("insert into t_rm_protion_flow(flow_no, pro_id, branch_no, item_no, sale_qty, source_price, sale_price, send_money, special_type, sheet_no, pro_des, give_type, vip_flag, dec_rate, card_id, card_no, oper_id, oper_date)"
                                + " values(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17)",
                                flowNo, pro.pro_id, request.BranchNo, pro.item_no, pro.sale_qty, pro.source_price, pro.sale_price, pro.send_money, pro.special_type,
                                pro.sheet_no, pro.pro_des, pro.give_type, pro.vip_flag, pro.dec_rate, pro.card_id, pro.card_no, request.Data.OperId, now);
                        }
                        response.Data = new SettleAcountRespone();
                        // Read back before the commit, so the answer shows the payment rows this
                        // call just inserted.
                        response.Data.payFlow = db.Fetch<BillPayFlow>("exec pr_ipad_pos_querypayflow_new @0,@1", request.BranchNo, flowNo);
                        // The member: vip_no of the payment lines, else card_no of the sale lines.
                        response.Data.VipCardNo = pays.Select(p => p.vip_no).Concat(sales.Select(s => s.card_no)).FirstOrDefault(c => !string.IsNullOrEmpty(c));
                        // The commit comes only after the readback, so a failure there still rolls
                        // back every insert.
                        db.CompleteTransaction();
                        response.Code = Codes.SUCCESS;
                        response.Message = "OK";
                    }
                    catch (Exception ex)
                    {
                        // Any error in the check, the inserts or the readback rolls back the whole
                        // settlement; the message goes both to the client and to the log.
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("SettleAcount:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch takes failures from before the transaction, such as empty input
                // or a connection that could not be opened.
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("SettleAcount:" + ex.Message);
            }
            // Success and failure both come back as JSON; the method does not throw.
            return ObjectToJsonString(response);
        }

        /// <summary>
        /// Answers a settled bill's sale and payment lines, as BillInfo.QueryBillInfo does.
        /// </summary>
        public string SettleConfirm<T>(T request) where T : Request<BillInfoRequest>
        {
            return new BillInfo().QueryBillInfo(request);
        }
    }
}
