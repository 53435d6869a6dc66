/*
 * Shows message boxes over the main window. The OK variant moves itself onto the UI dispatcher
 * thread when called from another thread. The Yes/No variant runs on the calling thread and
 * returns the user's choice.
 */
using System;
using System.Windows;
using COM.Model;
using HSUCF.WPF.Controls;

namespace COM.TradeCore
{
    /// <summary>
    /// 提示框帮助类
    /// </summary>
    public class MsgHelper
    {
        public static void ShowMsg(string msg)
        {
            if (System.Threading.Thread.CurrentThread == Application.Current.Dispatcher.Thread)
            {
                HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.OK);

            }
            else
            {
                // Invoke is synchronous, so the background caller waits until the box is closed;
                // the recursive call then takes the first branch.
                Application.Current.Dispatcher.Invoke(new Action(() => ShowMsg(msg)));
            }
        }

        public static MessageBoxResult ShowMsg(string msg, object flag)
        {
            return HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.Yes);
        }
    }
}
