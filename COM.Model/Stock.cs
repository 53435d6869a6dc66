namespace DB.Database
{
    /// <summary>
    /// 证券
    /// </summary>
    public class Stock
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public string ProdCode { get; set; }
    }
}
