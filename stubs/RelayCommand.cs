// Stand-in for the HSUCF framework's command class (HSUCF.WPF.Core), which no registry serves.
using System;
using System.Windows.Input;

namespace HSUCF.WPF.Core
{
    /// <summary>
    /// Runs the action with the command parameter converted to T, since a view passes e.g. "1" as a string.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public RelayCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter is T ? (T)parameter : (T)Convert.ChangeType(parameter, typeof(T)));
        }
    }
}
