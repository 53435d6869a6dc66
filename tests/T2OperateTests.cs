/*
 * Checks the calls of T2Operate against a server delegate attached to UcfContext.T2. Each test
 * installs a lambda that records the keys and values it receives and answers with a built table,
 * with null or with a thrown T2Exception. The test then asserts on the return value, the out or
 * ref texts and the GlobalData fields the call fills. Callbacks and sends that may finish on
 * another thread are awaited through ManualResetEventSlim with a five-second limit. LogLines is
 * searched to check that passwords never appear in the log.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using COM.Model;
using COM.T2;
using HSUCF.Communication;
using HSUCF.WPF.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace COM.Tests
{
    public class T2OperateTests : T2TestBase
    {
        /// <summary>
        /// Four market rows that differ in market_type and trade_model_code; the login test expects
        /// M3, the only row with type 0 and code 110, to become GlobalData.MarketId.
        /// </summary>
        private static readonly DataTable Markets = Table(new[] { "market_id", "market_type", "trade_model_code" },
            new object[] { "M1", "1", "10" }, new object[] { "M2", "0", "20" }, new object[] { "M3", "0", "110" }, new object[] { "M4", "0", "10" });

        /// <summary>
        /// A full login reply in which only is_success and error_msg vary from case to case; the
        /// market table goes packed as bytes in market_codes.
        /// </summary>
        private static DataTable LoginReply(string isSuccess, string errorMsg)
        {
            return Table(new[] { "is_success", "error_msg", "user_id", "root_user_id", "login_pwd", "session_id", "user_token", "middle_man", "account", "part_full_name", "market_codes" },
                new object[] { isSuccess, errorMsg, "U7", "U0", "secret", "S7", "T7", "MM", "Trader1", "某公司", T2Packer.Pack(Markets) });
        }

        [Fact]
        public void Login_saves_the_session_market_and_operator_once()
        {
            Dictionary<string, object> request = null;
            UcfContext.T2.Server = (func, keys, values) =>
            {
                // Pairs keys with values by position, so the assertions can look up a request
                // value by its name.
                request = keys.Zip(values, (k, v) => new { k, v }).ToDictionary(p => p.k, p => p.v);
                // Any function other than login gets a null reply.
                return func == T2FunctionID.Login ? LoginReply("1", "") : null;
            };
            string result;
            // The account with a trailing space is expected to reach the server trimmed, while the
            // password arrives unchanged.
            Assert.True(T2Operate.CheckLogin("trader1 ", "pw-one", "c1", "tk", out result));
            Assert.Equal("登录成功", result);
            Assert.Equal("trader1", request["account"]);
            Assert.Equal("pw-one", request["password"]);
            // The six fields the login fills from the reply, with MarketId taken from the packed
            // market rows.
            Assert.Equal(new[] { "U7", "S7", "T7", "Trader1", "某公司", "M3" },
                new[] { GlobalData.UserId, GlobalData.Session, GlobalData.Token, GlobalData.Account, GlobalData.UserFullName, GlobalData.MarketId });

            // Spoils the stored token, so the second login can show that it rewrites the existing
            // operator.
            GlobalData.OperatorList[0].Token = "stale";
            Assert.True(T2Operate.CheckLogin("trader1", "pw-two", "c1", "tk", out result));
            // A second login with the same account keeps a single entry. It updates the password,
            // sets the token to the reply's account plus "pcClient" and sets the display name to
            // the account followed by the full name in brackets.
            Operator op = Assert.Single(GlobalData.OperatorList);
            Assert.Equal("pw-two", op.Password);
            Assert.Equal("Trader1pcClient", op.Token);
            Assert.Equal("Trader1【某公司】", op.DisplayName);
            // Neither password may appear in any log line.
            Assert.DoesNotContain(LogLines, line => line.Contains("pw-"));
        }

        [Fact]
        public void Login_failures_give_their_texts_and_save_nothing()
        {
            string result;
            // With no server attached the connection is not Connected, so the login fails with the
            // disconnect text.
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal(EirtConfig.T2Disconnect, result);

            // The delegate calls whatever answer holds at the moment of the request, so one server
            // covers each case in turn.
            Func<DataTable> answer = null;
            UcfContext.T2.Server = (func, keys, values) => answer();
            answer = () => null;
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal(EirtConfig.T2ReturnNull, result);
            // A non-empty error_msg is expected to win over an is_success of 1.
            answer = () => LoginReply("1", "密码错误");
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("密码错误", result);
            answer = () => LoginReply("0", "");
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("登录失败", result);
            // A thrown T2Exception is expected to come back as the result with its full text.
            answer = () => { throw new T2Exception("[-9][系统忙]"); };
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("[-9][系统忙]", result);

            // No failed case may overwrite UserId, which stays U1, or add an operator.
            Assert.Equal("U1", GlobalData.UserId);
            Assert.Empty(GlobalData.OperatorList);
        }

        [Fact]
        public void Client_ip_comes_from_the_first_lookup_that_answers_an_address()
        {
            // A local HTTP listener answers one request with a page that holds the address in
            // square brackets after a label.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:47391/ip/");
            listener.Start();
            // GetContext blocks, so the single response runs on a pool thread while GetMacAndIP
            // makes its request.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                // The page is encoded as GB2312, so the address is found only if the reader
                // decodes that encoding.
                byte[] page = Encoding.GetEncoding("GB2312").GetBytes("<html>您的IP是：[127.0.0.8] 来自：本机</html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            });
            try
            {
                T2Operate.GetMacAndIP();
                Assert.Equal("127.0.0.8", GlobalData.ClientIP);
            }
            finally
            {
                // Closing in finally frees the port even when the assertion fails.
                listener.Close();
            }

            NameValueCollection settings = ConfigurationManager.AppSettings;
            // AppSettings is read-only at run time; clearing its internal IsReadOnly flag by
            // reflection lets the test empty ChaIP for one case.
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            string lookups = settings["ChaIP"];
            readOnly.SetValue(settings, false);
            // With no lookups configured, the client IP is expected to be a fixed fallback value.
            settings["ChaIP"] = "";
            try
            {
                T2Operate.GetMacAndIP();
                Assert.Equal("1.1.1.1", GlobalData.ClientIP);
            }
            finally
            {
                // Restores the setting and the read-only flag, so later tests see the original
                // configuration.
                settings["ChaIP"] = lookups;
                readOnly.SetValue(settings, true);
            }
        }

        [Fact]
        public void Heartbeat_is_alive_unless_the_server_answers_otherwise()
        {
            Func<DataTable> answer = null;
            UcfContext.T2.Server = (func, keys, values) => answer();
            // Only an explicit result of 0 reads as dead; a null reply or a thrown T2Exception
            // still counts as alive.
            answer = () => Table(new[] { "result" }, new object[] { "1" });
            Assert.True(T2Operate.LoginUserHeartBeat());
            answer = () => Table(new[] { "result" }, new object[] { "0" });
            Assert.False(T2Operate.LoginUserHeartBeat());
            answer = () => null;
            Assert.True(T2Operate.LoginUserHeartBeat());
            answer = () => { throw new T2Exception("timeout"); };
            Assert.True(T2Operate.LoginUserHeartBeat());
        }

        [Fact]
        public void Exit_tells_the_server_who_leaves()
        {
            // Without a server ExitClient returns false.
            Assert.False(T2Operate.ExitClient());
            GlobalData.Account = "Trader1";
            GlobalData.ClientIP = "127.0.0.8";
            List<object> request = null;
            // The test waits on this signal before it reads request, so it does not depend on
            // whether the send finishes before ExitClient returns.
            ManualResetEventSlim sent = new ManualResetEventSlim();
            UcfContext.T2.Server = (func, keys, values) =>
            {
                request = func == T2FunctionID.Exit ? values : null;
                sent.Set();
                return null;
            };
            Assert.True(T2Operate.ExitClient());
            Assert.True(sent.Wait(5000));
            // The values follow T2FuncPara's Exit order: account, ip_address, op_way sent as "7",
            // then the user id.
            Assert.Equal(new object[] { "Trader1", "127.0.0.8", "7", "U1" }, request);
        }

        [Fact]
        public void Operator_list_replaces_the_trade_accounts()
        {
            // A leftover entry that the call is expected to drop.
            GlobalData.LstTradeAccout.Add(new TradeAccountModel { TradeAccount = "old" });
            // values[0] is the user_id the request carries, echoed back in each row.
            UcfContext.T2.Server = (func, keys, values) => Table(new[] { "user_id", "trade_account", "account_property", "market_id", "settlement_account" },
                new object[] { values[0], "A1", "0", "M1", "S1" }, new object[] { values[0], "A2", "1", "M1", "S2" });
            Assert.True(T2Operate.GetOperatorList());
            Assert.Equal(new[] { "A1", "A2" }, GlobalData.LstTradeAccout.Select(a => a.TradeAccount));
            Assert.Equal("U1", GlobalData.LstTradeAccout[1].UserID);
            Assert.Equal("S2", GlobalData.LstTradeAccout[1].SettlementAccount);

            UcfContext.T2.Server = (func, keys, values) => null;
            // A null reply fails and leaves in place the two accounts from the first call.
            Assert.False(T2Operate.GetOperatorList());
            Assert.Equal(2, GlobalData.LstTradeAccout.Count);
        }

        [Fact]
        public void Queries_return_the_server_table_and_keep_the_contact()
        {
            // Without a server GetMenuList returns null.
            Assert.Null(T2Operate.GetMenuList());
            GlobalData.Session = "S7";
            // The reply echoes the first request key and value, which lets the test see that the
            // menu request starts with session_id taken from GlobalData.Session.
            UcfContext.T2.Server = (func, keys, values) => Table(new[] { "key", "value", "cellPhone", "personAddr" },
                new object[] { keys[0], values[0], "13800000000", "上海" });
            DataTable menu = T2Operate.GetMenuList();
            Assert.Equal("session_id", menu.Rows[0]["key"]);
            Assert.Equal("S7", menu.Rows[0]["value"]);
            // GetIsOperator is expected to copy cellPhone and personAddr from the first reply row
            // into GlobalData.
            T2Operate.GetIsOperator();
            Assert.Equal("13800000000", GlobalData.cellPhone);
            Assert.Equal("上海", GlobalData.personAddr);
        }

        [Fact]
        public void Notice_page_unpacks_its_items_and_sets_the_total()
        {
            // The notice items arrive as a packed table inside the items column, and total_item is
            // text that becomes the ref total.
            object items = T2Packer.Pack(Table(new[] { "notice_code", "title" }, new object[] { "N1", "停市通知" }));
            UcfContext.T2.Server = (func, keys, values) => Table(new[] { "total_item", "items" }, new object[] { "12", items });
            int total = 0;
            DataTable page = T2Operate.GetNotice(1, 10, 1, ref total);
            Assert.Equal(12, total);
            Assert.Equal("停市通知", page.Rows[0]["title"]);

            // The lambda captures items, so changing the variable changes the next reply; an empty
            // items value makes GetNotice return null.
            items = "";
            Assert.Null(T2Operate.GetNotice(1, 10, 1, ref total));
        }

        [Fact]
        public void Notice_list_answers_its_callback_with_the_server_table()
        {
            List<object> request = null;
            UcfContext.T2.Server = (func, keys, values) =>
            {
                request = values;
                return Table(new[] { "notice_code" }, new object[] { "N1" });
            };
            DataTable received = null;
            ManualResetEventSlim answered = new ManualResetEventSlim();
            // The callback runs on another thread, so the test waits for its signal before
            // checking.
            T2Operate.GetNoticeList("1", table => { received = table; answered.Set(); }, 10, 1, "0");
            Assert.True(answered.Wait(5000));
            Assert.Equal("N1", received.Rows[0]["notice_code"]);
            // Only three values are expected: the user id, the last argument and the current UTC
            // date as yyyyMMdd.
            Assert.Equal(new object[] { "U1", "0", DateTime.UtcNow.ToString("yyyyMMdd") }, request);
        }

        [Fact]
        public void Registration_sends_the_form_as_one_json_value_and_logs_the_password_masked()
        {
            List<string> sentKeys = null;
            List<object> sent = null;
            ManualResetEventSlim answered = new ManualResetEventSlim();
            UcfContext.T2.Server = (func, keys, values) =>
            {
                sentKeys = keys;
                sent = values;
                return null;
            };
            // The full name and the password hold quotes and a backslash, so the test shows
            // whether the JSON escapes them.
            Assert.True(T2Operate.RegistorSys("acc", "某\"公司\\", "pw\"9", "1", "110", "100000", "13800000000", "a@b.c", "1234", table => answered.Set()));
            Assert.True(answered.Wait(5000));
            Assert.Equal(new[] { "jsonObject" }, sentKeys);
            // The whole form is sent as a single jsonObject value, and parsing it back must return
            // the original strings.
            JObject form = JObject.Parse((string)Assert.Single(sent));
            Assert.Equal("某\"公司\\", (string)form["partFullName"]);
            Assert.Equal("pw\"9", (string)form["password"]);
            // None of the arguments is "3", so RegistorSys is expected to set status itself.
            Assert.Equal("3", (string)form["status"]);
            // The log shows the password key with an asterisk value and never the password itself.
            Assert.Contains(LogLines, line => line.Contains("password=*"));
            Assert.DoesNotContain(LogLines, line => line.Contains("pw\"9"));
        }

        [Fact]
        public void Password_reset_sends_the_code_and_fails_without_a_connection()
        {
            // Without a server ResetPwd fails at once, and a null callback is accepted.
            Assert.False(T2Operate.ResetPwd("acc", "1234", null));
            List<object> request = null;
            ManualResetEventSlim sent = new ManualResetEventSlim();
            UcfContext.T2.Server = (func, keys, values) =>
            {
                request = values;
                sent.Set();
                return null;
            };
            Assert.True(T2Operate.ResetPwd("acc", "1234", null));
            Assert.True(sent.Wait(5000));
            // The values in order are the literal field name password, the code, then the account.
            Assert.Equal(new object[] { "password", "1234", "acc" }, request);
        }

        [Fact]
        public void Sync_send_hands_back_the_server_error_and_its_text()
        {
            // An error in "[code][text][detail]" form gives its second part as info; text without
            // brackets comes through whole, as the second case shows.
            string error = "[-61][资金不足][详情]";
            UcfContext.T2.Server = (func, keys, values) => { throw new T2Exception(error); };
            T2Exception t2ex = null;
            string info = null;
            // A failed call returns null and hands the exception back through the ref parameter.
            Assert.Null(T2Operate.SyncSendT2(1, "test", new List<string> { "a" }, new List<object> { "1" }, ref t2ex, ref info));
            Assert.Equal(error, t2ex.ErrorInfo);
            Assert.Equal("资金不足", info);
            error = "连接中断";
            T2Operate.SyncSendT2(1, "test", new List<string> { "a" }, new List<object> { "1" }, ref t2ex, ref info);
            Assert.Equal("连接中断", info);

            // Cleared, so the check below shows that a successful call sets no exception.
            t2ex = null;
            UcfContext.T2.Server = (func, keys, values) => Table(new[] { "a" }, new object[] { values[0] });
            Assert.Equal("1", T2Operate.SyncSendT2(1, "test", new List<string> { "a" }, new List<object> { "1" }, ref t2ex, ref info).Rows[0]["a"]);
            Assert.Null(t2ex);
        }

        [Fact]
        public void Json_and_date_helpers()
        {
            // Every value is written as a string, and null becomes an empty string.
            Assert.Equal("{\"a\":\"1\",\"b\":\"\"}", T2Operate.GetJsonObject(new List<string> { "a", "b" }, new List<object> { 1, null }));
            // Having more keys than values throws ArgumentException.
            Assert.Throws<ArgumentException>(() => T2Operate.GetJsonObject(new List<string> { "a" }, new List<object>()));
            // The time of day is dropped, so a time just before midnight still gives that day's
            // yyyyMMdd number.
            Assert.Equal(20261214, T2Operate.DateTime2Int(new DateTime(2026, 12, 14, 23, 59, 0)));
            // With 0m as the second argument, the result equals the date's yyyyMMdd number.
            Assert.Equal(20261214m, T2Operate.DateTime2Decimal(new DateTime(2026, 12, 14), 0m));
        }
    }
}
