/*
 * Runs the free phone-number registration screen, either in a plain mode or in a WeChat mode.
 * InitializedCommand wires the bound commands to handlers, and most of those handlers forward to
 * the static RegisterFreeViewModelServices. It also subscribes to the aggregated WeChat
 * unregistered-user event. When that event fires, it stores its argument in WeChatParameter, sets
 * IsWeChatMode, clears the inputs and shows this view through the login view model. From then on,
 * a non-null WeChatParameter routes both the code request and the next step to their WeChat
 * variants, until GoBack clears that state and restores LastControl.
 */
using System;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class RegisterFreeViewModel:BaseViewModel
    {
        /// <summary>
        /// Starts false; only the WeChat event handler sets it to true, and GoBack sets it back to
        /// false.
        /// </summary>
        private bool isWeChatMode = false;
        /// <summary>
        /// Not assigned in this class; GoBack hands it to the login view model as it is, so a null
        /// here leaves that view model with no selected control.
        /// </summary>
        public System.Windows.Controls.UserControl LastControl { get; set; }
        /// <summary>
        /// Acts as the mode switch: when it is non-null, GetVerificationCode passes true and
        /// NextStep takes the WeChat branch with this object.
        /// </summary>
        public WeChat_UnRegisteredUserLoginEventHander WeChatParameter { get; set; }

        #region 绑定命令
        public ICommand GoBackCommand { get; set; }
        
        public ICommand LoadedCommand { get; set; }
        public ICommand GetAuthCodeCommand { get; set; }
        public ICommand RegisterCommand { get; set; }

        public ICommand LinkToGalvalixCommand { get; set; }
        public ICommand PhoneTextChangedCommand { get; set; }
        public ICommand GetVerificationCodeCommand { get; set; }
        public ICommand SwitchEmailRegisterCommand { get; set; }

        #endregion
        #region 绑定属性
        private string phoneNumber;
        public string PhoneNumber
        {
            get => phoneNumber;
            set
            {
                phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }
        private string phoneRegionSelectedNo;
        public string PhoneRegionSelectedNo
        {
            get => phoneRegionSelectedNo;
            set
            {
                phoneRegionSelectedNo = value;
                RaisePropertyChanged("PhoneRegionSelectedNo");
            }

        }
        private string phoneRegionWaterMark;
        public string PhoneRegionWaterMark
        {
            get => phoneRegionWaterMark;
            set
            {
                phoneRegionWaterMark = value;
                RaisePropertyChanged("PhoneRegionWaterMark");
            }

        }
        private string authCode;
        public string AuthCode
        {
            get => authCode;
            set
            {
                authCode = value;
                RaisePropertyChanged("AuthCode");
            }


        }
        private string getAuthContent;
        public string GetAuthContent
        {
            get => getAuthContent;
            set
            {
                getAuthContent = value;
                RaisePropertyChanged("GetAuthContent");
            }


        }
        private bool canGetVerification;
        public bool CanGetVerification
        {
            get => canGetVerification;
            set
            {
                canGetVerification = value;
                RaisePropertyChanged("CanGetVerification");
            }
        }

        public int Seconds = 0;
        private Uri privicypolicy;
        private string token;
        public Uri Privicypolicy
        {
            get => privicypolicy;
            set
            {
                privicypolicy = value;
                RaisePropertyChanged("Privicypolicy");
            }

        }
        private Uri useragreement;

        public Uri Useragreement
        {
            get => useragreement;
            set
            {
                useragreement = value;
                RaisePropertyChanged("Useragreement");
            }

        }

        public string Token
        {
            get { return token; }
            set
            {
                token = value;
            }
        }
        public bool IsWeChatMode
        {
            get { return isWeChatMode; }
            set
            {
                isWeChatMode = value;
                RaisePropertyChanged("IsWeChatMode");
            }
        }
        private bool startTiming;

        public bool StartTiming
        {
            get => startTiming;
            set
            {
                startTiming = value;
                RaisePropertyChanged("StartTiming");
            }
        }

        #endregion

        protected override void InitializedAttribute()
        {

        }
        protected override void InitializedCommand()
        {
            // The Register button runs NextStep, which chooses between plain and WeChat
            // registration.
            RegisterCommand = new DelegateCommand<object>(NextStep);
            GetAuthCodeCommand = new DelegateCommand<object>(GetVerificationCode);
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            GoBackCommand = new DelegateCommand<object>(GoBack);
            LinkToGalvalixCommand = new DelegateCommand<object>(LinkToGalvalix);
            // Bound straight to the service method, so the command parameter is typed as this view
            // model rather than object.
            SwitchEmailRegisterCommand = new DelegateCommand<RegisterFreeViewModel>(RegisterFreeViewModelServices.SwitchEmailRegister);

            // Subscribed once, during initialization, so the WeChat flow can be started by an
            // event raised before this view is ever shown.
            EventAggregator<WeChat_UnRegisteredUserLoginEventHander>.Instance.Event +=WeChatUnRegisteredUserLogin;

        }
        protected override void RegisterLanguageHandle()
        {
        
        }

        private void WinLoad(object j)
        {
            RegisterFreeViewModelServices.Loaded();

        }
        private void GoBack(object j)
        {
            // Clears the inputs and the WeChat state so that a later plain registration is not
            // routed to the WeChat variants.
            PhoneNumber = "";
            AuthCode = "";
            WeChatParameter = null;
            IsWeChatMode = false;
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = LastControl;
            
        }
     

        private void LinkToGalvalix(object j)
        {
            System.Windows.Documents.Hyperlink hyperlink = j as System.Windows.Documents.Hyperlink;
            // Parameters that are not a Hyperlink are ignored; UseShellExecute lets the shell open
            // the link's absolute URI with the program registered for it, such as the default
            // browser.
            if (hyperlink != null) System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri) { UseShellExecute = true }); ;
        }
        private  void GetVerificationCode(object j)
        {
            // The third argument is true only while a WeChat event argument is held.
            RegisterFreeViewModelServices.GetAuthCode("", PhoneNumber,WeChatParameter!=null);
        }
        private void NextStep(object j)
        {

            // Set before either branch, so the login view model records a phone registration
            // whichever path is taken.
            ViewModelLocator.GetInstance().LoginVM.IsEmailRegister = false;
            // For example, after the WeChat event, WeChatParameter is set and the entered phone
            // and code go to WeChat_NextStep together with it; otherwise they go to NextStep.
            if (WeChatParameter!=null)
            {
               
                RegisterFreeViewModelServices.WeChat_NextStep("", PhoneNumber, AuthCode,WeChatParameter);
            }
            else
            {
                RegisterFreeViewModelServices.NextStep("", PhoneNumber, AuthCode);
            }
           
           
        }

        #region 事件处理程序
        /// <summary>
        /// Switches the screen into WeChat mode, and shows it, whenever the aggregator raises a
        /// WeChat unregistered-user event.
        /// </summary>
        private void WeChatUnRegisteredUserLogin(object arg1, WeChat_UnRegisteredUserLoginEventHander arg2)
        {
            MToolkit.Log.LogHelper.LogInfo($"WxLogin Regiseter Start");
            WeChatParameter = arg2;
            IsWeChatMode = true;
             PhoneNumber = "";
             AuthCode = "";
            // The control switch is marshalled to the UI thread because the event may arrive on
            // another thread; Invoke waits until the swap is done.
            System.Windows.Application.Current.Dispatcher.Invoke(() => { 
                LoginViewModel viewModel = ViewModelLocator.GetInstance().LoginVM;
                viewModel.SelectUctrol= WindowOprHelper.GetUserControl("RegisterFreeView");
         
            });
            
        }
        #endregion
    }
}
