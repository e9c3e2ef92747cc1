/*
 * Holds one shared business-layer instance in a public static field and defines no methods.
 */
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class GetFlowNo
    {
        public static readonly Server.BLL.GetFlowNo _getflowno = new Server.BLL.GetFlowNo();

    }
}
