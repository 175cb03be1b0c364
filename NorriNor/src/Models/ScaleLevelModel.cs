using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One zoom level of the shared screen view, such as "100%"; Checked marks the one in use.
    /// </summary>
    public class ScaleLevelModel : ObservableObject
    {
        public string ScaleLevel { get; set; }

        private bool isChecked;
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("Checked");
            }
        }
    }
}
