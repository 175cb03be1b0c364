/*
 * Runs private-cloud account registration. Loading clears the four text fields and builds the
 * agreement and policy links from the system config URL. nextStep validates in a fixed order:
 * password match, then password length, then a user name that is a mobile number or an email. It
 * stops at the first failure with a message in the shared LoginViewModel. It then posts the user
 * name, encrypted password and nickname to reg_v2. Result 0 hands the returned username to
 * PrivateCloudRegistSucViewModel and shows the success view; other codes become localized
 * messages.
 */
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;

namespace NorriNor.ViewModels.PrivateCloud
{
    /// <summary>
    /// 私有化部署注册帐号
    /// </summary>
    public class PrivateCloudRegistViewModel : BaseViewModel
    {
        /// <summary>
        /// 用户名称
        /// </summary>
        private string userNameText;

        /// <summary>
        /// 昵称
        /// </summary>
        private string nickNameText;

        /// <summary>
        /// 密码
        /// </summary>
        private string passwordText;

        /// <summary>
        /// 再次输入密码
        /// </summary>
        private string passwordAgainText;


        /// <summary>
        /// 隐私政策
        /// </summary>
        private Uri privicypolicy;

        /// <summary>
        /// 用户协议
        /// </summary>
        private Uri useragreement;
        public string UserNameText
        {
            get { return userNameText; }
            set { userNameText = value; RaisePropertyChanged("UserNameText"); }
        }
        public string NickNameText
        {
            get { return nickNameText; }
            set { nickNameText = value; RaisePropertyChanged("NickNameText"); }
        }
        public string PassWordText
        {
            get { return passwordText; }
            set { passwordText = value; RaisePropertyChanged("PassWordText"); }
        }
        public string PasswordAgainText
        {
            get { return passwordAgainText; }
            set { passwordAgainText = value; RaisePropertyChanged("PasswordAgainText"); }
        }
        public Uri Privicypolicy
        {
            get { return privicypolicy; }
            set { privicypolicy = value; RaisePropertyChanged("Privicypolicy"); }
        }
        public Uri Useragreement
        {
            get { return useragreement; }
            set { useragreement = value; RaisePropertyChanged("Useragreement"); }
        }
        public ICommand GoBackCommand { get; set; }
        public ICommand NextStepCommand { get; set; }
        public ICommand LoadCommand { get; set; }
        public ICommand PrivicyCommand { get; set; }

        public ICommand UserAgreementCommand { get; set; }

        protected override void InitializedAttribute()
        {
           
        }
        protected override void InitializedCommand()
        {
            LoadCommand = new DelegateCommand<object>(obj =>
            {
                // One chained assignment sets all four fields to an empty string, so the form
                // starts blank on each load.
                PassWordText =
                    PasswordAgainText = 
                UserNameText = 
                 NickNameText = String.Empty;

                string url = SoftwareInfoModel.Instance.GetSysConfigUrl;
                if (!url.Contains("http://"))
                {
                    url = "http://" + url;
                }
                Useragreement = new Uri(url + "/protocol/user-agreement.html");
                Privicypolicy = new Uri(url + "/protocol/privacy-policy.html");
            });

            GoBackCommand = new DelegateCommand<object>(obj =>
              {
                  ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
              });

            NextStepCommand = new DelegateCommand<object>(nextStep);

            // One delegate serves both commands. It acts only when the parameter is a Hyperlink,
            // opening its NavigateUri through the shell so the system's default handler shows the
            // page; any other parameter is ignored.
            UserAgreementCommand = PrivicyCommand = new DelegateCommand<object>(obj =>
              {
                  if (obj is System.Windows.Documents.Hyperlink hyperlink) System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri) { UseShellExecute = true });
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
            // The match check comes first, so a length error is reported only once both entries
            // agree.
            if (PassWordText != PasswordAgainText)
            {
                ViewModelLocator.GetInstance().LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_TwoPwdERR");
                ViewModelLocator.GetInstance().LoginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            // The length must be 6 to 20 characters inclusive: "abc12" (5) is rejected, a
            // 20-character password passes and a 21-character one is rejected.
            if (PassWordText.Length < 6 || PassWordText.Length > 20)
            {
                ViewModelLocator.GetInstance().LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_InputPwdTip");
                ViewModelLocator.GetInstance().LoginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            //判断注册是手机号还是邮箱
            if (!Regex.IsMatch(UserNameText, @"^1[23456789]\d{9}$") && !Regex.IsMatch(UserNameText, @"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$"))
            {
                ViewModelLocator.GetInstance().LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("PrivateCloudRegist_UserNameErrTip");
                ViewModelLocator.GetInstance().LoginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            RegisterInfo registerInfo = new RegisterInfo();
            // Phone carries the user name in whichever of the two forms it has.
            registerInfo.Phone = UserNameText;
            // Only the password is encrypted, with the same DesEncryptHelper used for the password
            // reset.
            registerInfo.Password = DesEncryptHelper.Encrypt(PassWordText);
            registerInfo.NickName = NickNameText;

            string phone = JsonConvert.SerializeObject(registerInfo);
            string url = $"{SoftwareInfoModel.Instance.GetSysConfigUrl}/restapi/v1/user/reg_v2";
            // The call is awaited directly, so the result handling below runs after the response
            // arrives.
            string result = await HttpHelper.PostAsync(url, phone, null, null, 3, null, default(System.Threading.CancellationToken),
                "私有云注册账号", "application/json");
            RecvRegSucModel jsonResult = null;
            try
            {
                // Invalid JSON is swallowed and leaves jsonResult null, which the next check turns
                // into the Common_ServerErr message.
                jsonResult = JsonConvert.DeserializeObject<RecvRegSucModel>(result);
            }
            catch (JsonException)
            {
            }
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
            if (jsonResult == null)
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }

            // Codes not listed, including 3, show nothing and leave the form as it was.
            switch (jsonResult.result)
            {
                case "0":
                    // MzNumber is set before the view switches, so the success view has the new
                    // username when it appears.
                    ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber = jsonResult.username;
                    loginvm.SelectUctrol = WindowOprHelper.GetUserControl("PrivateCloudRegistSucView");

                    // The form is cleared only on success, so failed attempts keep what the user
                    // typed.
                    UserNameText =
                     NickNameText =
                    PassWordText =
                   PasswordAgainText =string.Empty;
                    break;
                case "1":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AuthcodeErr");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    break;
                case "2":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AccountHasExist");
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
        }
    }
}
