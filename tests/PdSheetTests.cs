/*
 * Exercises stock taking through the PdSheet actions: a PD batch snapshots a branch's stock, CR
 * count sheets record counted quantities against a batch, and approval writes the counted totals
 * into stock. Each instance takes its own branch number from a static counter and seeds two items
 * with stock 10 in it, so numbering and listings start clean per test on the shared database. Call
 * sends each request with that branch in the envelope, NewBatch creates a batch and returns its
 * number, and Count saves a count sheet for item1 only, either new or under an existing number. A
 * batch must exist before counts are saved, and an approved batch takes no more counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

using static Server.Tests.Json;

namespace Server.Tests
{
    /// <summary>Stock taking: a check batch (PD) and the count sheets (CR) counted into it.</summary>
    [Collection("server")]
    public class PdSheetTests
    {
        private readonly ServerFixture server;
        /// <summary>
        /// Static so the counter runs across instances; xUnit creates a new instance per test,
        /// giving B001, B002 and so on.
        /// </summary>
        private static int branches;
        /// <summary>
        /// Interlocked keeps the numbers distinct if instances are created at the same time.
        /// </summary>
        private readonly string branch = "B" + System.Threading.Interlocked.Increment(ref branches).ToString("000");
        private readonly string item1, item2;

        public PdSheetTests(ServerFixture server)
        {
            this.server = server;
            // Item numbers come from the branch, so each test's items are its own.
            item1 = branch + "-1";
            item2 = branch + "-2";
            foreach (var item in new[] { item1, item2 })
            {
                // Price 2 and sale price 3; stock_qty 10 is what the batch snapshot and the
                // balances below start from.
                server.Sql("insert into t_bd_item_info(item_no, item_name, price, sale_price) values(@0, @1, 2, 3)", item, "商品" + item);
                server.Sql("insert into t_im_branch_stock(branch_no, item_no, stock_qty) values(@0, @1, 10)", branch, item);
            }
        }

        private Dictionary<string, object> Call(string action, string model, object data)
        {
            // Every request carries this instance's branch as the fifth argument.
            return server.Call("PdSheet", action, model, data, branch);
        }

        private string NewBatch()
        {
            // The iPadUid "pad" is what the numbering test later looks for in t_ipad_pos_sheet.
            var answer = Call("SavePdSheet", "PdSheetSaveRequest", new { master = new { branch_no = branch, oper_range = "A", check_cls = "1", oper_id = "1001" }, iPadUid = "pad" });
            Assert.Equal(0, answer["Code"]);
            // The batch number is read from the saved master returned in Data.
            return (string)D(D(answer["Data"])["master"])["sheet_no"];
        }

        private Dictionary<string, object> Count(string batch, decimal qty1, string sheetNo = "")
        {
            // An empty sheetNo asks for a new sheet and a given number saves over that sheet;
            // check_no ties the count to its batch.
            var master = new { sheet_no = sheetNo, check_no = batch, trans_no = "CR", branch_no = branch, oper_id = "1001" };
            // Only item1 is counted, so item2 keeps a count of zero in the batch.
            var detail = new[] { new { item_no = item1, real_qty = qty1, sale_price = 3 } };
            return Call("SaveCrSheet", "CrSheetSaveRequest", new { master, detail, sheet_no = sheetNo, iPadUid = "pad" });
        }

        [Fact]
        public void SavePdSheet_NumbersTheBatch_AndSnapshotsStock()
        {
            string batch = NewBatch(), next = NewBatch();
            // Batch numbers are PD, the branch, today's yyMMdd and a four-digit serial, so the
            // first two are 0001 and 0002.
            string prefix = "PD" + branch + DateTime.Now.ToString("yyMMdd");
            Assert.Equal(prefix + "0001", batch);
            Assert.Equal(prefix + "0002", next);
            // On a new day the number follows the batches already there.
            server.Sql("update t_sys_sheetno_flow set last_time='2000-01-01' where sheet_id='PD' and branch_no=@0", branch);
            // After the day change the serial continues at 0003 rather than restarting at 0001.
            Assert.Equal(prefix + "0003", NewBatch());
            // Both seeded items are snapshotted with their stock of 10.
            Assert.Equal(2L, server.Sql("select count(*) from t_im_check_sum where sheet_no=@0 and stock_qty=10", batch));
            // Saving records the pad that created the batch.
            Assert.Equal(1L, server.Sql("select count(*) from t_ipad_pos_sheet where sheet_no=@0 and iPadUid='pad'", batch));
        }

        [Fact]
        public void SelectPdSheet_ListsTheBranchBatches_ByApproval()
        {
            string batch = NewBatch();
            // Returns the sheet numbers on the first page of PD batches for the given approveflag.
            Func<string, IEnumerable<object>> list = flag => Rows(D(Call("SelectPdSheet", "PdSheetSelRequest", new { trans_no = "PD", Index = 1, Size = 10, approveflag = flag })["Data"])["master"]).Select(m => m["sheet_no"]);
            Assert.Equal(new[] { batch }, list("N"));
            // A null flag still lists the batch, and Y lists nothing because the batch is not
            // approved.
            Assert.Equal(new[] { batch }, list(null));
            Assert.Empty(list("Y"));
        }

        [Fact]
        public void SaveCrSheet_ThenSelectCrSheetSingle_GivesItsLines()
        {
            string batch = NewBatch();
            var saved = Count(batch, 8);
            Assert.Equal(0, saved["Code"]);
            string sheet = (string)D(D(saved["Data"])["master"])["sheet_no"];
            // Count sheets are numbered like batches, with CR and the branch in front.
            Assert.StartsWith("CR" + branch, sheet);

            var data = D(Call("SelectCrSheetSingle", "CrSheetSelRequestSingle", new { sheet_no = sheet })["Data"]);
            Assert.Equal(batch, D(data["master"])["check_no"]);
            var line = D(L(data["detail"]).Single());
            Assert.Equal(item1, line["item_no"]);
            Assert.Equal(8m, Convert.ToDecimal(line["real_qty"]));

            // Saved again under its number, the sheet's lines are replaced, not added.
            Assert.Equal(0, Count(batch, 6, sheet)["Code"]);
            // Single shows the earlier line with 8 is gone.
            line = D(L(D(Call("SelectCrSheetSingle", "CrSheetSelRequestSingle", new { sheet_no = sheet })["Data"])["detail"]).Single());
            Assert.Equal(6m, Convert.ToDecimal(line["real_qty"]));
        }

        [Fact]
        public void SelectCrSheet_ListsTheBranchCountSheets()
        {
            string sheet = (string)D(D(Count(NewBatch(), 1)["Data"])["master"])["sheet_no"];
            var list = L(D(Call("SelectCrSheet", "CrSheetSelRequest", new { trans_no = "CR", Index = 1, Size = 10 })["Data"])["master"]);
            // Only this test's sheet is listed, since the branch belongs to this instance alone.
            Assert.Equal(new[] { sheet }, list.Select(m => D(m)["sheet_no"]));
        }

        [Fact]
        public void SaveCrSheet_RefusesUnknownBatch()
        {
            // A batch number that does not exist is refused with Code 1 and a fixed message.
            var answer = Count("PD-none", 1);
            Assert.Equal(1, answer["Code"]);
            Assert.Equal("盘点批次不存在或已审核", answer["Message"]);
        }

        [Fact]
        public void DelCrSheet_RemovesTheSheetAndItsCount()
        {
            string batch = NewBatch();
            Count(batch, 4);
            // Two sheets count 4 and 5 for item1; after deleting the second the batch's check_qty
            // is 4, so only that sheet's count is taken away.
            string sheet = (string)D(D(Count(batch, 5)["Data"])["master"])["sheet_no"];
            var answer = Call("DelCrSheet", "CrSheetDelRequest", new { sheet_no = sheet });
            Assert.Equal(0, answer["Code"]);
            Assert.Equal(4m, Convert.ToDecimal(server.Sql("select check_qty from t_im_check_sum where sheet_no=@0 and item_no=@1", batch, item1)));
            // Deleting the same sheet again fails with Code 1 and a message that starts with the
            // failure prefix.
            answer = Call("DelCrSheet", "CrSheetDelRequest", new { sheet_no = sheet });
            Assert.Equal(1, answer["Code"]);
            Assert.StartsWith("删除失败:", (string)answer["Message"]);
        }

        [Fact]
        public void SelectPdSheetSingle_SumsTheCountSheets()
        {
            string batch = NewBatch();
            Count(batch, 3);
            // Counts 3 and 4 sum to 7; the balance is count minus stock, 7 − 10 = −3 for item1 and
            // 0 − 10 = −10 for the uncounted item2.
            Count(batch, 4);
            var data = D(Call("SelectPdSheetSingle", "PdSheetSelRequestSingle", new { sheet_no = batch })["Data"]);
            Assert.Equal(batch, D(data["master"])["sheet_no"]);
            var lines = L(data["detail"]).Select(D).ToDictionary(l => (string)l["item_no"]);
            Assert.Equal(7m, Convert.ToDecimal(lines[item1]["check_qty"]));
            Assert.Equal(-3m, Convert.ToDecimal(lines[item1]["balance_qty"]));
            Assert.Equal(-10m, Convert.ToDecimal(lines[item2]["balance_qty"]));
            // An unknown batch number answers Code 1.
            Assert.Equal(1, Call("SelectPdSheetSingle", "PdSheetSelRequestSingle", new { sheet_no = "PD-none" })["Code"]);
        }

        [Fact]
        public void SavePdSheetDetail_SetsProcessStatus_AndRefusesItemNotInBatch()
        {
            string batch = NewBatch();
            var master = new { sheet_no = batch, oper_id = "1001" };
            // process_status is set per line, keyed by item number and branch.
            var answer = Call("SavePdSheetDetail", "PdSheetSaveRequestSingle", new { master, detail = new[] { new { item_no = item1, branch_no = branch, process_status = "2" } } });
            Assert.Equal(0, answer["Code"]);
            Assert.Equal("2", server.Sql("select process_status from t_im_check_sum where sheet_no=@0 and item_no=@1", batch, item1));
            // An item not in the batch fails the request with Code 1 and result N.
            answer = Call("SavePdSheetDetail", "PdSheetSaveRequestSingle", new { master, detail = new[] { new { item_no = "none", branch_no = branch, process_status = "2" } } });
            Assert.Equal(1, answer["Code"]);
            Assert.Equal("N", D(answer["Data"])["result"]);
        }

        [Fact]
        public void ApprovePdSheet_PutsCountsIntoStock_Once()
        {
            string batch = NewBatch();
            // After approval item1's stock becomes its counted 8 and the uncounted item2 becomes
            // 0.
            Count(batch, 8);
            var answer = Call("ApprovePdSheet", "PdSheetApproveRequest", new { sheet_no = batch, master = new { oper_id = "1001" } });
            Assert.Equal(0, answer["Code"]);
            // approve_flag "1" marks the batch approved.
            Assert.Equal("1", D(D(answer["Data"])["master"])["approve_flag"]);
            Assert.Equal(8m, Convert.ToDecimal(server.Sql("select stock_qty from t_im_branch_stock where branch_no=@0 and item_no=@1", branch, item1)));
            Assert.Equal(0m, Convert.ToDecimal(server.Sql("select stock_qty from t_im_branch_stock where branch_no=@0 and item_no=@1", branch, item2)));

            // A second approval is refused, and so is a new count against the approved batch, so
            // stock is changed once.
            answer = Call("ApprovePdSheet", "PdSheetApproveRequest", new { sheet_no = batch, master = new { oper_id = "1001" } });
            Assert.Equal(1, answer["Code"]);
            Assert.Contains("已审核", (string)answer["Message"]);
            Assert.Equal(1, Count(batch, 1)["Code"]);
        }
    }
}
