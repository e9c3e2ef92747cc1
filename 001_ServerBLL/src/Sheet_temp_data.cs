/*
 * Stages a stock-count sheet in two work tables, one master row plus one row per detail line, all
 * under the given sheet number. Each statement runs on the caller's Database, so it joins any
 * transaction open there. Nothing orders the calls: the inserts add rows without looking at what
 * is already staged, so re-staging a sheet needs the deletes first.
 */
using System.Collections.Generic;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 单据临时数据: 盘点单保存前先写入临时表, 由存储过程读取
    /// </summary>
    public class Sheet_temp_data
    {
        public static void delete_temp_check_master_data(Database db, string branchNo, string sheetNo)
        {
            db.Execute("delete from t_ipad_temp_check_master where branch_no=@0 and sheet_no=@1", branchNo, sheetNo);
        }

        /// <summary>
        /// Keyed by sheet number alone, so detail rows with that number are removed whatever branch
        /// staged them; the master delete also needs the branch.
        /// </summary>
        public static void delete_temp_check_detail_data(Database db, string sheetNo)
        {
            db.Execute("delete from t_ipad_temp_check_detail where sheet_no=@0", sheetNo);
        }

        public static void insert_temp_check_master_data(Database db, t_im_check_master master, string sheetNo)
        {
            db.Execute("insert into t_ipad_temp_check_master(sheet_no,check_no,trans_no,branch_no,oper_range,check_cls,oper_id,oper_date,memo) values(@0,@1,@2,@3,@4,@5,@6,@7,@8)",
                sheetNo, master.check_no, master.trans_no, master.branch_no, master.oper_range, master.check_cls, master.oper_id, master.oper_date, master.memo);
        }

        public static void insert_temp_check_detail_data(Database db, List<t_im_check_detail> detail, string sheetNo)
        {
            foreach (t_im_check_detail line in detail)
            {
                db.Execute("insert into t_ipad_temp_check_detail(sheet_no,item_no,in_price,sale_price,real_qty,memo) values(@0,@1,@2,@3,@4,@5)",
                    sheetNo, line.item_no, line.in_price, line.sale_price, line.real_qty, line.memo);
            }
        }
    }
}
