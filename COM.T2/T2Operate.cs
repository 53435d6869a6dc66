/*
 * Wraps the client's calls to the T2 backend bus in static methods that return a DataTable, a
 * success flag, or a queued asynchronous request whose answer reaches a caller-supplied callback.
 * Most methods follow one shape: check UcfContext.T2.Connected, get a message for a function
 * number, pair a key list with a value list by index, then send either synchronously with a
 * millisecond timeout or asynchronously. CheckLogin is the entry point of a session. After a
 * successful answer it fills GlobalData (UserId, Session, Token, MarketId, Account and the
 * operator list), and later requests read those fields, so calling them before login sends
 * whatever the fields held before. GetMacAndIP fills GlobalData.ClientIP, which CheckLogin and
 * ExitClient send, so it belongs before login. AsyncSendT2 and SyncSendT2 are generic senders used
 * by GetAgreement, ResetPwd and the check-code requests, and the file ends with JSON and date
 * formatting helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using HSUCF.Communication;
using HSUCF.WPF.Core;
using System.Data;
using COM.Model;
using COM.XmlOperate;
using System.Windows.Controls;
using System.Configuration;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace COM.T2
{
    /// <summary>
    /// Static gateway to the backend message bus. Every request sets SystemNo to 2, releases its
    /// message in finally, and logs failures instead of throwing them to the caller.
    /// </summary>
    public class T2Operate
    {
        /// <summary>
        /// Runs only after a successful login. It copies the login answer row into GlobalData and
        /// then records the operator. Each column read here must exist in the row, or the cast or
        /// indexer throws into CheckLogin's catch.
        /// </summary>
        private static void SaveAccountInfo(string account, string pwd, DataRow row)
        {
            // UserId is read by almost every later request in this class as the user_id value. A
            // login answer without this column stops the copy here, and none of the later fields
            // are set.
            GlobalData.UserId = row["user_id"].ToString();
            // holderName receives the same id string as UserId, not a name.
            GlobalData.holderName = GlobalData.UserId;
            GlobalData.RootUserId = row["root_user_id"].ToString();
            // SecretPwd comes from the server's login_pwd column, not from the pwd argument. The
            // typed password only reaches the operator list below.
            GlobalData.SecretPwd = row["login_pwd"].ToString();
            // Session is later sent by GetMenuList as session_id, and Token is sent by
            // LoginUserHeartBeat. Both stay valid only for this login.
            GlobalData.Session = row["session_id"].ToString();
            GlobalData.Token = row["user_token"].ToString();
            GlobalData.MiddleMan = row["middle_man"].ToString();
            // UcfContext gets the account as typed by the user, while GlobalData.Account takes the
            // server's spelling from the row.
            UcfContext.SetUser(account);
            GlobalData.Account = row["account"].ToString();
            GlobalData.UserFullName = row["part_full_name"].ToString();
            // market_codes holds a nested packed table, not text. A missing or non-binary value
            // makes this cast throw.
            DataTable tb = GetDtFromByteArray((byte[])row["market_codes"]);
            // GetDtFromByteArray returns null for an empty packet. In that case the loop is
            // skipped and MarketId is not touched.
            if (tb != null)
            {
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    // The first row with market type "0" whose trade model code contains "10"
                    // wins. Contains also matches codes such as "110" or "102". If no row matches,
                    // MarketId keeps whatever value it had before.
                    if (tb.Rows[j]["market_type"].ToString() == "0" && tb.Rows[j]["trade_model_code"].ToString().Contains("10"))
                    {
                        // MarketId is later sent by GetNoticeInfoList as one of its request
                        // values.
                        GlobalData.MarketId = tb.Rows[j]["market_id"].ToString();
                        break;
                    }
                }
            }
            // The token is derived from the account, e.g. "abc" becomes "abcpcClient". Name is not
            // set here, so a newly added operator has a null Name.
            GetLoginList(new Operator()
            {
                Account = GlobalData.Account,
                Password = pwd,
                Token = GlobalData.Account + "pcClient",
                DisplayName = GlobalData.Account + "【" + GlobalData.UserFullName + "】"
            });
        }

        /// <summary>
        /// Upserts into OperatorList by exact Account match. An existing entry only gets Password
        /// and Token refreshed. Its DisplayName and Name stay as they were, and duplicates are
        /// never added.
        /// </summary>
        private static void GetLoginList(Operator op)
        {
            // flag is 0 until an entry with the same Account is found, then 1. It decides between
            // refreshing an entry and appending a new one.
            int flag = 0;
            // The == comparison is ordinal and case-sensitive, so "abc" and "ABC" end up as two
            // separate entries.
            for (int i = 0; i <= GlobalData.OperatorList.Count - 1; i++)
            {
                if (GlobalData.OperatorList[i].Account == op.Account)
                {
                    GlobalData.OperatorList[i].Password = op.Password;
                    GlobalData.OperatorList[i].Token = op.Token;
                    flag = 1;
                    break;
                }
            }
            // Only reached with flag 0, so each Account appears at most once, provided the list is
            // only filled through this method.
            if (flag == 0)
            {
                // A fresh Operator is built from op's fields instead of adding op itself.
                GlobalData.OperatorList.Add(new Operator()
                {
                    Account = op.Account,
                    Name = op.Name,
                    Password = op.Password,
                    Token = op.Token,
                    DisplayName = op.DisplayName
                });
            }
        }

        /// <summary>
        /// Posts an empty form to the given URL and pulls the first dotted quad out of a
        /// GB2312-decoded page. Any error, including a bad URL, returns "" so the caller moves on
        /// to the next URL.
        /// </summary>
        public static string GetServerNetIP(string urlstr)
        {
            try
            {
                // new Uri throws on a malformed string. That exception lands in the catch below
                // and yields "".
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(new Uri(urlstr));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = 0;
                request.CookieContainer = new CookieContainer();
                // ContentLength is 0, so nothing is written. Opening (and closing) the request stream
                // only satisfies the POST protocol before GetResponse.
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(new byte[0], 0, 0);
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; QQWubi 133; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; CIBA; InfoPath.2)";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding("GB2312")))
                {
                    // The whole body is read into memory before the address is searched for.
                    string result = sr.ReadToEnd();
                    sr.Close();
                    request.Abort();
                    response.Close();
                    return Regex.Match(result, @"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}").ToString();
                }
            }
            catch (Exception ex)
            {
                // Timeouts, HTTP error statuses and decoding failures are all treated the same way
                // as "no address found".
                return "";
            }
        }

        /// <summary>
        /// Sets GlobalData.ClientIP, either from the first URL that returns a valid IPv4 text or to
        /// 1.1.1.1. Each URL is a blocking HTTP call, so the total wait grows with the number of
        /// entries that fail.
        /// </summary>
        public static void GetMacAndIP()
        {
            try
            {
                // ChaIP is a semicolon-separated list of lookup URLs tried in order. Empty
                // entries, e.g. from a trailing ';', are skipped.
                string chkUrl = ConfigurationManager.AppSettings["ChaIP"];
                // A missing key gives null, and an empty value gives "". Both skip every network
                // call.
                if (chkUrl == null || chkUrl == "")
                {
                    GlobalData.ClientIP = "1.1.1.1"; return;
                }
                // Split keeps empty pieces. For example, "a;;b;" gives "a", "", "b", "", and the
                // loop below skips the two empty ones.
                string[] chkUrlAry = chkUrl.Split(';');
                string ip = "";
                bool iptest = false;
                foreach (var s in chkUrlAry)
                {
                    if (s != "")
                    {
                        ip = GetServerNetIP(s);
                        if (ip != "")
                        {
                            iptest = Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
                            // The loop stops at the first valid address, so later URLs are tried
                            // only after an earlier one fails or returns an invalid value.
                            if (iptest) break;
                        }
                    }
                }                
                // After the loop, ip holds the last non-empty reply. If that reply failed
                // validation, iptest is false and the placeholder is used instead.
                if (ip != "" & iptest)
                {
                    // Only reached when the last reply checked passed validation.
                    GlobalData.ClientIP = ip;
                }
                else
                {
                    GlobalData.ClientIP = "1.1.1.1";
                }
            }
            catch (Exception ex)
            {
                // On an exception ClientIP is left unchanged, not reset to the placeholder.
                UcfContext.LogException(ex);
            }
        }

        /// <summary>
        /// 检验是否登录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="pwd"></param>
        /// <param name="checkCode"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool CheckLogin(string account, string pwd, string checkCode, string token, out string result)
        {
            // Returns true only when the server row has is_success "1" and no error_msg. result
            // always carries a user-facing message, either the server's text, a configured string
            // or an exception dump.
            bool bRet = false;
            // funcID is reused in the final log line, so that line names the login function on
            // every path.
            int funcID = T2FunctionID.Login;
            // When not connected, no message is obtained and result is set from
            // EirtConfig.T2Disconnect.
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                DataTable tb = null;
                try
                {
                    // Everything from here on runs in the try, so a failure in GetT2Esbmsg still
                    // reaches the catch blocks and the finally.
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    // GetT2Para supplies the parameter names. The value list below is matched to
                    // them purely by position.
                    List<string> keys = T2FuncPara.GetT2Para(funcID);
                    // The value order must match the key order returned by GetT2Para for the login
                    // function. The values are account, password, IP, "0", client type, "7", check
                    // code and token.
                    List<object> _listValue = new List<object>() { account.TrimEnd(), pwd, GlobalData.ClientIP, "0", "pcClient", "7", checkCode, token };
                    // Same list as the request, but with the password replaced by '*' so the log
                    // never contains it.
                    List<object> logValue = new List<object>() { account.TrimEnd(), '*', GlobalData.ClientIP, "0", "pcClient", "7", checkCode, token };
                    // Only the masked list goes to the log. _listValue, which holds the real
                    // password, is what gets sent.
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(funcID, "Login", keys, logValue));
                    // Blocks for up to 10000 ms.
                    tb = UcfContext.T2.GetDataTable(esbMsg, keys, _listValue, null, 10000);
                    // A null table and a table with no rows both count as "no answer" and give the
                    // configured T2ReturnNull text.
                    if (tb == null || tb.Rows.Count == 0)
                    {
                        result = EirtConfig.T2ReturnNull;
                    }
                    else
                    {
                        // Only the first row is read. Any further rows in the answer are ignored.
                        DataRow row = tb.Rows[0];
                        // A non-empty error_msg takes precedence over is_success. The column may
                        // be absent, hence the Contains check.
                        if (row.Table.Columns.Contains("error_msg") && row["error_msg"].ToString() != string.Empty)//登录失败
                        {
                            // result takes the server's text word for word, and bRet stays false.
                            result = row["error_msg"].ToString();
                        }
                        else if (row["is_success"].ToString().Equals("1"))
                        {
                            // bRet is set before SaveAccountInfo runs. If SaveAccountInfo throws,
                            // the catch replaces result with the exception text, but the method
                            // still returns true.
                            bRet = true;
                            // The success text is looked up in the XML text resources by node path
                            // and key.
                            result = XMLForTxtHelper.GetMainContent("MainDisplay/LoginWnd/Display", "LoginSuccess"); //"登陆成功";
                            // Session state is saved only on success. Failed logins leave the
                            // previous GlobalData values as they were.
                            SaveAccountInfo(account, pwd, row);
                        }
                        else
                        {
                            // Reached when error_msg is absent or empty and is_success is anything
                            // other than "1", including an empty value.
                            result = XMLForTxtHelper.GetMainContent("MainDisplay/LoginWnd/Display", "LoginFail");// "登陆失败";
                        }
                    }
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                    // ErrorInfo is the bus-level error text and is shown to the user as the
                    // result.
                    result = t2ex.ErrorInfo;
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                    // result gets the full ToString, including the stack trace.
                    result = ex.ToString();
                }
                finally
                {
                    // esbMsg is still null here if GetT2Esbmsg threw.
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            else
            {
                // No log of the request is written on this path, only the summary line below.
                result = EirtConfig.T2Disconnect;
            }
            // Logged on every path, including the disconnected case.
            UcfContext.LogInfo(string.Format("{0}---{1}---{2}---{3}", funcID, bRet, GlobalData.ClientIP, result));
            // The return value is the only success signal. result is set on every path, even on
            // failure.
            return bRet;
        }

        /// <summary>
        /// 查询是否绑定银行卡
        /// </summary>
        public static bool GetBindBankFlag(OnReceivedDataTableDelegate callback)
        {
            // true here means the request was handed to AsyncGetDataTable without an exception.
            // Whether a card is bound arrives later through callback.
            bool bRet = true;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    // The function number and its single key are written inline here instead of
                    // coming from T2FunctionID and T2FuncPara.
                    int func = 306040;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    List<string> keys = new List<string>() { "user_id" };
                    List<object> listValue = new List<object>() { GlobalData.UserId };
                    // Unlike most methods in this class, no request log line is written before
                    // sending.
                    UcfContext.T2.AsyncGetDataTable(esbMsg, callback, keys, listValue);
                }
                catch (T2Exception t2ex)
                {
                    // Any exception while building or queuing the request turns the result into
                    // false.
                    bRet = false;
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    bRet = false;
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            else
            {
                // Disconnected means the callback will never be invoked for this call.
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 获得操作员列表
        /// </summary>
        /// <returns></returns>
        public static bool GetOperatorList()
        {
            // bRet becomes true only when at least one account row came back.
            bool bRet = false;
            int funcID = T2FunctionID.QueryOperatorList;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                DataTable tb = null;
                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    List<string> keys = T2FuncPara.GetT2Para(funcID);
                    // The two values are matched by position to the names from GetT2Para for this
                    // function.
                    List<object> _listValue = new List<object>() { GlobalData.UserId, "7" };
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(funcID, "GetOperatorList", keys, _listValue));
                    tb = UcfContext.T2.GetDataTable(esbMsg, keys, _listValue, null, 10000);
                    // A null or empty answer leaves LstTradeAccout as it was, so the previous list
                    // stays visible.
                    if (tb != null && tb.Rows.Count > 0)
                    {
                        // The list is cleared before the rows are read. If a row lacks one of the
                        // five columns, the indexer throws mid-loop, which leaves a partial list
                        // and bRet false.
                        GlobalData.LstTradeAccout.Clear();
                        foreach (DataRow row in tb.Rows)
                        {
                            TradeAccountModel model = new TradeAccountModel()
                            {
                                UserID = row["user_id"].ToString(),
                                TradeAccount = row["trade_account"].ToString(),
                                Prop = row["account_property"].ToString(),
                                MarketID = row["market_id"].ToString(),
                                SettlementAccount = row["settlement_account"].ToString()
                            };
                            // One model is appended per answer row, in the server's order.
                            GlobalData.LstTradeAccout.Add(model);
                        }
                        // Set only after every row was copied without an exception.
                        bRet = true;
                    }
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            // This line is written on every path, including when disconnected, with bRet false.
            UcfContext.LogInfo(string.Format("{0}---{1}", funcID, bRet));
            return bRet;
        }

        /// <summary>
        /// 客户端关闭退出
        /// </summary>
        public static bool ExitClient()
        {
            // true means the logout request was queued. Because the callback is null, the server's
            // answer is never inspected.
            bool bRet = true;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    int func = T2FunctionID.Exit;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    List<string> keys = T2FuncPara.GetT2Para(func);
                    // The order is account, client IP, "7", user id. It must match GetT2Para for
                    // the exit function.
                    List<object> listValue = new List<object>() { GlobalData.Account, GlobalData.ClientIP, "7", GlobalData.UserId };
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "ExitClient", keys, listValue));
                    // The request is sent without waiting, so a caller that closes the application
                    // right after may exit before the answer arrives.
                    UcfContext.T2.AsyncGetDataTable(esbMsg, null, keys, listValue);
                }
                catch (T2Exception t2ex)
                {
                    bRet = false;
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    bRet = false;
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            else
            {
                // When disconnected, no logout request is attempted and false is returned.
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 获取菜单
        /// </summary>
        /// <returns></returns>
        public static DataTable GetMenuList()
        {
            // Stays null when disconnected or when sending fails, so callers must check for null
            // before reading rows.
            DataTable tb = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    int func = 306192;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    // The menu is requested by the session id saved at login, not by user id.
                    List<string> keys = new List<string>() { "session_id" };
                    List<object> listValue = new List<object>() { GlobalData.Session };
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "GetMenuList", keys, listValue));
                    // The 20000 ms timeout is twice the 10000 ms used by the other synchronous
                    // calls in this class.
                    tb = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 20000);
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return tb;
        }

        /// <summary>
        /// 点击公司公告将该消息设置为已阅读
        /// </summary>
        /// <param name="notices">公告的code</param>       
        public static bool SetReadNotic(string notices)
        {
            // true means the call finished without an exception. The answer table is discarded, so
            // server-side rejection is not detected.
            bool bRet = true;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    int func = 313939;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    // notices is sent as a single string value. Any list of codes must already be
                    // joined by the caller.
                    List<string> keys = new List<string>() { "user_id", "notices" };
                    List<object> listValue = new List<object>() { GlobalData.UserId, notices };
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "ReadNotice", keys, listValue));
                    // Synchronous, so the caller waits up to 10000 ms.
                    UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);
                }
                catch (T2Exception t2ex)
                {
                    bRet = false;
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    bRet = false;
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 获取带日期条件的公告列表
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="noticeType"></param>
        /// <param name="callback"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public static bool GetNoticeInfoList(string startDate, string endDate, string noticeType, HSUCF.Communication.OnReceivedDataTableDelegate callback, int pageSize, int pageNo)
        {
            // bRet turns true only after AsyncGetDataTable returns. The notices themselves arrive
            // through callback.
            bool bRet = false;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    // The parameter names come from GetT2Para and must line up with the seven
                    // values below.
                    int funcID = T2FunctionID.GetNoticeInfoList;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    List<string> keys = T2FuncPara.GetT2Para(funcID);
                    // The user id is sent with a trailing comma, e.g. "123" becomes "123,".
                    List<object> listValue = new List<object>() { startDate, endDate, GlobalData.UserId + ",", GlobalData.MarketId, noticeType, pageSize, pageNo };
                    UcfContext.T2.AsyncGetDataTable(esbMsg, callback, keys, listValue);
                    bRet = true;
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }

            return bRet;
        }

        /// <summary>
        /// 按阅读状态获取公告列表
        /// </summary>
        /// <param name="noticeType"></param>
        /// <param name="callback"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public static bool GetNoticeList(string noticeType, HSUCF.Communication.OnReceivedDataTableDelegate callback, int pageSize, int pageNo, string readStatus)
        {
            bool bRet = false;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    int funcID = 313940;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    // The keys are written inline and paired with the values by index. create_date
                    // takes GlobalData.GMTDate rather than any argument.
                    List<string> keys = new List<string>() { "user_id", "read_status", "create_date" };
                    List<object> listValue = new List<object>() { GlobalData.UserId, readStatus, GlobalData.GMTDate };
                    UcfContext.T2.AsyncGetDataTable(esbMsg, callback, keys, listValue);
                    // As in the other async methods, true only means queued.
                    bRet = true;
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }

            return bRet;
        }

        /// <summary>
        /// 根据code获取公告详情
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static DataTable GetNoticeDetail(string code)
        {
            // Without a logged-in user id, null is returned before any connection check or
            // request.
            if (string.IsNullOrEmpty(GlobalData.UserId))//未登录
            {
                return null;
            }

            DataTable dataResultTable = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                int func = T2FunctionID.GetNoticeInfoByCode;
                // keys and listValue are built outside the try, so an exception from GetT2Para
                // propagates to the caller.
                List<string> keys = T2FuncPara.GetT2Para(func);
                List<object> listValue = new List<object>() { code };
                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    DataTable dt = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);
                    // The return inside try still runs the finally, so the message is released on
                    // this path too.
                    if (dt == null || dt.Rows.Count < 1)
                    {
                        return null;
                    }
                    // Only a table with at least one row is returned. Errors and empty answers
                    // both give null.
                    dataResultTable = dt;
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return dataResultTable;
        }

        /// <summary>
        /// 根据code查询详情
        /// </summary>
        /// <param name="code"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public static bool GetNoticeInfoListByCode(string code, HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            bool bRet = false;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                try
                {
                    // Same function and parameters as GetNoticeDetail, but the answer goes to
                    // callback and there is no logged-in check.
                    int funcID = T2FunctionID.GetNoticeInfoByCode;
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    List<string> keys = T2FuncPara.GetT2Para(funcID);
                    List<object> listValue = new List<object>() { code };
                    UcfContext.T2.AsyncGetDataTable(esbMsg, callback, keys, listValue);
                    bRet = true;
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }

            return bRet;
        }

        /// <summary>
        /// 登录用户心跳接口
        /// </summary>
        public static bool LoginUserHeartBeat()
        {
            // Every path assigns bRet. false is returned only when the server answers with a row
            // whose result column is present and differs from "1".
            bool bRet;
            int funcID = T2FunctionID.HeartBeat;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                // Built outside the try, so a failure in GetT2Para is not caught here.
                List<string> keys = T2FuncPara.GetT2Para(funcID);
                List<object> listValue = new List<object>() { GlobalData.UserId, GlobalData.Token };
                DataTable dtResult = null;
                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(funcID);
                    esbMsg.SystemNo = 2;
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(funcID, "LoginUserHeartBeat", keys, listValue));
                    //同步发送
                    dtResult = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 5000);
                    // A null table makes this line throw, and that is caught below as "alive".
                    if (dtResult.Rows.Count > 0 && dtResult.Columns.Contains("result") && dtResult.Rows[0]["result"].ToString() == "1")
                    {
                        // Example: a first row with result "1" gives true.
                        bRet = true;
                    }
                    else
                    {
                        // Example: result "0", no rows, or a missing result column all give false.
                        // This is the only way to report a lost login.
                        bRet = false;
                    }
                }
                catch (T2Exception t2ex)
                {
                    // Bus errors count as alive, so a failing transport does not end the session.
                    bRet = true;
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    bRet = true;
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            else
            {
                // A disconnected bus also reports alive, for the same reason.
                bRet = true;
            }
            // Logged on every path, so each heartbeat leaves a line with its outcome.
            UcfContext.LogInfo(string.Format("{0}--{1}", funcID, bRet));
            return bRet;
        }

        /// <summary>
        /// 获取市场信息
        /// </summary>
        public static DataTable GetMarketInfo(HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            // Returns null when disconnected or on error. Otherwise the synchronous answer is
            // returned, which may have no rows.
            DataTable dataTable = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                int func = T2FunctionID.GetMarketInfo;
                List<string> keys = T2FuncPara.GetT2Para(func);
                // A single empty string is sent as the only parameter value.
                List<object> listValue = new List<object>() { "" };
                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    // Synchronous despite the callback argument. The table is returned directly.
                    dataTable = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        /// <param name="pageCount"></param>
        /// <param name="pageSize"></param>
        /// <param name="curPage"></param>
        /// <returns></returns>
        public static DataTable GetNotice(int pageCount, int pageSize, int curPage, ref int totalAmount)
        {

            // Without a user id, null is returned and totalAmount keeps the caller's value.
            if (string.IsNullOrEmpty(GlobalData.UserId))//未登录
            {
                return null;
            }

            DataTable dataResultTable = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;

                int func = T2FunctionID.GetNotice;
                List<string> keys = T2FuncPara.GetT2Para(func);
                // pageCount, pageSize and curPage are sent by position after the user id, in the
                // order GetT2Para defines.
                List<object> listValue = new List<object>() { GlobalData.UserId, pageCount, pageSize, curPage };
                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    UcfContext.LogInfo("GetNotice Begin");
                    DataTable dt = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);
                    UcfContext.LogInfo("GetNotice END");
                    if (dt == null || dt.Rows.Count < 1)
                    {
                        return null;
                    }
                    // totalAmount is set before the items checks below, so a caller can receive a
                    // total even when the method returns null. A DBNull total_item throws, is
                    // logged, and leaves totalAmount unchanged.
                    totalAmount = System.Convert.ToInt32(dt.Rows[0]["total_item"]);
                    // items holds a nested packed table inside the first row, like market_codes at
                    // login.
                    object obj = dt.Rows[0]["items"];
                    // An empty or DBNull items value returns null before the byte cast, which
                    // would otherwise throw.
                    if (string.IsNullOrEmpty(obj.ToString()))
                    {
                        return null;
                    }
                    byte[] itembytes = (byte[])obj;
                    if (itembytes == null)
                    {
                        return null;
                    }
                    // The nested packet is unpacked directly here rather than through
                    // GetDtFromByteArray, with the same empty check.
                    IT2UnPacker it2u = new T2UnPacker(itembytes);
                    if (it2u == null || it2u.IsEmpty)
                    {
                        return null;
                    }
                    // The unpacked items become the result. The outer row is used only for the
                    // total.
                    dataResultTable = it2u.ToDataTable();
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return dataResultTable;
        }

        /// <summary>
        /// Asynchronous form of GetNotice. It returns true once the request is queued, and the
        /// paging is done by the caller's callback.
        /// </summary>
        public static bool AsyncGetNotic(int pageCount, int pageSize, int curPage, OnReceivedDataTableDelegate Callback)
        {
            bool bRet = false;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;

                // Same function and parameter order as GetNotice, but there is no logged-in check,
                // so an empty UserId is sent as is.
                int func = T2FunctionID.GetNotice;
                List<string> keys = T2FuncPara.GetT2Para(func);
                List<object> listValue = new List<object>() { GlobalData.UserId, pageCount, pageSize, curPage };

                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "AsyncGetNotic", keys, listValue));
                    UcfContext.T2.AsyncGetDataTable(esbMsg, Callback, keys, listValue);
                    // The callback receives the outer table and must unpack items itself.
                    bRet = true;
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Unpacks a nested packed table. Returns null for an empty packet.
        /// </summary>
        public static DataTable GetDtFromByteArray(byte[] msg)
        {
            // The packet is unpacked in place. The result is a fresh table built by ToDataTable.
            IT2UnPacker it2u = new T2UnPacker(msg);
            if (it2u == null || it2u.IsEmpty)
            {
                return null;
            }
            return it2u.ToDataTable();
        }

        /// <summary>
        /// 查询商户角色列表(appType:0微信1网页2客户端,可不传  逻辑不判断此字段只是做日志)
        /// </summary>
        public static DataTable GetBizRoleList(string userid)
        {
            DataTable resultTable = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                int func = T2FunctionID.GetBizRole;
                List<string> keys = T2FuncPara.GetT2Para(func);
                // The second value is always "0".
                List<object> listValue = new List<object>() { userid, "0" };

                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "GetBizRoleList", keys, listValue));
                    // The raw table is returned. This method reads no columns and changes no
                    // shared state.
                    resultTable = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            return resultTable;
        }

        #region 判断是否为交易员
        /// <summary>
        /// 判断是否为交易员
        /// </summary>
        /// <returns></returns>
        public static DataTable GetIsOperator()
        {
            DataTable resultTable = null;
            if (UcfContext.T2.Connected)
            {
                IT2ESBMessage esbMsg = null;
                // The function number and key are written inline here, as in GetBindBankFlag.
                int func = 305897;
                List<string> keys = new List<string>() { "user_id" };
                List<object> listValue = new List<object>() { GlobalData.UserId };

                try
                {
                    esbMsg = UcfContext.T2.GetT2Esbmsg(func);
                    esbMsg.SystemNo = 2;
                    UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(func, "GetIsOperator", keys, listValue));
                    resultTable = UcfContext.T2.GetDataTable(esbMsg, keys, listValue, null, 10000);

                    // Only the first row is read. Each column is optional, and a missing one
                    // leaves the matching GlobalData field as it was.
                    if (resultTable != null && resultTable.Rows.Count > 0)
                    {
                        DataRow row = resultTable.Rows[0];
                        if (resultTable.Columns.Contains("cellPhone"))
                        {
                            GlobalData.cellPhone = row["cellPhone"].ToString();
                        }
                        if (resultTable.Columns.Contains("personAddr"))
                        {
                            GlobalData.personAddr = row["personAddr"].ToString();
                        }
                    }
                }
                catch (T2Exception t2ex)
                {
                    UcfContext.LogError(t2ex.ToString());
                }
                catch (Exception ex)
                {
                    UcfContext.LogError(ex.ToString());
                }
                finally
                {
                    UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
                }
            }
            // The table is returned whether or not the two columns were found, so callers can read
            // other fields from it.
            return resultTable;
        }
        #endregion

        /// <summary>
        /// 向t2发送异步数据包
        /// </summary>
        /// <param name="funcID">
        /// 功能号
        /// </param>
        /// <param name="userFor">
        /// 执行的业务描述txt,写日志用哦
        /// </param>
        /// <param name="keys">
        /// 可不传, null就为不传, 写日志会跟进参数和数据
        /// </param>
        /// <param name="values">
        /// 可不传, null就为不传
        /// </param>
        /// <param name="callBack">
        /// 回调. null是可以传的
        /// </param>
        /// <param name="t2ex">
        /// 当前错误信息 会有 ErrorInfo ErrorNo AppErrorId属性
        /// </param>
        /// <param name="logValues">
        /// 传入值时 逻辑优先用这个来写日志,keys的个数为values的二倍
        /// 奇数位为参数,偶数位为对应参数的值
        /// </param>
        public static void AsyncSendT2(int funcID, string userFor, List<string> keys, List<object> values, OnReceivedDataTableDelegate callBack, ref T2Exception t2ex, IList<object> logValues = null)
        {
            // t2ex is written only on failure. Callers pass null and treat a non-null value
            // afterwards as failure, as GetAgreement and ResetPwd do.
            IT2ESBMessage esbMsg = null;
            try
            {
                // The four -1 arguments are passed through to GetT2Esbmsg as given.
                esbMsg = UcfContext.T2.GetT2Esbmsg(funcID, -1, -1, -1, -1);
                esbMsg.SystemNo = 2;
                string logStr;
                // logValues wins over values for the log, which lets callers mask secrets without
                // changing what is sent.
                if (logValues != null)
                {
                    logStr = TradeHelper.GetTradeInfoStr(funcID, userFor, keys, logValues);
                }
                else
                {
                    logStr = TradeHelper.GetTradeInfoStr(funcID, userFor, keys, values);
                }
                UcfContext.LogInfo(logStr);
                // keys and values are sent as given. A null callback means the answer is not
                // handled by anyone.
                UcfContext.T2.AsyncGetDataTable(esbMsg, callBack, keys, values);
            }
            catch (T2Exception ex)
            {
                // The caught exception is handed back as is, with its ErrorInfo and error numbers.
                t2ex = ex;
                UcfContext.LogError("T2funcID=" + funcID + ex);
            }
            catch (Exception ex)
            {
                // Non-bus exceptions are wrapped in a new T2Exception that carries only the
                // message text, so the caller sees one exception type.
                t2ex = new T2Exception(ex.Message);
                UcfContext.LogError("funcID=" + funcID + ex);
            }
            finally
            {
                UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
            }
        }

        /// <summary>
        /// 向t2发送同步数据包  默认超时时间为10秒.该方法会阻塞UI线程,请谨慎使用.不适用于批量操作.
        /// </summary>
        /// <param name="funcID">
        /// 功能号
        /// </param>
        /// <param name="userFor">
        /// 执行的业务描述txt,写日志用哦
        /// </param>
        /// <param name="keys">
        /// 可不传, null就为不传, 写日志会跟进参数和数据
        /// </param>
        /// <param name="values">
        /// 可不传, null就为不传
        /// </param>
        /// <param name="t2ex">
        /// 当前错误信息 会有 ErrorInfo ErrorNo AppErrorId属性
        /// </param>
        /// <param name="logValues">
        /// 传入值时 逻辑优先用这个来写日志,keys的个数为values的二倍
        /// 奇数位为参数,偶数位为对应参数的值
        /// </param>
        public static DataTable SyncSendT2(int funcID, string userFor, List<string> keys, List<object> values, ref T2Exception t2ex, ref string errorInfo, IList<object> logValues = null, int timeout = 10000)
        {
            // The result stays null on any failure. t2ex and errorInfo are set only for a
            // T2Exception, so after other exceptions both keep their incoming values.
            IT2ESBMessage esbMsg = null;
            DataTable result = null;
            try
            {
                esbMsg = UcfContext.T2.GetT2Esbmsg(funcID, -1, -1, -1, -1);
                esbMsg.SystemNo = 2;
                string logStr;
                if (logValues != null)
                {
                    logStr = TradeHelper.GetTradeInfoStr(funcID, userFor, keys, logValues);
                }
                else
                {
                    logStr = TradeHelper.GetTradeInfoStr(funcID, userFor, keys, values);
                }
                UcfContext.LogInfo(logStr);
                // The timeout defaults to 10000 ms, and callers can pass their own value.
                result = UcfContext.T2.GetDataTable(esbMsg, keys, values, null, timeout);
            }
            catch (T2Exception ex)
            {
                t2ex = ex;
                // esbMsg is still null if GetT2Esbmsg itself threw; the exception's text is used then.
                errorInfo = esbMsg == null ? ex.ErrorInfo : GetErrorInfo(esbMsg);
                UcfContext.LogError(ex.ToString());
            }
            catch (Exception ex)
            {
                // A non-bus exception is only logged. The caller can tell it from an empty answer
                // only by the null result.
                UcfContext.LogError(ex.ToString());
            }
            finally
            {
                UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
            }
            return result;
        }

        /// <summary>
        /// 如果服务器返回的ErrorInfo数据格式符合规范会返回['编号']信息
        /// 否则返回原始errorinfo信息
        /// </summary>
        public static string GetErrorInfo(IT2ESBMessage esbmsg)
        {
            // Stays empty when no unpacker can be made from the message body.
            string errorInfo = string.Empty;
            IT2UnPacker unpack = UcfContext.T2.GetT2UnPacker(esbmsg.MsgBody);
            if (unpack != null)
            {
                // A null error_info would throw here, since Split is called on it directly.
                string realErrorInfo = unpack.GetStr("error_info");
                // Example: "[E1][123]text" splits into "[E1", "[123" and "text". Three parts count
                // as the standard form, and parts[1] without its first character gives "123".
                string[] parts = realErrorInfo.Split(']');
                if (parts.Length >= 3) //标准格式
                {
                    errorInfo = parts[1].Substring(1);
                }
                else
                {
                    // Fewer than three parts, e.g. "plain message", returns the text unchanged.
                    errorInfo = realErrorInfo;//原始信息
                }
            }
            // Runs outside the null check, so a null unpacker is also passed to release.
            UcfContext.T2.ReleaseT2UnPacker(unpack);
            return errorInfo;
        }

        /// <summary>
        /// Builds a flat object in which every value is written as a JSON string via
        /// Convert.ToString. E.g. the char '3' becomes "3", and a null becomes "".
        /// </summary>
        public static string GetJsonObject(List<string> keys, List<object> values)
        {
            // Keys and values pair up by index, so unequal lengths are rejected.
            if (keys.Count != values.Count)
            {
                // Thrown before any output is built, so there is never a partial JSON string. Null
                // lists throw at the Count access instead.
                throw new ArgumentException("长度有问题");
            }
            var res = new StringBuilder();
            res.Append('{');
            for (int i = 0; i < keys.Count; i++)
            {
                // Example: keys ["a","b"] and values ["x", 5] give {"a":"x","b":"5"}. The comma is
                // added only before the second and later pairs.
                res.Append(string.Format("{0}\"{1}\":\"{2}\"", i == 0 ? "" : ",", EscapeJsonString(keys[i]), EscapeJsonString(Convert.ToString(values[i]))));
            }
            res.Append('}');
            return res.ToString();
        }

        /// <summary>
        /// Null and empty both give "". Quote, backslash and the named control characters get short
        /// escapes.
        /// </summary>
        private static string EscapeJsonString(string s)
        {
            // Empty input returns itself, and null returns "", so callers always get a non-null
            // string.
            if (string.IsNullOrEmpty(s))
            {
                return s ?? string.Empty;
            }
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ' || c == '\u2028' || c == '\u2029')
                        {
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            // All other characters, including non-ASCII ones, are copied
                            // unchanged.
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        #region 注册
        /// <summary>
        /// 获取注册协议
        /// </summary>
        public static bool GetAgreement(HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            if (UcfContext.T2.Connected)
            {
                // Must start as null, because AsyncSendT2 assigns it only on failure.
                HSUCF.Communication.T2Exception t2Ex = null;
                // A single key "1" with value 1 is the whole request body.
                T2Operate.AsyncSendT2(306156, "获取注册协议", new List<string>() { "1" }, new List<object>() { 1 }, callback, ref t2Ex);
                // true means the request was queued. The agreement text arrives through callback.
                return t2Ex == null;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 公司注册
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="partFullName">机构全称</param>
        /// <param name="pwd">密码</param>
        /// <param name="certType">证件类型</param>
        /// <param name="certNo">证件号</param>
        /// <param name="perZipcode">邮政编码</param>
        /// <param name="cellPhone">手机号</param>
        /// <param name="perEmail">邮件</param>
        /// <param name="regChkCode">验证码</param>
        /// <returns></returns>
        public static bool RegistorSys(string account, string partFullName, string pwd,
            string certType, string certNo, string perZipcode, string cellPhone,
            string perEmail, string regChkCode, HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            // There are fourteen keys and fourteen values. They must stay the same length, or
            // GetJsonObject throws an ArgumentException, which is caught below and turns the
            // result into false.
            List<string> keys = new List<string>() {"formCode","status",
            "bizType","exchangeId","account","partFullName","password",
            "certType","certNo","perZipcode","cellPhone","perEmail",
            "regChkCode","partCategories1"
            };
            // The values are paired with keys by index. Every value is turned into a JSON string,
            // so non-string entries end up quoted too.
            List<object> values = new List<object>() {"BASIC_MCHT_USER_FORM",
            '3',"userReg","0",account, partFullName,pwd,certType,certNo,
            perZipcode,cellPhone,perEmail,regChkCode,"mchtType02"};

            IT2ESBMessage esbMsg = null;
            bool bRet = true;
            try
            {
                // There is no Connected check here, so a disconnected bus shows up as an exception
                // caught below.
                esbMsg = UcfContext.T2.GetT2Esbmsg(306118, -1, -1, -1, -1);
                esbMsg.SystemNo = 2;
                // A copy, so masking does not alter what is sent. Index 6 is "password" in keys.
                // Reordering the lists requires moving this index too.
                List<object> logValues = new List<object>(values);
                logValues[6] = "*";
                UcfContext.LogInfo(TradeHelper.GetTradeInfoStr(306118, "会员注册", keys, logValues));
                // The whole form is sent as one JSON text under the single key jsonObject.
                List<string> keys2 = new List<string>() { "jsonObject" };
                List<object> values2 = new List<object>() { GetJsonObject(keys, values) };
                UcfContext.T2.AsyncGetDataTable(esbMsg, callback, keys2, values2);
                // The return inside try still runs the finally, so the message is released after
                // queuing.
                return bRet;
            }
            catch (T2Exception t2ex)
            {
                bRet = false;
                UcfContext.LogError(t2ex.ToString());
            }
            catch (Exception ex)
            {
                bRet = false;
                UcfContext.LogError(ex.ToString());
            }
            finally
            {
                UcfContext.T2.ReleaseT2Esbmsg(esbMsg);
            }
            // Reached only after an exception, when bRet has been set to false.
            return bRet;
        }


        /// <summary>
        /// 重置密码
        /// </summary>
        public static bool ResetPwd(string account, string checkCode, HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            // There is no Connected check. A send failure is reported through t2ex by AsyncSendT2.
            List<string> keys = new List<string>() { "pwd_type", "auth_code", "user_account" };
            List<object> listValue = new List<object>() { "password", checkCode, account };
            T2Exception t2ex = null;
            // t2ex is passed in as null, so any non-null value afterwards means the send failed.
            AsyncSendT2(314309, "重置密码", keys, listValue, callback, ref t2ex);
            if (t2ex != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取忘记登录密码验证吗
        /// </summary>
        public static bool GetForgetPWDCheckcode(string account, string cellPhone, HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            if (UcfContext.T2.Connected)
            {
                // The same function as GetRegistorCheckCode, but with a different parameter set
                // and type "forgetLoginPwd".
                List<string> keysList = new List<string>() { "send_type", "account", "cellPhone", "type" };
                List<object> valuesList = new List<object>() { "sms", account, cellPhone, "forgetLoginPwd" };
                T2Exception t2ex = null;
                // true means the check-code request was queued. Whether a message was sent is
                // reported through callback.
                T2Operate.AsyncSendT2(314308, "获取验证码", keysList, valuesList, callback, ref t2ex);
                return t2ex == null;
            }
            return false;
        }

      


        /// <summary>
        ///  获取验证码
        /// </summary>
        public static bool GetRegistorCheckCode(string phoneNo, HSUCF.Communication.OnReceivedDataTableDelegate callback)
        {
            if (UcfContext.T2.Connected)
            {
                // The type is reg_mobile and the code goes by sms to phoneNo.
                List<string> keysList = new List<string>() { "type", "send_type", "send_contact_str" };
                List<object> valuesList = new List<object>() { "reg_mobile", "sms", phoneNo };
                T2Exception t2ex = null;
                T2Operate.AsyncSendT2(314308, "注册验证码", keysList, valuesList, callback, ref t2ex);
                // A non-null t2ex means the request was not queued.
                if (t2ex != null)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion        

        /// <summary>
        /// 将DateTime的日期转成Int
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int DateTime2Int(DateTime time)
        {
            int rs = 0;

            // yyyyMMdd gives eight digits, year then month then day. The largest year is 9999, so
            // the number fits in int.
            string tempDt = time.ToString("yyyyMMdd");
            if (!tempDt.Equals(""))
            {
                rs = Convert.ToInt32(tempDt);
            }
            return rs;
        }

        /// <summary>
        /// 将DateTime的日期转成Decimal
        /// </summary>
        /// <param name="time"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static decimal DateTime2Decimal(DateTime time, decimal defaultValue)
        {
            // defaultValue is returned only if the formatted text is empty. Otherwise the same
            // eight digits as DateTime2Int are returned as a decimal.
            decimal rs = defaultValue;
            string tempDt = time.ToString("yyyyMMdd");
            if (!tempDt.Equals(""))
            {
                // Convert.ToDecimal parses the eight-digit text, so the result has no fractional
                // part.
                rs = Convert.ToDecimal(tempDt);
            }
            return rs;
        }
    }
}
