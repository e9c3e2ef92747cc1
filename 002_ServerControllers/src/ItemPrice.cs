/*
 * Sends an item price query to the business layer's Query method through a private static instance
 * and returns its string.
 */
using Server.Model;

namespace Server.Controllers
{
    public class ItemPrice
    {
        private static Server.BLL.ItemPrice price = new Server.BLL.ItemPrice();

        public string QueryRequest<T>(T request) 
            where T : Request<ItemPriceQueryRequest>
        {
            return price.Query(request);
        }
    }
}
