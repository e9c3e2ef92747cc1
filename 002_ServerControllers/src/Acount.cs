/*
 * Passes settlement and settlement-confirmation requests straight to one shared business-layer
 * instance and returns whatever string it produces, adding no checks of its own.
 */
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class Acount
    {
        public static readonly Server.BLL.Acount _acount = new Server.BLL.Acount();

        public string SettleAcount<T>(T request) where T : Request<SettleAcountListRequest>
        {
            return _acount.SettleAcount(request);
        }
        public string SettleConfirm<T>(T request) where T:Request<BillInfoRequest>
        {
            return _acount.SettleConfirm(request);
        }
    }
}
