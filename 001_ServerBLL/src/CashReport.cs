/*
 * Fetches a cashier report for a branch and time range through a stored procedure and returns it
 * as a JSON Response string. Inputs are logged only when AppContext.IsDebug is set, and any
 * exception becomes a FAILED response carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Server.Model;
using Server.Common;
using System.Runtime.Serialization.Json;
using Server.PetaPoco;
namespace Server.BLL
{
    /// <summary>
    /// 交班表
    /// </summary>
    public class CashReport
    {
        public string GetCashReport<T>(T request) where T : Server.Model.Request<CashReportRequest>
        {
            Response<List<CashReportResponse>> response = new Response<List<CashReportResponse>>();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("GetCashReport:" + request.BranchNo + "," + request.Data.CashierNo +
                             "," + request.Data.BeginTime + "," + request.Data.EndTime);
            }
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    // Turned off so the exec text is sent to the database as written, instead of
                    // PetaPoco adding a SELECT clause to it.
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Parameters bind by position: @0 branch, @1 cashier, @2 begin time, @3 end
                    // time. Each result row maps to one CashReportResponse.
                    response.Data = db.Fetch<CashReportResponse>("exec pr_ipad_pos_getcashierreport_new @0,@1,@2,@3",
                                                                    request.BranchNo,request.Data.CashierNo,
                                                                    request.Data.BeginTime,request.Data.EndTime);
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("GetCashReport:" + ex.Message);
            }
            DataContractJsonSerializer ser = new DataContractJsonSerializer(response.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, response);
                ms.Flush();

                // Serialization runs after the try/catch, so both the success and the failure
                // response are returned as UTF-8 JSON text.
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
            }
    }
}
