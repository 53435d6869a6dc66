// One short host for the two libraries: it plays the back end behind T2 with a small server delegate,
// logs in with the account and password of its arguments, lists the trade accounts and checks an order
// screen filled from them.
using System;
using System.Collections.Generic;
using System.Data;
using COM.Model;
using COM.T2;
using COM.TradeCore;
using HSUCF.Communication;
using HSUCF.WPF.Core;

namespace Example
{
    internal class Program
    {
        /// <summary>
        /// These are the only credentials Serve accepts; any other pair gets an error_msg row, and
        /// the program then exits with code 1.
        /// </summary>
        private const string KnownAccount = "demo";
        private const string KnownPassword = "demo123";

        private static int Main(string[] args)
        {
            // Exit codes are 2 for wrong usage, 1 for a refused login and 0 once both order checks
            // have run.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Example <account> <password>");
                return 2;
            }
            // The server must be attached before any T2 call, because without it the connection is
            // not Connected and every request fails.
            UcfContext.T2.Server = Serve;
            // Fills GlobalData.ClientIP before the login runs.
            T2Operate.GetMacAndIP();
            string result;
            // On success the login fills GlobalData, including MarketId taken from the packed
            // market_codes table of the reply; result holds the text to print in either case.
            bool loggedIn = T2Operate.CheckLogin(args[0], args[1], string.Empty, string.Empty, out result);
            Console.WriteLine(result);
            if (!loggedIn)
            {
                return 1;
            }
            Console.WriteLine("市场: {0}", GlobalData.MarketId);
            // Replaces GlobalData.LstTradeAccout with one entry per reply row, here A0001 and
            // A0002.
            T2Operate.GetOperatorList();
            foreach (TradeAccountModel account in GlobalData.LstTradeAccout)
            {
                Console.WriteLine("交易账户: {0} 市场 {1} 结算账户 {2}", account.TradeAccount, account.MarketID, account.SettlementAccount);
            }

            // The screen offers the fetched accounts but has none selected yet, so the first check
            // runs without an account.
            OrderScreen screen = new OrderScreen { LstAccount = GlobalData.LstTradeAccout, StockCode = "600000", Price = 10.5m, Amount = 100 };
            string tip = string.Empty;
            // The screen is passed as both arguments; tip goes by ref and is reused by the second
            // check.
            bool passed = CheckInputCore.CheckXHTYInput(screen, screen, ref tip);
            Console.WriteLine("委托检查(未选账户): {0}", passed ? "通过" : tip);
            // LstAccount[0] exists only because the operator list returned rows; with an empty
            // list this line would throw.
            screen.SelectAccount = screen.LstAccount[0];
            passed = CheckInputCore.CheckXHTYInput(screen, screen, ref tip);
            Console.WriteLine("委托检查(账户 {0}): {1}", screen.SelectAccount.TradeAccount, passed ? "通过" : tip);
            return 0;
        }

        /// <summary>
        /// The back end: it knows one account and answers login and the operator list.
        /// </summary>
        private static DataTable Serve(int functionId, List<string> keys, List<object> values)
        {
            DataTable reply = new DataTable();
            if (functionId == T2FunctionID.Login)
            {
                // Values are found by name through keys.IndexOf, so the order of the names does
                // not matter here; a name that is absent gives index -1, and the indexer throws.
                if ((string)values[keys.IndexOf("account")] != KnownAccount || (string)values[keys.IndexOf("password")] != KnownPassword)
                {
                    // A refusal is a one-row table holding only error_msg, which the login turns
                    // into a failed result.
                    reply.Columns.Add("error_msg");
                    reply.Rows.Add("账号或密码错误");
                    return reply;
                }
                // The market list travels as packed bytes in the market_codes column of the reply
                // row.
                DataTable markets = new DataTable();
                markets.Columns.Add("market_id");
                markets.Columns.Add("market_type");
                markets.Columns.Add("trade_model_code");
                markets.Rows.Add("M01", "1", "10");
                markets.Rows.Add("M02", "0", "10");
                foreach (string column in new[] { "is_success", "user_id", "root_user_id", "login_pwd", "session_id", "user_token", "middle_man", "account", "part_full_name" })
                {
                    reply.Columns.Add(column);
                }
                // Declared as byte[] so that the packed market table stays bytes and is not turned
                // into text.
                reply.Columns.Add("market_codes", typeof(byte[]));
                // The cells are given in column order; the login_pwd field is masked, and the
                // account field repeats the known account.
                reply.Rows.Add("1", "U1001", "U1000", "******", "S-1", "T-1", "", KnownAccount, "示例贸易公司", T2Packer.Pack(markets));
                return reply;
            }
            if (functionId == T2FunctionID.QueryOperatorList)
            {
                foreach (string column in new[] { "user_id", "trade_account", "account_property", "market_id", "settlement_account" })
                {
                    reply.Columns.Add(column);
                }
                // Both rows echo the user_id the request sent, so the accounts belong to the
                // logged-in user.
                reply.Rows.Add(values[keys.IndexOf("user_id")], "A0001", "0", "M02", "S0001");
                reply.Rows.Add(values[keys.IndexOf("user_id")], "A0002", "1", "M02", "S0002");
                return reply;
            }
            // Any other function number fails with a T2Exception in the "[code][text]" form.
            throw new T2Exception("[-1][未知功能号" + functionId + "]");
        }
    }

    /// <summary>
    /// An order screen of the app: the price and the amount must be positive.
    /// </summary>
    internal class OrderScreen : AsyncXHTYEntrustViewModel
    {
        /// <summary>
        /// The tip is set before the test, so the caller has the text whenever the result is false;
        /// a price of 0 fails.
        /// </summary>
        public override bool CheckPrice(ref string result)
        {
            result = "价格必须大于0";
            return Price > 0;
        }

        /// <summary>
        /// As with the price, the tip is set first, and an amount of 0 fails.
        /// </summary>
        public override bool CheckAmount(ref string result)
        {
            result = "数量必须大于0";
            return Amount > 0;
        }
    }
}
