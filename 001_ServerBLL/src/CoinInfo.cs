/*
 * Looks up one record by id and code through a stored procedure and returns it as a JSON Response
 * string. A normal run gives SUCCESS and OK; otherwise the response is FAILED with the exception
 * message.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 零钞表
    /// </summary>
    public class CoinInfo
    {
        public string GetCoinInfo<T>(T request) where T : Server.Model.Request<CoinInfoRequest>
        {
            Response<CoinInfoResponse> response = new Response<CoinInfoResponse>();
            if (AppContext.IsDebug)
            {
                GLog.WriteLog("GetCoinInfo:" + request.Data.Id + "," + request.Data.Code);
            }
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // FirstOrDefault keeps only the first row. When the procedure returns no rows,
                    // Data is null yet Code is still set to SUCCESS.
                    response.Data = db.Fetch<CoinInfoResponse>("exec pr_ipad_pos_getcoininfo @0,@1",
                                                                    request.Data.Id, request.Data.Code).FirstOrDefault();
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
                response.Message = "OK";
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("GetCoinInfo:" + ex.Message);
            }
            // Serialization runs after the try/catch, so a JSON reply is built for both outcomes.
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
