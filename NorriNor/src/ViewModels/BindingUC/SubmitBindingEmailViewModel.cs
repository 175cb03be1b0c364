/*
 * Backs the screen where the user enters an email address and a verification code to bind that
 * email. The class only holds bindable state. Loading, going back, requesting a code and
 * submitting all run in static SubmitBindingEmailViewModelService methods, and every one of them
 * except GoBack receives this view model as its command parameter. AuthCodeTimer, AuthCodeText and
 * IsAuthCodeEnable belong with the code request, IsAuthCodeError and IsValidation are flags on the
 * input, and all of them are public so those methods reach them from outside.
 */
using System.Windows.Input;
using System.Windows.Threading;
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;

using NorriNor.Services;
using NorriNor.Helpers.IxvoVo;

namespace NorriNor.ViewModels.BindingUC
{
    /// <summary>
    /// 绑定邮箱 - 提交绑定的邮箱 - 验证邮箱
    /// </summary>
    public class SubmitBindingEmailViewModel : BaseViewModel
    {

        #region 自定义字段
        /// <summary>
        /// A public field rather than a property, so assigning it raises no PropertyChanged;
        /// nothing in this class creates or starts it.
        /// </summary>
        public DispatcherTimer AuthCodeTimer;
        private string authCode; //验证码
        private bool isValidation;
        private string email;
        private bool isAuthCodeError;//验证码错误
        private string authCodeText;
        private bool isAuthCodeEnable;
        #endregion

        protected sealed override void InitializedAttribute() { }

        protected sealed override void InitializedCommand()
        {
            // Each typed handler reads and writes this instance through the parameter; GoBack
            // alone takes a plain object.
            LoadedCommand = new DelegateCommand<SubmitBindingEmailViewModel>(ViewModels.Services.BindingUC.SubmitBindingEmailViewModelService.Loaded);
            GoBackCommand = new DelegateCommand<object>(ViewModels.Services.BindingUC.SubmitBindingEmailViewModelService.GoBack);
            GetAuthCodeCommand = new DelegateCommand<SubmitBindingEmailViewModel>(ViewModels.Services.BindingUC.SubmitBindingEmailViewModelService.GetAuthCode);
            SubmitCommand = new DelegateCommand<SubmitBindingEmailViewModel>(ViewModels.Services.BindingUC.SubmitBindingEmailViewModelService.Submit);
        }

        protected sealed override void RegisterLanguageHandle() { }

        #region 自定义属性
        public string AuthCode
        {
            get => authCode;
            set
            {
                authCode = value;
                // Every setter here raises PropertyChanged even when the value is the same, so
                // writing an unchanged value still notifies the view.
                RaisePropertyChanged(nameof(AuthCode));
            }
        }
        public bool IsValidation
        {
            get => isValidation;
            set
            {
                isValidation = value;
                RaisePropertyChanged(nameof(IsValidation));
            }
        }

        public string Email
        {
            get => email;
            set
            {
                email = value;
                RaisePropertyChanged(nameof(Email));
            }
        }

        public bool IsAuthCodeError
        {
            get => isAuthCodeError;
            set
            {
                isAuthCodeError = value;
                RaisePropertyChanged(nameof(IsAuthCodeError));
            }
        }

        public string AuthCodeText
        {
            get => authCodeText;
            set
            {
                authCodeText = value;
                RaisePropertyChanged(nameof(AuthCodeText));
            }
        }

        public bool IsAuthCodeEnable
        {
            get => isAuthCodeEnable;
            set
            {
                isAuthCodeEnable = value;
                RaisePropertyChanged(nameof(IsAuthCodeEnable));
            }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        public ICommand GetAuthCodeCommand { get; set; }
        public ICommand SubmitCommand { get; set; }
        #endregion

    }
}
