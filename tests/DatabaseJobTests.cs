/*
 * Drives the server's database-backed actions end to end through server.Call, the same path a POS
 * device's request takes, and checks both the answer and the rows left behind. Each test seeds its
 * own rows through server.Sql. Unique gives operators, items and flows fresh identifiers, so tests
 * sharing the one fixture database don't collide. The Operator and Item helpers write the few rows
 * an action reads: an operator with an encrypted password, optional grants and a 0.8 discount
 * limit, and an item with sale and member prices plus optional branch stock. Answers carry Code 0
 * on success and 1 on refusal, with Data and Message checked per case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server.Common;
using Xunit;

using static Server.Tests.Json;

namespace Server.Tests
{
    /// <summary>Actions that read and write the database, called through the dispatcher as a POS device does.</summary>
    [Collection("server")]
    public class DatabaseJobTests
    {
        /// <summary>
        /// Shared fixture injected by xUnit through the "server" collection; it holds the running
        /// server and database that every test here writes into and queries.
        /// </summary>
        private readonly ServerFixture server;

        public DatabaseJobTests(ServerFixture server)
        {
            this.server = server;
        }

        private static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// The password is stored in the form AppContext.PbEncrypt gives, which is the form the
        /// login and grant checks compare against; limit_discount is fixed at 0.8, the value
        /// CheckOperPosGrant reports back.
        /// </summary>
        private void Operator(string operId, string password, params string[] grants)
        {
            server.Sql("insert into t_sys_operator(oper_id, oper_name, oper_pw, limit_discount) values(@0, @1, @2, 0.8)", operId, "收银员" + operId, AppContext.PbEncrypt(password));
            // One t_sys_pos_grant row per grant name; an operator made with no grants has no rows
            // here.
            foreach (string grant in grants) server.Sql("insert into t_sys_pos_grant(oper_id, grant_id) values(@0, @1)", operId, grant);
        }

        private void Item(string itemNo, decimal salePrice, decimal vipPrice, string branchNo = null, decimal stock = 0)
        {
            // price and sale_price both take salePrice; vip_price is what a request with a member
            // number is priced at, as the ItemPrice test shows.
            server.Sql("insert into t_bd_item_info(item_no, item_name, unit_no, price, sale_price, vip_price) values(@0, @1, '个', @2, @2, @3)", itemNo, "商品" + itemNo, salePrice, vipPrice);
            // Stock is written only when a branch is given, so items used just for pricing have no
            // t_im_branch_stock row.
            if (branchNo != null) server.Sql("insert into t_im_branch_stock(branch_no, item_no, stock_qty) values(@0, @1, @2)", branchNo, itemNo, stock);
        }

        [Fact]
        public void CoinInfo_GetCoinInfo_AnswersThePaymentWay()
        {
            server.Sql("insert into t_bd_payment_info(pay_way, pay_flag, pay_name, rate) values('USD', '1', '美元', 7.1)");
            // Id is left empty and the currency is found by Code; an unknown code still answers,
            // but with null Data, as checked below.
            var answer = server.Call("CoinInfo", "GetCoinInfo", "CoinInfoRequest", new { Id = "", Code = "USD" });
            Assert.Equal(0, answer["Code"]);
            Assert.Equal("美元", D(answer["Data"])["Pay_name"]);
            // Convert.ToDecimal lets the check pass whatever numeric type the answer's Rate was
            // read as.
            Assert.Equal(7.1m, Convert.ToDecimal(D(answer["Data"])["Rate"]));
            Assert.Null(server.Call("CoinInfo", "GetCoinInfo", "CoinInfoRequest", new { Id = "", Code = "XXX" })["Data"]);
        }

        [Fact]
        public void ItemPrice_QueryRequest_PricesStagedLines_WithMemberPrice()
        {
            string item = Unique("I"), flow = Unique("F");
            Item(item, 12.5m, 11m);
            // The branch is in the envelope; the line leaves it out.
            var line = new { flow_id = "1", flow_no = flow, item_no = item, sale_qnty = 2 };
            // With VipNo empty the line is priced at the plain sale price.
            var answer = server.Call("ItemPrice", "QueryRequest", "ItemPriceQueryRequest", new { Items = new[] { line }, VipNo = "" });
            Assert.Equal(0, answer["Code"]);
            var priced = D(L(D(answer["Data"])["Items"]).Single());
            Assert.Equal(12.5m, Convert.ToDecimal(priced["sale_price"]));
            // sale_money is quantity times price: 2 × 12.5 = 25.
            Assert.Equal(25m, Convert.ToDecimal(priced["sale_money"]));
            Assert.Equal("商品" + item, priced["item_name"]);

            // The same flow priced again replaces its staged lines; a member gets the member price.
            answer = server.Call("ItemPrice", "QueryRequest", "ItemPriceQueryRequest", new { Items = new[] { line }, VipNo = "V01" });
            priced = D(L(D(answer["Data"])["Items"]).Single());
            // 2 × the member price 11 = 22; Single() also shows the earlier staged line for this
            // flow was replaced rather than kept beside the new one.
            Assert.Equal(22m, Convert.ToDecimal(priced["sale_money"]));
        }

        [Fact]
        public void ItemPrice_QueryRequest_RefusesEmptyList_AndUnknownProduct()
        {
            // An empty Items array is refused with Code 1 and a fixed message.
            var answer = server.Call("ItemPrice", "QueryRequest", "ItemPriceQueryRequest", new { Items = new object[0], VipNo = "" });
            Assert.Equal(1, answer["Code"]);
            Assert.Equal("无取价商品!", answer["Message"]);
            // ProductName selects how prices are taken; with an unrecognised value the same empty
            // request gets the unknown-product message instead, so the product is checked before
            // the list's emptiness.
            AppContext.SaveConfigValue("ProductName", "other");
            try
            {
                answer = server.Call("ItemPrice", "QueryRequest", "ItemPriceQueryRequest", new { Items = new object[0], VipNo = "" });
                Assert.Equal("ItemPrice.Query异常,未知的商品取价!", answer["Message"]);
            }
            finally
            {
                // Restored in finally because the setting is shared by every test on the fixture;
                // a failed assertion would otherwise leave the server on the unknown product.
                AppContext.SaveConfigValue("ProductName", "talrorex5");
            }
        }

        [Fact]
        public void OperPosGrant_CheckOperPosGrant_GrantsOnlyWithPasswordAndGrant()
        {
            string oper = Unique("O");
            Operator(oper, "123", "DISCOUNT");
            // CheckOperPosGrant takes the plain password, unlike Check below; a matching password
            // with the grant present answers isgrant Y along with the operator's limit discount.
            var data = D(server.Call("OperPosGrant", "CheckOperPosGrant", "OperPosGrantRequest", new { OperId = oper, Password = "123", Grant = "DISCOUNT" })["Data"]);
            Assert.Equal("Y", data["isgrant"]);
            Assert.Equal(0.8m, Convert.ToDecimal(data["limitdiscount"]));
            // A wrong password and a grant the operator lacks both answer isgrant N inside Data.
            Assert.Equal("N", D(server.Call("OperPosGrant", "CheckOperPosGrant", "OperPosGrantRequest", new { OperId = oper, Password = "124", Grant = "DISCOUNT" })["Data"])["isgrant"]);
            Assert.Equal("N", D(server.Call("OperPosGrant", "CheckOperPosGrant", "OperPosGrantRequest", new { OperId = oper, Password = "123", Grant = "RETURN" })["Data"])["isgrant"]);
        }

        [Fact]
        public void OperPosGrant_Check_TakesThePasswordAsStored()
        {
            string oper = Unique("O");
            Operator(oper, "123", "DISCOUNT");
            // Check compares the password as already encrypted, so the caller sends
            // PbEncrypt("123"), and the plain "123" is refused below.
            var data = D(server.Call("OperPosGrant", "Check", "OperPosGrantCheck", new { OperId = oper, Password = AppContext.PbEncrypt("123"), Grant = "DISCOUNT" })["Data"]);
            Assert.Equal("Y", data["isgrant"]);
            Assert.Equal("N", D(server.Call("OperPosGrant", "Check", "OperPosGrantCheck", new { OperId = oper, Password = "123", Grant = "DISCOUNT" })["Data"])["isgrant"]);
        }

        [Fact]
        public void Operator_Login_ChecksOperatorAndPassword()
        {
            string oper = Unique("O");
            Operator(oper, "secret");
            // A matching password answers Code 0 with result Y.
            var answer = server.Call("Operator", "Login", "OperatorLogin", new { OperId = oper, Password = "secret" });
            Assert.Equal(0, answer["Code"]);
            Assert.Equal("Y", D(answer["Data"])["result"]);
            // A wrong password and an unknown operator both give Code 1, told apart by their
            // messages, checked here by substring.
            answer = server.Call("Operator", "Login", "OperatorLogin", new { OperId = oper, Password = "wrong" });
            Assert.Equal(1, answer["Code"]);
            Assert.Contains("密码错误", (string)answer["Message"]);
            Assert.Contains("不存在", (string)server.Call("Operator", "Login", "OperatorLogin", new { OperId = "nobody", Password = "x" })["Message"]);
        }

        [Fact]
        public void Operator_CashierLogin_ChecksOperatorAndPassword()
        {
            string oper = Unique("O");
            Operator(oper, "secret");
            // CashierLogin is checked like Login, but only on result and Code.
            Assert.Equal("Y", D(server.Call("Operator", "CashierLogin", "OperatorCashierLogin", new { OperId = oper, Password = "secret" })["Data"])["result"]);
            Assert.Equal(1, server.Call("Operator", "CashierLogin", "OperatorCashierLogin", new { OperId = oper, Password = "bad" })["Code"]);
        }

        [Fact]
        public void Order_OrderCommit_WritesEveryLineUnderTheRequestBranch()
        {
            string flow = Unique("F");
            var lines = new[]
            {
                new { flow_id = "1", flow_no = flow, branch_no = "9999", item_no = "A", sale_qnty = 1, sale_price = 3.5, sale_money = 3.5, sell_way = "A" },
                new { flow_id = "2", flow_no = flow, branch_no = "9999", item_no = "B", sale_qnty = 2, sale_price = 1.0, sale_money = 2.0, sell_way = "A" },
            };
            // The fifth argument puts branch 0002 in the request envelope while each line says
            // 9999; the queries below show the stored rows take the envelope's branch and OperId.
            var answer = server.Call("Order", "OrderCommit", "SettleAcountListRequest", new { OperId = "1001", ListSaleFlow = lines }, "0002");
            Assert.Equal(0, answer["Code"]);
            Assert.Equal("Y", D(answer["Data"])["result"]);
            // Both lines stored, each under branch 0002 and operator 1001.
            Assert.Equal(2L, server.Sql("select count(*) from t_rm_saleflow_order where flow_no=@0 and branch_no='0002' and oper_id='1001'", flow));
            // 3.5 + 2.0 = 5.5 shows every line's amount was kept as sent.
            Assert.Equal(5.5m, Convert.ToDecimal(server.Sql("select sum(sale_money) from t_rm_saleflow_order where flow_no=@0", flow)));
        }
    }
}
