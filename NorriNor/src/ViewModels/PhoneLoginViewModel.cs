/*
 * Backs the phone login screen. It holds bindable properties for the number, the verification
 * code, the title and the account-list state, plus commands that mostly forward to static
 * PhoneLoginViewModelService methods. When the window loads it calls the service first, then reads
 * the private flag from SoftwareInfoModel and chooses the title. The login mode is carried by
 * LoginTitleText itself: UsePhoneLogin swaps it between two localized strings, and Login compares
 * it against one of them to pick a service overload. The language handler rebuilds the title from
 * IsPWDLogin so that comparison still matches after a switch, and navigation goes through the
 * shared LoginVM from ViewModelLocator.
 */
using MToolKit.MVVM.Framework;
using System;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace NorriNor.ViewModels
{
    public class PhoneLoginViewModel : BaseViewModel
    {
        #region Command
        /// <summary>
        /// Until WinLoad runs, LoginTitleText is null, so Login and UsePhoneLogin treat the screen
        /// as not being in the PwdLoginTip mode.
        /// </summary>
        public ICommand WinLoaded { get; set; }

        public ICommand TogClickCommand { get; set; }

        /// <summary>
        /// 清除账户按钮命令
        /// </summary>
        public ICommand ClearUserNumCommand { get; set; }

        public ICommand GetVerificationCodeCommand { get; set; }

        public ICommand ForgotPasswordCommand { get; set; }

        public ICommand GoToHomeCommand { get; set; }

        public ICommand PhoneTextChangedCommand { get; set; }

        public ICommand LoginCommand { get; set; }

        public ICommand RegistCommand { get; set; }

        public ICommand UsePhoneLoginCommand { get; set; }

        public ICommand EmailLoginCommand { get; set; }

        public ICommand DeleteRecordCommand { get; set; }

        public ICommand UserListChangedCommand { get; set; }

        /// <summary>
        /// Created as DelegateCommand&lt;EventCommandParameter&gt;, but UserTextChanged ignores its
        /// argument and the service call takes none.
        /// </summary>
        public ICommand UserTextChangedCommand { get; set; }

        #endregion

        #region Property
        /// <summary>
        /// 为true时显示。
        /// </summary>
        private bool isPrivate;

        /// <summary>
        /// Copied from SoftwareInfoModel.Instance in WinLoad. When true, the title shows the
        /// private-login text instead of the code-login tip.
        /// </summary>
        public bool IsPrivate
        {
            get { return isPrivate; }
            set { isPrivate = value; RaisePropertyChanged("IsPrivate"); }
        }

        private string loginTitleText;
        /// <summary>
        /// 顶部标题。
        /// </summary>
        public string LoginTitleText
        {
            get { return loginTitleText; }
            set { loginTitleText = value; RaisePropertyChanged("LoginTitleText"); }
        }
        /// <summary>
        /// 用PWD登陆
        /// </summary>
		private bool isPwdLogin = true;

        /// <summary>
        /// Kept paired with the title: true goes with the LoginView_CodeLoginTip text and false
        /// with LoginView_PwdLoginTip, as UsePhoneLogin sets them together.
        /// LoginLanguageChangedEvent rebuilds the title from this pairing.
        /// </summary>
        public bool IsPWDLogin
        {
            get { return isPwdLogin; }
            set { isPwdLogin = value; RaisePropertyChanged("IsPWDLogin"); }
        }


        private string phoneRegionSelectedNo;
        /// <summary>
        /// 区号。
        /// </summary>
        public string PhoneRegionSelectedNo
        {
            get { return phoneRegionSelectedNo; }
            set { phoneRegionSelectedNo = value; RaisePropertyChanged("PhoneRegionSelectedNo"); }
        }


        private string phoneRegionWaterMark;

        public string PhoneRegionWaterMark
        {
            get { return phoneRegionWaterMark; }
            set { phoneRegionWaterMark = value; RaisePropertyChanged("PhoneRegionWaterMark"); }
        }

        private bool startTiming;
        /// <summary>
        /// 开始定时获取验证码。
        /// </summary>
        public bool StartTiming
        {
            get { return startTiming; }
            set { startTiming = value; RaisePropertyChanged("StartTiming"); }
        }



        private string phoneNumber;
        /// <summary>
        /// 手机号码。
        /// </summary>
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set
            {
                // Notifies only on a real change. UsePhoneLogin relies on this by assigning an
                // empty string first, so that assigning the same number again still raises
                // PhoneNumber.
                if (phoneNumber != value)
                {
                    phoneNumber = value;
                    RaisePropertyChanged("PhoneNumber");
                }
            }
        }


        private string verificationCode;
        /// <summary>
        /// 收到的验证码。
        /// </summary>
        public string VerificationCode
        {
            get { return verificationCode; }
            set { verificationCode = value; RaisePropertyChanged("VerificationCode"); }
        }


        private string getCodeBtnContent;

        public string GetCodeBtnContent
        {
            get { return getCodeBtnContent; }
            set { getCodeBtnContent = value; RaisePropertyChanged("GetCodeBtnContent"); }
        }

        private bool isAutoLogin = true;

        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; RaisePropertyChanged("IsAutoLogin"); }
        }

        private bool isRememberPassword = false;

        public bool IsRememberPassword
        {
            get
            {
                return isRememberPassword;
            }

            set { isRememberPassword = value; RaisePropertyChanged("IsRememberPassword"); }
        }
        /// <summary>
        /// 历史记录
        /// </summary>
        private ObservableCollection<string> displayLastsetting = new ObservableCollection<string>();

        /// <summary>
        /// Starts as an empty collection. Replacing it raises DisplayLastsetting, while adding or
        /// removing items notifies through the collection itself.
        /// </summary>
        public ObservableCollection<string> DisplayLastsetting
        {
            get { return displayLastsetting; }
            set { displayLastsetting = value; RaisePropertyChanged("DisplayLastsetting"); }
        }

        private bool userListTogChecked;
        /// <summary>
        /// 账号列表选中
        /// </summary>
        public bool UserListTogChecked
        {
            get { return userListTogChecked; }
            set { userListTogChecked = value; RaisePropertyChanged("UserListTogChecked"); }
        }

        /// <summary>
        /// 用户名清除按钮
        /// </summary>
        private Visibility deleteVisibility = Visibility.Visible;

        public Visibility DeleteVisibility
        {
            get { return deleteVisibility; }
            // Raises only when the value actually changes; the field starts as Visible.
            set { if (deleteVisibility != value) { deleteVisibility = value; RaisePropertyChanged("DeleteVisibility"); } }
        }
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
            // Removing the handler before adding it means repeated initialization leaves one
            // subscription from this instance, not one per call.
            EventAggregator<LanguageChangedEventArg>.Instance.Event -= LoginLanguageChangedEvent;
            EventAggregator<LanguageChangedEventArg>.Instance.Event += LoginLanguageChangedEvent;

            WinLoaded = new DelegateCommand<object>(WinLoad);

            GoToHomeCommand = new DelegateCommand<object>(GoToHome);

            GetVerificationCodeCommand = new DelegateCommand<object>(GetVerificaitonCode);

            PhoneTextChangedCommand = new DelegateCommand<object>(PhoneChanged);

            ForgotPasswordCommand = new DelegateCommand<object>(ForgotPwd);

            LoginCommand = new DelegateCommand<object>(Login);

            RegistCommand = new DelegateCommand<object>(Regist);

            UsePhoneLoginCommand = new DelegateCommand<object>(UsePhoneLogin);

            EmailLoginCommand = new DelegateCommand<object>(EmailLogin);

            // Wired straight to a static service method, so the toggle's command parameter reaches
            // the service without passing through this class.
            TogClickCommand = new DelegateCommand<object>(PhoneLoginViewModelService.ToggelButtonClick);

            ClearUserNumCommand = new DelegateCommand<object>(ClearUserText);

            DeleteRecordCommand = new DelegateCommand<object>(DeleteHistoryList);

            UserListChangedCommand = new DelegateCommand<object>(UserListChanged);
            UserTextChangedCommand = new DelegateCommand<EventCommandParameter>(UserTextChanged);

        }
        /// <summary>
        /// 语言切换命令
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }

        private void WinLoad(object j)
        {
            // The title and mode are assigned after the service call, so they take precedence over
            // any value the service gives these properties.
            PhoneLoginViewModelService.WinLoaded();
            IsPrivate = SoftwareInfoModel.Instance.IsPrivate;           
            if (IsPrivate)
            {
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_PrivateLogin");
            }
            else
            {
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_CodeLoginTip");
                // Only the non-private branch resets the mode, keeping IsPWDLogin in step with the
                // code-login title. The private branch leaves IsPWDLogin as it was.
                IsPWDLogin = true;
            }
        }

        private void LoginLanguageChangedEvent(object arg1, LanguageChangedEventArg arg)
        {
            // Rebuilds the title from IsPWDLogin instead of translating the old text, so after a
            // switch the title is the new language's string and the equality checks in Login and
            // UsePhoneLogin still match. In private mode this also replaces the private-login
            // title with one of the two tips.
            if (IsPWDLogin)
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_CodeLoginTip");
            else
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_PwdLoginTip");
        }

        /// <summary>
        /// 清除手机号。
        /// </summary>
        /// <param name="j"></param>
        private void ClearUserText(object j)
        {
            PhoneNumber = "";
        }

        /// <summary>
        /// 忘记密码。
        /// </summary>
        /// <param name="j"></param>
        private void ForgotPwd(object j)
        {
            // Marks the reset flow as phone-based before starting it. RepeatPwdSucViewModel.Login
            // reads this flag to return to PhoneLoginView rather than AccountLoginView.
            ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd = false;
            AccountLoginViewModelService.ForgotPassword();
        }
        private void GoToHome(object j)
        {
            LoginViewModel login = ViewModelLocator.GetInstance().LoginVM;
            // Navigation swaps the user control shown by the shared LoginViewModel.
            login.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
        }
        /// <summary>
        /// 获取验证码。
        /// </summary>
        /// <param name="j"></param>
        private void GetVerificaitonCode(object j)
        {
            // The first argument is always an empty string here, and the phone number is passed as
            // typed, untrimmed.
            PhoneLoginViewModelService.GetVerificationCode("", this.PhoneNumber);
        }

        private void EmailLogin(object j)
        {
            PhoneLoginViewModelService.UseAccountPWDLogin();
        }

        private void PhoneChanged(object j)
        {
        }


        private void UsePhoneLogin(object j)
        {
            // Any entered code is dropped on every switch, in either direction.
            VerificationCode = string.Empty;
            // The current title decides the direction. The PwdLoginTip text switches to the
            // code-login tip; anything else, including null or the private-login title, switches
            // to PwdLoginTip.
            if (LoginTitleText == ResourceHelper.LoadLanFromKey("LoginView_PwdLoginTip"))
            {
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_CodeLoginTip");
                IsPWDLogin = true;
                // PhoneNumber stays null until something assigns it, so null is treated as empty
                // before trimming.
                string str = (this.PhoneNumber ?? string.Empty).Trim();
                // Going through empty guarantees a PhoneNumber notification even when trimming
                // changes nothing. For example, "12345" trimmed is still "12345", so assigning it
                // directly would raise nothing.
                this.PhoneNumber = string.Empty;
                this.PhoneNumber = str;

            }
            else
            {
                LoginTitleText = ResourceHelper.LoadLanFromKey("LoginView_PwdLoginTip");
                IsPWDLogin = false;
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="j"></param>
        private void Login(object j)
        {
            // Uses the same title test as UsePhoneLogin. With the PwdLoginTip title, the
            // three-argument overload gets an empty first argument, the number and the code;
            // otherwise the two-argument overload gets the number and the code. For example, after
            // one toggle from a non-private load the title is PwdLoginTip, so the three-argument
            // call is made.
            if (LoginTitleText == ResourceHelper.LoadLanFromKey("LoginView_PwdLoginTip"))
            {
                PhoneLoginViewModelService.Login("", this.PhoneNumber, VerificationCode);
                return;
            }
            PhoneLoginViewModelService.Login(this.PhoneNumber, this.VerificationCode);
        }

        /// <summary>
        /// 注册。
        /// </summary>
        /// <param name="j"></param>
        private void Regist(object j)
        {
            PhoneLoginViewModelService.Regist();
        }

        private void DeleteHistoryList(object j)
        {
            PhoneLoginViewModelService.DeleteHistoryList();
        }

        private void UserListChanged(object j)
        {
            // Passes the command parameter through unchanged for the service to interpret.
            PhoneLoginViewModelService.UserListChanged(j);
        }

        private void UserTextChanged(object j)
        {
            PhoneLoginViewModelService.UserTextChanged();
        }
    }
}
