/*
 * Drives order submission in steps: optional validation, an optional Yes/No confirmation on the
 * calling thread, then a background task. The task sends, shows the result, clears inputs and
 * refreshes, each step gated by the sender's flags. The three-interface overload first validates
 * code, price, amount and account, and shows the failure message instead of sending. The
 * ISendEntrust overload skips validation. The multi-strategy pair splits the flow into a check
 * that returns whether to proceed and a send that returns its Task for callers looping over sends.
 */
using System.Threading.Tasks;
using System.Windows;
using COM.Model;

namespace COM.TradeCore
{
    public class SingleTradeCore
    {
        public static void SendSingleEntrust(IXHTYCheckInput checker, IXHTYSetFocus focusSetter, ISendEntrust sender)
        {
            string result = string.Empty;
            // On validation failure the message left in result is shown by the else branch.
            if (CheckInputCore.CheckXHTYInput(checker, focusSetter, ref result))
            {
                // Short-circuits: with confirmation off no box appears; with it on, any answer but
                // Yes returns without sending.
                if (sender.IsShowMsg() && MsgHelper.ShowMsg(sender.GetMsg(), null) != MessageBoxResult.Yes) return;
                // Runs on the thread pool, so the result box, clearing, refresh and focus all
                // happen after this method has returned.
                Task.Factory.StartNew(() =>
                {
                    sender.SendEntrust(out result);
                    if (sender.IsShowResult())
                    {
                        string strResult = sender.GetResultStr();
                        // Both lines are always shown here even when result is empty, unlike the
                        // other overload.
                        MsgHelper.ShowMsg(string.Format("{0}\r\n{1}", strResult, result));
                    }
                    if (sender.IsClearData())
                    {
                        sender.ClearData();
                    }
                    if (sender.IsRefresh())
                    {
                        sender.RefreshCurrent();
                    }
                    // The focus pulse is raised from the background task.
                    focusSetter.SetPriceFocus();
                });
            }
            else
            {
                MsgHelper.ShowMsg(result);
            }
        }
        public static void SendSingleEntrust(ISendEntrust sender)
        {
            if (sender.IsShowMsg() && MsgHelper.ShowMsg(sender.GetMsg(), null) != MessageBoxResult.Yes) return;
            Task.Factory.StartNew(() =>
            {
                string result = string.Empty;
                sender.SendEntrust(out result);
                if (sender.IsShowResult())
                {
                    string strResult = sender.GetResultStr();
                    // With strResult "OK": result "" shows "OK"; result "err" shows "OK" and "err"
                    // on two lines.
                    MsgHelper.ShowMsg(result == string.Empty ? strResult : string.Format("{0}\r\n{1}", strResult, result));
                }
                if (sender.IsClearData())
                {
                    sender.ClearData();
                }
                if (sender.IsRefresh())
                {
                    sender.RefreshCurrent();
                }
            });
        }
        public static void SendSingleEntrust(AsyncXHTYEntrustViewModel vm)
        {
            // One view model serves as checker, focus setter and sender.
            SendSingleEntrust(vm, vm, vm);
        }
        #region 多策略委托(循环)
        /// <summary>
        /// 验证多策略委托
        /// </summary>
        /// <returns></returns>
        public static bool CheckMultyEntrust(IXHTYCheckInput checker, IXHTYSetFocus focusSetter, ISendEntrust sender)
        {
            string result = string.Empty;
            // Uses CheckInput, not CheckXHTYInput, so the trading account is not validated on this
            // path.
            if (CheckInputCore.CheckInput(checker, focusSetter, ref result))
            {
                if (sender.IsShowMsg())
                {
                    if (MsgHelper.ShowMsg(sender.GetMsg(), null) == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            MsgHelper.ShowMsg(result);
            return false;
        }

        public static Task SendMultyEntrust(ISendEntrust sender)
        {
            return Task.Factory.StartNew(() =>
            {
                string result = string.Empty;
                // The send result is discarded here; no result box, clearing or refresh follows.
                sender.SendEntrust(out result);
            });
        }
        #endregion
    }
}
