using System;
using System.Collections.Generic;
using System.IO;

namespace Eirt.SpotSale.CtrlContent
{
    /// <summary>
    /// 中文提示资源
    /// </summary>
    public class CNResource
    {
        /// <summary>
        /// 基础提示文字,Resource/TipBase.ini 的各行
        /// </summary>
        public static readonly List<string> LstTipBase = new List<string>(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "TipBase.ini")));
    }
}
