/*
 * Holds one shared LayoutOperation whose panel and plugin ids record what the interface currently
 * shows.
 */
namespace COM.Layout
{
    /// <summary>
    /// 界面布局:当前显示的面板和插件
    /// </summary>
    public class LayoutOperation
    {
        public enum PANELTYPE
        {
            /// <summary>
            /// 分时
            /// </summary>
            FENSHI = 1
        }

        /// <summary>
        /// Created once when the type loads; CurLayout always returns this same instance.
        /// </summary>
        private static readonly LayoutOperation curLayout = new LayoutOperation();

        public static LayoutOperation CurLayout
        {
            get { return curLayout; }
        }

        public int CurPanelId { get; set; }

        public int CurPluginId { get; set; }
    }
}
