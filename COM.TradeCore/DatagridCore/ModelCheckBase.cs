/*
 * Row base class whose checked flag raises a change notification only when the value actually
 * changes, for binding grid check boxes.
 */
using HSUCF.WPF.Core;

namespace COM.TradeCore.DatagridCore
{
    public class ModelCheckBase : ViewModelBase
    {
        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
    }
}
