/*
 * Stages sale-flow lines in t_ipad_temp_saleflow through the caller's Database, one INSERT per
 * item, and clears a flow's staged lines by flow number and branch.
 */
using System.Collections.Generic;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 取价前暂存的销售明细, 由取价存储过程读取
    /// </summary>
    public class talrorex5_temp_data
    {
        /// <summary>
        /// With branchNo "01", the flow's rows under branch "01", NULL or '' are deleted, and rows
        /// under "02" stay.
        /// </summary>
        public static void talrorex5_deleteTempSaleFlow(Database db, string branchNo, string flowNo)
        {
            // Lines staged without a branch are the flow's too.
            db.Execute("delete from t_ipad_temp_saleflow where coalesce(branch_no,'') in (@0,'') and flow_no=@1", branchNo, flowNo);
        }

        /// <summary>
        /// Flow and branch come from each item rather than from arguments, so one list may stage
        /// several flows.
        /// </summary>
        public static void talrorex5_insertTempSaleFlow(Database db, List<t_rm_saleflow> items)
        {
            foreach (t_rm_saleflow item in items)
            {
                db.Execute("insert into t_ipad_temp_saleflow(flow_id,flow_no,branch_no,item_no,source_price,sale_price,sale_qnty,sale_money,sell_way,oper_id,sale_man,card_no) values(@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11)",
                    item.flow_id, item.flow_no, item.branch_no, item.item_no, item.source_price, item.sale_price, item.sale_qnty, item.sale_money,
                    item.sell_way, item.oper_id, item.sale_man, item.card_no);
            }
        }
    }
}
