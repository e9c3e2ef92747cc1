/*
 * Forwards select, approve and stop requests for Pm sheets to one shared business-layer instance
 * and sends Ysd detail saves to a second one. Each method returns the callee's string unchanged.
 */
using Server.BLL;

namespace Server.Controllers
{
    public class PmSheet
    {
        public static readonly Server.BLL.PmSheet _pmsheet = new Server.BLL.PmSheet();
        /// <summary>
        /// Only SaveYsdDetail uses this instance; the other four methods go through _pmsheet, so
        /// the two objects never see the same request.
        /// </summary>
        public static readonly Server.BLL.Sale_Ysd _saleysd = new Server.BLL.Sale_Ysd();

        public string SelectPmSheet<T>(T request) where T : Server.Model.Request<Server.Model.PmSheetSelRequest>
        {
            return _pmsheet.SelectPmSheet<T>(request);
        }
        public string SelectPmSheetSingle<T>(T request) where T : Server.Model.Request<Server.Model.PmSheetSelRequestSingle>
        {
            return _pmsheet.SelectPmSheetSingle<T>(request);
        }
        public string ApprovePmSheet<T>(T request) where T : Server.Model.Request<Server.Model.PmSheetApproveRequest>
        {
            return _pmsheet.ApprovePmSheet<T>(request);
        }
        public string SaveYsdDetail<T>(T request) where T : Server.Model.Request<Server.Model.YsdSaveRequest>
        {
            return _saleysd.SaveYsdDetail<T>(request);
        }
        public string StopPmSheet<T>(T request) where T : Server.Model.Request<Server.Model.PmSheetDelRequest> {
            return _pmsheet.StopPmSheet<T>(request);
        }
    }
}
