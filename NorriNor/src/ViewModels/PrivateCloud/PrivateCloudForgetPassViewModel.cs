/*
 * Handles the private-cloud password reset: the user gives a user name and a new password twice,
 * and nextStep sends them to the server's setpsw_v2 endpoint. The checks run in order: first the
 * two passwords must match, then, in a private deployment, the lencenCheck endpoint must not
 * return result 1. The password is encrypted with DesEncryptHelper before serialization. The
 * response code becomes a localized message in the shared LoginViewModel's ErrTip, or, on success,
 * a switch to the RepeatPwdSucView control.
 */
using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Models.JsonModel.Private;

namespace NorriNor.ViewModels.PrivateCloud
{
    /// <summary>
    /// 忘记密码Views视图模型
    /// </summary>
    public class PrivateCloudForgetPassViewModel : BaseViewModel
    {
        private string userNameText;
        private string password;
        private string passwordTwo;
      
        public ICommand NextStepCommand { get; set; }
        public ICommand GoBackCommand { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserNameText
        {
            get { return userNameText; }
            set { userNameText = value; RaisePropertyChanged("UserNameText"); }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; RaisePropertyChanged("Password"); }
        }
        /// <summary>
        /// 再次密码
        /// </summary>
        public string PasswordTwo
        {
            get { return passwordTwo; }
            set { passwordTwo = value; RaisePropertyChanged("PasswordTwo"); }
        }

        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            this.NextStepCommand = new DelegateCommand<object>(nextStep);
            GoBackCommand = new DelegateCommand<object>(obj =>
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            });
        }
        /// <summary>
        /// 更改语言
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
           
        }
        private async void nextStep(object obj)
        {
            // Uses plain string equality, so two null passwords also pass. No length or format
            // check is made here, unlike in registration.
            if (Password != PasswordTwo)
            {
                ViewModelLocator.GetInstance().LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_TwoPwdERR");
                ViewModelLocator.GetInstance().LoginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
            // The license check runs only when SoftwareInfoModel.Instance.IsPrivate is set;
            // otherwise the request goes straight to the reset call.
            if(SoftwareInfoModel.Instance.IsPrivate)
            {
                // The GET goes to the lencenCheck path under the configured system URL.
                string authenInfo = await HttpHelper.GetAsync($"{SoftwareInfoModel.Instance.GetSysConfigUrl}/restapi/v1/user/lencenCheck", null, null, 3, null, default(System.Threading.CancellationToken),
                    "私有云登录，重设密码时获取授权状态");
                var recvCheck = JsonConvert.DeserializeObject<RecvCheckLencenModel>(authenInfo);
                // Only result 1 stops the reset, with the LoginView_LencenErr message; any other
                // value lets it continue.
                if (recvCheck.result == 1)
                {
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LencenErr");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    return;
                }
            }
            ModifyPassModel pass = new ModifyPassModel();
            // The user name is sent in the phone field as typed, with no format check.
            pass.phone = UserNameText;
            // Only the password is encrypted; the user name is not.
            pass.psw = DesEncryptHelper.Encrypt(Password);
            string content = JsonConvert.SerializeObject(pass);

            string url = $"{SoftwareInfoModel.Instance.GetSysConfigUrl}/restapi/v1/user/setpsw_v2";

            // The async lambda runs as an Action, so Invoke returns at its first await, and
            // nextStep does not wait for the POST or its handling to finish.
            Application.Current.Dispatcher.Invoke(async () =>
            {
                string result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken),
                    "私有云登录，重设密码", "application/json");
                ReSetPswRep jsonResult = null;
                // A response that is not valid JSON leaves jsonResult null instead of throwing.
                try
                {
                    jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);
                }
                catch (JsonException)
                {
                }
                // A null jsonResult or an unlisted code matches no case, so nothing is shown and
                // the form keeps its values.
                switch (jsonResult?.result)
                {
                    case "0":
                        ForgotPasswordViewModel forgotvm = ViewModelLocator.GetInstance().ForgotPasswordVM;
                        // Both password fields are cleared before the success control is shown;
                        // UserNameText keeps its value.
                        Password = "";
                        PasswordTwo = "";
                        loginvm.SelectUctrol = WindowOprHelper.GetUserControl("RepeatPwdSucView");
                        break;
                    // The error codes reuse the registration message keys, so their wording comes
                    // from the registration texts.
                    case "1":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AuthcodeErr");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "2":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AccountHasExist");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "3":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("ForgotPwsViwe_UserNotExist");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_EmailHasRegist");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "10":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfPhoneErr");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "11":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfAuthcode");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "12":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfPwd");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "13":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfEmail");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "14":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_PhoneInvalid");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "15":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_EmailInvalid");
                        loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
               }
            });
        }
    }
}
