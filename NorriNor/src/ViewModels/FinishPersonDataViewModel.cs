/*
 * Collects the last registration details (nickname, password twice and icon) and passes them,
 * together with the account, auth code and token, to static methods on
 * FinishPersonalDataViewModelService. That service also handles icon picking and window loading.
 * Account, AuthCode and Token are plain properties set from outside this class, and they are read
 * only when Regist runs. Going back clears every field and switches the login window's content to
 * one of two registration views, chosen by LoginViewModel.IsEmailRegister.
 */
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NorriNor.ViewModels
{
    public class FinishPersonDataViewModel : BaseViewModel
    {
        private string nickName;
        private string password;
        private string againpassword;
        /// <summary>
        /// Starts from the application resource "SetIconPic". The as-cast leaves the icon null if
        /// that resource is not a BitmapImage.
        /// </summary>
        private ImageSource icon = Application.Current.FindResource("SetIconPic") as BitmapImage;
        /// <summary>
        /// Account, AuthCode and Token raise no change notification, so bound controls do not
        /// refresh when these three change.
        /// </summary>
        public string Account { get; set; }
        public string AuthCode { get; set; }
        public string Token { get; set; }

        public ImageSource Icon
        {
            get => icon;
            set
            {
                icon = value;
                this.RaisePropertyChanged("Icon");
            }
        }

        public string NickName
        {
            get => nickName;
            set
            {
                nickName = value;
                this.RaisePropertyChanged("NickName");
            }
        }

        public string Password
        {
            get => password;
            set
            {
                password = value;
                this.RaisePropertyChanged("Password");
            }
        }

        public string AgainPassword
        {
            get => againpassword;
            set
            {
                againpassword = value;
                this.RaisePropertyChanged("AgainPassword");
            }
        }

        public ICommand SetIconCommand { get; set; }
        public ICommand RegistCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        public ICommand LoadedCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            GoBackCommand = new DelegateCommand<object>(GoBack);
            RegistCommand = new DelegateCommand<object>(Regist);
            SetIconCommand = new DelegateCommand<object>(SetIcon);
            LoadedCommand = new DelegateCommand<object>(WinLoad);
        }

        protected override void RegisterLanguageHandle()
        {            
        }

        private void SetIcon(object j)
        {
            FinishPersonalDataViewModelService.SetIcon();
        }

        /// <summary>
        /// This method runs no checks of its own. Both password entries reach the service exactly
        /// as typed, in the argument order shown.
        /// </summary>
        private void Regist(object j)
        {
            FinishPersonalDataViewModelService.Regist(Account,AuthCode,NickName,Password,AgainPassword,Token);
        }

        /// <summary>
        /// Clears all inputs, then picks the previous step from LoginVM.IsEmailRegister: true shows
        /// RegisterEmailView and false shows RegisterFreeView.
        /// </summary>
        private void GoBack(object j)
        {
            NickName ="";
            Password = "";
            AgainPassword = "";
            Account = "";
            AuthCode = "";
            Token = "";
            // Icon ends up null here, not back at the SetIconPic default set when the object was
            // built.
            Icon = null;
            if (ViewModelLocator.GetInstance().LoginVM.IsEmailRegister)
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("RegisterEmailView");
            }
            else
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("RegisterFreeView");
            }
        }

        private void WinLoad(object j)
        {
            FinishPersonalDataViewModelService.WinLoad();
        }
    }
}
