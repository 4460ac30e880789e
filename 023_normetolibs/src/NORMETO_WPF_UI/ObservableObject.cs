using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NORMETO_WPF_UI
{
    /// <summary>
    /// Base of the bindable models: raises PropertyChanged for a property that SetField changes.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for propertyName. Subclasses override it to react to their own changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores value in field and raises PropertyChanged when it differs from the old value.
        /// Returns whether the value changed.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
