/*
 * Holds the email registration form's state for binding: the address, validity flag, policy links,
 * token, code and countdown flags. Five commands are DelegateCommand<RegisterEmailViewModel> wired
 * to static RegisterEmailViewModelServices methods, so the view has to pass this view model as the
 * command parameter and the services work on its properties directly. Only the link command runs
 * here, opening a clicked hyperlink's target through the shell.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels.Services;
using NorriNor.Helpers;
using System.Diagnostics;
using NorriNor.Models;

namespace NorriNor.ViewModels
{
    public class RegisterEmailViewModel : BaseViewModel
    {
        #region field
        /// <summary>
        /// A public field rather than a property, so changes to it raise no notification and
        /// bindings do not follow it.
        /// </summary>
        public int Seconds;
        private string email;
        private bool emailIsVaild;
        private Uri privicypolicy;
        private Uri useragreement;
        private string token;
        private string authCode;
        private string getAuthContent;
        private bool startTiming = false;

        #endregion

        #region Command

        public ICommand GoBackCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand GetAuthCodeCommand { get; set; }
        public ICommand RegisterCommand { get; set; }

        public ICommand SwitchPhoneRegisterCommand { get; set; }

        public ICommand LinkToGalvalixCommand { get; set; }
        #endregion

        #region Property

        #endregion
        /// <summary>
        /// 属性初始化
        /// </summary>
        protected override void InitializedAttribute()
        {

        }
        /// <summary>
        /// 命令初始化
        /// </summary>
        protected override void InitializedCommand()
        {
            // Each of these five handlers is a static service method taking a
            // RegisterEmailViewModel, so this instance must be supplied as the command parameter.
            LoadedCommand = new DelegateCommand<RegisterEmailViewModel>(RegisterEmailViewModelServices.Loaded); 
            GoBackCommand = new DelegateCommand<RegisterEmailViewModel>(RegisterEmailViewModelServices.GoBack); 
            SwitchPhoneRegisterCommand = new DelegateCommand<RegisterEmailViewModel>(RegisterEmailViewModelServices.SwitchPhoneRegister);
            RegisterCommand = new DelegateCommand<RegisterEmailViewModel>(RegisterEmailViewModelServices.NextSetp);
            GetAuthCodeCommand = new DelegateCommand<RegisterEmailViewModel>(RegisterEmailViewModelServices.GetAuthCode);
            // The link command alone takes object and casts it in LinkToGalvalix.
            LinkToGalvalixCommand = new DelegateCommand<object>(LinkToGalvalix);
        }

        
        /// <summary>
        /// 语言切换命令
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }

       
        /// <summary>
        /// Raises on every assignment, even when the value is unchanged.
        /// </summary>
        public string Email
        {
            get { return email; }
            set
            {
                email = value;               
                RaisePropertyChanged("Email");
            }
        }
        public bool EmailIsVaild
        {
            get { return emailIsVaild; }
            set
            {
                emailIsVaild = value;
                RaisePropertyChanged("EmailIsVaild");
            }
        }
        public Uri Privicypolicy
        {
            get
            {
                return privicypolicy;
            }

            set
            {
                privicypolicy = value;
                RaisePropertyChanged("Privicypolicy");
            }
        }

        public Uri Useragreement
        {
            get
            {
                return useragreement;
            }

            set
            {
                useragreement = value;
                RaisePropertyChanged("Useragreement");
            }
        }

        /// <summary>
        /// Unlike the other properties here, the setter raises no change notification.
        /// </summary>
        public string Token
        {
            get
            {
                return token;
            }

            set
            {
                token = value;
            }
        }

        /// <summary>
        /// Starts true, so a code can be requested before any countdown has run.
        /// </summary>
        private bool canGetVerification = true;
        public string AuthCode
        {
            get
            {
                return authCode;
            }

            set
            {
                authCode = value;
                RaisePropertyChanged("AuthCode");
            }
        }
        public string GetAuthContent
        {
            get { return getAuthContent; }
            set { getAuthContent = value; RaisePropertyChanged("GetAuthContent"); }
        }
        /// <summary>
        /// 判断在定时器结束之前用户是否可以再次发送验证请求
        /// </summary>
        public bool CanGetVerification
        {
            get { return canGetVerification; }
            set { canGetVerification = value; RaisePropertyChanged("CanGetVerification"); }
        }

        public bool StartTiming
        {
            get { return startTiming; }
            set { startTiming = value; RaisePropertyChanged("StartTiming"); }
        }

        private void LinkToGalvalix(object j)
        {
            // Any parameter that is not a Hyperlink, including null, is ignored.
            Hyperlink hyperlink = j as Hyperlink;
            // For a Hyperlink, its NavigateUri is started through the shell. UseShellExecute =
            // true lets Process.Start open a URL with the system's default handler instead of
            // treating it as a program path.
            if (hyperlink != null)
                System.Diagnostics.Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
