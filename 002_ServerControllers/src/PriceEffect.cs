/*
 * Saves and approves price effect requests by forwarding each to one shared business-layer
 * instance, held in a field named _pxsheet, and returns its string result.
 */
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class PriceEffect
    {
        public static readonly Server.BLL.PriceEffect _pxsheet = new Server.BLL.PriceEffect();

        public string PriceEffectSave<T>(T request) where T : Request<PriceEffectRequest>
        {
            return _pxsheet.PriceEffectSave(request);
        }
        public string PriceEffectApprove<T>(T request) where T : Request<PriceEffectApproveRequest>
        {
            return _pxsheet.PriceEffectApprove(request);
        }
    }
}
