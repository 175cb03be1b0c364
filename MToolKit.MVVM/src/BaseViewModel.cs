using System.ComponentModel;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Base of every view model. The constructor runs the three set-up steps that each subclass
    /// overrides, so its values and commands exist once it is built.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        protected BaseViewModel()
        {
            InitializedAttribute();
            InitializedCommand();
            RegisterLanguageHandle();
        }

        protected abstract void InitializedAttribute();

        protected abstract void InitializedCommand();

        protected abstract void RegisterLanguageHandle();

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
