using System.ComponentModel;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Base of the bindable models: tells the view when a property changes.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
