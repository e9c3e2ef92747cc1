/*
 * Sends operator and cashier login requests to the same Login method name on one shared
 * business-layer instance; the request type decides at compile time which overload runs.
 */
using Server.Model;

namespace Server.Controllers
{
    public class Operator
    {
        public static readonly Server.BLL.Operator _operator = new Server.BLL.Operator();

        public string Login<T>(T request) where T: Request<OperatorLogin>{
            return _operator.Login(request);
        }
        public string CashierLogin<T>(T request) where T : Request<OperatorCashierLogin>
        {
            return _operator.Login(request);
        }
    }
}
