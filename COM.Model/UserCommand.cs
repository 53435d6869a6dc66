/*
 * Wraps an action as a RelayCommand over object, so the view's command parameter reaches it
 * unconverted.
 */
using System;
using HSUCF.WPF.Core;

namespace COM.Model
{
    /// <summary>
    /// 视图命令,参数原样传给执行方法
    /// </summary>
    public class UserCommand : RelayCommand<object>
    {
        public UserCommand(Action<object> execute)
            : base(execute)
        {
        }
    }
}
