/*
 * Records a batch of sale-flow lines into t_rm_saleflow_order as one database transaction and
 * returns a JSON Response holding a ProcedureResult. OrderCommit stamps every line with the
 * request's branch, its operator and one shared timestamp, inserts the lines one by one, and then
 * commits all of them or aborts all of them. The inner catch rolls back database errors; the outer
 * catch handles failures that occur before the transaction exists, such as opening the connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Server.Common;
using Server.Model;
using Server.PetaPoco;
namespace Server.BLL
{
    [Serializable]
    [DataContract]
    public class Order
    {
        public string OrderCommit<T>(T request) where T : Server.Model.Request<SettleAcountListRequest>
        {
            Response<ProcedureResult> response = new Response<ProcedureResult>();
            try
            {
                // Taken once, so every line of one commit shares the same oper_date.
                DateTime now = DateTime.Now;
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        StringBuilder sqlBuilder = new StringBuilder();
                        sqlBuilder.Append("INSERT INTO t_rm_saleflow_order( ");
                        sqlBuilder.Append("flow_id, flow_no, branch_no, item_no, source_price, sale_price, sale_qnty, sale_money,");
                        sqlBuilder.Append("sell_way, oper_id, oper_date, card_id, card_no)");
                        sqlBuilder.Append(" VALUES (");
                        sqlBuilder.Append("@0, @1, @2, @3, @4, @5, @6, @7,");
                        sqlBuilder.Append("@8, @9, @10, @11, @12)");

                        // An empty list commits nothing and still returns result Y with SUCCESS.
                        foreach (t_rm_saleflow item in request.Data.ListSaleFlow)
                        {
                            // These assignments change the request's own items, so the caller sees
                            // branch_no, oper_id and oper_date filled in after the call.
                            item.branch_no = request.BranchNo;
                            item.oper_id = request.Data.OperId;
                            item.oper_date = now;
                            // Null prices, quantity and money become 0; for example, a line with
                            // sale_qnty null inserts 0. The other columns pass through as they
                            // are.
                            db.Execute(sqlBuilder.ToString(),
                                item.flow_id, item.flow_no, request.BranchNo, item.item_no,
                                item.source_price??0, item.sale_price??0, item.sale_qnty??0, item.sale_money??0,
                                item.sell_way, item.oper_id, item.oper_date, item.card_id, item.card_no);
                        }
                        db.CompleteTransaction();
                        response.Data = new ProcedureResult() { result = "Y", message = "操作成功" };
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        // Rolls back rows already inserted, so a failure on the third line leaves
                        // the first two unsaved.
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("OrderCommit:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("OrderCommit:" + ex.Message);
            }
            DataContractJsonSerializer ser = new DataContractJsonSerializer(response.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, response);
                ms.Flush();

                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }
    }
}
