/*
 * Fixed interface texts; the tests expect T2Disconnect and T2ReturnNull as login results when
 * there is no connection or no reply.
 */
namespace COM.Model
{
    /// <summary>
    /// 界面提示文字
    /// </summary>
    public static class EirtConfig
    {
        /// <summary>
        /// 提示框标题
        /// </summary>
        public static string MsgInfo = "提示信息";

        public static string T2ReturnNull = "服务器未返回数据";

        public static string T2Disconnect = "与服务器的连接已断开";
    }
}
