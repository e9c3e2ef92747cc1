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
        /// Returns an empty ProcedureResult response with default code; no login check is done
        /// here.
        /// </summary>
        public string Login<T>(T request) where T : Server.Model.Request<OperatorLogin>
        {
            Response<ProcedureResult> response = new Response<ProcedureResult>();
            return ObjectToJsonString(response);
        }
    }
}
