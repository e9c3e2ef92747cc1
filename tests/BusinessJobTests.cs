/*
 * Exercises business requests end to end through the fixture's Call and checks both the answer's
 * Code, Message and Data and the rows left behind, read by direct SQL. Call takes a controller
 * name, a method, a request type, a body and, in some calls, a branch. Each test instance builds
 * its own id suffix from a static counter, so flow, branch, item and sheet keys do not clash in
 * the database the "server" collection shares. Helpers first save a sale, a presale sheet or a
 * price sheet, because the settlement, sheet and price tests build on such records. Most tests
 * check that an operation succeeds once and then refuses a repeat or an unknown key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

using static Server.Tests.Json;

namespace Server.Tests
{
    /// <summary>Settlement, branches, items, presale and price sheets, through the dispatcher.</summary>
    [Collection("server")]
    public class BusinessJobTests
    {
        private readonly ServerFixture server;
        private static int serial;
        /// <summary>
        /// Interlocked keeps ids distinct across instances, and the format pads to at least three
        /// digits, so the first instance gets T001 and its flow number becomes FT001.
        /// </summary>
        private readonly string id = "T" + System.Threading.Interlocked.Increment(ref serial).ToString("000");

        public BusinessJobTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Settles one sale of two lines (2 × 5.0 + 1 × 4.5 = 14.5), paid 10.0 by pay way RMB and
        /// 4.5 by CRD, with one promotion row on A1 and member card M+id. It uses branch S01 and
        /// operator 1001, which the assertions look for in the stored rows.
        /// </summary>
        private Dictionary<string, object> Settle(string flow)
        {
            var sales = new[]
            {
                new { flow_id = "1", flow_no = flow, item_no = "A1", sale_qnty = 2, sale_price = 5.0, sale_money = 10.0, sell_way = "A", card_no = "M" + id },
                new { flow_id = "2", flow_no = flow, item_no = "A2", sale_qnty = 1, sale_price = 4.5, sale_money = 4.5, sell_way = "A", card_no = "M" + id },
            };
            var pays = new[]
            {
                new { flow_id = 1, flow_no = flow, pay_way = "RMB", sell_way = "A", pay_amount = 10.0, sale_amount = 10.0, coin_rate = 1, card_no = "" },
                new { flow_id = 2, flow_no = flow, pay_way = "CRD", sell_way = "A", pay_amount = 4.5, sale_amount = 4.5, coin_rate = 1, card_no = "C" + id },
            };
            var pros = new[] { new { flow_no = flow, item_no = "A1", pro_id = 7, send_money = 1.0, pro_des = "满减" } };
            return server.Call("Acount", "SettleAcount", "SettleAcountListRequest", new { OperId = "1001", ListSaleFlow = sales, ListPayFlow = pays, ListProtionFlow = pros }, "S01");
        }

        [Fact]
        public void Acount_SettleAcount_WritesTheSale_AndRefusesItTwice()
        {
            // The answer's second payment is checked for this pay_name, so the CRD row must exist;
            // insert or replace lets the statement run again against the shared database without a
            // key clash.
            server.Sql("insert or replace into t_bd_payment_info(pay_way, pay_name) values('CRD', '储值卡')");
            string flow = "F" + id;
            var answer = Settle(flow);
            Assert.Equal(0, answer["Code"]);
            var data = D(answer["Data"]);
            Assert.Equal("M" + id, data["VipCardNo"]);
            var pays = L(data["payFlow"]).Select(D).ToArray();
            Assert.Equal(new[] { "RMB", "CRD" }, pays.Select(p => p["pay_way"]));
            Assert.Equal("储值卡", pays[1]["pay_name"]);
            Assert.Equal(2L, server.Sql("select count(*) from t_rm_saleflow where flow_no=@0 and branch_no='S01' and oper_id='1001'", flow));
            Assert.Equal(1L, server.Sql("select count(*) from t_rm_protion_flow where flow_no=@0 and pro_id=7", flow));

            // Settling the same flow again must fail with Code 1, and the payment count staying at
            // two shows the refusal wrote no further payment rows.
            answer = Settle(flow);
            Assert.Equal(1, answer["Code"]);
            Assert.Equal("交易[" + flow + "]已结算!", answer["Message"]);
            Assert.Equal(2L, server.Sql("select count(*) from t_rm_payflow where flow_no=@0", flow));
        }

        [Fact]
        public void Acount_SettleConfirm_AnswersSalesAndPayments_OrRefusesUnknownBill()
        {
            string flow = "F" + id;
            Settle(flow);
            var data = OkData(server.Call("Acount", "SettleConfirm", "BillInfoRequest", new { FlowNo = flow, OperId = "1001" }, "S01"));
            // The payment list must total the sale from Settle: 10.0 + 4.5 = 14.5.
            Assert.Equal(14.5m, Rows(data["paylist"]).Sum(p => Convert.ToDecimal(p["pay_amount"])));
            Assert.Equal(new[] { "A1", "A2" }, Rows(data["salelist"]).Select(l => l["item_no"]));
            var answer = server.Call("Acount", "SettleConfirm", "BillInfoRequest", new { FlowNo = "none", OperId = "1001" }, "S01");
            Assert.Equal(1, answer["Code"]);
        }

        [Fact]
        public void BranchInfo_AddBranchInfo_AddsOnce()
        {
            var branch = new { branch_no = "N" + id, branch_name = "新店", user_id = "1001" };
            Assert.Equal(0, server.Call("BranchInfo", "AddBranchInfo", "AddBranchInfoRequest", branch)["Code"]);
            Assert.Equal("新店", server.Sql("select branch_name from t_bd_branch_info where branch_no=@0", branch.branch_no));
            var again = server.Call("BranchInfo", "AddBranchInfo", "AddBranchInfoRequest", branch);
            Assert.Equal(1, again["Code"]);
            Assert.Equal("门店[" + branch.branch_no + "]已存在!", again["Message"]);
        }

        [Fact]
        public void ItemInfo_AddItemInfo_AddsOnce()
        {
            // sale_price is sent as the string "9.9" and read back through Convert.ToDecimal, so
            // the stored value must compare equal to 9.9m.
            var item = new { item_no = "N" + id, item_name = "新品", sale_price = "9.9", branch_no = "0001", oper_type = "add" };
            Assert.Equal(0, server.Call("ItemInfo", "AddItemInfo", "AddItemInfoRequest", item)["Code"]);
            Assert.Equal(9.9m, Convert.ToDecimal(server.Sql("select sale_price from t_bd_item_info where item_no=@0", item.item_no)));
            Assert.Equal(1, server.Call("ItemInfo", "AddItemInfo", "AddItemInfoRequest", item)["Code"]);
        }

        [Fact]
        public void ItemInfo_UpdateItemStatus_SetsStatus_OrRefusesUnknownItem()
        {
            // The item is inserted directly, so the request has an existing row to change; status
            // is compared as the string "0".
            server.Sql("insert into t_bd_item_info(item_no, item_name) values(@0, 'x')", "U" + id);
            Assert.Equal(0, server.Call("ItemInfo", "UpdateItemStatus", "UpdateItemStatusRequest", new { item_no = "U" + id, new_status = "0" })["Code"]);
            Assert.Equal("0", server.Sql("select status from t_bd_item_info where item_no=@0", "U" + id));
            var answer = server.Call("ItemInfo", "UpdateItemStatus", "UpdateItemStatusRequest", new { item_no = "none", new_status = "0" });
            Assert.Equal("商品[none]不存在!", answer["Message"]);
        }

        /// <summary>
        /// Saves one presale line (3 × 2.0 = 6.0) under branch Y+id and returns the sheet number
        /// the server assigned; the tests below reuse that number and branch.
        /// </summary>
        private string SavePresale()
        {
            var lines = new[] { new { flow_no = "Y" + id, item_no = "P1", sale_qnty = 3, source_price = 2.0, sale_price = 2.0, sale_money = 6.0, oper_id = "1001" } };
            var answer = server.Call("PmSheet", "SaveYsdDetail", "YsdSaveRequest", new { detail = lines, iPadUid = "pad" }, "Y" + id);
            Ok(answer);
            return (string)D(answer["Data"])["sheet_no"];
        }

        [Fact]
        public void PmSheet_SaveYsdDetail_SavesLinesUnderNewNumber()
        {
            string sheet = SavePresale();
            // The number is YS, then the branch, then today as yyMMdd, then a four-digit serial,
            // so for id T001 the first sheet is YSYT001, the day and 0001.
            Assert.Equal("YSY" + id + DateTime.Now.ToString("yyMMdd") + "0001", sheet);
            Assert.Equal(1L, server.Sql("select count(*) from t_ipad_pos_sheet where sheet_no=@0", sheet));
            Assert.Equal(6m, Convert.ToDecimal(server.Sql("select sheet_amt from t_pm_sheet_master where sheet_no=@0", sheet)));
        }

        [Fact]
        public void PmSheet_SelectPmSheet_ListsTheBranchSheets()
        {
            string sheet = SavePresale();
            // Only the sheet just saved is listed under branch Y+id, which holds because each
            // test's branch is its own.
            var list = L(D(server.Call("PmSheet", "SelectPmSheet", "PmSheetSelRequest", new { TransNo = "YS", Index = 1, Size = 10 }, "Y" + id)["Data"])["master"]);
            Assert.Equal(new[] { sheet }, list.Select(m => D(m)["sheet_no"]));

            // The source, destination and granted-branch filters reach the procedure.
            server.Sql("insert into t_pm_sheet_master(sheet_no, trans_no, branch_no, d_branch_no, oper_date) values(@0, 'YS', 'D' || @1, @1, getdate())", "YSX" + id, "Y" + id);
            Func<object, object[]> sheets = filter => L(D(server.Call("PmSheet", "SelectPmSheet", "PmSheetSelRequest", filter, "Y" + id)["Data"])["master"]).Select(m => D(m)["sheet_no"]).ToArray();
            Assert.Equal(new[] { "YSX" + id }, sheets(new { TransNo = "YS", Index = 1, Size = 10, branch_no = "DY" + id }));
            Assert.Empty(sheets(new { TransNo = "YS", Index = 1, Size = 10, d_branch_no = "DY" + id }));
            Assert.Equal(new[] { "YSX" + id }, sheets(new { TransNo = "YS", Index = 1, Size = 10, DataGrantBranch = "0001,DY" + id }));
        }

        [Fact]
        public void PmSheet_SelectPmSheetSingle_GivesMasterAndLines()
        {
            string sheet = SavePresale();
            var data = D(server.Call("PmSheet", "SelectPmSheetSingle", "PmSheetSelRequestSingle", new { sheet_no = sheet, branch_no = "Y" + id, isIntroduce = "0" })["Data"]);
            Assert.Equal("1001", D(L(data["master"]).Single())["oper_id"]);
            var line = D(L(data["detail"]).Single());
            Assert.Equal("P1", line["item_no"]);
            Assert.Equal(3m, Convert.ToDecimal(line["real_qty"]));
        }

        [Fact]
        public void PmSheet_ApprovePmSheet_ApprovesOnce()
        {
            string sheet = SavePresale();
            var request = new { sheet_no = sheet, master = new { branch_no = "Y" + id, trans_no = "YS", oper_id = "1002" } };
            var answer = server.Call("PmSheet", "ApprovePmSheet", "PmSheetApproveRequest", request);
            Assert.Equal(0, answer["Code"]);
            // A first approval must answer the sheet's master with approve_flag "1"; the repeat
            // below must fail with Code 1 and the message in Data.
            Assert.Equal("1", D(L(D(answer["Data"])["master"]).Single())["approve_flag"]);
            answer = server.Call("PmSheet", "ApprovePmSheet", "PmSheetApproveRequest", request);
            Assert.Equal(1, answer["Code"]);
            Assert.Equal("审核失败", D(answer["Data"])["message"]);
        }

        [Fact]
        public void PmSheet_StopPmSheet_StopsOpenSheet_WhichCanNoLongerBeApproved()
        {
            string sheet = SavePresale();
            // Stopping works once; the second stop's message starts with the failure prefix, and a
            // stopped sheet must also refuse approval.
            Assert.Equal(0, server.Call("PmSheet", "StopPmSheet", "PmSheetDelRequest", new { sheet_no = sheet, oper_id = "1002" })["Code"]);
            var answer = server.Call("PmSheet", "StopPmSheet", "PmSheetDelRequest", new { sheet_no = sheet, oper_id = "1002" });
            Assert.StartsWith("终止失败:", (string)answer["Message"]);
            var request = new { sheet_no = sheet, master = new { branch_no = "Y" + id, trans_no = "YS", oper_id = "1002" } };
            Assert.Equal(1, server.Call("PmSheet", "ApprovePmSheet", "PmSheetApproveRequest", request)["Code"]);
        }

        private string SavePriceSheet(decimal newPrice1)
        {
            var master = new { trans_no = "PX", branch_no = "0001", oper_id = "1001" };
            // Each save sends an empty sheet_no, and the caller expects a newly numbered sheet in
            // the answer's master.
            var answer = server.Call("PriceEffect", "PriceEffectSave", "PriceEffectRequest", new { master, detail = new[] { new { item_no = "Q" + id, new_price1 = newPrice1 } }, sheet_no = "", iPadUid = "pad" });
            return (string)D(OkData(answer)["master"])["sheet_no"];
        }

        [Fact]
        public void PriceEffect_PriceEffectSave_KeepsOldAndNewPrices_UnderANewNumber()
        {
            server.Sql("insert into t_bd_item_info(item_no, item_name, price, sale_price) values(@0, 'x', 2, 5)", "Q" + id);
            string sheet = SavePriceSheet(6.5m);
            Assert.StartsWith("PX0001", sheet);
            Func<string, decimal> price = column => Convert.ToDecimal(server.Sql("select " + column + " from t_pc_price_flow_detail where sheet_no=@0", sheet));
            // old_price and old_price1 must carry the item's price 2 and sale_price 5, and
            // new_price must stay 0 because only new_price1 (6.5) was sent. Saving alone must
            // leave the item's sale_price at 5.
            Assert.Equal(new[] { 2m, 0m, 5m, 6.5m }, new[] { "old_price", "new_price", "old_price1", "new_price1" }.Select(price));
            Assert.Equal(5m, Convert.ToDecimal(server.Sql("select sale_price from t_bd_item_info where item_no=@0", "Q" + id)));

            // On a new day the number still follows the price sheets already there.
            server.Sql("update t_sys_sheetno_flow set last_time='2000-01-01' where sheet_id='PX' and branch_no='0001'");
            long sheets = (long)server.Sql("select count(*) from t_pc_price_flow_master");
            SavePriceSheet(7m);
            Assert.Equal(sheets + 1, server.Sql("select count(*) from t_pc_price_flow_master"));
        }

        [Fact]
        public void PriceEffect_PriceEffectApprove_PutsNewPricesOnItem_Once()
        {
            string item = "Q" + id;
            server.Sql("insert into t_bd_item_info(item_no, item_name, price, sale_price) values(@0, 'x', 2, 5)", item);
            string sheet = SavePriceSheet(5.6m);
            var request = new { sheet_no = sheet, master = new { oper_id = "1002" } };
            Ok(server.Call("PriceEffect", "PriceEffectApprove", "PriceEffectApproveRequest", request));
            // price stays 2 because the sheet set only new_price1, while the price query below
            // must now give 5.6 as the item's sale price.
            Assert.Equal(2m, Convert.ToDecimal(server.Sql("select price from t_bd_item_info where item_no=@0", item)));
            var line = new { flow_id = "1", flow_no = "PF" + id, branch_no = "0001", item_no = item, sale_qnty = 1 };
            var priced = Rows(OkData(server.Call("ItemPrice", "QueryRequest", "ItemPriceQueryRequest", new { Items = new[] { line }, VipNo = "" }))["Items"]);
            Assert.Equal(5.6m, Convert.ToDecimal(priced.Single()["sale_price"]));
            // A second approval of the same sheet must be refused with this message.
            var answer = server.Call("PriceEffect", "PriceEffectApprove", "PriceEffectApproveRequest", request);
            Assert.Equal("单据[" + sheet + "]不存在或已审核!", answer["Message"]);
        }
    }
}
