/*
 * Holds the state of a forgot-password screen and forwards its commands to the static
 * ForgotPasswordViewModelServices. That state is a region code, a phone number, a verification
 * code, the text and enable flag of the code button, a timing flag and a token. Each property
 * raises a change notification on every set. Load and GoBack pass nothing, GetAuthCode passes the
 * current PhoneNumber, and NextStep passes PhoneNumber and AuthCode as they stand when the command
 * fires.
 */
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels.Services;
using NorriNor.ViewModels;

namespace NorriNor.ViewModels
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        private string phoneRegionSelectedNo;
        public string PhoneRegionSelectedNo
        {
            get { return phoneRegionSelectedNo; }
            set
            {
                phoneRegionSelectedNo = value;
                RaisePropertyChanged("PhoneRegionSelectedNo");
            }
        }
        private string phoneRegionWaterMark;
        public string PhoneRegionWaterMark
        {
            get { return phoneRegionWaterMark; }
            set
            {
                phoneRegionWaterMark = value;
                RaisePropertyChanged("PhoneRegionWaterMark");
            }
        }
        private string phoneNumber;
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set
            {
                phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }
        /// <summary>
        /// Nothing in this class runs a timer; setting this flag only raises a change notification.
        /// </summary>
        private bool startTiming;

        public bool StartTiming
        {
            get { return startTiming; }
            set
            {
                startTiming = value;
                RaisePropertyChanged("StartTiming");
            }
        }

        private string authCode;
        public string AuthCode
        {
            get { return authCode; }
            set
            {
                authCode = value;
                RaisePropertyChanged("AuthCode");
            }
        }

        private string  getAuthContent;
        public string GetAuthContent
        {
            get { return getAuthContent; }
            set
            {
                getAuthContent = value;
                RaisePropertyChanged("GetAuthContent");
            }
        }
        /// <summary>
        /// False by default, so a control bound to it starts disabled until a setter runs.
        /// </summary>
        private bool canGetVerification;
        public bool CanGetVerification
        {
            get { return canGetVerification; }
            set
            {
                canGetVerification = value;
                RaisePropertyChanged("CanGetVerification");
            }
        }
        private string token;
        public string Token
        {
            get { return token; }
            set
            {
                token = value;
                RaisePropertyChanged("Token");
            }
        }


        /// <summary>
        /// A public field rather than a property, starting false; it raises no notification and
        /// cannot serve as a WPF binding source.
        /// </summary>
        public bool IsForgotSucess = false;
        public ICommand GoBackCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand GetAuthCodeCommand { get; set; }
        public ICommand NextStepCommand { get; set; }
        public ICommand PhoneTextChangedCommand { get; set; }
        public ICommand SwitchEmailModeCommand { get; set; }
        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// Load, GoBack, GetAuthCode and NextStep go through private wrappers that supply their
        /// arguments, while SwitchEmailMode is bound straight to the service method.
        /// </summary>
        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(Load);
            GoBackCommand = new DelegateCommand<object>(GoBack);
            GetAuthCodeCommand = new DelegateCommand<object>(GetAuthCode);
            NextStepCommand = new DelegateCommand<object>(NextStep);
            // Typed for ForgotPasswordViewModel, so the command parameter goes directly to the
            // service method as that type.
            SwitchEmailModeCommand = new DelegateCommand<ForgotPasswordViewModel>(ForgotPasswordViewModelServices.SwitchEmailMode);
        }

        protected override void RegisterLanguageHandle()
        {
        }
        private void Load(object j)
        {
            ForgotPasswordViewModelServices.load();
        }
        private void GoBack(object j)
        {
            ForgotPasswordViewModelServices.GoBack();
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        private void GetAuthCode(object j)
        {
            // Reads PhoneNumber at execution time; a null or empty number is passed as is, since
            // no check happens here.
            ForgotPasswordViewModelServices.GetAuthCode(PhoneNumber);
        }
        private void NextStep(object j)
        {
            // Both values are read when the command executes and passed on without any check in
            // this class.
            ForgotPasswordViewModelServices.NextStep(PhoneNumber,AuthCode);
        }
        
    }
}
