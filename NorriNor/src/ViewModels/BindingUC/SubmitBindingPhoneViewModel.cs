/*
 * Backs the screen where the user enters a phone number and a verification code to bind that
 * phone. Its only logic is change notification. Loading, going back, checking the number,
 * requesting a code and submitting run in static SubmitBindingPhoneViewModelService methods. All
 * of those except GoBack take this view model as their command parameter and read or set its
 * properties directly. AuthCodeTimer, AuthCodeText and IsAuthCodeEnable belong with the code
 * request, and the remaining properties are plain bindable values that those methods fill or read.
 */
using System.Windows.Input;
using System.Windows.Threading;

using MToolKit.MVVM;
using MToolKit.MVVM.Framework;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;

namespace NorriNor.ViewModels.BindingUC
{
    /// <summary>
    /// 绑定手机 - 提交绑定 - 验证手机
    /// </summary>
    public class SubmitBindingPhoneViewModel : BaseViewModel
    {

        #region 自定义字段
        /// <summary>
        /// A public field with no change notification; this class never creates or starts it, so
        /// whatever uses it must set it up first.
        /// </summary>
        public DispatcherTimer AuthCodeTimer;
        private string phoneRegionSelectedNo;//带区号的手机号
        private string phoneRegionWaterMark;
        private string authCode;//验证码
        private string phone;
        private bool isAuthCodeError;
        private string authCodeText;
        private bool isAuthCodeEnable;
        #endregion

        protected sealed override void InitializedAttribute() { }

        protected sealed override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<SubmitBindingPhoneViewModel>(ViewModels.Services.BindingUC.SubmitBindingPhoneViewModelService.Loaded);
            GoBackCommand = new DelegateCommand<object>(ViewModels.Services.BindingUC.SubmitBindingPhoneViewModelService.GoBack);
            // The text change command routes to ValidationPhoneNumber, so the number is checked
            // each time this command fires, not only when Submit runs.
            TextChangeCommand = new DelegateCommand<SubmitBindingPhoneViewModel>(ViewModels.Services.BindingUC.SubmitBindingPhoneViewModelService.ValidationPhoneNumber);
            // The code request and Submit share the same instance through the parameter, so a code
            // fetched for one Phone value is submitted with whatever Phone holds at submit time.
            GetAuthCodeCommand = new DelegateCommand<SubmitBindingPhoneViewModel>(ViewModels.Services.BindingUC.SubmitBindingPhoneViewModelService.GetAuthCode);
            SubmitCommand = new DelegateCommand<SubmitBindingPhoneViewModel>(ViewModels.Services.BindingUC.SubmitBindingPhoneViewModelService.Submit);
        }

        protected sealed override void RegisterLanguageHandle() { }


        #region 自定义属性
        public string PhoneRegionSelectedNo
        {
            get => phoneRegionSelectedNo;
            set
            {
                // Like every setter in this class, it raises PropertyChanged on each assignment,
                // including one that repeats the current value.
                phoneRegionSelectedNo = value;
                RaisePropertyChanged(nameof(PhoneRegionSelectedNo));
            }
        }

        public string PhoneRegionWaterMark
        {
            get => phoneRegionWaterMark;
            set
            {
                phoneRegionWaterMark = value;
                RaisePropertyChanged(nameof(PhoneRegionWaterMark));
            }
        }

        public string AuthCode
        {
            get => authCode;
            set
            {
                authCode = value;
                RaisePropertyChanged(nameof(AuthCode));
            }
        }
        public string Phone
        {
            get => phone;
            set
            {
                phone = value;
                RaisePropertyChanged(nameof(Phone));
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
        #endregion

        #region 自定义属性
        public ICommand LoadedCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        public ICommand TextChangeCommand { get; set; }
        public ICommand GetAuthCodeCommand { get; set; }
        public ICommand SubmitCommand { get; set; }
        #endregion
    }
}
