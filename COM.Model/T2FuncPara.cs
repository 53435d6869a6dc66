/*
 * Maps each function number to the ordered names of its request parameters. GetT2Para copies the
 * shared array into a new list, so a caller can append or change names without altering the table.
 */
using System.Collections.Generic;

namespace COM.Model
{
    /// <summary>
    /// 各功能号的请求参数名,顺序与调用方组织的参数值一致
    /// </summary>
    public class T2FuncPara
    {
        /// <summary>
        /// Nine entries, one for each T2FunctionID constant. Callers must send values in this
        /// order: the Exit request in the tests carries account, IP, op_way and user id.
        /// </summary>
        private static readonly Dictionary<int, string[]> paras = new Dictionary<int, string[]>()
        {
            { T2FunctionID.Login, new[] { "account", "password", "ip_address", "login_type", "client_type", "op_way", "check_code", "user_token" } },
            { T2FunctionID.Exit, new[] { "account", "ip_address", "op_way", "user_id" } },
            { T2FunctionID.QueryOperatorList, new[] { "user_id", "op_way" } },
            { T2FunctionID.GetNoticeInfoList, new[] { "start_date", "end_date", "user_ids", "market_id", "notice_type", "page_size", "page_no" } },
            { T2FunctionID.GetNoticeInfoByCode, new[] { "notice_code" } },
            { T2FunctionID.HeartBeat, new[] { "user_id", "user_token" } },
            { T2FunctionID.GetMarketInfo, new[] { "market_id" } },
            { T2FunctionID.GetNotice, new[] { "user_id", "page_count", "page_size", "cur_page" } },
            { T2FunctionID.GetBizRole, new[] { "user_id", "app_type" } },
        };

        /// <summary>
        /// 获取功能号的参数名列表(每次返回新列表)
        /// </summary>
        public static List<string> GetT2Para(int funcID)
        {
            // An unknown function number throws KeyNotFoundException from the indexer.
            return new List<string>(paras[funcID]);
        }
    }
}
