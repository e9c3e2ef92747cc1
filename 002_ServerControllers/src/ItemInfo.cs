/*
 * Forwards item creation and item status update requests to one shared business-layer instance,
 * passing the request type explicitly as the generic argument, and returns its string.
 */
using Server.Model;

namespace Server.Controllers
{
    public class ItemInfo
    {
        public static readonly Server.BLL.ItemInfo _iteminfo = new Server.BLL.ItemInfo();

        public string AddItemInfo<T>(T request) where T: Request<AddItemInfoRequest> {
            return _iteminfo.AddItemInfo<T>(request);
        }

        public string UpdateItemStatus<T>(T request) where T : Request<UpdateItemStatusRequest>
        {
            return _iteminfo.UpdateItemStatus<T>(request);
        }

    }
}
