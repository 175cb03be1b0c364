/*
 * Static handlers that drive the email branch of password recovery: they request a verification
 * code from the server, run a one-second countdown that blocks new requests, check the entered
 * code and switch the login window between its user controls. Results and tips are written onto
 * view models taken from ViewModelLocator, and errors are shown through the login view model's
 * ErrTip. The countdown value is one static field shared by every call, and the tick handler reads
 * the view model from the locator, not from the timer. Loaded must run before GetAuthCode so that
 * AuthCodeTimer exists when a code is sent.
 */
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Windows.Threading;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels.Services
{
    public class EmailForgotPwdViewModelServices
    {
        /// <summary>
        /// Seconds left in the countdown, shown in the button text on each tick; Loaded and the
        /// zero tick set it back to 60.
        /// </summary>
        private static int timer = 60;
       
        public static void Loaded(EmailForgotPwdViewModel viewModel)
        {

            timer = 60;
            // The timer is created and subscribed once per view model instance, so repeated loads
            // add no extra Tick handlers; SwitchPhoneMode sets it to null so the next load builds
            // a new one.
            if (viewModel.AuthCodeTimer == null)
            {
                viewModel.AuthCodeTimer = new DispatcherTimer();
                viewModel.AuthCodeTimer.Interval = TimeSpan.FromSeconds(1);
                viewModel.AuthCodeTimer.Tick += AuthCodeTimer_Tick;
            }
            viewModel.GetAuthContent = Helpers.ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
        }

        /// <summary>
        /// 验证码计时器
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private static void AuthCodeTimer_Tick(object sender, EventArgs e)
        {

            EmailForgotPwdViewModel viewModel = ViewModelLocator.GetInstance().EmailForgotPwdViewModel;
            // The label is written before the zero check, so from 60 the button reads 60, 59 ... 0
            // over 61 ticks, about one minute, before the zero tick replaces it with the plain
            // request text.
            viewModel.GetAuthContent = Helpers.ResourceHelper.LoadLanFromKey("LoginView_GetAgain") + "(" + timer + ")";
            if (timer == 0)
            {
                viewModel.AuthCodeTimer.Stop();
                timer = 60;
                viewModel.GetAuthContent = Helpers.ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
                // Re-enables the request button that GetAuthCode disabled when the code was sent.
                viewModel.CanGetVerification = true;
            }
            timer--;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public static async void GetAuthCode(EmailForgotPwdViewModel viewModel)
        {
            LoginViewModel loginViewModel = ViewModelLocator.GetInstance().LoginVM;
            // Nothing is sent and no tip is shown while the email has not passed validation.
            if (viewModel.EmailIsVaild)
            {
                string lang = "zh_CN";
                // Only the exact value en-us selects English; any other language setting asks the
                // server for Chinese text.
                if (SoftwareInfoModel.Instance.Language == "en-us")
                {
                    lang = "en";
                }
                else
                {
                    lang = "zh_CN";
                }
                // The email is escaped so characters such as + or @ survive in the query string.
                string phone = string.Format("authcode?phone={0}&type=2&language={1}", Uri.EscapeDataString(viewModel.Email), lang);
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + phone;
                string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "忘记密码时通过邮箱验证，获取验证码");
                var jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);
                // A null response object or any code not listed here falls through without
                // changing the view, so the user sees no tip.
                switch (jsonResult?.result)
                {
                    case "0":
                        // Disabling the button before the countdown starts blocks a second request
                        // until the tick handler reaches zero.
                        viewModel.CanGetVerification = false;
                        viewModel.AuthCodeTimer.Start();             
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                    case "1":
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                    case "10":
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_LosEmailParam");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                    case "14":
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_InvaildEmail");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                    case "15":
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_EmailNotExist");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                    case "16":
                        loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_EmailHasExist");
                        loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;
                        break;
                }
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        public static void GoBack(EmailForgotPwdViewModel viewModel)
        {
            ResetStatus(viewModel);
            // Returns to the account login view when the flow began there, otherwise to the phone
            // login view.
            if (ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd)
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = Helpers.WindowOprHelper.GetUserControl("AccountLoginView");
            else
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = Helpers.WindowOprHelper.GetUserControl("PhoneLoginView");
            
        }

        /// <summary>
        /// 下一步
        /// </summary>
        public static async void NextStep(EmailForgotPwdViewModel viewModel)
        {
            LoginViewModel loginViewModel = ViewModelLocator.GetInstance().LoginVM;
            string phone = string.Format("/restapi/v1/user/authcodeCheck?phone={0}&type=2&authCode={1}", Uri.EscapeDataString(viewModel.Email), viewModel.AuthCode);
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + phone;
            string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "忘记密码时通过邮箱验证，验证验证码");
            var jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);
            // The comparison is exact, so only the string True counts as success; a null response
            // object goes to the error branch.
            if (jsonResult?.result == "True")
            {
                // Email and code are copied out before ResetStatus clears them below; swapping
                // these steps would hand the confirm view empty values.
                ConfirmPwdViewModel confirmPwdViewModel = ViewModelLocator.GetInstance().ConfirmPwdVm;
                confirmPwdViewModel.Account = viewModel.Email;
                confirmPwdViewModel.AuthCode = viewModel.AuthCode;

                viewModel.Token = jsonResult.token;
                ViewModelLocator.GetInstance().ForgotPasswordVM.Token = jsonResult.token;
                ResetStatus(viewModel);
                loginViewModel.SelectUctrol = Helpers.WindowOprHelper.GetUserControl("ConfirmPwdView");
            }
            else
            {
                loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("LoginView_PhoneOrPwdErrTip");
                loginViewModel.ErrtipVisibility = System.Windows.Visibility.Visible;

            }
        }

        /// <summary>
        /// Stops but keeps the timer and leaves the static countdown and the Token as they are, so
        /// a later send resumes from the remaining count unless Loaded runs first.
        /// </summary>
        private static void ResetStatus(EmailForgotPwdViewModel viewModel)
        {

            if (viewModel.AuthCodeTimer != null)
            {
                viewModel.AuthCodeTimer.Stop();
            }
            viewModel.AuthCode = "";
            viewModel.Email = "";
            viewModel.CanGetVerification = true;
        }

        /// <summary>
        /// 切换为手机模式
        /// </summary>
        /// <param name="viewModel"></param>
        public static void SwitchPhoneMode(EmailForgotPwdViewModel viewModel)
        {
            // Unlike ResetStatus, this drops the timer, so Loaded must run again before
            // GetAuthCode can start a countdown; the entered email is kept.
            if (viewModel.AuthCodeTimer != null)
            {
                viewModel.AuthCodeTimer.Stop();
                viewModel.AuthCodeTimer = null;
            }
            viewModel.AuthCode = "";
            viewModel.CanGetVerification = true;
            viewModel.Token = "";
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = Helpers.WindowOprHelper.GetUserControl("ForgotPasswordView");
        }
    }
}
