/*
 * Sends a print request to a shared business-layer instance, passing the request type explicitly,
 * and returns its string.
 */
using Server.BLL;
using Server.Model;

namespace Server.Controllers
{
    public class PosPrint
    {
        public static readonly Server.BLL.PosPrintBLL _posPrintBLL = new Server.BLL.PosPrintBLL();

        public string PrintSheet<T>(T request) where T : Request<PosPrintRequest> {
            return _posPrintBLL.PrintSheet<T>(request);
        }

    }
}
