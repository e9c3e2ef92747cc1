using Server.BLL;

namespace Server.Controllers
{
    public class PdSheet
    {
        public static readonly Server.BLL.PdSheet _pdsheet = new Server.BLL.PdSheet();

        public string SavePdSheet<T>(T requset) where T : Server.Model.Request<Server.Model.PdSheetSaveRequest>
        {
            return _pdsheet.SavePdSheet<T>(requset);
        }
        public string SelectPdSheet<T>(T requset) where T : Server.Model.Request<Server.Model.PdSheetSelRequest>
        {
            return _pdsheet.SelectPdSheet<T>(requset);
        }
        public string SelectCrSheet<T>(T requset) where T : Server.Model.Request<Server.Model.CrSheetSelRequest>
        {
            return _pdsheet.SelectCrSheet<T>(requset);
        }
        public string SelectCrSheetSingle<T>(T requset) where T : Server.Model.Request<Server.Model.CrSheetSelRequestSingle>
        {
            return _pdsheet.SelectCrSheetSingle<T>(requset);
        }
        public string SaveCrSheet<T>(T requset) where T : Server.Model.Request<Server.Model.CrSheetSaveRequest>
        {
            return _pdsheet.SaveCrSheet<T>(requset);
        }
        public string DelCrSheet<T>(T requset) where T : Server.Model.Request<Server.Model.CrSheetDelRequest>
        {
            return _pdsheet.DelCrSheet<T>(requset);
        }
        public string SavePdSheetDetail<T>(T requset) where T : Server.Model.Request<Server.Model.PdSheetSaveRequestSingle>
        {
            return _pdsheet.SavePdSheetDetail<T>(requset);
        }
        public string SelectPdSheetSingle<T>(T requset) where T : Server.Model.Request<Server.Model.PdSheetSelRequestSingle>
        {
            return _pdsheet.SelectPdSheetSingle<T>(requset);
        }
        public string ApprovePdSheet<T>(T requset) where T : Server.Model.Request<Server.Model.PdSheetApproveRequest>
        {
            return _pdsheet.ApprovePdSheet<T>(requset);
        }
    }
}
