using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        private static int serial;
        private readonly string branch = "R" + Interlocked.Increment(ref serial).ToString("00");
        private readonly string today = DateTime.Now.ToString("yyyy-MM-dd");

        public QueryAndPrintTests(ServerFixture server)
        {
            this.server = server;
            server.Sql("insert into t_bd_item_info(item_no, item_name, item_clsno, price, sale_price) values(@0, '苹果', '01', 3, 5)", branch + "A");
            server.Sql("insert into t_bd_item_info(item_no, item_name, item_clsno, price, sale_price) values(@0, '梨', '02', 2, 4)", branch + "B");
        }

        /// <summary>A sale of 2 apples and the return of 1 pear, paid in cash, settled through the program.</summary>
        private void Settle()
        {
            string flow = branch + "F1";
            var sales = new[]
            {
                new { flow_id = "1", flow_no = flow, item_no = branch + "A", sale_qnty = 2, source_price = 5, sale_price = 5, sale_money = 10, sell_way = "A" },
                new { flow_id = "2", flow_no = flow, item_no = branch + "B", sale_qnty = 1, source_price = 4, sale_price = 4, sale_money = 4, sell_way = "B" },
            };
            var pays = new[] { new { flow_id = 1, flow_no = flow, pay_way = "RMB", sell_way = "A", pay_amount = 6, sale_amount = 6, coin_rate = 1 } };
            OkData(server.Call("Acount", "SettleAcount", "SettleAcountListRequest", new { OperId = "1001", ListSaleFlow = sales, ListPayFlow = pays }, branch));
        }

        [Fact]
        public void ReportQuery_GetItemSaleFlowData_ListsSettledLines_WithTotalAndColumns()
        {
            Settle();
            var data = OkData(server.Call("ReportQuery", "GetItemSaleFlowData", "ItemSaleFlowRequest", new { branchNo = branch, dtStart = today, dtEnd = today, clsNo = "01" }));
            var line = Rows(data["rptDetail"]).Single();
            Assert.Equal("苹果", line["item_name"]);
            Assert.Equal(10m, Convert.ToDecimal(D(data["rptTotal"])["sale_money"]));
            var amount = Rows(data["columns"]).Single(c => (string)c["code"] == "sale_money");
            Assert.Equal("金额", amount["title"]);
            Assert.Equal("number", amount["datatype"]);
        }

        [Fact]
        public void ReportQuery_GetItemPayFlowData_ListsPayments()
        {
            Settle();
            var data = OkData(server.Call("ReportQuery", "GetItemPayFlowData", "ItemPayFlowRequest", new { branchNo = branch, dtStart = today, dtEnd = today }));
            Assert.Equal("RMB", Rows(data["rptDetail"]).Single()["pay_way"]);
            Assert.Equal(6m, Convert.ToDecimal(D(data["rptTotal"])["rmbAmt"]));
            Assert.Empty(Rows(OkData(server.Call("ReportQuery", "GetItemPayFlowData", "ItemPayFlowRequest", new { branchNo = branch, dtStart = "2000-01-01", dtEnd = "2000-01-02" }))["rptDetail"]));
        }

        [Fact]
        public void ReportQuery_GetItemSaleDayData_NetsReturns()
        {
            Settle();
            var data = OkData(server.Call("ReportQuery", "GetItemSaleDayData", "ItemSaleDayRequest", new { operId = "1001", branchNo = branch, dateBegin = today, dateEnd = today }));
            var pear = Rows(data["rptDetail"]).Single(l => (string)l["item_no"] == branch + "B");
            Assert.Equal(1m, Convert.ToDecimal(pear["ret_qty"]));
            Assert.Equal(-1m, Convert.ToDecimal(pear["sub_qty"]));
            Assert.Equal(6m, Convert.ToDecimal(D(data["rptTotal"])["sub_amt"]));
        }

        [Fact]
        public void ReportQuery_GetItemStockData_ValuesTheQueriedBranchStock()
        {
            server.Sql("insert into t_im_branch_stock(branch_no, item_no, stock_qty) values(@0, @1, 4)", branch + "Q", branch + "A");
            var data = OkData(server.Call("ReportQuery", "GetItemStockData", "ItemStockRequest", new { operId = "1001", branchNo = branch, queryBranchNo = branch + "Q" }));
            var line = Rows(data["rptDetail"]).Single();
            Assert.Equal(12m, Convert.ToDecimal(line["stock_amt"]));
            Assert.Equal(20m, Convert.ToDecimal(D(data["rptTotal"])["stock_sale"]));
        }

        [Fact]
        public void GeneralQuery_Request_AnswersRowsOfTheNamedQuery_AndRefusesUnknownOnes()
        {
            var query = new { ReportName = "GoodItemQuery", PageSize = 10, PageIndex = 1, QueryParams = new[] { new { Name = "item_no", DataType = 0, StrData = branch + "B" } } };
            var answer = server.Call("GeneralQuery", "Request", "GeneralQueryRequest", query);
            Assert.Equal(0, answer["Code"]);
            var row = Rows(answer["Data"]).Single();
            Assert.Equal("梨", row["item_name"]);
            Assert.Equal(4m, Convert.ToDecimal(row["sale_price"]));

            answer = server.Call("GeneralQuery", "Request", "GeneralQueryRequest", new { ReportName = "NoSuchQuery", PageSize = 10, PageIndex = 1 });
            Assert.Equal("查询[NoSuchQuery]不存在!", answer["Message"]);
            var bad = new { ReportName = "GoodItemQuery", PageSize = 10, PageIndex = 1, QueryParams = new[] { new { Name = "x; drop table t", DataType = 0, StrData = "" } } };
            Assert.Equal(1, server.Call("GeneralQuery", "Request", "GeneralQueryRequest", bad)["Code"]);
        }

        private static string PdfText(string pdf)
        {
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string result = text.StandardOutput.ReadToEnd();
            text.WaitForExit();
            return result;
        }

        [Fact]
        public void PosPrint_PrintSheet_PrintsTheSheetLines_AndRefusesUnknownSheet()
        {
            var lines = new[] { new { flow_no = "P", item_no = branch + "A", sale_qnty = 3, source_price = 5, sale_price = 5, sale_money = 15, oper_id = "1001" } };
            string sheet = (string)OkData(server.Call("PmSheet", "SaveYsdDetail", "YsdSaveRequest", new { detail = lines, iPadUid = "pad" }, branch))["sheet_no"];
            Server.Common.AppContext.SaveConfigValue("CurrentPrinter", "PDF");
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            DateTime before = DateTime.Now.AddSeconds(-1);

            var data = OkData(server.Call("PosPrint", "PrintSheet", "PosPrintRequest", new { reportname = "预售单", sheetamt = "15.00", printoperator = "1001", master = new { sheet_no = sheet } }));
            Assert.Equal("单据[" + sheet + "]已发送到打印机[PDF]", data["message"]);
            // cups-pdf writes each printed job into ~/PDF.
            string printed = null;
            for (DateTime limit = DateTime.Now.AddSeconds(30); printed == null && DateTime.Now < limit; Thread.Sleep(300))
            {
                printed = (Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf") : new string[0])
                    .Where(f => File.GetLastWriteTime(f) >= before).Select(PdfText).FirstOrDefault(t => t.Contains(sheet));
            }
            Assert.NotNull(printed);
            Assert.Contains(branch + "A", printed);
            Assert.Contains("15.00", printed);

            var answer = server.Call("PosPrint", "PrintSheet", "PosPrintRequest", new { master = new { sheet_no = "YS-none" } });
            Assert.Equal("单据[YS-none]不存在!", answer["Message"]);
        }
    }
}
