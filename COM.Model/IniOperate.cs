/*
 * Finds the first line whose trimmed text before its first '=' equals the key, and returns the
 * trimmed rest of that line.
 */
using System.Collections.Generic;

namespace COM.XmlOperate
{
    public class IniOperate
    {
        /// <summary>
        /// 从提示列表(ini 的各行)中取 key=文字 的文字;没有时为空
        /// </summary>
        public static string GetContentStr(List<string> tipList, string key)
        {
            foreach (string line in tipList)
            {
                int index = line.IndexOf('=');
                // index > 0 skips lines that have no '=' or start with one; the line " a = b=c "
                // with key "a" gives "b=c".
                if (index > 0 && line.Substring(0, index).Trim() == key)
                {
                    return line.Substring(index + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}
