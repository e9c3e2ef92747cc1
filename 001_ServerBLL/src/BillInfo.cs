/*
 * Looks up one sale receipt by branch and flow number. Sale lines come from one stored procedure
 * and, only when some exist, payment lines come from a second, both inside one transaction. The
 * receipt counts as found only when both lists have rows. Any exception becomes a failed response
 * carrying its message. The response, success or failure, is returned as a UTF-8 JSON string.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using Server.Model;
using Server.PetaPoco;
using Server.Common;


namespace Server.BLL
{
    public class BillInfo
    {
        /// <summary>
        /// 查询小票信息
        /// </summary>
        public string QueryBillInfo<T>(T request)  
            where T : Request<BillInfoRequest>
        {
            Response<BillInfoResponse> res = new Response<BillInfoResponse>();
            BillInfoResponse data = new BillInfoResponse();

            if (AppContext.IsDebug)
                GLog.WriteLog("QueryBillInfo:" + request.BranchNo + "," + request.Data.FlowNo);

            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // With auto-select off, the exec statements are sent as written, and PetaPoco
                    // does not prepend a SELECT clause.
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    
                    data.salelist = db.Fetch<BillSaleFlow>(
                        "exec pr_ipad_pos_querysaleflow @0,@1",
                        request.BranchNo, request.Data.FlowNo);

                    if (data.salelist.Count > 0)
                    {
                        data.paylist = db.Fetch<BillPayFlow>(
                           "exec pr_ipad_pos_querypayflow_new @0,@1",
                           request.BranchNo, request.Data.FlowNo);
                    }
                    db.CompleteTransaction();
                }

                // The || short-circuits, so paylist is not read when there are no sale rows,
                // because it was never fetched in that case.
                if (data.salelist.Count == 0 || data.paylist.Count == 0)
                {
                    res.Code = Codes.FAILED;
                    res.Message = "查询交易不存在,请重新输入！";
                }
                else
                {
                    res.Data = data;
                    res.Code = Codes.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                res.Code = Codes.FAILED;
                res.Message = ex.Message;
                GLog.WriteLog("QueryBillInfo:" + ex.Message);
            }

            // The serializer is built for the response's runtime type so that the nested receipt
            // data is written out too.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(res.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, res);
                ms.Flush();
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }
    }
}
