/*
 * Runs the phone-registration step of the login window. It has a normal mode and a WeChat mode, in
 * which an unregistered WeChat user binds a phone. GetAuthCode requests a code with type 10 in
 * WeChat mode or 0 otherwise. NextStep checks the code with the server and hands the returned
 * token to the personal-data completion view. WeChat_NextStep posts the WeChat identity with the
 * phone and code, then publishes a login event for the account the server returns. All errors and
 * notices appear through the LoginViewModel's tip text and visibility.
 */
using MControls;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Linq;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using IxbeTor.Models.WeChat;

namespace NorriNor.ViewModels.Services
{
    class RegisterFreeViewModelServices
    {
        /// <summary>
        /// lastNUmber and i are static and shared by every caller; NextStep clears lastNUmber, and
        /// Loaded resets i to 60.
        /// </summary>
        static string lastNUmber = "";
        static int i = 60;

        /// <summary>
        /// 下一步 普通模式
        /// </summary>
        /// <param name="selectedNo"></param>
        /// <param name="phoneNumber"></param>
        public static async void NextStep(String selectedNo, String phoneNumber,string authcode)
        {
            RegisterFreeViewModel vm = ViewModelLocator.GetInstance().RegisterFreeVM;
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;

            // Both inputs are checked before any request is made. The phone is checked first, and
            // each empty input shows its own tip and stops.
            if (string.IsNullOrEmpty(phoneNumber))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneNullTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }

            if (string.IsNullOrEmpty(authcode))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificaitonCodeNullTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }

            string areaCode = vm.PhoneRegionSelectedNo.Substring(1);
            // The region number and phone are joined with no separator, so "+86" and "123" give
            // phone=+86123.
            string phone = string.Format("authcodeCheck?phone={0}{1}&type=0&authCode={2}", selectedNo, phoneNumber, authcode);
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + phone;

            string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "通过手机号注册账号时验证验证码");
            ReSetPswRep jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);

            // Success is the literal string "True", compared case-sensitively. A null body or any
            // other value gives the phone-or-password tip.
            if (jsonResult == null || jsonResult.result != "True")
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneOrPwdErrTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }

            FinishPersonDataViewModel finishPersonDataViewModel = ViewModelLocator.GetInstance().FinishPersonDataVm;
            finishPersonDataViewModel.Account = phoneNumber;
            finishPersonDataViewModel.AuthCode = authcode;
            // The server token goes to the completion view along with the phone and code, and is
            // also kept on the registration view model.
            finishPersonDataViewModel.Token = jsonResult.token;

            lastNUmber = "";
            vm.AuthCode = "";
            // This re-enables the code button and clears the typed code before the view switches.
            vm.CanGetVerification = true;
            vm.Token = jsonResult.token;
            loginvm.SelectUctrol = WindowOprHelper.GetUserControl("FinishPersonalDataView");
        }

        public static async void WeChat_NextStep(String selectedNo, String phoneNumber, string authcode, WeChat_UnRegisteredUserLoginEventHander model)
        {
            RegisterFreeViewModel vm = ViewModelLocator.GetInstance().RegisterFreeVM;
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;

            if (string.IsNullOrEmpty(phoneNumber))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneNullTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }

            if (string.IsNullOrEmpty(authcode))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificaitonCodeNullTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }

            // Drops the region's first character, so "+86" becomes "86", and an empty selection
            // would throw. The result is sent as areaCode, while phone still carries the full
            // prefix.
            string areaCode = vm.PhoneRegionSelectedNo.Substring(1);
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/bindphone";

            // Puts the WeChat identity from the event model together with the phone and code, so a
            // single request carries both.
            WeChat_RegisterModel entity = new WeChat_RegisterModel
            {
                openid = model.openid,
                token = model.token,
                phone = selectedNo + phoneNumber,
                areaCode = areaCode,
                code = authcode,
                nickname = model.nickname,
                avatar = model.avatar
            };

            string content = JsonConvert.SerializeObject(entity);
            // Only the phone number and a receipt line are logged, not the code or the token.
            MToolkit.Log.LogHelper.LogInfo("weChat login and binding phoneNumber:"+ selectedNo + phoneNumber);
            string result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken), "微信登录绑定账号", "application/json");
            MToolkit.Log.LogHelper.LogInfo("WeChat login and binding services respones received");

            WeChatAccountModel jsonResult = JsonConvert.DeserializeObject<WeChatAccountModel>(result);

            // Only code 200 counts as success. Any other code or a null body shows the
            // phone-or-password tip and leaves the entered data in place.
            if (jsonResult == null || jsonResult.code != 200)
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneOrPwdErrTip");

                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                 
                return;
            }

            //需要在这里完成 登录操作
            EventAggregator<WeChat_RegisteredUserLoginEventHander>.Instance.Publish(null, new WeChat_RegisteredUserLoginEventHander
            {
                Info = new WeChatAccountInfoModel()
                {
                    avatar=jsonResult.data.avatar,
                    number= jsonResult.data.number,
                    password=jsonResult.data.password,
                    nickname=jsonResult.data.nickname
                }
            });

            // Inputs and the WeChat parameter are cleared only after the login event is published,
            // so a failed bind keeps them for another try.
            ClearInfo();
        }

        public static async void GetAuthCode(String selecteNo, String phoneNumber, bool isWeChatMode)
        {
            RegisterFreeViewModel vm = ViewModelLocator.GetInstance().RegisterFreeVM;
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;

            string lang = "zh_CN";
            if (SoftwareInfoModel.Instance.Language == "en-us")
            {
                lang = "en";
            }
            else
            {
                lang = "zh_CN";
            }

            // The type value is the only difference between WeChat and normal code requests.
            int type = isWeChatMode ? 10 : 0;

            // Strips the region's first character, so "+86" is sent as areaCode 86 while the phone
            // goes unprefixed.
            string areaCode = vm.PhoneRegionSelectedNo.Substring(1);
            string phone = string.Format("authcode?phone={0}&areaCode={1}&type={2}&language={3}", phoneNumber, areaCode, type, lang);
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + phone;
            string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "通过手机号注册账号时获取验证码");
            ReSetPswRep jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);

            if (jsonResult == null)
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                return;
            }
            // Result "0" disables the button and sets StartTiming. Codes 1, 10, 13, 14, 15 and 16
            // each map to a tip, with 13 to 15 sharing the invalid-phone text. Any other code
            // changes nothing.
            switch (jsonResult.result)
            {
                case "0":
                    vm.CanGetVerification = false;
                    vm.StartTiming = true;
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "1":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "10":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LosPhoneParam");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "13":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "14":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "15":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                case "16":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserHasExist");
                    loginvm.ErrtipVisibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// This is the shared reset used after a WeChat bind and when switching to email
        /// registration. Nulling WeChatParameter makes the next Loaded choose the normal title.
        /// </summary>
        static void ClearInfo()
        {
            RegisterFreeViewModel vm = ViewModelLocator.GetInstance().RegisterFreeVM;

            vm.PhoneNumber = "";
            vm.AuthCode = "";
            vm.WeChatParameter = null;
        }

        public static void Loaded()
        {
            RegisterFreeViewModel vm = ViewModelLocator.GetInstance().RegisterFreeVM;
            // Only this local copy of the configured address gets the scheme prefix; the setting
            // itself is unchanged.
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl;

            if (vm.WeChatParameter != null)
            {
                vm.Title = ResourceHelper.LoadLanFromKey("RegistView_BindingMobile");
            }
            else
            {
                vm.Title = ResourceHelper.LoadLanFromKey("RegistView_Title");
            }

            vm.PhoneRegionWaterMark = ResourceHelper.LoadLanFromKey("LoginView_InputPhoneTip");


            if (!url.Contains("http://"))
            {
                url = "http://" + url;
            }

            vm.Useragreement = new Uri(url + "/protocol/user-agreement.html");

            vm.Privicypolicy = new Uri(url + "/protocol/privacy-policy.html");
            vm.GetAuthContent = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
            i = 60;

            // Collapses the login window's settings element while this view is shown.
            ViewModelLocator.GetInstance().LoginVM.Settingvisibility = System.Windows.Visibility.Collapsed;
        }

        public static void SwitchEmailRegister(RegisterFreeViewModel viewModel)
        {
            // ClearInfo runs first, so any WeChat parameter and typed phone or code do not carry
            // into email registration.
            ClearInfo();
            viewModel.CanGetVerification = false;
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("RegisterEmailView");
        }
    }
}
