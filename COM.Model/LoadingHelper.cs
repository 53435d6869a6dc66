/*
 * One process-wide busy flag, set and read without locking.
 */
namespace COM.Model
{
    /// <summary>
    /// 忙碌状态,界面据此显示等待
    /// </summary>
    public static class LoadingHelper
    {
        public static bool IsBusy { get; set; }
    }
}
