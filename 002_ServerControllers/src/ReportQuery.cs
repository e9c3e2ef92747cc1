/*
 * Serves four report requests, for item sale flow, pay flow, daily sales and stock, by passing
 * each to the same-named method on one shared business-layer instance. The type argument is not
 * written out, so the callee is resolved from the request's compile-time type, and each string
 * result is returned unchanged.
 */
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class ReportQuery
    {
        public static readonly Server.BLL.ReportQuery _reportquery = new Server.BLL.ReportQuery();

        public string GetItemSaleFlowData<T>(T request) where T : Request<ItemSaleFlowRequest>
        {
            return _reportquery.GetItemSaleFlowData(request);
        }

        public string GetItemPayFlowData<T>(T request) where T : Request<ItemPayFlowRequest>
        {
            return _reportquery.GetItemPayFlowData(request);
        }

        public string GetItemSaleDayData<T>(T request) where T : Request<ItemSaleDayRequest>
        {
            return _reportquery.GetItemSaleDayData(request);
        }

        public string GetItemStockData<T>(T request) where T : Request<ItemStockRequest>
        {
            return _reportquery.GetItemStockData(request);
        }
    }
}
