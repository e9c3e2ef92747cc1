/*
 * Searches stock for a branch, item number and cashier through a stored procedure and returns the
 * rows as a JSON Response string. The procedure can report a problem as a data row instead of an
 * error, and the method turns that row into a FAILED response. Other exceptions also give FAILED
 * with their message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Server.Model;
using Server.Common;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Server.PetaPoco;
namespace Server.BLL
{
    /// <summary>
    /// 商品表
    /// </summary>
    [Serializable]
    [DataContract]
    public class StockInfo
    {
        public string SearchStockInfo<T>(T request) where T : Server.Model.Request<SearchStockRequest>
        {
            Response<List<SearchStockResponse>> response = new Response<List<SearchStockResponse>>();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("SearchStockInfo:" + request.BranchNo + "," + request.Data.ItemNo + "," + request.Data.CashierNo);
            }
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Bound as @0 branch, @1 item number and @2 cashier.
                    response.Data = db.Fetch<SearchStockResponse>("exec pr_ipad_pos_serachstock @0,@1,@2",
                                                                    request.BranchNo, request.Data.ItemNo,request.Data.CashierNo);
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
                // A lone row with an empty Item_no is read as an error row: its Item_name becomes
                // Message and Code changes to FAILED, while the row stays in Data. Two or more
                // rows, or a single row that has an item number, keep SUCCESS.
                if (response.Data.Count == 1 && string.IsNullOrEmpty(response.Data[0].Item_no))
                {
                    response.Message = response.Data[0].Item_name;
                    response.Code = Codes.FAILED;
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("SearchStockInfo:" + ex.Message);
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
