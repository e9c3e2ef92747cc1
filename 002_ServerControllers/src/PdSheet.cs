/*
 * Forwards every save, select, approve and delete request for Pd and Cr sheets to one shared
 * business-layer instance and returns the string it gives back. Each method is a one-line
 * pass-through that supplies its own type argument explicitly, so the request type chosen by the
 * caller reaches the business layer unchanged. The controller adds no validation, ordering or
 * state of its own.
 */
using Server.BLL;

namespace Server.Controllers
{
    public class PdSheet
    {
        /// <summary>
        /// Created once for the type and shared by every instance of this controller; all nine
        /// methods below call it.
        /// </summary>
        public static readonly Server.BLL.PdSheet _pdsheet = new Server.BLL.PdSheet();

        public string SavePdSheet<T>(T request) where T : Server.Model.Request<Server.Model.PdSheetSaveRequest>
        {
            return _pdsheet.SavePdSheet<T>(request);
        }
        public string SelectPdSheet<T>(T request) where T : Server.Model.Request<Server.Model.PdSheetSelRequest>
        {
            return _pdsheet.SelectPdSheet<T>(request);
        }
        public string SelectCrSheet<T>(T request) where T : Server.Model.Request<Server.Model.CrSheetSelRequest>
        {
            return _pdsheet.SelectCrSheet<T>(request);
        }
        public string SelectCrSheetSingle<T>(T request) where T : Server.Model.Request<Server.Model.CrSheetSelRequestSingle>
        {
            return _pdsheet.SelectCrSheetSingle<T>(request);
        }
        public string SaveCrSheet<T>(T request) where T : Server.Model.Request<Server.Model.CrSheetSaveRequest>
        {
            return _pdsheet.SaveCrSheet<T>(request);
        }
        public string DelCrSheet<T>(T request) where T : Server.Model.Request<Server.Model.CrSheetDelRequest>
        {
            return _pdsheet.DelCrSheet<T>(request);
        }
        public string SavePdSheetDetail<T>(T request) where T : Server.Model.Request<Server.Model.PdSheetSaveRequestSingle>
        {
            return _pdsheet.SavePdSheetDetail<T>(request);
        }
        public string SelectPdSheetSingle<T>(T request) where T : Server.Model.Request<Server.Model.PdSheetSelRequestSingle>
        {
            return _pdsheet.SelectPdSheetSingle<T>(request);
        }
        public string ApprovePdSheet<T>(T request) where T : Server.Model.Request<Server.Model.PdSheetApproveRequest>
        {
            return _pdsheet.ApprovePdSheet<T>(request);
        }
    }
}
