/*
 * Builds one log line for a request: the function number and the description, then one key=value
 * pair per index up to the length of the longer list.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace COM.Model
{
    public class TradeHelper
    {
        /// <summary>
        /// 请求的日志行:功能号、业务描述和 key=value 对;keys、values 可为 null
        /// </summary>
        public static string GetTradeInfoStr(int funcID, string userFor, List<string> keys, IList<object> values)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("funcID={0} {1}", funcID, userFor);
            // Lists of unequal length still print every entry, and a null list counts as empty:
            // keys [a, b] with values [1] give " a=1 b=".
            int count = Math.Max(keys == null ? 0 : keys.Count, values == null ? 0 : values.Count);
            for (int i = 0; i < count; i++)
            {
                string key = keys != null && i < keys.Count ? keys[i] : string.Empty;
                object value = values != null && i < values.Count ? values[i] : null;
                sb.AppendFormat(" {0}={1}", key, value);
            }
            return sb.ToString();
        }
    }
}
