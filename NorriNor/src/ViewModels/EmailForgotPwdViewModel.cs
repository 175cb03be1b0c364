/*
 * Holds the state of the e-mail branch of password recovery: the address, its validity flag, the
 * entered code, the text of the get-code control, whether a code may be requested now, and a
 * token. Every command is typed as DelegateCommand<EmailForgotPwdViewModel> and hands that
 * parameter to a static method of EmailForgotPwdViewModelServices. The view therefore has to pass
 * this view model as the command parameter, and all of the step's behaviour lives in those service
 * methods.
 */
using MToolKit.MVVM.Framework;
using System.Security.Policy;
using System.Windows.Input;
using System.Windows.Threading;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class EmailForgotPwdViewModel : BaseViewModel
    {

		/// <summary>
		/// Public field rather than a property, so it plays no part in data binding or change
		/// notification; any code holding this view model can assign or read it.
		/// </summary>
		public DispatcherTimer AuthCodeTimer;
		private string email;
        private bool emailIsVaild;
        private string authCode;
        private string getAuthContent;
        /// <summary>
        /// Starts true so a code can be requested as soon as the view appears, before anything
        /// switches it off.
        /// </summary>
        private bool canGetVerification = true;
        private string token;

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            // Commands are created in this hook, so they are null until it has run; the bound
            // methods receive the command parameter, not this instance implicitly.
            LoadedCommand = new DelegateCommand<EmailForgotPwdViewModel>(EmailForgotPwdViewModelServices.Loaded);
            GoBackCommand = new DelegateCommand<EmailForgotPwdViewModel>(EmailForgotPwdViewModelServices.GoBack);
            GetAuthCodeCommand = new DelegateCommand<EmailForgotPwdViewModel>(EmailForgotPwdViewModelServices.GetAuthCode);
            NextStepCommand = new DelegateCommand<EmailForgotPwdViewModel>(EmailForgotPwdViewModelServices.NextStep);
            SwitchPhoneModeCommand= new DelegateCommand<EmailForgotPwdViewModel>(EmailForgotPwdViewModelServices.SwitchPhoneMode);
        }

        protected override void RegisterLanguageHandle()
        {
        }
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                base.RaisePropertyChanged("Email");
            }
        }

        public bool EmailIsVaild
        {
            get { return emailIsVaild; }
            set
            {
                emailIsVaild = value;
                base.RaisePropertyChanged("EmailIsVaild");
            }
        }

        public string AuthCode
        {
            get { return authCode; }
            set
            {
                authCode = value;
                base.RaisePropertyChanged("AuthCode");
            }
        }

        /// <summary>
        /// Text for the get-code control; it starts null until something assigns it.
        /// </summary>
        public string GetAuthContent
        {
            get { return getAuthContent; }
            set
            {
                getAuthContent = value;
                base.RaisePropertyChanged("GetAuthContent");
            }
        }

        public bool CanGetVerification
        {
            get { return canGetVerification; }
            set
            {
                canGetVerification = value;
                base.RaisePropertyChanged("CanGetVerification");
            }
        }

        public string Token
        {
            get { return token; }
            set
            {
                token = value;
                base.RaisePropertyChanged("Token");
            }
        }

        public ICommand GoBackCommand { get; set; }

        public ICommand LoadedCommand { get; set; }

        public ICommand GetAuthCodeCommand { get; set; }

        public ICommand NextStepCommand { get; set; }

        public ICommand SwitchPhoneModeCommand { get; set; }
	}
}
