// Stand-in for the HSUCF framework's message box (HSUCF.WPF.Controls), which no registry serves:
// it hands on to WPF's own MessageBox.
using System.Windows;

namespace HSUCF.WPF.Controls
{
    public static class HsMessageBox
    {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(owner, text, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return MessageBox.Show(owner, text, caption, button, icon, defaultResult);
        }
    }
}
