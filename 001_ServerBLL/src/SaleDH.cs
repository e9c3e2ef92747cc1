/*
 * Implements the web-service side of order sales: saving an order with its payments, reading back
 * an order's lines, and refunding a deposit. Each public method takes a request wrapper, works
 * inside one PetaPoco transaction, and fills a Response whose Code is SUCCESS or FAILED, with the
 * exception text in Message on failure. That response is always serialized to a UTF-8 JSON string,
 * so callers get a string even when the database work fails. The three parameter builders turn an
 * entity into a positional array whose index n feeds the @n placeholder of the matching insert
 * statement.
 */
using Server.Model;
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Data;
using Server.PetaPoco;
using Server.Common;

namespace Server.BLL
{
    [Serializable]
    [DataContract]
    public class SaleDH
    {
        //WebServices接口共用方法部分
        #region 订单销售

        /// <summary>
        /// IPAD订货保存（定量提货、定金等）、退订金业务调用的方法（事务处理）
        /// </summary>
        /// <typeparam name="T">JSON对象参数</typeparam>
        /// <param name="request">默认传入自定义的全局认证对象</param>
        /// <returns>返回JSON对象</returns>
        public string SaveOrderSaleData<T>(T request) where T : Request<OrderSaleDataRequest>
        {
            // The result record is only attached to msg on success; on failure the response
            // carries just Code and Message.
            var msg = new Response<ProcedureResult>();
            var data = new ProcedureResult();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("SaveOrderSaleData:" + request.Data.saleflowDH + "," + request.Data.payflowDH);
            }
            try
            {

                // One timestamp is taken up front and stamped on every order line and payment row,
                // and returned as serVerDate, so all rows of one save share the same oper_date.
                var operDate = DateTime.Now;
                using (Database db = AppContext.GetConnect())
                {
                    // Turning off auto-select makes PetaPoco run the insert text exactly as
                    // written instead of trying to complete it.
                    db.EnableAutoSelect = false;
                    // The order lines and payment rows are written in one transaction, and
                    // completing it is the last database step.
                    db.BeginTransaction();

                    foreach (t_rm_order_saleflow item in request.Data.saleflowDH)
                    {
                        item.oper_date = operDate;
                        var saleflowSql = new StringBuilder();
                        saleflowSql.Append("insert into t_rm_order_saleflow(sell_way,oper_id,sale_man,oper_date,spec_flag,pref_amt,flow_id,in_price,flow_no,branch_no,item_no,source_price,sale_price,sale_qnty,sale_money,cust_no,cust_name,cust_addr,cust_tel,order_amt,out_date,memo,other1,g_branch_no) ");
                        saleflowSql.Append(" values(@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16,@17,@18,@19,@20,@21,@22,@23)");
                        // The insert's column order must follow the array from
                        // GetInsertOrderSaleFlow, because parameters bind by position.
                        db.Execute(saleflowSql.ToString(), GetInsertOrderSaleFlow(item));
                    }
                    // An empty saleflowDH or payflowDH list simply inserts nothing for that table.
                    foreach (t_rm_payflow item in request.Data.payflowDH)
                    {
                        item.oper_date = operDate;
                        var payflowSql = new StringBuilder();
                        payflowSql.Append("insert into t_rm_payflow(flow_no,flow_id,sale_amount,branch_no,pay_way,sell_way,card_no,card_id,vip_no,coin_no,coin_rate, pay_amount,oper_date,oper_id,sale_man,cashier_no,memo,voucher_no) ");
                        payflowSql.Append(" values (@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16,@17)");
                        db.Execute(payflowSql.ToString(), GetPayflowSqlSerPara(item));
                    }
                    // Reached only if every insert succeeded; any exception skips it and jumps to
                    // the catch.
                    db.CompleteTransaction();
                }
                data.result = "Y";
                data.message = "订货操作成功！";
                data.serVerDate = operDate;
                msg.Data = data;
                msg.Code = Codes.SUCCESS;
                msg.Message = "OK";
            }
            catch (Exception ex)
            {               
                msg.Code = Codes.FAILED;
                msg.Message = ex.Message;
                GLog.WriteLog("SaveOrderSaleData:" + ex.Message);
            }
            // The serializer is built from the runtime type of msg, so the generic Response shape
            // is written as JSON.
            var serializer = new DataContractJsonSerializer(msg.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, msg);
                ms.Flush();
                // Decodes exactly the written bytes as UTF-8, giving the JSON text returned to the
                // caller.
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }
        /// <summary>
        /// 获取订单销售商品信息（IPAD订货开单时，数据库中拉订货的条码信息）
        /// </summary>
        /// <typeparam name="T">JSON对象参数</typeparam>
        /// <param name="request">默认传入自定义的全局认证对象</param>
        /// <returns>返回订单销售JSON对象</returns>
        public string GetOrderSaleFlowData<T>(T request) where T : Request<BillInfoRequest>
        {
            var mesg = new Response<OrderSaleFlowDataResponse>();
            var data = new OrderSaleFlowDataResponse();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("GetOrderSaleFlowData:" + request.BranchNo + "," + request.Data.FlowNo);
            }
            // Only empty strings are rejected here; a null BranchNo or FlowNo passes and then
            // fails inside the try, ending as FAILED with the exception text.
            if (request.BranchNo != "" && request.Data.FlowNo != "")
            {
                try
                {
                    using (Database db = AppContext.GetConnect())
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // The stored procedure gets only the first three characters of the branch
                        // number, e.g. "001002" becomes "001". A branch number shorter than three
                        // characters makes Substring throw, which is caught below.
                        data.saleflowDH = db.Fetch<t_rm_order_saleflow>("exec pr_ipad_pos_saleflowDH_get @0,@1", request.BranchNo.Substring(0, 3), request.Data.FlowNo);
                        db.CompleteTransaction();
                    }

                    mesg.Data = data;
                    // Message is left unset on success; only Code and the fetched lines tell the
                    // caller it worked.
                    mesg.Code = Codes.SUCCESS;
                }
                catch (System.Exception ex)
                {
                    mesg.Code = Codes.FAILED;
                    mesg.Message = ex.Message;
                    GLog.WriteLog("GetOrderSaleFlowData:" + ex.Message);
                }
            }
            else
            {
                mesg.Code = Codes.FAILED;
                // Invalid input never opens a connection; it goes straight to the JSON reply with
                // this fixed message.
                mesg.Message = "获取订货的商品信息参数请求格式错误!";
            }

            var serializer = new DataContractJsonSerializer(mesg.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, mesg);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }

        }

        /// <summary>
        /// IPAD退订金业务调用的方法（事务处理）
        /// </summary>
        /// <typeparam name="T">JSON对象参数</typeparam>
        /// <param name="request">默认传入自定义的全局认证对象</param>
        /// <returns>返回JSON对象</returns>
        public string RetAmtOrderData<T>(T request) where T : Request<OrderSaleDataRequest>
        {
            var msg = new Response<ProcedureResult>();
            var data = new ProcedureResult();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("RetAmtOrderData:" + request.Data.saleflowDH + "," + request.Data.payflowDH);
            }
            try
            {
                // serVerDate comes from this timestamp, while the refund row's oper_date is taken
                // separately in GetRetAmtSqlSerPara, so the two can differ slightly.
                var operDate = DateTime.Now;
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();                   
                  
                    var payflowSql = new StringBuilder();
                    payflowSql.Append("insert into t_rm_payflow(flow_no,flow_id,sale_amount,branch_no,pay_way,sell_way,card_no,card_id,vip_no,coin_no,coin_rate, pay_amount,oper_date,oper_id,sale_man,cashier_no,memo,voucher_no) ");
                    payflowSql.Append(" values (@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16,@17)");
                    // Only the first payment entry is used; others in payflowDH are ignored. An
                    // empty list makes the index throw, so the request ends as FAILED.
                    db.Execute(payflowSql.ToString(), GetRetAmtSqlSerPara(request.Data.payflowDH[0]));

                    // Marks the order lines by setting other1 to '2' and writing other2.
                    string sql = "update t_rm_order_saleflow set other1 ='2',other2=@0 where flow_no=@1 ";
                    // Arguments bind by position: the first payment's flow_no fills @0 and its
                    // voucher_no fills @1.
                    db.Execute(sql, request.Data.payflowDH[0].flow_no,request.Data.payflowDH[0].voucher_no);

                    // The refund payment row and the order-line update are committed together in
                    // this one transaction.
                    db.CompleteTransaction();
                }
                data.result = "Y";
                data.message = "退订金操作成功！";
                data.serVerDate = operDate;
                msg.Data = data;
                msg.Code = Codes.SUCCESS;
                msg.Message = "OK";
            }
            catch (Exception ex)
            {
                msg.Code = Codes.FAILED;
                msg.Message = ex.Message;
                GLog.WriteLog("RetAmtOrderData:" + ex.Message);
            }
            var serializer = new DataContractJsonSerializer(msg.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, msg);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }

        }

        #endregion

        //客户端订单销售公共处理方法
        #region 订单销售SqlServer方法
        /// <summary>
        /// 订单销售SQL参数
        /// </summary>
        /// <param name="saleflow">订单销售对象</param>
        /// <returns>返回参数数组</returns>
        public object[] GetInsertOrderSaleFlow(t_rm_order_saleflow saleflow)
        {
            // Positions 0 to 23 follow the column list of the order insert. pref_amt is computed
            // rather than copied: with source_price 10, sale_price 8 and sale_qnty 3 it stores
            // (10-8)*3 = 6.
            return new object[] 
            {
                saleflow.sell_way,
                saleflow.oper_id,
                saleflow.sale_man,
                saleflow.oper_date,
                saleflow.spec_flag,
                (saleflow.source_price-saleflow.sale_price)*saleflow.sale_qnty,
                saleflow.flow_id,
                saleflow.in_price,
                saleflow.flow_no,
                saleflow.branch_no,
                saleflow.item_no,
                saleflow.source_price,
                saleflow.sale_price,
                saleflow.sale_qnty,
                saleflow.sale_money,
                saleflow.cust_no,
                saleflow.cust_name,
                saleflow.cust_addr,
                saleflow.cust_tel,
                saleflow.order_amt,
                saleflow.out_date,
                saleflow.memo,
                saleflow.other1,
                saleflow.g_branch_no
            };
        }

        /// <summary>
        /// 销售流水SQL参数
        /// </summary>
        /// <param name="payflow">销售流水对象</param>
        /// <returns>返回参数数组</returns>
        public object[] GetPayflowSqlSerPara(t_rm_payflow payflow)
        {
            // The first eighteen positions follow the columns of the payment insert in order.
            // shift_no and randomNo come last in the array.
            return new object[] 
            {
                payflow.flow_no,
                payflow.flow_id,
                payflow.sale_amount,
                payflow.branch_no,
                payflow.pay_way,
                payflow.sell_way,
                payflow.card_no,
                payflow.card_id,
                payflow.vip_no,
                payflow.coin_no,
                payflow.coin_rate,
                payflow.pay_amount,
                payflow.oper_date,
                payflow.oper_id,
                payflow.sale_man,
                payflow.cashier_no,
                payflow.memo,
                payflow.voucher_no,
                payflow.shift_no,
                payflow.randomNo
            };
        }

        /// <summary>
        /// 退订金流水SQL参数
        /// </summary>
        /// <param name="payflow">销售流水对象</param>
        /// <returns>返回参数数组</returns>
        public object[] GetRetAmtSqlSerPara(t_rm_payflow payflow)
        {
            // Builds the refund row mostly from fixed values. flow_id is "1", pay_way and coin_no
            // are "RMB", sell_way is "B", coin_rate is 1, and the card, card_id, vip and sale_man
            // fields are empty. cashier_no repeats oper_id and memo is "退订金". pay_amount is
            // negated, so a 200 deposit is stored as -200, while sale_amount is copied unchanged.
            return new object[] 
            {
                payflow.flow_no,
                "1",
                payflow.sale_amount,
                payflow.branch_no,
                "RMB",
                "B",
                "",
                "",
                "",
                "RMB",
                1m,
                -payflow.pay_amount,
                DateTime.Now,
                payflow.oper_id,
                "",
                payflow.oper_id,
                "退订金",
                payflow.voucher_no
                
            };
        }
        #endregion
    }
}
