using System;
using Server.Model;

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
            return RunInTransaction("AddBranchInfo", db =>
            {
                if (db.Single<int>("select count(1) from t_bd_branch_info where branch_no=@0", request.Data.branch_no) > 0)
                {
                    throw new ApplicationException("门店[" + request.Data.branch_no + "]已存在!");
                }
                db.Execute("insert into t_bd_branch_info(branch_no, branch_name) values(@0, @1)", request.Data.branch_no, request.Data.branch_name);
            });
        }
    }
}
