/*
 * Runs the email-binding step. Loaded resets the view model and builds a one-second
 * DispatcherTimer. GetAuthCode asks the server for a verification code and starts that timer when
 * the send succeeds; the tick handler counts down and then re-enables the code button. Submit
 * posts the email and code and, on success, writes the bound email into the stored account data
 * and closes the binding window. The countdown lives in one static field shared by every call, and
 * Loaded must run before GetAuthCode because only Loaded creates the timer.
 */
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.ViewModels.Services.BindingUC
{
    public class SubmitBindingEmailViewModelService
    {
        /// <summary>
        /// Seconds left in the resend countdown; Loaded sets it back to 60, and so does the tick
        /// that ends a countdown.
        /// </summary>
        private static int time = 60;

        public static void Loaded(SubmitBindingEmailViewModel viewModel)
        {
            viewModel.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
            viewModel.IsAuthCodeEnable = true;
            viewModel.IsAuthCodeError = false;
            viewModel.AuthCode = string.Empty;
            viewModel.Email = string.Empty;
            time = 60;

            // Stops any earlier timer before a new one replaces it, so the old countdown stops
            // updating the text.
            if (viewModel.AuthCodeTimer != null)
            {
                viewModel.AuthCodeTimer.Stop();
            }

            viewModel.AuthCodeTimer = null;
            viewModel.AuthCodeTimer = new System.Windows.Threading.DispatcherTimer();
            viewModel.AuthCodeTimer.Interval = System.TimeSpan.FromSeconds(1);
            viewModel.AuthCodeTimer.Tick += AuthCodeTimer_Tick;
        }

        public static void GoBack(object obj)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
            bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("BindingEmailView");
        }

        public static async void GetAuthCode(SubmitBindingEmailViewModel viewModel)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;

            // When validation fails, no request is sent and no tip is shown.
            if (viewModel.IsValidation)
            {
                // Every language setting other than "en-us" is sent as "zh_CN".
                string lang = "zh_CN";
                if (SoftwareInfoModel.Instance.Language == "en-us")
                {
                    lang = "en";
                }
                else
                {
                    lang = "zh_CN";
                }

                // The escaped email goes in the phone parameter, with type 11.
                string content = string.Format("authcode?phone={0}&type={1}&language={2}", System.Uri.EscapeDataString(viewModel.Email), 11, lang);
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + content;
                string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "绑定邮箱时获取验证码");
                ReSetPswRep json = JsonConvert.DeserializeObject<ReSetPswRep>(result);

                // A response that deserializes to null is reported as a send failure.
                if (json == null)
                {
                    bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail"), Colors.Red);
                    return;
                }

                // Only result "0" disables the button and starts the countdown. Results "1", "14"
                // and "16" show a red tip and leave the button enabled, and any other result shows
                // nothing.
                switch (json.result)
                {
                    case "0":
                        viewModel.IsAuthCodeEnable = false;
                        // Depends on Loaded having created the timer; without it AuthCodeTimer is
                        // null here.
                        viewModel.AuthCodeTimer.Start();
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc"), Colors.Black);
                        break;
                    case "1":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail"), Colors.Red);
                        break;
                    case "14":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_InvaildEmail"), Colors.Red);
                        break;
                    case "16":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_EmailHasExist"), Colors.Red);
                        break;
                    default:
                        break;
                }

            }
        }

        private static void AuthCodeTimer_Tick(object sender, System.EventArgs e)
        {
            // The view model comes from the locator rather than from the sender.
            SubmitBindingEmailViewModel vm = ViewModelLocator.GetInstance().SubmitBindingEmailViewModel;
            // With time at 60, the first tick shows 60 and each later tick shows one less. On the
            // tick that shows 0, the timer stops and the original text and enabled button come
            // back.
            vm.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetAgain") + "(" + time + ")";
            if (time == 0)
            {
                vm.AuthCodeTimer.Stop();
                time = 60;
                vm.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
                vm.IsAuthCodeEnable = true;
            }
            // This also runs after the reset, so time is left at 59 once a countdown ends, until
            // Loaded sets it to 60 again.
            time--;
        }

        public static async void Submit(SubmitBindingEmailViewModel viewModel)
        {
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/bindPhoneOrEmail";
            // The body carries the account number, the email in the phone field and the entered
            // code.
            string content = JsonConvert.SerializeObject(new BindingModel() { mzNumber = UserInfoDPLService.UserAccount.Number, phone = viewModel.Email, code = viewModel.AuthCode });

            string result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken), "提交绑定邮箱", "application/json");
            BindingAccountModel model = JsonConvert.DeserializeObject<BindingAccountModel>(result);
            // Success needs a parsed model with status true and code 200. Any other response marks
            // the code as wrong, while success with null data changes nothing.
            if (model != null && model.status == true && model.code == 200)
            {
                if (model.data != null)
                {
                    // The new email goes to the stored account, the current info model and the
                    // personal data view before the window closes and the success tip appears
                    // there.
                    UserInfoDPLService.UserAccount.Email = model.data.bindIf.email;
                    UserInfoDPLService.GetCurrentInfoModel().Email = model.data.bindIf.email;

                    PersonDataViewModel personDataViewModel = ViewModelLocator.GetInstance().PersonDataVM;
                    personDataViewModel.MyEmail = model.data.bindIf.email;
                    WindowOprHelper.CloseWindow("BindingView");

                    personDataViewModel.IsShowErrTip = System.Windows.Visibility.Visible;
                    personDataViewModel.ErrTip = ResourceHelper.LoadLanFromKey("BindingView_BindingSucess");
                }
            }
            else
            {
                viewModel.IsAuthCodeError = true;
            }
        }
    }
}
