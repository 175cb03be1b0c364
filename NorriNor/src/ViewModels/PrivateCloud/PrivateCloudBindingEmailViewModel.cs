/*
 * Binds an email address to the signed-in private-cloud account from a view hosted inside the
 * binding window. LoadCommand clears the form each time the view is shown. SubmitCommand first
 * checks the typed password against the current user's stored password and the address against a
 * pattern, then posts the binding request. On a successful reply the returned address is copied
 * into the user account, the current info model and the person-data view model, the binding window
 * closes and a success tip is set there. On failure a localized error tip shows here for about one
 * second, and GoBackCommand swaps the window back to the email-management view.
 */
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;

namespace NorriNor.ViewModels.PrivateCloud
{
    public class PrivateCloudBindingEmailViewModel : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// Typed by the user and compared as plain text in submit with the current user's stored
        /// password.
        /// </summary>
        private string loginPassword;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword
        {
            get { return loginPassword; }
            set { loginPassword = value; RaisePropertyChanged("LoginPassword"); }
        }
        /// <summary>
        /// 密码错误提示显示隐藏
        /// </summary>
        private Visibility passwordErrVisibility = Visibility.Collapsed;
        /// <summary>
        /// Set to Visible by submit when the password check fails or when the address fails the
        /// pattern; in both cases no request is sent.
        /// </summary>
        public Visibility PasswordErrVisibility
        {
            get { return passwordErrVisibility; }
            set { passwordErrVisibility = value; RaisePropertyChanged("PasswordErrVisibility"); }
        }
        /// <summary>
        /// 邮箱
        /// </summary>
        private string email;
        public string Email
        {
            get { return email; }
            set { email = value; RaisePropertyChanged("Email"); }
        }
        private string errorTip;
        /// <summary>
        /// Holds the localized failure message that submit picks from the server's reply code.
        /// </summary>
        public string ErrorTip
        {
            get { return errorTip; }
            set { errorTip = value; RaisePropertyChanged("ErrorTip"); }
        }
        private Visibility errorTipVisibility;
        /// <summary>
        /// Shown together with ErrorTip after a failed bind, and hidden again by a background task
        /// about one second later.
        /// </summary>
        public Visibility ErrorTipVisibility
        {
            get { return errorTipVisibility; }
            set { errorTipVisibility = value; RaisePropertyChanged("ErrorTipVisibility"); }
        }
        #endregion

        #region 命令
        /// <summary>
        /// 返回
        /// </summary>
        public ICommand GoBackCommand { get; set; }
        /// <summary>
        ///  提交
        /// </summary>
        public ICommand SubmitCommand { get; set; }
        /// <summary>
        /// 切换界面加载
        /// </summary>
        public ICommand LoadCommand { get; set; }
        #endregion
        protected override void InitializedAttribute()
        {
        }
        protected override void InitializedCommand()
        {
            // Runs each time the view loads, so a reopened form starts empty. It also gives Email
            // a non-null value, which submit's Regex.IsMatch needs because it throws on null
            // input.
            LoadCommand = new DelegateCommand<object>(new Action<object>((obj) =>
            {
                Email = string.Empty;
                LoginPassword = string.Empty;
                ErrorTip = string.Empty;
                ErrorTipVisibility = Visibility.Collapsed;
            }));
            GoBackCommand = new DelegateCommand<object>(new Action<object>((obj) =>
            {
                // Going back replaces the control hosted in the binding window rather than opening
                // a new window.
                var bindingVm = ViewModelLocator.GetInstance().BindingViewModel;
                bindingVm.SelectedUserControl = WindowOprHelper.GetUserControl("BindingEmailManageView");
            }));
            // submit is async void, so the command returns at the first await while the request is
            // still running.
            SubmitCommand = new DelegateCommand<object>(new Action<object>(submit));
        }
        protected override void RegisterLanguageHandle()
        {
        }
        private async void submit(object obj)
        {
            // Plain string comparison with the password held in memory for the current user.
            if (LoginPassword != UserInfoDPLService.GetCurrentInfoModel().Password)
            {
                PasswordErrVisibility = Visibility.Visible;
                return;
            }
            if (!Regex.IsMatch(Email, @"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$"))
            {
                PasswordErrVisibility = Visibility.Visible;
                return;
            }
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/bindPhoneOrEmail";

            // The address goes in the phone field of BindingModel, the same field and endpoint the
            // phone-binding view uses; code is sent as the fixed string -1.
            var content = JsonConvert.SerializeObject(new BindingModel
            {
                mzNumber = UserInfoDPLService.GetCurrentInfoModel().Number,
                phone = Email,
                code = "-1"
            });
            var result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken), "私有云登录绑定邮箱");
            BindingAccountModel model = null;
            try
            {
                // A null or empty reply, or JSON that fails to parse, leaves model null. That null
                // model goes to the failure branch and gets the generic server-error tip.
                if (!string.IsNullOrEmpty(result))
                {
                    model = JsonConvert.DeserializeObject<BindingAccountModel>(result);
                }
            }
            catch (JsonException)
            {
                model = null;
            }
            // Success needs a parsed reply, status true and code 200. A successful reply with null
            // data updates nothing, shows no tip and leaves the window open.
            if (model != null && model.status && model.code == 200)
            {
                if (model.data != null)
                {
                    //弹出相应提示信息
                    UserInfoDPLService.UserAccount.Email = model.data.bindIf.email;
                    // The address returned by the server, not the typed one, is written to both
                    // the account and the current info model, so later reads agree.
                    UserInfoDPLService.GetCurrentInfoModel().Email = model.data.bindIf.email;
                    var personVm = ViewModelLocator.GetInstance().PersonDataVM;
                    personVm.MyEmail = model.data.bindIf.email;
                    // The window closes before the tip is set on the person-data view model, so
                    // the success message shows on that view rather than in this form.
                    WindowOprHelper.CloseWindow("BindingView");
                    personVm.IsShowErrTip = Visibility.Visible;
                    personVm.ErrTip = ResourceHelper.LoadLanFromKey("BindingView_BindingSucess");
                }
            }
            else
            {
                //绑定失败时弹出相应提示信息
                switch (model?.code)
                {
                    // Code 16 maps to the account-already-exists message. Codes 500, 4105, every
                    // other code and a null model all get the generic server-error message.
                    case 16:
                        ErrorTip = ResourceHelper.LoadLanFromKey("RegistView_AccountHasExist");
                        break;
                    case 500:
                    case 4105:
                        ErrorTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                        break;
                    default:
                        ErrorTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                        break;
                }
                ErrorTipVisibility = Visibility.Visible;
                //一秒钟后提示消失
                Task.Factory.StartNew(() =>
                {
                    // This runs on a task that is started but not awaited, so submit returns at
                    // once and the tip is hidden after a one-second sleep.
                    System.Threading.Thread.Sleep(1000);
                    ErrorTipVisibility = Visibility.Collapsed;
                });
            }
        }
    }
}
