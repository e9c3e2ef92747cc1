using System.Collections.Generic;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 取新单号: 单号规则在 SaleJC.GetSheetNo; a new day's number is checked against the table that
    /// holds that kind of sheet.
    /// </summary>
    public class GetSheetNo
    {
        private static readonly Dictionary<string, string> MasterTables = new Dictionary<string, string>
        {
            { "PD", "t_im_check_init" }, { "CR", "t_im_check_master" }, { "YS", "t_pm_sheet_master" }
        };

        public string GetNewSheetNo(string transNo, string branchNo, Database db)
        {
            string table;
            return SaleJC.GetSheetNo(transNo, MasterTables.TryGetValue(transNo, out table) ? table : "t_im_sheet_master", branchNo, db);
        }
    }
}
