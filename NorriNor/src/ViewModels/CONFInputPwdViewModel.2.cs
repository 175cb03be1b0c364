/*
 * Supplies the localized title, message and hang-up label for a conference code prompt, all filled
 * from the current language package in RegisterLanguageHandle. Each text setter raises change only
 * when the value actually differs.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    public class CONFInputPwdViewModel : BaseViewModel
    {
        private string contentText;

        public string ContentText
        {
            get { return contentText; }
            set
            {
                if (contentText == value)
                    return;

                contentText = value;
                RaisePropertyChanged("ContentText");
            }
        }

        private string hangUpText;

        public string HangUpText
        {
            get { return hangUpText; }
            set
            {
                if (hangUpText == value)
                    return;

                hangUpText = value;
                RaisePropertyChanged("HangUpText");
            }
        }
        /// <summary>
        /// No fields or commands need setup, since only the texts are bound.
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
        }

        protected override void RegisterLanguageHandle()
        {
            this.Title = LanguageHelper.CurrentPackage["Key_ConfCode_Title"];
            HangUpText = LanguageHelper.CurrentPackage["Key_Calling_HongUpText"];
            ContentText = LanguageHelper.CurrentPackage["Key_ConfCode_ContentText"];
        }
    }
}
