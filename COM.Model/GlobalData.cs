/*
 * Process-wide session state kept in static members with no locking, so every part of the program
 * reads and writes the same values. The tests show a login filling the ids, session, token and
 * account, and later calls adding to or replacing the operator list and the trade-account list.
 * GMTDate is worked out from the UTC clock on each read.
 */
using System;
using System.Collections.Generic;

namespace COM.Model
{
    /// <summary>
    /// 全局数据:登录会话与账户信息
    /// </summary>
    public static class GlobalData
    {
        public static string UserId { get; set; }

        public static string holderName { get; set; }

        public static string RootUserId { get; set; }

        public static string SecretPwd { get; set; }

        public static string Session { get; set; }

        public static string Token { get; set; }

        public static string MiddleMan { get; set; }

        public static string Account { get; set; }

        public static string UserFullName { get; set; }

        public static string MarketId { get; set; }

        public static string ClientIP { get; set; }

        public static string cellPhone { get; set; }

        public static string personAddr { get; set; }

        /// <summary>
        /// 登录过的操作员
        /// </summary>
        public static List<Operator> OperatorList { get; set; } = new List<Operator>();

        /// <summary>
        /// 可用交易账户
        /// </summary>
        public static List<TradeAccountModel> LstTradeAccout { get; set; } = new List<TradeAccountModel>();

        /// <summary>
        /// 当天的格林尼治日期,格式yyyyMMdd
        /// </summary>
        public static string GMTDate
        {
            // Read near midnight UTC, this can give a different day from the local date.
            get { return DateTime.UtcNow.ToString("yyyyMMdd"); }
        }
    }
}
