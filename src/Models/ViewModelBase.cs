/*
 * Supplies change notification for view models, raising PropertyChanged from SetProperty only when
 * a stored value really changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GalroNor.Models
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Object.Equals tolerates null on either side, so writing null over null returns false
            // and raises no event.
            if (Object.Equals(storage, value)) return false;

            storage = value;

            OnPropertyChanged(propertyName);

            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // null invocation.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
