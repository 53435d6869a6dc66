using System.Collections.Generic;

namespace DB.Database
{
    /// <summary>
    /// 行情数据
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// 全部证券,由加载行情的一方填入
        /// </summary>
        public static List<Stock> AllStockList { get; set; } = new List<Stock>();

        /// <summary>
        /// 当前看行情的证券
        /// </summary>
        public static Stock QuoteStock { get; set; }
    }
}
