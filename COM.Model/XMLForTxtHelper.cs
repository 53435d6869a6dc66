/*
 * Reads a display text from Resource/MainDisplay.xml under the application base directory by the
 * XPath path/key. It returns an empty string when no node matches, and loads the file again on
 * every call.
 */
using System;
using System.IO;
using System.Xml;

namespace COM.XmlOperate
{
    public class XMLForTxtHelper
    {
        /// <summary>
        /// 从 Resource/MainDisplay.xml 取 path 下名为 key 的显示文字;没有时为空
        /// </summary>
        public static string GetMainContent(string path, string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "MainDisplay.xml"));
            XmlNode node = doc.SelectSingleNode(path + "/" + key);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
