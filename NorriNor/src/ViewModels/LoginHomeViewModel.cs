/*
 * Backs the login start page. Each login choice either calls LoginHomeViewModelService or replaces
 * LoginViewModel.SelectUctrol with another user control, so page switching happens through the
 * parent login view model. Sharing is throttled by disabling ShareEnable for three seconds, and it
 * opens a Windows Settings URI through explorer. Loading re-enables sharing, runs the service load
 * and then copies IsPrivate from SoftwareInfoModel.
 */
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace NorriNor.ViewModels
{
    public class LoginHomeViewModel : BaseViewModel
    {
        private bool isPrivate;
        public bool IsPrivate
        {
            get => isPrivate;
            set
            {
                isPrivate = value;
                RaisePropertyChanged("IsPrivate");
            }
        }

        private bool shareEnable;
        public bool ShareEnable
        {
            get { return shareEnable; }
            set { shareEnable = value; RaisePropertyChanged("ShareEnable"); }
        }
        private Visibility tipVisibility = Visibility.Collapsed;
        public Visibility TipVisibility
        {
            get => tipVisibility;
            set { tipVisibility = value; RaisePropertyChanged("TipVisibility"); }
        }
        private string tip;
        public string Tip
        {
            get => tip;
            set
            {
                tip = value;
                RaisePropertyChanged("Tip");
            }
        }
        /// <summary>
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public bool IsHibernate { get; set; }
        public ICommand LoadedCommand { get; set; }

        public ICommand LoginCommand { get; set; }

        public ICommand RegistCommand { get; set; }

        public ICommand ShareCommand { get; set; }
        public ICommand WeChatLoginCommand { get; set; }
        public ICommand OSSLoginCommand { get; set; }
        public ICommand EmailLoginCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoginCommand = new DelegateCommand<object>(Login);
            RegistCommand = new DelegateCommand<object>(Regist);
            ShareCommand = new DelegateCommand<object>(Share);
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            WeChatLoginCommand = new DelegateCommand<object>(WeChatLogin);
            EmailLoginCommand = new DelegateCommand<object>(EmailLogin);
            // Uses the same page-switch pattern as EmailLogin, targeting SSOLoginView.
            OSSLoginCommand = new DelegateCommand<object>(obj =>
             {
                 ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("SSOLoginView");
             });
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void Login(object j)
        {
            LoginHomeViewModelService.Login();
        }

        private void Regist(object j)
        {
            LoginHomeViewModelService.Regist();
        }

        private void Share(object j)
        {
            // Disables sharing and re-enables it once a 3000 ms delay completes, so repeated
            // clicks inside those three seconds are blocked.
            ShareEnable = false;
            Task.Delay(3000).ContinueWith(_ => ShareEnable = true);
            Tip = ResourceHelper.LoadLanFromKey("LoginHome_ShareTip");
            TipVisibility = Visibility.Visible;
            // Passes the ms-settings URI as an argument to explorer.exe, which asks Windows to
            // open the matching Settings page.
            Process.Start("explorer.exe", "ms-settings-connectabledevices:devicediscovery");
        }
        private void WinLoad(object j)
        {
            // Re-enabled on every load, even if an earlier three-second delay has not finished
            // yet.
            ShareEnable = true;
            LoginHomeViewModelService.Load();
            // Copied after the service load has run.
            IsPrivate = SoftwareInfoModel.Instance.IsPrivate;
        }

        private void EmailLogin(object j)
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            vm.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
        }

        private void WeChatLogin(object j)
        {
            LoginHomeViewModelService.WeChatLogin();
        }
    }
}
