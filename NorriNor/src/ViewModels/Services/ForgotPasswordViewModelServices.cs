/*
 * Handles the phone-based forgot-password steps on the login screen through shared view models
 * from ViewModelLocator. load resets the page. GetAuthCode asks the server for a verification code
 * and reports the result in LoginVM's error tip. NextStep checks the entered code with the server
 * and, on success, hands the phone number, code and returned token on to the confirm-password
 * page. GoBack and SwitchEmailMode change the user control shown by LoginVM and clear the entered
 * code.
 */
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.Views;
using System;
using System.Windows;
using Newtonsoft.Json;

namespace NorriNor.ViewModels.Services
{
    class ForgotPasswordViewModelServices
    {
        /// <summary>
        /// 页面初始化配置
        /// </summary>
        public static void load()
        {
            // Resets the countdown flag, the success flag and the localized labels each time the
            // page loads, and hides LoginVM's settings entry.
            ForgotPasswordViewModel forgotPasswordVM = ViewModelLocator.GetInstance().ForgotPasswordVM;
            forgotPasswordVM.StartTiming = false;
            forgotPasswordVM.IsForgotSucess = false;
            forgotPasswordVM.PhoneRegionWaterMark = ResourceHelper.LoadLanFromKey("LoginView_InputPhoneTip");
            ViewModelLocator.GetInstance().LoginVM.Settingvisibility = Visibility.Collapsed;
            forgotPasswordVM.GetAuthContent = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
        }


        /// <summary>
        /// 获取验证码
        /// </summary>
        public static async void GetAuthCode(string phoneNumber)
        {
            ForgotPasswordViewModel forgotPasswordVM = ViewModelLocator.GetInstance().ForgotPasswordVM;
            LoginViewModel loginVM = ViewModelLocator.GetInstance().LoginVM;

            // Only "en-us" maps to English. Every other language asks the server for Chinese text.
            string lang = "zh_CN";
            if (SoftwareInfoModel.Instance.Language == "en-us")
            {
                lang = "en";
            }
            else
            {
                lang = "zh_CN";
            }

            // The first character of the selected region is dropped, so a region shown as "+86"
            // sends areaCode 86.
            string areaCode = forgotPasswordVM.PhoneRegionSelectedNo.Substring(1);
            string restPath = $@"authcode?phone={ phoneNumber }&areaCode={areaCode}&type=2&language={ lang }";            
            // The query is appended after /restapi/v1/user/ on GetSysConfigUrl, giving for example
            // .../restapi/v1/user/authcode?phone=...&areaCode=86&type=2&language=en.
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + restPath;
            ReSetPswRep jsonResult;
            try
            {
                // The method is async void, so its caller does not wait. Any exception from the
                // request or from parsing is caught below.
                var response = await HttpHelper.GetAsync(url, null, null, 1, null, default, "忘记密码时通过手机验证，获取验证码");
                jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(response);
            }
            catch (Exception)
            {
                jsonResult = null;
            }
            // A failed request or a null or non-JSON response shows the send-failure message.
            // Result codes not listed below show no message.
            if (jsonResult == null)
            {
                loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                loginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            switch (jsonResult.result)
            {
                case "0":
                    // Result "0" disables the get-code button and starts the countdown. Only
                    // NextStep sets CanGetVerification back to true, after a successful check.
                    forgotPasswordVM.CanGetVerification = false;
                    forgotPasswordVM.StartTiming = true;
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
                case "1":
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
                case "10":
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LosPhoneParam");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
                case "13":
                case "14":
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
                case "15":
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserNotExist");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
                case "16":
                    loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserHasExist");
                    loginVM.ErrtipVisibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 重置密码界面返回上一页
        /// </summary>
        public static void GoBack()
        {
            // Returns to the account login view when the flow started from email forgot-password,
            // and to the phone login view otherwise. Phone and code are cleared so the page starts
            // empty next time.
            if (ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd)
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            }
            else
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("PhoneLoginView");
            }

            ForgotPasswordViewModel viewModel = ViewModelLocator.GetInstance().ForgotPasswordVM;
            viewModel.PhoneNumber = "";
            viewModel.AuthCode = "";
        }

        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="phoneNumber"></param>
        /// <param name="authcode"></param>
        public static async void NextStep(string phoneNumber, string authcode)
        {
            LoginViewModel loginVM = ViewModelLocator.GetInstance().LoginVM;
            // An empty phone number or code is rejected locally with a tip, before any request is
            // sent.
            if (string.IsNullOrEmpty(phoneNumber))
            {
                loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneNullTip");
                loginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            if (string.IsNullOrEmpty(authcode))
            {
                loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificaitonCodeNullTip");
                loginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }

            string restPath = $@"/restapi/v1/user/authcodeCheck?phone={ phoneNumber }&type=2&authCode={ authcode }";
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + restPath;
            ReSetPswRep jsonResult;
            try
            {
                var response = await HttpHelper.GetAsync(url, null, null, 1, null, default, "忘记密码时通过手机验证，验证验证码");
                jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(response);
            }
            catch (Exception)
            {
                jsonResult = null;
            }

            // Success requires the result field to be exactly the string "True". A failed request,
            // an unreadable response or any other value shows the same error tip.
            if (jsonResult == null || jsonResult.result != "True")
            {
                loginVM.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_PhoneOrPwdErrTip");
                loginVM.ErrtipVisibility = Visibility.Visible;
                return;
            }                     

            // The phone number and code go to ConfirmPwdVm, and the server's token is kept on
            // ForgotPasswordVM for the next page. The code field is cleared and the get-code
            // button is enabled again.
            ConfirmPwdViewModel confirmPwdViewModel = ViewModelLocator.GetInstance().ConfirmPwdVm;
            confirmPwdViewModel.Account = phoneNumber;
            confirmPwdViewModel.AuthCode = authcode;

            ForgotPasswordViewModel viewModel = ViewModelLocator.GetInstance().ForgotPasswordVM;
            viewModel.AuthCode = "";
            viewModel.CanGetVerification = true;
            viewModel.Token = jsonResult.token;

            loginVM.SelectUctrol = WindowOprHelper.GetUserControl("ConfirmPwdView");
        }

        /// <summary>
        /// 切换到邮箱修改密码方式
        /// </summary>
        public static void SwitchEmailMode(ForgotPasswordViewModel viewModel)
        {
            // Clears the phone flow's code and token and disables the get-code button before
            // EmailForgotPwdView is shown.
            viewModel.AuthCode = "";
            viewModel.CanGetVerification = false;
            viewModel.Token = "";
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("EmailForgotPwdView");
        }
    }
}
