// Stand-in for the HSUCF framework's view-model base class (HSUCF.WPF.Core), which no registry serves.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace HSUCF.WPF.Core
{
    /// <summary>
    /// Raises PropertyChanged; GetValue/SetValue keep values by the property's name.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected T GetValue<T>(Expression<Func<T>> property)
        {
            object value;
            return values.TryGetValue(NameOf(property), out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Notifies only when the value changes.
        /// </summary>
        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            if (EqualityComparer<T>.Default.Equals(GetValue(property), value))
            {
                return;
            }
            string name = NameOf(property);
            values[name] = value;
            OnPropertyChanged(name);
        }

        private static string NameOf<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
