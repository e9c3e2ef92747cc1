/*
 * Passes two kinds of grant requests to one private static business-layer instance, the grant
 * request to its Request method and the check request to its Check method, each returning a
 * string.
 */
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class OperPosGrant
    {
        private static readonly Server.BLL.OperPosGrant _operposgrant = new Server.BLL.OperPosGrant();

        public string CheckOperPosGrant<T>(T request) where T: Request<OperPosGrantRequest> {
            return _operposgrant.Request(request);
        }

        public string Check<T>(T request) where T : Request<OperPosGrantCheck>
        {
            return _operposgrant.Check(request);
        }
    }
}
