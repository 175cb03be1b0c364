/*
 * Holds one notifying Tip string for a confirmation view to bind. Setting Tip always raises a
 * change notification, even when the value is unchanged, and the lifecycle overrides do nothing.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    public class ComfirmViewModel : BaseViewModel
    {
        #region Notification Properties

        private string tip;

        public string Tip
        {
            get { return tip; }
            set { 
                
            tip = value;
            this.RaisePropertyChanged("Tip");


            }
        }

        #endregion Notification Properties

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {

        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
