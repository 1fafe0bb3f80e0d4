// Stands in for the maker's MVVM library, which is not in the repository: only the members DordaRia calls.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace MVVM
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public static Dispatcher Dispatcher { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            string name = ((MemberExpression)property.Body).Member.Name;
            Action raise = () => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            if (Dispatcher != null && !Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(raise);
            }
            else
            {
                raise();
            }
        }
    }
}
