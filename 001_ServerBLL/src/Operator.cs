/*
 * Authenticates a cashier by reading the operator row and comparing its stored password with the
 * encoded form of the one supplied. The JSON Response is built by Base.ObjectToJsonString.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using Server.Model;
using Server.Common;
using Server.PetaPoco;
namespace Server.BLL
{
    /// <summary>
    /// 收银员,权限
    /// </summary>
    public class Operator : Base
    {

        /// <summary>
        /// Checks the operator and the password (as the database stores it, through PbEncrypt):
        /// SUCCESS with result "Y", or FAILED with the reason.
        /// </summary>
        public string Login<T>(Server.Model.Request<T> request) where T : OperatorLogin
        {
            Response<ProcedureResult> response = new Response<ProcedureResult>();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    // Selects only oper_id, oper_name and oper_pw. If several rows share the id,
                    // FirstOrDefault takes the first. No transaction is opened here.
                    t_sys_operator oper = db.Fetch<t_sys_operator>("select oper_id, oper_name, oper_pw from t_sys_operator where oper_id=@0",
                        request.Data.OperId).FirstOrDefault();
                    if (oper == null)
                    {
                        // Failures are signalled by throwing, and the catch below sets FAILED with
                        // this text; for example, a missing operator 001 gives Message
                        // 操作员[001]不存在.
                        throw new ApplicationException("操作员[" + request.Data.OperId + "]不存在");
                    }
                    // Uses an ordinal, case-sensitive string comparison between the stored value
                    // and PbEncrypt of the input.
                    if (oper.oper_pw != AppContext.PbEncrypt(request.Data.Password))
                    {
                        throw new ApplicationException("操作员[" + request.Data.OperId + "]密码错误");
                    }
                    response.Data = new ProcedureResult() { result = "Y", message = oper.oper_name };
                }
                response.Code = Codes.SUCCESS;
                response.Message = "OK";
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("Operator.Login:" + ex.Message);
            }
            return ObjectToJsonString(response);
        }
    }
}
