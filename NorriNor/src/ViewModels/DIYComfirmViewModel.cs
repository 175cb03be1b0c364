using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// A confirmation dialog with a question (Tip), an explanation under it (SecondTip) and the
    /// text of its confirm button; the window's DialogResult is the answer.
    /// </summary>
    public class DIYComfirmViewModel : BaseViewModel
    {
        private string tip;
        public string Tip
        {
            get { return tip; }
            set { tip = value; RaisePropertyChanged("Tip"); }
        }

        private string secondTip;
        public string SecondTip
        {
            get { return secondTip; }
            set { secondTip = value; RaisePropertyChanged("SecondTip"); }
        }

        private string rightBtnContent;
        public string RightBtnContent
        {
            get { return rightBtnContent; }
            set { rightBtnContent = value; RaisePropertyChanged("RightBtnContent"); }
        }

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
