/*
 * Commits an order by forwarding a request of the same settlement list type that account
 * settlement takes to a shared business-layer instance.
 */
using System.Linq;
using Server.Model;

namespace Server.Controllers
{
    public class Order
    {
        public static readonly Server.BLL.Order _order = new Server.BLL.Order();

        public string OrderCommit<T>(T request) where T:Request<SettleAcountListRequest>
        {
            return _order.OrderCommit(request);
        }
    }
}
