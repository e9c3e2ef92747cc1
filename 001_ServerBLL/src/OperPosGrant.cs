/*
 * Checks whether an operator holds a given POS permission at a branch by calling one stored
 * procedure, and returns the first result row as JSON through Base.ObjectToJsonString. Request and
 * Check run the same procedure and differ only in the password they pass: Request encodes it with
 * AppContext.PbEncrypt, while Check sends it as received. Exceptions become a FAILED response with
 * the message and a log entry.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using Server.Common;
using Server.Model;

namespace Server.BLL
{
    /// <summary>
    /// 操作员,权限user_pos_grant
    /// </summary>
    public class OperPosGrant:Base
    {
        public string Request<T>(T request) where T : Server.Model.Request<OperPosGrantRequest>
        {
            Response<OperPosGrantResponse> response = new Response<OperPosGrantResponse>();
            try
            {
                using (PetaPoco.Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Parameters are @0 branch, @1 operator id, @2 password and @3 permission
                    // code. If the procedure returns no row, Data is null while Code still reads
                    // SUCCESS.
                    response.Data = db.Fetch<OperPosGrantResponse>("exec pr_ipad_pos_checkposgrant_new @0,@1,@2,@3", 
                        request.BranchNo, request.Data.OperId, AppContext.PbEncrypt(request.Data.Password), request.Data.Grant).FirstOrDefault();
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("OperPosGrant.Request:" + ex.Message);
            }
            return ObjectToJsonString(response);
        }

        public string Check<T>(T request) where T : Server.Model.Request<OperPosGrantCheck>
        {
            Response<OperPosGrantResponse> response = new Response<OperPosGrantResponse>();
            try
            {
                using (PetaPoco.Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // Same binding as in Request, with the password passed through unchanged. An
                    // empty result likewise leaves Data null under SUCCESS.
                    response.Data = db.Fetch<OperPosGrantResponse>("exec pr_ipad_pos_checkposgrant_new @0,@1,@2,@3",
                        request.BranchNo, request.Data.OperId, request.Data.Password, request.Data.Grant).FirstOrDefault();
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("OperPosGrant.Check:" + ex.Message);
            }
            return ObjectToJsonString(response);
        }
    }
}
