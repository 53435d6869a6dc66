namespace COM.XmlOperate
{
    /// <summary>
    /// 交易设置
    /// </summary>
    public static class TradeSettings
    {
        /// <summary>
        /// 提交前确认委托信息
        /// </summary>
        public static bool SumbitEntrustInfo { get; set; } = true;

        /// <summary>
        /// 显示委托回执
        /// </summary>
        public static bool DisplayResult { get; set; } = true;

        /// <summary>
        /// 提交后清空价格
        /// </summary>
        public static bool IsClear { get; set; }

        /// <summary>
        /// 提交后清空数量
        /// </summary>
        public static bool IsClearAmount { get; set; }

        /// <summary>
        /// 提交后刷新数据
        /// </summary>
        public static bool IsRefresh { get; set; } = true;
    }
}
