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
        private static readonly DataTable Markets = Table(new[] { "market_id", "market_type", "trade_model_code" },
            new object[] { "M1", "1", "10" }, new object[] { "M2", "0", "20" }, new object[] { "M3", "0", "110" }, new object[] { "M4", "0", "10" });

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
                request = keys.Zip(values, (k, v) => new { k, v }).ToDictionary(p => p.k, p => p.v);
                return func == T2FunctionID.Login ? LoginReply("1", "") : null;
            };
            string result;
            Assert.True(T2Operate.CheckLogin("trader1 ", "pw-one", "c1", "tk", out result));
            Assert.Equal("登录成功", result);
            Assert.Equal("trader1", request["account"]);
            Assert.Equal("pw-one", request["password"]);
            Assert.Equal(new[] { "U7", "S7", "T7", "Trader1", "某公司", "M3" },
                new[] { GlobalData.UserId, GlobalData.Session, GlobalData.Token, GlobalData.Account, GlobalData.UserFullName, GlobalData.MarketId });

            GlobalData.OperatorList[0].Token = "stale";
            Assert.True(T2Operate.CheckLogin("trader1", "pw-two", "c1", "tk", out result));
            Operator op = Assert.Single(GlobalData.OperatorList);
            Assert.Equal("pw-two", op.Password);
            Assert.Equal("Trader1pcClient", op.Token);
            Assert.Equal("Trader1【某公司】", op.DisplayName);
            Assert.DoesNotContain(LogLines, line => line.Contains("pw-"));
        }

        [Fact]
        public void Login_failures_give_their_texts_and_save_nothing()
        {
            string result;
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal(EirtConfig.T2Disconnect, result);

            Func<DataTable> answer = null;
            UcfContext.T2.Server = (func, keys, values) => answer();
            answer = () => null;
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal(EirtConfig.T2ReturnNull, result);
            answer = () => LoginReply("1", "密码错误");
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("密码错误", result);
            answer = () => LoginReply("0", "");
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("登录失败", result);
            answer = () => { throw new T2Exception("[-9][系统忙]"); };
            Assert.False(T2Operate.CheckLogin("a", "p", "", "", out result));
            Assert.Equal("[-9][系统忙]", result);

            Assert.Equal("U1", GlobalData.UserId);
            Assert.Empty(GlobalData.OperatorList);
        }
    }
}
