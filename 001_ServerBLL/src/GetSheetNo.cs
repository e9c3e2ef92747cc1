using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 取新单号: 单号规则在 SaleJC.GetSheetNo
    /// </summary>
    public class GetSheetNo
    {
        public string GetNewSheetNo(string transNo, string branchNo, Database db)
        {
            return SaleJC.GetSheetNo(transNo, "t_im_sheet_master", branchNo, db);
        }
    }
}
