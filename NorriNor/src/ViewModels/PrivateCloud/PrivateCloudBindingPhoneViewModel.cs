/*
 * Binds a mobile number to the signed-in private-cloud account from a view hosted inside the
 * binding window. LoadCommand clears the form on each load. SubmitCommand checks the typed
 * password against the current user's stored password and posts the number with no format check.
 * On success the returned number is copied into the user account, the current info model and the
 * person-data view model, and the main view model's Number is refreshed. The binding window then
 * closes and a success tip is set there. On failure a localized tip shows here for about one
 * second, and GoBackCommand returns to the phone-management view.
 */
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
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
    public class PrivateCloudBindingPhoneViewModel : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// Compared as plain text in submit with the current user's stored password.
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
        /// submit sets this to Visible only when the password does not match.
        /// </summary>
        public Visibility PasswordErrVisibility
        {
            get { return passwordErrVisibility; }
            set { passwordErrVisibility = value; RaisePropertyChanged("PasswordErrVisibility"); }
        }
        /// <summary>
        /// 手机号码
        /// </summary>
        private string phone;
        /// <summary>
        /// Sent to the server exactly as typed, since submit applies no pattern check to it.
        /// </summary>
        public string Phone
        {
            get { return phone; }
            set { phone = value; RaisePropertyChanged("Phone"); }
        }
        private string errorTip;
        public string ErrorTip
        {
            get { return errorTip; }
            set { errorTip = value; RaisePropertyChanged("ErrorTip"); }
        }
        private Visibility errorTipVisibility;
        /// <summary>
        /// Made Visible together with ErrorTip after a failed bind, and hidden by a background task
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
            // Runs each time the view loads, so a reopened form starts with empty fields and no
            // tip showing.
            LoadCommand = new DelegateCommand<object>(new Action<object>((obj) =>
            {
                ErrorTip = string.Empty;
                ErrorTipVisibility = Visibility.Collapsed;

                LoginPassword = string.Empty;
                Phone = string.Empty;
            }));
            GoBackCommand = new DelegateCommand<object>(new Action<object>((obj) =>
            {
                var bindingVm = ViewModelLocator.GetInstance().BindingViewModel;
                // Swaps the control hosted in the binding window back to the phone-management
                // control.
                bindingVm.SelectedUserControl = WindowOprHelper.GetUserControl("BindingPhoneManageView");
            }));
            // submit is async void, so the command returns at its first await and the reply is
            // handled when it arrives.
            SubmitCommand = new DelegateCommand<object>(new Action<object>(submit));
        }
        protected override void RegisterLanguageHandle()
        {
        }
        private async void submit(object obj)
        {
            // On a mismatch the method stops before any request is made.
            if (LoginPassword != UserInfoDPLService.GetCurrentInfoModel().Password)
            {
                PasswordErrVisibility = Visibility.Visible;
                return;
            }
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/bindPhoneOrEmail";

            // Uses the same endpoint and body shape as the email binding; the number goes in phone
            // and code is the fixed string -1.
            var content = JsonConvert.SerializeObject(new BindingModel
            {
                mzNumber = UserInfoDPLService.GetCurrentInfoModel().Number,
                phone = Phone,
                code = "-1"
            });
            var result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken), "私有云登录绑定手机号");
            BindingAccountModel model = null;
            try
            {
                // A reply that is not valid JSON is caught here and leaves model null, which sends
                // control to the failure branch.
                model = JsonConvert.DeserializeObject<BindingAccountModel>(result);
            }
            catch (JsonException)
            {
            }
            // Success needs a parsed reply, status true and code 200. When data is null nothing is
            // updated and the window stays open with no tip.
            if (model != null && model.status && model.code == 200)
            {
                if (model.data != null)
                {
                    //弹出相应提示信息
                    UserInfoDPLService.UserAccount.Mobile = model.data.bindIf.mobile;
                    // The number returned by the server is written to both the account and the
                    // current info model.
                    UserInfoDPLService.GetCurrentInfoModel().Mobile = model.data.bindIf.mobile;
                    // MainVM.Number is refreshed from the account's Number, not from the bound
                    // mobile.
                    ViewModelLocator.GetInstance().MainVM.Number = UserInfoDPLService.UserAccount.Number;
                    var personVm = ViewModelLocator.GetInstance().PersonDataVM;
                    personVm.Myphone = model.data.bindIf.mobile;
                    // Closing the window before setting the tip means the success message shows on
                    // the person-data view rather than in this form.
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
                    // Code 16 shows the account-exists text. Codes 500, 4105, any other code and a
                    // null model all show the generic server-error text.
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
                    // This runs on a task that is started but not awaited, so submit finishes at
                    // once and the tip hides after a one-second sleep.
                    System.Threading.Thread.Sleep(1000);
                    ErrorTipVisibility = Visibility.Collapsed;
                });
            }
        }
    }
}
