/*
 * Backs a small window whose Close and Cancel commands both end in LoginInViewModelService.Close;
 * the view model keeps no state of its own.
 */
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels.Services;
using System.Windows.Input;

namespace NorriNor.ViewModels
{
    public class LoginInViewModel : BaseViewModel
    {
        public ICommand CloseCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            CloseCommand = new DelegateCommand<object>(Close);
            CancelCommand = new DelegateCommand<object>(Cancel);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void Close(object j)
        {
            LoginInViewModelService.Close();
        }

        /// <summary>
        /// Cancel has no separate behaviour: it reuses Close with the same parameter.
        /// </summary>
        private void Cancel(object j)
        {
            Close(j);
        }
    }
}
