/*
 * Covers reporting, the named general query and sheet printing, on data entered through the
 * program's own actions. Each instance takes a branch R01, R02 and so on and seeds an apple and a
 * pear under it. Settle then settles one flow that sells two apples and returns one pear, so
 * report totals net to quantity 1 and amount 6. The print tests save a presale sheet through
 * PmSheet and send it to the printer named in CurrentPrinter. They then read back, through
 * pdftotext, the text of the PDF that appears in ~/PDF.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

using static Server.Tests.Json;

namespace Server.Tests
{
    /// <summary>Reports, the general query and sheet printing, on data put in through the program.</summary>
    [Collection("server")]
    public class QueryAndPrintTests
    {
        private readonly ServerFixture server;
        /// <summary>
        /// Static counter across instances, formatted to two digits for the branch number.
        /// </summary>
        private static int serial;
        private readonly string branch = "R" + Interlocked.Increment(ref serial).ToString("00");
        /// <summary>
        /// Taken at construction; the report queries use it as both start and end date.
        /// </summary>
        private readonly string today = DateTime.Now.ToString("yyyy-MM-dd");

        public QueryAndPrintTests(ServerFixture server)
        {
            this.server = server;
            // The apple has price 3, sale price 5 and class 01; the pear has price 2, sale price 4
            // and class 02, and the class lets the sale report filter to one of them.
            server.Sql("insert into t_bd_item_info(item_no, item_name, item_clsno, price, sale_price) values(@0, '苹果', '01', 3, 5)", branch + "A");
            server.Sql("insert into t_bd_item_info(item_no, item_name, item_clsno, price, sale_price) values(@0, '梨', '02', 2, 4)", branch + "B");
        }

        /// <summary>A sale of 2 apples and the return of 1 pear, paid and refunded in cash, settled through the program.</summary>
        private void Settle()
        {
            string flow = branch + "F1";
            // sell_way A is the sale and B the return, as the report totals show: 10 − 4 = 6 and 2
            // − 1 = 1.
            var sales = new[]
            {
                new { flow_id = "1", flow_no = flow, item_no = branch + "A", sale_qnty = 2, source_price = 5, sale_price = 5, sale_money = 10, sell_way = "A" },
                new { flow_id = "2", flow_no = flow, item_no = branch + "B", sale_qnty = 1, source_price = 4, sale_price = 4, sale_money = 4, sell_way = "B" },
            };
            // One RMB payment per line at rate 1; the B payment is the refund.
            var pays = new[]
            {
                new { flow_id = 1, flow_no = flow, pay_way = "RMB", sell_way = "A", pay_amount = 10, sale_amount = 10, coin_rate = 1 },
                new { flow_id = 2, flow_no = flow, pay_way = "RMB", sell_way = "B", pay_amount = 4, sale_amount = 4, coin_rate = 1 },
            };
            // Settled for operator 1001 under this instance's branch.
            OkData(server.Call("Acount", "SettleAcount", "SettleAcountListRequest", new { OperId = "1001", ListSaleFlow = sales, ListPayFlow = pays }, branch));
        }

        [Fact]
        public void ReportQuery_GetItemSaleFlowData_ListsSettledLines_WithTotalAndColumns()
        {
            Settle();
            // clsNo 01 limits the rows to the apple.
            var data = OkData(server.Call("ReportQuery", "GetItemSaleFlowData", "ItemSaleFlowRequest", new { branchNo = branch, dtStart = today, dtEnd = today, clsNo = "01" }));
            var line = Rows(data["rptDetail"]).Single();
            Assert.Equal("苹果", line["item_name"]);
            Assert.Equal(10m, Convert.ToDecimal(D(data["rptTotal"])["sale_money"]));
            // columns describes the report's columns for the client; sale_money carries its title
            // and the number type.
            var amount = Rows(data["columns"]).Single(c => (string)c["code"] == "sale_money");
            Assert.Equal("金额", amount["title"]);
            Assert.Equal("number", amount["datatype"]);
            // The returned pear counts against the total.
            var total = D(OkData(server.Call("ReportQuery", "GetItemSaleFlowData", "ItemSaleFlowRequest", new { branchNo = branch, dtStart = today, dtEnd = today }))["rptTotal"]);
            // Without the class filter the totals net the pear: 2 − 1 = 1 and 10 − 4 = 6.
            Assert.Equal(1m, Convert.ToDecimal(total["sale_qnty"]));
            Assert.Equal(6m, Convert.ToDecimal(total["sale_money"]));
        }

        [Fact]
        public void ReportQuery_GetItemPayFlowData_ListsPayments_NettingRefunds()
        {
            Settle();
            var data = OkData(server.Call("ReportQuery", "GetItemPayFlowData", "ItemPayFlowRequest", new { branchNo = branch, dtStart = today, dtEnd = today }));
            // One payment row per sell_way, in A, B order.
            Assert.Equal(new[] { "A", "B" }, Rows(data["rptDetail"]).Select(p => p["sell_way"]));
            // rmbAmt nets the refund: 10 − 4 = 6.
            Assert.Equal(6m, Convert.ToDecimal(D(data["rptTotal"])["rmbAmt"]));
            // A date range with no settlements gives an empty detail.
            Assert.Empty(Rows(OkData(server.Call("ReportQuery", "GetItemPayFlowData", "ItemPayFlowRequest", new { branchNo = branch, dtStart = "2000-01-01", dtEnd = "2000-01-02" }))["rptDetail"]));
        }

        [Fact]
        public void ReportQuery_GetItemSaleDayData_NetsReturns()
        {
            Settle();
            var data = OkData(server.Call("ReportQuery", "GetItemSaleDayData", "ItemSaleDayRequest", new { operId = "1001", branchNo = branch, dateBegin = today, dateEnd = today }));
            // The returned pear shows ret_qty 1 and sub_qty −1, since none were sold and one was
            // returned.
            var pear = Rows(data["rptDetail"]).Single(l => (string)l["item_no"] == branch + "B");
            Assert.Equal(1m, Convert.ToDecimal(pear["ret_qty"]));
            Assert.Equal(-1m, Convert.ToDecimal(pear["sub_qty"]));
            // sub_amt is the apples' 10 less the pear's 4.
            Assert.Equal(6m, Convert.ToDecimal(D(data["rptTotal"])["sub_amt"]));
        }

        [Fact]
        public void ReportQuery_GetItemStockData_ValuesTheQueriedBranchStock()
        {
            // Four apples held in a second branch, branch+"Q", which the request names as the
            // branch to query.
            server.Sql("insert into t_im_branch_stock(branch_no, item_no, stock_qty) values(@0, @1, 4)", branch + "Q", branch + "A");
            var data = OkData(server.Call("ReportQuery", "GetItemStockData", "ItemStockRequest", new { operId = "1001", branchNo = branch, queryBranchNo = branch + "Q" }));
            var line = Rows(data["rptDetail"]).Single();
            // stock_amt is 4 × price 3 = 12, and stock_sale is 4 × sale price 5 = 20.
            Assert.Equal(12m, Convert.ToDecimal(line["stock_amt"]));
            Assert.Equal(20m, Convert.ToDecimal(D(data["rptTotal"])["stock_sale"]));
        }

        [Fact]
        public void GeneralQuery_Request_AnswersRowsOfTheNamedQuery_AndRefusesUnknownOnes()
        {
            // Each query parameter names a column, a DataType and a string value; this one limits
            // GoodItemQuery to the pear.
            var query = new { ReportName = "GoodItemQuery", PageSize = 10, PageIndex = 1, QueryParams = new[] { new { Name = "item_no", DataType = 0, StrData = branch + "B" } } };
            var answer = server.Call("GeneralQuery", "Request", "GeneralQueryRequest", query);
            Assert.Equal(0, answer["Code"]);
            var row = Rows(answer["Data"]).Single();
            Assert.Equal("梨", row["item_name"]);
            Assert.Equal(4m, Convert.ToDecimal(row["sale_price"]));

            Settle();
            var sales = new { ReportName = "SaleQuery", PageSize = 10, PageIndex = 1, QueryParams = new[] { new { Name = "branch_no", DataType = 0, StrData = branch } } };
            // SaleQuery shows the returned pear with a negative quantity.
            var pear = Rows(Ok(server.Call("GeneralQuery", "Request", "GeneralQueryRequest", sales))["Data"]).Single(l => (string)l["item_no"] == branch + "B");
            Assert.Equal(-1m, Convert.ToDecimal(pear["sale_qty"]));

            // An unknown report name is answered with a message naming it.
            answer = server.Call("GeneralQuery", "Request", "GeneralQueryRequest", new { ReportName = "NoSuchQuery", PageSize = 10, PageIndex = 1 });
            Assert.Equal("查询[NoSuchQuery]不存在!", answer["Message"]);
            // A parameter name that is not a plain column name is refused with Code 1.
            var bad = new { ReportName = "GoodItemQuery", PageSize = 10, PageIndex = 1, QueryParams = new[] { new { Name = "x; drop table t", DataType = 0, StrData = "" } } };
            Assert.Equal(1, server.Call("GeneralQuery", "Request", "GeneralQueryRequest", bad)["Code"]);
        }

        private static string PdfText(string pdf)
        {
            // With "-" as the output file pdftotext writes the text to standard output, which is
            // read to the end before WaitForExit.
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string result = text.StandardOutput.ReadToEnd();
            text.WaitForExit();
            return result;
        }

        private string SavePresale(IEnumerable<object> lines)
        {
            // The new presale sheet's number is read from Data.
            return (string)OkData(server.Call("PmSheet", "SaveYsdDetail", "YsdSaveRequest", new { detail = lines, iPadUid = "pad" }, branch))["sheet_no"];
        }

        private Dictionary<string, object> Print(string sheet, string printer = "PDF")
        {
            // The printer comes from this config value, not from the request.
            Server.Common.AppContext.SaveConfigValue("CurrentPrinter", printer);
            // sheetamt is sent as fixed text 15.00, which the first print test looks for on the
            // page.
            return server.Call("PosPrint", "PrintSheet", "PosPrintRequest", new { reportname = "预售单", sheetamt = "15.00", printoperator = "1001", master = new { sheet_no = sheet } });
        }

        /// <summary>The text of the PDF that cups-pdf writes into ~/PDF for the printed sheet.</summary>
        private static string Printed(string sheet, DateTime since)
        {
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"), printed = null;
            // Polls every 300 ms for up to 30 seconds until a matching PDF is found.
            for (DateTime limit = DateTime.Now.AddSeconds(30); printed == null && DateTime.Now < limit; Thread.Sleep(300))
            {
                // Only PDFs written at or after since are read, and the first whose text holds the
                // sheet number is taken, so older prints are passed over.
                printed = (Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf") : new string[0])
                    .Where(f => File.GetLastWriteTime(f) >= since).Select(PdfText).FirstOrDefault(t => t.Contains(sheet));
            }
            // Still null after the time limit, the test fails here.
            Assert.NotNull(printed);
            return printed;
        }

        [Fact]
        public void PosPrint_PrintSheet_PrintsTheSheetLines_AndRefusesUnknownSheet()
        {
            // 3 apples at 5 = 15, the same as the sheetamt sent by Print.
            string sheet = SavePresale(new[] { new { flow_no = "P", item_no = branch + "A", sale_qnty = 3, source_price = 5, sale_price = 5, sale_money = 15, oper_id = "1001" } });
            // Taken a second early so a file stamped within the same second still counts as new.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // The answer names the sheet and the printer it was sent to.
            Assert.Equal("单据[" + sheet + "]已发送到打印机[PDF]", OkData(Print(sheet))["message"]);
            string printed = Printed(sheet, before);
            Assert.Contains(branch + "A", printed);
            Assert.Contains("15.00", printed);

            // An unknown sheet is refused with a message naming it.
            Assert.Equal("单据[YS-none]不存在!", Print("YS-none")["Message"]);
        }

        [Fact]
        public void PosPrint_PrintSheet_PrintsEveryLineOfALongSheetOnce_AndRefusesUnknownPrinter()
        {
            // 45 lines with distinct item numbers and amounts 101 to 145, so each line's text can
            // be counted on its own.
            var lines = Enumerable.Range(1, 45).Select(i => new { flow_no = "P", item_no = branch + "L" + i.ToString("00"), sale_qnty = 1, source_price = 100 + i, sale_price = 100 + i, sale_money = 100 + i, oper_id = "1001" });
            string sheet = SavePresale(lines);
            // An unknown printer is refused with a message naming it.
            Assert.Equal("打印机[NoSuchPrinter]无效!", Print(sheet, "NoSuchPrinter")["Message"]);

            DateTime before = DateTime.Now.AddSeconds(-1);
            OkData(Print(sheet));
            string printed = Printed(sheet, before);
            foreach (var line in lines)
            {
                // Each item number appears exactly once, so no line is dropped or printed twice.
                Assert.Single(Regex.Matches(printed, line.item_no));
                // The price and, at the right, the amount.
                Assert.Equal(2, Regex.Matches(printed, @"\b" + line.sale_money + @"\.00\b").Count);
            }
        }
    }
}
