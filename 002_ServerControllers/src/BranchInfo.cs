/*
 * Forwards requests to add branch information to one static business-layer instance and returns
 * its string result unchanged.
 */
using Server.BLL;

namespace Server.Controllers
{
    public class BranchInfo
    {
        public static readonly Server.BLL.BranchInfo _branchinfo = new Server.BLL.BranchInfo();

        public string AddBranchInfo<T>(T request) where T : Model.Request<Server.Model.AddBranchInfoRequest>
        {
            return _branchinfo.AddBranchInfo<T>(request);
        }
    }
}
