/*
 * Handles two point-of-sale requests, item price lookup and whole-bill discount, and serves them
 * only when the product version is TALROREX5; any other version gets a FAILED JSON reply. Both
 * paths run in one database transaction: they write the request's items as temporary sale-flow
 * rows keyed by the first item's branch and flow number, then call a stored procedure on that
 * flow. The rows must be written before the procedure runs and within the same transaction, so the
 * procedure can read them and a rollback discards them. Results and errors are returned as a JSON
 * string rather than thrown.
 */
using System;
using System.Linq;
using Server.Model;
using Server.Common;
using Server.PetaPoco;
using Server.Model.items_talrorex;

namespace Server.BLL
{
    /// <summary>
    /// 商品取价
    /// </summary>
    public class ItemPrice: Base
    {
        #region ItemPrice.Query
        /// <summary>
        /// Picks the handler from the product version in AppContext. For other versions the reply
        /// has only Code and Message, with no Data.
        /// </summary>
        public string Query<T>(T request) where T : Request<ItemPriceQueryRequest>
        {
            if (AppContext.CurrentProductVer == enumProductVersion.TALROREX5)
            {
                return talrorex5_ItemPrice(request);
            }
            else
            {
                return ObjectToJsonString(new Response<ItemSpecPriceReponse>()
                {
                    Code = Codes.FAILED,
                    Message = "ItemPrice.Query异常,未知的商品取价!"
                });
            }
        }

        /// <summary>
        /// EV9.5商品取价
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string talrorex5_ItemPrice(Request<ItemPriceQueryRequest> request)
        {
            Response<ItemPriceQueryResponse> response = new Response<ItemPriceQueryResponse>();
            try
            {
                // An empty list is rejected before a connection is opened, so the outer catch
                // handles it and no transaction exists to abort. The check also protects the
                // Items[0] reads below.
                if (request.Data.Items.Count == 0)
                    throw new ApplicationException("无取价商品!");
                else
                    response.Data = new ItemPriceQueryResponse();
                using (Database database = AppContext.GetConnect())
                {
                    try
                    {
                        // With PetaPoco auto-select turned off, the exec text passed to Fetch is
                        // sent exactly as written instead of being given a generated SELECT
                        // clause.
                        database.EnableAutoSelect = false;
                        database.BeginTransaction();
                        //先保存数据到临时客体
                        talrorex5_temp_data.talrorex5_deleteTempSaleFlow(database, request.Data.Items[0].branch_no, request.Data.Items[0].flow_no);
                        talrorex5_temp_data.talrorex5_insertTempSaleFlow(database, request.Data.Items);
                        //调用存储过程取价
                        response.Data.Items = database.Fetch<t_rm_saleflow_itemprice_query>("exec pr_ipad_pos_getitemsaleprice @0, @1, @2",
                            request.BranchNo, request.Data.Items[0].flow_no, request.Data.VipNo);
                        // The commit comes only after the price rows are fetched. Any earlier
                        // failure goes to the catch below, which rolls back the temporary rows.
                        database.CompleteTransaction();
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        // The caller gets only the exception message. The full exception is logged
                        // with tag #1 to mark a failure inside the transaction.
                        database.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("talrorex5_ItemPrice #1:" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the transaction, such as an empty or null item list, a
                // failed connection, or an exception from AbortTransaction itself. The log uses
                // tag #2.
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("talrorex5_ItemPrice #2:" + ex.ToString());
            }

            return ObjectToJsonString(response);
        }
        #endregion
        #region 单据打折
        /// <summary>
        /// Uses the same version dispatch as Query.
        /// </summary>
        public string DiscountBill<T>(T request) where T : Request<DiscountBillRequest>
        {
            if (AppContext.CurrentProductVer == enumProductVersion.TALROREX5)
            {
                return talrorex5_DiscountBill(request);
            }
            else
            {
                return ObjectToJsonString(new Response<ItemSpecPriceReponse>()
                {
                    Code = Codes.FAILED,
                    Message = "ItemPrice.DiscountBill 异常,未知的折扣操作!"
                });
            }
        }
        /// <summary>
        /// EV95单据打折
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string talrorex5_DiscountBill(Request<DiscountBillRequest> request)
        {
            // Data is created up front so hasGrant can be set on the failure path and still be
            // serialized with the FAILED code.
            Response<ItemPriceQueryResponse> response = new Response<ItemPriceQueryResponse>()
            {
                Data = new ItemPriceQueryResponse()
            };
            try
            {
                if (request.Data.Items.Count == 0)
                    throw new ApplicationException("无商取价商品!");
                using (Database database = AppContext.GetConnect())
                {
                    try
                    {
                        database.EnableAutoSelect = false;
                        database.BeginTransaction();
                        //先保存数据到临时客体
                        talrorex5_temp_data.talrorex5_deleteTempSaleFlow(database, request.Data.Items[0].branch_no, request.Data.Items[0].flow_no);
                        talrorex5_temp_data.talrorex5_insertTempSaleFlow(database, request.Data.Items);
                        //调用存储过程取价
                        var procResults = database.Fetch<ProcedureResult>("exec pr_ipad_pos_getsalediscount @0, @1, @2, @3, @4, @5",
                            request.BranchNo, request.Data.Items[0].flow_no, request.Data.DiscountType, request.Data.DiscountValue, request.Data.cashier_id,
                            request.Data.cashier_pw).FirstOrDefault();

                        // Any result flag other than "Y" is thrown with the procedure's own
                        // message, so the inner catch rolls back while hasGrant stays set. For
                        // example, intValue 11 gives hasGrant "N" and intValue 3 gives an empty
                        // string.
                        if (procResults.result != "Y")
                        {
                            // Only codes 10, 11 and 12 give hasGrant "N".
                            if (procResults.intValue == 10 || procResults.intValue == 11 || procResults.intValue == 12)
                            {
                                response.Data.hasGrant = "N";
                            }
                            else
                            {
                                response.Data.hasGrant = "";
                            }
                            throw new ApplicationException(procResults.message);
                        }
                        // On success, a second procedure reads the discounted lines for the same
                        // flow inside the still-open transaction, and then hasGrant is set to "Y".
                        response.Data.Items = database.Fetch<t_rm_saleflow_itemprice_query>("exec pr_ipad_pos_getsalediscount_query @0, @1", request.BranchNo, request.Data.Items[0].flow_no);
                        response.Data.hasGrant = "Y";
                        database.CompleteTransaction();
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        database.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog("talrorex5_DiscountBill #1:" + ex.ToString());
                    }
                }
                
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("talrorex5_DiscountBill #2:" + ex.ToString());
            }

            // Both the success and failure paths end here with the same response shape.
            return ObjectToJsonString(response);
        }
        #endregion
    }
}
