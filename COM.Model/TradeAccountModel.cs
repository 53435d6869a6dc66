namespace COM.Model
{
    /// <summary>
    /// 交易账户
    /// </summary>
    public class TradeAccountModel
    {
        public string UserID { get; set; }

        /// <summary>
        /// 交易账号
        /// </summary>
        public string TradeAccount { get; set; }

        /// <summary>
        /// 账户属性
        /// </summary>
        public string Prop { get; set; }

        public string MarketID { get; set; }

        /// <summary>
        /// 结算账户
        /// </summary>
        public string SettlementAccount { get; set; }
    }
}
