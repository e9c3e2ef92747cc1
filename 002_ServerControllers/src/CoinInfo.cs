/*
 * Hands a coin information request to a shared business-layer object and returns its string reply
 * as is.
 */
using Server.Model;

namespace Server.Controllers
{
    public class CoinInfo
    {
        public static readonly Server.BLL.CoinInfo _coininfo = new Server.BLL.CoinInfo();

        public string GetCoinInfo<T>(T request) where T: Request<CoinInfoRequest> {
            return _coininfo.GetCoinInfo<T>(request);
        }
    }
}
