using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One language of the language menu: its key (the /Lang/{Key}.xaml dictionary), its name in
    /// itself (Display) and in the current interface language (LocalDisplay).
    /// </summary>
    public class LanguageMenuItemModel : ObservableObject
    {
        public string Key { get; set; }

        public string Display { get; set; }

        private string localDisplay;
        public string LocalDisplay
        {
            get { return localDisplay; }
            set
            {
                localDisplay = value;
                RaisePropertyChanged("LocalDisplay");
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
