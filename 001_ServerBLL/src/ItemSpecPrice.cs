/*
 * Prices the lines of a sales request against special offers held in the database. Two stored
 * procedures are called for each distinct item number: one gives a quantity-based special price
 * and the other gives a promotional price. The public QueryItemSpecPrice entry point logs the item
 * count in debug mode and returns a serialized failure response. The two private routines hold the
 * pricing logic and differ in how they treat an empty promotional result. Each routine walks the
 * request's item list and groups every line that shares an item number, starting from the first
 * unchecked line. It marks those lines IsCheck on the request itself so later passes skip them,
 * and returns one ItemSaleInfo per line plus a promotion-flow record when a special price applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server.Model;
using System.Data.SqlClient;
using Server.Common;
using Server.PetaPoco;
namespace Server.BLL
{
    /// <summary>
    /// ObjectToJsonString is not declared here, so it comes from Base; the two pricing routines are
    /// private and reached only through members of this class.
    /// </summary>
    public class ItemSpecPrice : Base
    {

        /// <summary>
        /// 商品超量特价
        /// </summary>
        public String QueryItemSpecPrice<T>(T request) where T : Model.Request<ItemSpecPriceRequest>
        {
            // The debug log reads request.Data.Items.Count, so Data and Items must be non-null
            // when debug mode is on.
            if(AppContext.IsDebug)
            GLog.WriteLog("QueryItemSpecPrice:"+request.Data.Items.Count.ToString());
            // The response is built already marked FAILED with a fixed message and no Data; no
            // database call or pricing happens on this path, whatever the items are.
            Response<ItemSpecPriceReponse> m = new Response<ItemSpecPriceReponse>()
            {
                Code = Codes.FAILED,
                Message = "未知的商品取价!"
            };
            // The caller receives this response as JSON text rather than as the Response object
            // the private routines return.
            return this.ObjectToJsonString(m);
        }

        /// <summary>
        /// 正式库版本
        /// </summary>
        private Response<ItemSpecPriceReponse> isszmv9_ItemPrice<T>(T request) where T : Request<ItemSpecPriceRequest>
        {
            // Data is created up front so that m.Data is non-null on both the success path and the
            // catch path.
            Response<ItemSpecPriceReponse> m = new Response<ItemSpecPriceReponse>
            {
                Data = new ItemSpecPriceReponse(),
            };
            // These two hold the first row of each procedure result; each fetch replaces them, and
            // FirstOrDefault may set them to null.
            QntyPrice qntyPrice = new QntyPrice();//商品超量特价
            ItemSCPrice itemSC = new ItemSCPrice();
            // Both lists accumulate across all item groups and are attached to the response only
            // after the whole loop finishes.
            List<ItemSaleInfo> itemList = new List<ItemSaleInfo>();
            List<t_rm_protion_flow> protions= new List<t_rm_protion_flow>();
            try
            {
                m.Data.saleInfo = new List<ItemSaleInfo>();
                // The connection is disposed when the using block ends, including when an
                // exception escapes to the catch below.
                using (Database db = AppContext.GetConnect())
                {

                    // With auto-select off, PetaPoco sends the exec statements exactly as written
                    // instead of trying to prefix a SELECT clause.
                    db.EnableAutoSelect = false;
                    // The transaction is opened once, before the loop; completion is requested
                    // after each group's two fetches.
                    db.BeginTransaction();
                    // These variables live across iterations; price and itemSCprice are reset per
                    // line, and specType is overwritten by whichever branch below uses it.
                    string itemno = string.Empty;
                    string specType = string.Empty;
                    decimal price = 0.00M;
                    decimal itemSCprice = 0.00M;
                    decimal saleqty = 0.00M;
                    // The outer index walks every line, but only the first unchecked line of each
                    // item number starts a group; the inner loops then handle the rest of that
                    // group.
                    for (int i = 0; i < request.Data.Items.Count; i++)
                    {
                        // Both candidate prices are cleared, so a group with no special price
                        // never inherits the previous group's values.
                        price = 0.00M;
                        itemSCprice = 0.00M;
                        // Lines already marked by an earlier group (or sent in already checked)
                        // are skipped entirely and produce no output row.
                        if (request.Data.Items[i].IsCheck == false)
                        {
                            itemno = request.Data.Items[i].ItemNo;
                            //判断同一商品总的数量
                            saleqty = 0.00M;
                            // The group total runs only from i onward. Earlier lines with the same
                            // number were already marked by the group that started at the earliest
                            // of them. Example: lines A qty 2, B qty 1, A qty 3 with i at 0 give
                            // saleqty 5 for A.
                            for (int k = i; k < request.Data.Items.Count; k++)
                            {
                                // Item numbers are matched with exact, case-sensitive string
                                // equality, so differently cased codes form separate groups.
                                if (request.Data.Items[k].ItemNo == itemno)
                                    saleqty += request.Data.Items[k].SaleQnty;
                            }
                            // The quantity procedure receives the branch, an empty string, the
                            // item number, the first line's source price, the summed group
                            // quantity and the card id, in that order.
                            object[] args ={
                                         request.BranchNo,
                                         "",
                                         request.Data.Items[i].ItemNo,
                                         request.Data.Items[i].SourcePrice,
                                         saleqty,
                                         request.Data.cardId
                                     };
                            // FirstOrDefault yields null when the procedure returns no rows; that
                            // case is handled by the null test below.
                            qntyPrice = db.Fetch<QntyPrice>("exec pr_ipad_pos_getspecprice_qnty @0,@1,@2,@3,@4,@5 ", args).FirstOrDefault();

                            // Unlike the quantity call, the promotional call passes only the first
                            // line's own quantity, not the group total, and passes the source
                            // price twice, once as the last sale price.
                            object[] args2 ={
                                         request.BranchNo,
                                         "",
                                         request.Data.Items[i].ItemNo,
                                         request.Data.Items[i].SaleQnty,
                                         request.Data.Items[i].SourcePrice,
                                         request.Data.Items[i].SourcePrice,//最近一次售价
                                         request.Data.cardId,
                                         request.Data.cardAccNum
                                     };
                            // Only the first row returned is used; any further rows from the
                            // procedure are ignored.
                            itemSC = db.Fetch<ItemSCPrice>("exec pr_ipad_pos_getspecprice @0,@1,@2,@3,@4,@5,@6,@7", args2).FirstOrDefault();
                            // This runs once for every processed group, after both fetches for
                            // that group.
                            db.CompleteTransaction();
                            #region  超量特价
                            // A quantity result counts only when a row exists and its SheetNo is
                            // non-empty; otherwise price stays 0 and the quantity branch below
                            // cannot be taken.
                            if (qntyPrice==null|| qntyPrice.SheetNo == "")
                            {
                                GLog.WriteLog("QueryItemSpecPrice:获取商品超量特价无返回结果!");
                            }
                            else
                            {
                                // The quantity price is recorded without comparing it to the
                                // source price; that comparison is made only against the
                                // promotional price in the decision below.
                                price = qntyPrice.SpecPrice;
                                specType = qntyPrice.SpecFlag;
                            }
                            #endregion

                            #region 商品促销价-最低价
                            // The promotional row is ignored when it is missing, or when its
                            // SheetNo is empty and its flag, compared case-insensitively, is not
                            // pv. A pv row with an empty SheetNo still goes on to the price test.
                            if (itemSC == null || (itemSC.SheetNo == "" && itemSC.SpecFlag.ToLower() != "pv"))
                            {
                                GLog.WriteLog("QueryItemSpecPrice:获取商品超量特价无返回结果!");
                            }
                            //如果PV不为空，且特价金额小于原售价时，参加特价行列
                            else if (itemSC.SpecPrice < request.Data.Items[i].SourcePrice)
                            {
                                // The promotional price is accepted only when it is strictly below
                                // the first line's SourcePrice. Example: source 10 and special 8
                                // give itemSCprice 8; special 10 or 12 falls through to the reset
                                // below.
                                itemSCprice = itemSC.SpecPrice;
                                specType = itemSC.SpecFlag;
                            }
                            else
                            {
                                // Clearing specType here does not affect the quantity branch,
                                // which reads its flag straight from qntyPrice rather than from
                                // specType.
                                itemSCprice = 0.00M;
                                specType = string.Empty;
                            }
                            #endregion

                            // The promotional price wins when it is positive and either below a
                            // positive quantity price or there is no quantity price. Example:
                            // promo 8 and qty 9 take this branch; promo 8 and qty 7, or promo 8
                            // and qty 8, fall to the quantity branch; both 0 fall to the
                            // plain-price branch.
                            if ((itemSCprice > 0.00M && price > 0 && itemSCprice < price) || (itemSCprice > 0.00M && price == 0.00M))
                            {
                                //商品销售信息
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    // An info and a flow record are created for every remaining
                                    // line, but only those whose item number matches the group are
                                    // filled and added.
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    t_rm_protion_flow  protionInfo = new t_rm_protion_flow();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {
                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        info.SaleQnty = request.Data.Items[k].SaleQnty;
                                        info.IsAddNew = false;
                                        info.SpecFlag = specType;
                                        info.SalePrice = itemSCprice;
                                        // Discount rate, VIP flag, sheet, class, brand and limit
                                        // values all come from the single promotional row fetched
                                        // for the group's first line.
                                        info.DiscountRate = itemSC.decRate;
                                        info.VipFlag = itemSC.VipFlag;
                                        info.SheetNo = itemSC.SheetNo; ;
                                        info.ClsNo = itemSC.ClsNo;
                                        info.BrandNo = itemSC.BrandNo;
                                        info.LimitedFlag = itemSC.LimitedFlag;
                                        info.LimitedQnty = itemSC.limitedQnty;
                                        // The output row is marked as priced, and the request line
                                        // is marked as well so that the outer loop skips it.
                                        info.IsCheck = true;
                                        request.Data.Items[k].IsCheck = true;


                                        // The card id fills both card_id and card_no; no separate
                                        // card number is read from the request.
                                        protionInfo.branch_no = request.BranchNo;
                                        protionInfo.card_id = request.Data.cardId;
                                        protionInfo.card_no = request.Data.cardId;
                                        protionInfo.dec_rate = itemSC.decRate;
                                        protionInfo.item_no = itemno;
                                        protionInfo.sale_price = itemSCprice;
                                        protionInfo.sale_qty = request.Data.Items[k].SaleQnty;
                                        protionInfo.source_price = request.Data.Items[k].SourcePrice;
                                        protionInfo.sheet_no = itemSC.SheetNo;
                                        // The amount given away is the line quantity times the gap
                                        // between that line's own source price and the special
                                        // price. Example: qty 3, source 10, special 8 gives 3 ×
                                        // (10 − 8) = 6.
                                        protionInfo.send_money = request.Data.Items[k].SaleQnty * (request.Data.Items[k].SourcePrice - itemSCprice);
                                        protionInfo.special_type = specType;
                                        protionInfo.vip_flag = itemSC.VipFlag;
                                        // One flow record is added per matching line, so a group
                                        // of three lines yields three records sharing one sheet
                                        // number.
                                        protions.Add(protionInfo);

                                        itemList.Add(info);
                                    }
                                }
                            }
                            else if (price > 0.00M)
                            {
                                //商品销售信息
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    // The same create-then-filter pattern is used here, with every
                                    // value drawn from the quantity row.
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    t_rm_protion_flow protionInfo = new t_rm_protion_flow();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {
                                        
                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        // Class, brand and limit flag are blanked on this path
                                        // because the quantity row supplies none of them.
                                        info.ClsNo = string.Empty;
                                        info.BrandNo = string.Empty;
                                        info.LimitedFlag = string.Empty;
                                        // LimitedQnty carries the quantity row's trigger quantity
                                        // here, where the promotional path used the promotion's
                                        // limited quantity.
                                        info.LimitedQnty = qntyPrice.triggerQty;
                                        // Each row keeps its own line quantity, even though the
                                        // quantity price was chosen using the group total.
                                        info.SaleQnty = request.Data.Items[k].SaleQnty; ;//返回的数量为正常的数量
                                        info.IsAddNew = false;
                                        info.SpecFlag = qntyPrice.SpecFlag;
                                        // Every line in the group gets the same quantity price,
                                        // regardless of differing source prices between lines.
                                        info.SalePrice = price;
                                        info.DiscountRate = qntyPrice.decRate; ;
                                        info.VipFlag = qntyPrice.VipFlag;
                                        info.SheetNo = qntyPrice.SheetNo; ;
                                        info.IsCheck = true;
                                        request.Data.Items[k].IsCheck = true;

                                        protionInfo.branch_no = request.BranchNo;
                                        protionInfo.card_id = request.Data.cardId;
                                        protionInfo.card_no = request.Data.cardId;
                                        protionInfo.dec_rate = qntyPrice.decRate;
                                        protionInfo.item_no = itemno;
                                        protionInfo.sale_price = price;
                                        protionInfo.sale_qty = request.Data.Items[k].SaleQnty;
                                        protionInfo.source_price = request.Data.Items[k].SourcePrice;
                                        protionInfo.sheet_no = qntyPrice.SheetNo;
                                        // Example: qty 4, source 10, quantity price 9 gives 4 ×
                                        // (10 − 9) = 4 as the amount given away for this line.
                                        protionInfo.send_money = request.Data.Items[k].SaleQnty * (request.Data.Items[k].SourcePrice - price);
                                        protionInfo.special_type = qntyPrice.SpecFlag;
                                        protionInfo.vip_flag = qntyPrice.VipFlag;
                                        protions.Add(protionInfo);
                                        itemList.Add(info);
                                    }
                                }
                            }
                            else
                            {
                                // With no qualifying special price, each line in the group is
                                // returned at its own source price and no flow record is created.
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {
                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        info.SaleQnty = request.Data.Items[k].SaleQnty;
                                        info.IsAddNew = false;
                                        info.SpecFlag = string.Empty;
                                        // The sale price equals the line's own source price, the
                                        // discount rate is 1.00 and the VIP flag is N, so the line
                                        // is priced as normal.
                                        info.SalePrice = request.Data.Items[k].SourcePrice;
                                        info.DiscountRate = 1.00M;
                                        info.VipFlag = "N";
                                        info.SheetNo = string.Empty;
                                        info.ClsNo = string.Empty;
                                        info.BrandNo = string.Empty;
                                        info.LimitedFlag = string.Empty;
                                        info.LimitedQnty = 0.00M;
                                        // The output row reports IsCheck false to show that no
                                        // special price applied, while the request line below is
                                        // still marked so the outer loop does not revisit it.
                                        info.IsCheck = false;
                                        itemList.Add(info);
                                        request.Data.Items[k].IsCheck = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // The lists and the SUCCESS code are set only after every line has been handled;
                // an exception anywhere before this skips them all.
                m.Data.protions = protions;
                m.Data.saleInfo = itemList;
                m.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                // On failure the response keeps the empty saleInfo list created at the start, and
                // any rows built before the exception are dropped.
                m.Code = Codes.FAILED;
                m.Message = ex.Message;
                GLog.WriteLog("QueryItemSpecPrice:" + ex.Message);
            }
            // The Response object is returned unserialized; callers in this class would need
            // ObjectToJsonString to produce JSON.
            return m;
        }
        /// <summary>
        /// 备份库商品特卖版本
        /// </summary>
        private Response<ItemSpecPriceReponse> issbakv9_ItemPrice<T>(T request) where T : Request<ItemSpecPriceRequest>
        {
            // Follows the same grouping, querying and branching as the routine above; only the
            // test on the promotional row differs.
            Response<ItemSpecPriceReponse> m = new Response<ItemSpecPriceReponse>
            {
                Data = new ItemSpecPriceReponse(),
            };
            QntyPrice qntyPrice = new QntyPrice();//商品超量特价
            ItemSCPrice itemSC = new ItemSCPrice();
            // As above, both lists gather rows for every group and are attached to the response
            // only on success.
            List<ItemSaleInfo> itemList = new List<ItemSaleInfo>();
            List<t_rm_protion_flow> protions = new List<t_rm_protion_flow>();
            try
            {
                m.Data.saleInfo = new List<ItemSaleInfo>();
                using (Database db = AppContext.GetConnect())
                {

                    db.EnableAutoSelect = false;
                    // The transaction is opened once before the loop, and completion is again
                    // requested after each group's fetches.
                    db.BeginTransaction();
                    string itemno = string.Empty;
                    string specType = string.Empty;
                    decimal price = 0.00M;
                    decimal itemSCprice = 0.00M;
                    decimal saleqty = 0.00M;
                    for (int i = 0; i < request.Data.Items.Count; i++)
                    {
                        price = 0.00M;
                        itemSCprice = 0.00M;
                        // Lines already marked by an earlier group are skipped, so each item
                        // number is priced once per request.
                        if (request.Data.Items[i].IsCheck == false)
                        {
                            itemno = request.Data.Items[i].ItemNo;
                            //判断同一商品总的数量
                            saleqty = 0.00M;
                            // The group's total quantity is summed from this line onward and is
                            // passed only to the quantity procedure.
                            for (int k = i; k < request.Data.Items.Count; k++)
                            {
                                if (request.Data.Items[k].ItemNo == itemno)
                                    saleqty += request.Data.Items[k].SaleQnty;
                            }
                            object[] args ={
                                         request.BranchNo,
                                         "",
                                         request.Data.Items[i].ItemNo,
                                         request.Data.Items[i].SourcePrice,
                                         saleqty,
                                         request.Data.cardId
                                     };
                            // A null result here leaves price at 0, as in the routine above.
                            qntyPrice = db.Fetch<QntyPrice>("exec pr_ipad_pos_getspecprice_qnty @0,@1,@2,@3,@4,@5 ", args).FirstOrDefault();

                            object[] args2 ={
                                         request.BranchNo,
                                         "",
                                         request.Data.Items[i].ItemNo,
                                         request.Data.Items[i].SaleQnty,
                                         request.Data.Items[i].SourcePrice,
                                         request.Data.Items[i].SourcePrice,//最近一次售价
                                         request.Data.cardId,
                                         request.Data.cardAccNum
                                     };
                            // The promotional call again uses the first line's own quantity, not
                            // the group total.
                            itemSC = db.Fetch<ItemSCPrice>("exec pr_ipad_pos_getspecprice @0,@1,@2,@3,@4,@5,@6,@7", args2).FirstOrDefault();
                            db.CompleteTransaction();
                            #region  超量特价
                            // The quantity price counts only with a returned row that has a
                            // non-empty SheetNo.
                            if (qntyPrice == null || qntyPrice.SheetNo == "")
                            {
                                GLog.WriteLog("QueryItemSpecPrice:获取商品超量特价无返回结果!");
                            }
                            else
                            {
                                price = qntyPrice.SpecPrice;
                                specType = qntyPrice.SpecFlag;
                            }
                            #endregion

                            #region 商品促销价-最低价
                            // Any non-null promotional row goes on to the price test, whatever its
                            // SheetNo or flag. A row with an empty SheetNo and a price below
                            // source is therefore accepted on this path.
                            if (itemSC == null)
                            {
                                GLog.WriteLog("QueryItemSpecPrice:获取商品超量特价无返回结果!");
                            }
                            //如果PV不为空，且特价金额小于原售价时，参加特价行列
                            else if (itemSC.SpecPrice < request.Data.Items[i].SourcePrice)
                            {
                                // Example: source 10 and promotional 7.5 give itemSCprice 7.5 and
                                // take the row's flag as specType.
                                itemSCprice = itemSC.SpecPrice;
                                specType = itemSC.SpecFlag;
                            }
                            else
                            {
                                itemSCprice = 0.00M;
                                specType = string.Empty;
                            }
                            #endregion

                            // The same rule applies: a positive promotional price wins only if it
                            // is below a positive quantity price or no quantity price exists, and
                            // ties go to the quantity price.
                            if ((itemSCprice > 0.00M && price > 0 && itemSCprice < price) || (itemSCprice > 0.00M && price == 0.00M))
                            {
                                //商品销售信息
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    t_rm_protion_flow protionInfo = new t_rm_protion_flow();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {
                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        info.SaleQnty = request.Data.Items[k].SaleQnty;
                                        info.IsAddNew = false;
                                        info.SpecFlag = specType;
                                        info.SalePrice = itemSCprice;
                                        // As in the routine above, every line of the group takes
                                        // its rate, flags, sheet and limits from the one
                                        // promotional row.
                                        info.DiscountRate = itemSC.decRate;
                                        info.VipFlag = itemSC.VipFlag;
                                        info.SheetNo = itemSC.SheetNo; ;
                                        info.ClsNo = itemSC.ClsNo;
                                        info.BrandNo = itemSC.BrandNo;
                                        info.LimitedFlag = itemSC.LimitedFlag;
                                        info.LimitedQnty = itemSC.limitedQnty;
                                        info.IsCheck = true;
                                        request.Data.Items[k].IsCheck = true;


                                        protionInfo.branch_no = request.BranchNo;
                                        protionInfo.card_id = request.Data.cardId;
                                        protionInfo.card_no = request.Data.cardId;
                                        protionInfo.dec_rate = itemSC.decRate;
                                        protionInfo.item_no = itemno;
                                        protionInfo.sale_price = itemSCprice;
                                        protionInfo.sale_qty = request.Data.Items[k].SaleQnty;
                                        protionInfo.source_price = request.Data.Items[k].SourcePrice;
                                        protionInfo.sheet_no = itemSC.SheetNo;
                                        // The amount given away is computed per line from that
                                        // line's own source price. Example: qty 2, source 5,
                                        // special 4 gives 2.
                                        protionInfo.send_money = request.Data.Items[k].SaleQnty * (request.Data.Items[k].SourcePrice - itemSCprice);
                                        protionInfo.special_type = specType;
                                        protionInfo.vip_flag = itemSC.VipFlag;
                                        protions.Add(protionInfo);

                                        itemList.Add(info);
                                    }
                                }
                            }
                            else if (price > 0.00M)
                            {
                                //商品销售信息
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    t_rm_protion_flow protionInfo = new t_rm_protion_flow();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {

                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        info.ClsNo = string.Empty;
                                        info.BrandNo = string.Empty;
                                        info.LimitedFlag = string.Empty;
                                        // The trigger quantity from the quantity row is carried in
                                        // LimitedQnty for this path.
                                        info.LimitedQnty = qntyPrice.triggerQty;
                                        info.SaleQnty = request.Data.Items[k].SaleQnty; ;//返回的数量为正常的数量
                                        info.IsAddNew = false;
                                        info.SpecFlag = qntyPrice.SpecFlag;
                                        info.SalePrice = price;
                                        info.DiscountRate = qntyPrice.decRate; ;
                                        info.VipFlag = qntyPrice.VipFlag;
                                        info.SheetNo = qntyPrice.SheetNo; ;
                                        info.IsCheck = true;
                                        request.Data.Items[k].IsCheck = true;

                                        protionInfo.branch_no = request.BranchNo;
                                        protionInfo.card_id = request.Data.cardId;
                                        protionInfo.card_no = request.Data.cardId;
                                        protionInfo.dec_rate = qntyPrice.decRate;
                                        protionInfo.item_no = itemno;
                                        protionInfo.sale_price = price;
                                        protionInfo.sale_qty = request.Data.Items[k].SaleQnty;
                                        protionInfo.source_price = request.Data.Items[k].SourcePrice;
                                        protionInfo.sheet_no = qntyPrice.SheetNo;
                                        // Example: qty 6, source 3, quantity price 2.5 gives 6 ×
                                        // 0.5 = 3.
                                        protionInfo.send_money = request.Data.Items[k].SaleQnty * (request.Data.Items[k].SourcePrice - price);
                                        protionInfo.special_type = qntyPrice.SpecFlag;
                                        protionInfo.vip_flag = qntyPrice.VipFlag;
                                        protions.Add(protionInfo);
                                        itemList.Add(info);
                                    }
                                }
                            }
                            else
                            {
                                // The no-special path returns lines at source price with no flow
                                // records and marks the request lines as handled.
                                for (int k = i; k < request.Data.Items.Count; k++)
                                {
                                    ItemSaleInfo info = new ItemSaleInfo();
                                    if (request.Data.Items[k].ItemNo == itemno)
                                    {
                                        info.ItemNo = request.Data.Items[k].ItemNo;
                                        info.RowId = request.Data.Items[k].RowId;
                                        info.SourcePrice = request.Data.Items[k].SourcePrice;
                                        info.SaleQnty = request.Data.Items[k].SaleQnty;
                                        info.IsAddNew = false;
                                        info.SpecFlag = string.Empty;
                                        info.SalePrice = request.Data.Items[k].SourcePrice;
                                        info.DiscountRate = 1.00M;
                                        info.VipFlag = "N";
                                        info.SheetNo = string.Empty;
                                        info.ClsNo = string.Empty;
                                        info.BrandNo = string.Empty;
                                        info.LimitedFlag = string.Empty;
                                        info.LimitedQnty = 0.00M;
                                        // Output IsCheck stays false here to show that the line
                                        // was not specially priced.
                                        info.IsCheck = false;
                                        itemList.Add(info);
                                        request.Data.Items[k].IsCheck = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // These are reached only if the loop finishes without an exception.
                m.Data.protions = protions;
                m.Data.saleInfo = itemList;
                m.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                // The exception message becomes the response message and is also written to the
                // log under the same tag the other routine uses.
                m.Code = Codes.FAILED;
                m.Message = ex.Message;
                GLog.WriteLog("QueryItemSpecPrice:" + ex.Message);
            }
            return m;
        }
    }
}
