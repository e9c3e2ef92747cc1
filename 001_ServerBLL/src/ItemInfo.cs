/*
 * Adds items to t_bd_item_info and changes an item's status there. Each method passes its work as
 * a callback to RunInTransaction and throws ApplicationException inside it to refuse the change.
 */
using System;
using Server.Common;
using Server.Model;

namespace Server.BLL
{
    /// <summary>
    /// 商品档案
    /// </summary>
    public class ItemInfo : Base
    {
        /// <summary>
        /// Adds an item; an item number already in use is refused.
        /// </summary>
        public string AddItemInfo<T>(T request) where T : Request<AddItemInfoRequest>
        {
            AddItemInfoRequest item = request.Data;
            // The existence check and the insert run in one callback, so both are handed to
            // RunInTransaction together.
            return RunInTransaction("AddItemInfo", db =>
            {
                if (db.Single<int>("select count(1) from t_bd_item_info where item_no=@0", item.item_no) > 0)
                {
                    throw new ApplicationException("商品[" + item.item_no + "]已存在!");
                }
                // Unset prices are stored as "0", status defaults to "1", combine_sta to "0" and
                // item_stock to "1"; all of these are passed as the strings the request holds.
                db.Execute("insert into t_bd_item_info(item_no, item_subno, item_name, item_subname, item_clsno, item_brand, unit_no, item_size, product_area, price, base_price, sale_price, vip_price, combine_sta, status, main_supcust, item_stock)"
                    + " values(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)",
                    item.item_no, item.item_subno, item.item_name, item.item_subname, item.item_clsno, item.item_brand, item.unit_no, item.item_size, item.product_area,
                    item.price ?? "0", item.base_price ?? "0", item.sale_price ?? "0", item.vip_price ?? "0", item.combine_sta ?? "0", item.status ?? "1", item.main_supcust, item.item_stock ?? "1");
            });
        }

        /// <summary>
        /// Sets an item's status; an unknown item is refused.
        /// </summary>
        public string UpdateItemStatus<T>(T request) where T : Request<UpdateItemStatusRequest>
        {
            return RunInTransaction("UpdateItemStatus", db =>
            {
                // The affected-row count doubles as the existence check, so no separate select is
                // needed; zero rows updated means there is no item with that number.
                if (db.Execute("update t_bd_item_info set status=@0 where item_no=@1", request.Data.new_status, request.Data.item_no) == 0)
                {
                    throw new ApplicationException("商品[" + request.Data.item_no + "]不存在!");
                }
            });
        }
    }
}
