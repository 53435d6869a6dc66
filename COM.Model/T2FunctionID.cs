/*
 * Function numbers that pick the server operation of a T2 request; T2FuncPara keys its parameter
 * names by them, and the example server branches on them.
 */
namespace COM.Model
{
    /// <summary>
    /// T2功能号
    /// </summary>
    public class T2FunctionID
    {
        public const int Login = 306001;
        public const int Exit = 306002;
        public const int QueryOperatorList = 306003;
        public const int GetNoticeInfoList = 313941;
        public const int GetNoticeInfoByCode = 313942;
        public const int HeartBeat = 306004;
        public const int GetMarketInfo = 306005;
        public const int GetNotice = 313943;
        public const int GetBizRole = 306006;
    }
}
