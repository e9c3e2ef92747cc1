using System;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 门店信息
    /// </summary>
    public class BranchInfo : Base
    {
        /// <summary>
        /// Adds a branch; a branch number already in use is refused.
        /// </summary>
        public string AddBranchInfo<T>(T request) where T : Request<AddBranchInfoRequest>
        {
            Response<ProcedureResult> response = new Response<ProcedureResult>();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        if (db.Single<int>("select count(1) from t_bd_branch_info where branch_no=@0", request.Data.branch_no) > 0)
                        {
                            throw new ApplicationException("门店[" + request.Data.branch_no + "]已存在!");
                        }
                        db.Execute("insert into t_bd_branch_info(branch_no, branch_name) values(@0, @1)", request.Data.branch_no, request.Data.branch_name);
                        db.CompleteTransaction();
                        response.Data = new ProcedureResult() { result = "Y", message = "操作成功" };
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("AddBranchInfo:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("AddBranchInfo:" + ex.Message);
            }
            return ObjectToJsonString(response);
        }
    }
}
