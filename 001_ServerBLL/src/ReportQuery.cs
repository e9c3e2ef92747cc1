/*
 * Serves four POS reports through one helper. Each public method names its detail and total
 * procedures and lists its parameter names and values in the same order. Report runs the detail
 * procedure with two output parameters and turns their text into column definitions. When formats
 * came back, it runs the total procedure with the same inputs to get a single total row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// POS端报表: the reports 101, 102, 103 and 201 of BllPosServer.GetReportData, with the same
    /// procedures and parameters. @columns names the columns as "code:title,..." and @formats gives
    /// each one's format, S (text) or N (number); the totals run only when @formats is set.
    /// </summary>
    public class ReportQuery : Base
    {
        public string GetItemSaleFlowData<T>(T request) where T : Request<ItemSaleFlowRequest>
        {
            ItemSaleFlowRequest d = request.Data;
            return Report<ItemSaleFlowData>("pr_ipad_pos_rpt_itemsaleflow", "pr_ipad_pos_rpt_itemsaleflow_total",
                new[] { "branchNo", "dtStart", "dtEnd", "cashier", "saleMan", "saleWay", "flowNo", "clsNo", "brandNo", "vipNo" },
                d.branchNo, d.dtStart, d.dtEnd, d.cashier, d.saleMan, d.saleWay, d.flowNo, d.clsNo, d.brandNo, d.vipNo);
        }

        public string GetItemPayFlowData<T>(T request) where T : Request<ItemPayFlowRequest>
        {
            ItemPayFlowRequest d = request.Data;
            return Report<ItemPayFlowData>("pr_ipad_pos_rpt_salepayflow", "pr_ipad_pos_rpt_salepayflow_total",
                new[] { "branchNo", "dtStart", "dtEnd", "cashier", "saleMan", "saleWay", "flowNo", "vipNo" },
                d.branchNo, d.dtStart, d.dtEnd, d.cashier, d.saleMan, d.saleWay, d.flowNo, d.vipNo);
        }

        public string GetItemSaleDayData<T>(T request) where T : Request<ItemSaleDayRequest>
        {
            ItemSaleDayRequest d = request.Data;
            return Report<ItemSaleDayData>("pr_ipad_pos_rpt_saledaytotal", "pr_ipad_pos_rpt_saledaytotal_sum",
                new[] { "operId", "branchNo", "dateBegin", "dateEnd", "clsNo", "brandNo", "itemNo", "itemSubNo", "itemRem", "supNo" },
                d.operId, d.branchNo, d.dateBegin, d.dateEnd, d.clsNo, d.brandNo, d.itemNo, d.itemSubNo, d.itemRem, d.supNo);
        }

        public string GetItemStockData<T>(T request) where T : Request<ItemStockRequest>
        {
            ItemStockRequest d = request.Data;
            return Report<ItemStockData>("pr_ipad_pos_rpt_itemstock", "pr_ipad_pos_rpt_itemstock_total",
                new[] { "operId", "branchNo", "queryBranchNo", "clsNo", "brandNo", "itemNo", "itemSubNo", "itemRem", "itemName" },
                d.operId, d.branchNo, d.queryBranchNo, d.clsNo, d.brandNo, d.itemNo, d.itemSubNo, d.itemRem, d.itemName);
        }

        /// <summary>
        /// values must match names one for one and in order; params lets each caller list them
        /// inline.
        /// </summary>
        private string Report<TRow>(string procedure, string totalProcedure, string[] names, params object[] values) where TRow : class
        {
            Response<ReportQueryResponse<TRow>> response = new Response<ReportQueryResponse<TRow>>();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    // The outputs travel as SqlParameter objects among the arguments, so their
                    // Value is filled once the procedure has run; 1024 and 512 are the widths of
                    // the text read back.
                    SqlParameter columns = new SqlParameter("@columns", SqlDbType.VarChar, 1024) { Direction = ParameterDirection.Output };
                    SqlParameter formats = new SqlParameter("@formats", SqlDbType.VarChar, 512) { Direction = ParameterDirection.Output };
                    // Positions 0 and 1 are taken by the two outputs, so inputs start at @2; for
                    // example, names branchNo and dtStart give "@branchNo=@2, @dtStart=@3".
                    string args = string.Join(", ", names.Select((name, i) => "@" + name + "=@" + (i + 2)));
                    response.Data = new ReportQueryResponse<TRow>();
                    response.Data.rptDetail = db.Fetch<TRow>("exec " + procedure + " @columns=@0 output, @formats=@1 output, " + args,
                        new object[] { columns, formats }.Concat(values).ToArray());
                    // The outputs are read only after Fetch has run; Convert.ToString turns a null
                    // or DBNull into an empty string.
                    string formatText = Convert.ToString(formats.Value);
                    response.Data.columns = Columns(Convert.ToString(columns.Value), formatText);
                    if (!string.IsNullOrEmpty(formatText))
                    {
                        // The total call has no output parameters, so its inputs are numbered from
                        // @0.
                        args = string.Join(", ", names.Select((name, i) => "@" + name + "=@" + i));
                        // Only the first row of the total result is kept, typed the same as the
                        // detail rows.
                        response.Data.rptTotal = db.Fetch<TRow>("exec " + totalProcedure + " " + args, values).FirstOrDefault();
                    }
                }
                response.Code = Codes.SUCCESS;
                response.Message = "OK";
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                // The procedure name is logged so failures from the four reports can be told
                // apart.
                GLog.WriteLog("ReportQuery " + procedure + ":" + ex.Message);
            }
            return ObjectToJsonString(response);
        }

        private static List<ReportColumns> Columns(string columns, string formats)
        {
            // Formats are matched to columns by position; a column with no format, or any format
            // other than N, is text.
            string[] format = formats.Split(',');
            // Empty entries are dropped; for example, "a:Item,b:Qty" with "S,N" gives a (Item,
            // left aligned) and b (Qty, right aligned with thousandth "1").
            return columns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select((column, i) =>
            {
                string[] part = column.Split(':');
                bool number = i < format.Length && format[i].Trim() == "N";
                return new ReportColumns()
                {
                    rowId = i + 1,
                    code = part[0],
                    title = part.Length > 1 ? part[1] : part[0],
                    width = "100",
                    align = number ? "right" : "left",
                    thousandth = number ? "1" : "0",
                    datatype = number ? "number" : "string",
                };
            }).ToList();
        }
    }
}
