/*
 * Static service methods behind an email registration screen, all working through shared view
 * models from ViewModelLocator. Loaded builds the agreement and privacy links from the configured
 * server URL and resets the countdown. GetAuthCode asks the server to send a code to the entered
 * email and reports the outcome through the login view model's error tip. NextSetp checks the code
 * and, on success, hands email, code and token to the personal-data view model before switching
 * the login window's control. GoBack and SwitchPhoneRegister clear the fields before changing
 * views.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;

namespace NorriNor.ViewModels.Services
{
    public class RegisterEmailViewModelServices
    {
        /// <summary>
        /// Static, so one countdown value is shared by every use of this class; Loaded puts it back
        /// to 60 each time the view loads.
        /// </summary>
        static int time = 60;
        public static void Loaded(RegisterEmailViewModel viewModel)
        {
            var serverIp = SoftwareInfoModel.Instance.GetSysConfigUrl;
            if (!serverIp.Contains("http://"))
            {
                serverIp = "http://" + serverIp;
            }
            viewModel.Useragreement = new Uri(serverIp + @"/protocol/user-agreement.html");
            viewModel.Privicypolicy = new Uri(serverIp + @"/protocol/privacy-policy.html");
            viewModel.GetAuthContent = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
            time = 60;
        }

        public static void GoBack(RegisterEmailViewModel viewModel)
        {
            // Clearing first means the email and code are blank if the user comes back to this
            // view.
            ResetStatus(viewModel);
            // Returns to whichever control RegisterFreeVM recorded as LastControl, not to a fixed
            // view.
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = ViewModelLocator.GetInstance().RegisterFreeVM.LastControl;
        }

        public static void SwitchPhoneRegister(RegisterEmailViewModel viewModel)
        {
            ResetStatus(viewModel);
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("RegisterFreeView");
        }

        private static void ResetStatus(RegisterEmailViewModel viewModel)
        {
            viewModel.AuthCode = "";
            viewModel.Email = "";
        }

        /// <summary>
        /// Being async void, callers cannot await it, and an exception from the request or from
        /// deserialization is raised on the calling synchronization context rather than returned.
        /// </summary>
        public static async void NextSetp(RegisterEmailViewModel viewModel)
        {
            var model = ViewModelLocator.GetInstance().LoginVM;
            // The email goes in the phone parameter with type=0, encoded so that an address with
            // '+' or '&' reaches the server as typed.
            var content = string.Format("authcodeCheck?phone={0}&type=0&authCode={1}", Uri.EscapeDataString(viewModel.Email), viewModel.AuthCode);
            var url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + content;
            var restr = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "通过邮箱注册账号时验证验证码");
            var json = JsonConvert.DeserializeObject<ReSetPswRep>(restr);
            // The result is compared case-insensitively, so "True" also passes; a null object, a
            // null result or any other value shows the error tip and leaves the typed email and
            // code in place.
            if (json == null || json.result?.ToLower() != "true")
            {
                model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneOrPwdErrTip");
                model.ErrtipVisibility = Visibility.Visible;
                return;
            }
            // Account, code and token are copied to the next step before ResetStatus blanks Email
            // and AuthCode here.
            var finishmodel = ViewModelLocator.GetInstance().FinishPersonDataVm;
            finishmodel.Account = viewModel.Email;
            finishmodel.AuthCode = viewModel.AuthCode;
            finishmodel.Token = json.token;
            ResetStatus(viewModel);
            // Re-enables the get-code button, which GetAuthCode disables after a successful send.
            viewModel.CanGetVerification = true;
            viewModel.Token = json.token;
            // Marks the shared login view model so the following step knows the account came from
            // the email flow.
            model.IsEmailRegister = true;
            model.SelectUctrol = WindowOprHelper.GetUserControl("FinishPersonalDataView");
        }

        public static async void GetAuthCode(RegisterEmailViewModel viewModel)
        {
            var model = ViewModelLocator.GetInstance().LoginVM;
            // When EmailIsVaild is false, no request is made and no tip is shown.
            if (viewModel.EmailIsVaild)
            {
                string lang = "zh_CN";
                // Only the exact value "en-us" picks English; every other setting falls back to
                // zh_CN.
                if (SoftwareInfoModel.Instance.Language == "en-us")
                    lang = "en";
                else
                    lang = "zh_CN";
                // Uses the same type=0 as the check in NextSetp, with the email escaped the same
                // way.
                var content = string.Format("authcode?phone={0}&type={1}&language={2}", Uri.EscapeDataString(viewModel.Email), 0, lang);
                var url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + content;
                var restr = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "通过邮箱注册账号时获取验证码");
                var json = JsonConvert.DeserializeObject<ReSetPswRep>(restr);
                // A response that deserializes to null is reported as a send failure.
                if (json == null)
                {
                    model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                    model.ErrtipVisibility = Visibility.Visible;
                    return;
                }
                // Codes are matched as exact strings; any code not listed here leaves the current
                // tip unchanged.
                switch (json.result)
                {
                    case "0":
                        // Only a "0" result disables the button and sets StartTiming, so failed
                        // sends can be retried at once.
                        viewModel.CanGetVerification = false;
                        viewModel.StartTiming = true;
                        model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc");
                        model.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "1":
                        model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                        model.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "10":
                        model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LosEmailParam");
                        model.ErrtipVisibility = Visibility.Visible;
                        break;
                    // Both "13" and "14" produce the same invalid-email message.
                    case "13":
                    case "14":
                        model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildEmail");
                        model.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "16":
                        model.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_EmailHasExist");
                        model.ErrtipVisibility = Visibility.Visible;
                        break;
                }
            }
        }
    }

}
