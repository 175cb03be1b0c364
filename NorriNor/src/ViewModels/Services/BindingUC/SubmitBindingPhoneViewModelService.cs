/*
 * Binds a new phone number to the signed-in account. Loaded resets the fields and builds a fresh
 * one-second DispatcherTimer. GetAuthCode asks the server to send a code; on success it disables
 * the request button and starts that timer, whose tick handler counts a static seconds counter
 * down and re-enables the button at zero. Submit posts the account number, phone and code, and on
 * success writes the new mobile into the account, the current info model and the personal-data
 * view model, then closes the binding window.
 */
using System.Windows;
using System.Windows.Media;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.ViewModels.Services.BindingUC
{
    public class SubmitBindingPhoneViewModelService
    {
        /// <summary>
        /// Seconds left in the resend countdown. This is shared static state: AuthCodeTimer_Tick
        /// decrements it, and Loaded and the end of a countdown reset it to 60.
        /// </summary>
        private static int time = 60;
        private static bool phoneIsValidation = false;

        public static void Loaded(SubmitBindingPhoneViewModel viewModel)
        {
            phoneIsValidation = false;
            viewModel.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
            viewModel.IsAuthCodeEnable = true;
            viewModel.IsAuthCodeError = false;
            viewModel.AuthCode = string.Empty;
            viewModel.Phone = string.Empty;
            viewModel.PhoneRegionWaterMark = ResourceHelper.LoadLanFromKey("LoginView_InputPhoneTip");
            time = 60;

            // Stopping the old timer first keeps it from ticking alongside the new one and
            // decrementing the shared counter twice per second.
            if (viewModel.AuthCodeTimer != null)
            {
                viewModel.AuthCodeTimer.Stop();
            }

            viewModel.AuthCodeTimer = null;
            // The timer is created here but not started; GetAuthCode starts it only after the
            // server accepts the send request.
            viewModel.AuthCodeTimer = new System.Windows.Threading.DispatcherTimer();
            viewModel.AuthCodeTimer.Interval = System.TimeSpan.FromSeconds(1);
            viewModel.AuthCodeTimer.Tick += AuthCodeTimer_Tick;
        }

        public static void GoBack(object obj)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
            bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("BindingPhoneView");
        }

        private static void AuthCodeTimer_Tick(object sender, System.EventArgs e)
        {
            // The handler looks the view model up through the locator rather than using sender, so
            // the countdown text goes to the locator's instance.
            SubmitBindingPhoneViewModel vm = ViewModelLocator.GetInstance().SubmitBindingPhoneViewModel;
            // The text shows the value before it is decremented. After Loaded, the first tick
            // reads (60), and the sixty-first tick reads (0) and ends the countdown.
            vm.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetAgain") + "(" + time + ")";
            if (time == 0)
            {
                vm.AuthCodeTimer.Stop();
                time = 60;
                vm.AuthCodeText = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
                vm.IsAuthCodeEnable = true;
            }
            time--;
        }

        public static async void GetAuthCode(SubmitBindingPhoneViewModel viewModel)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;

            if (phoneIsValidation || !phoneIsValidation)
            {
                string lang = "zh_CN";
                if (SoftwareInfoModel.Instance.Language == "en-us")
                {
                    lang = "en";
                }
                else
                {
                    lang = "zh_CN";
                }

                // This drops the first character of the selected region number, so "+86" becomes
                // "86"; an empty selection would make Substring throw.
                string areaCode = viewModel.PhoneRegionSelectedNo.Substring(1);
                string content = string.Format("authcode?phone={0}&areaCode={1}&type={2}&language={3}", viewModel.Phone, areaCode, 4, lang);
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + content;
                string result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "绑定手机号时获取验证码");
                ReSetPswRep json = JsonConvert.DeserializeObject<ReSetPswRep>(result);

                if (json == null)
                {
                    bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail"), Colors.Red);
                    return;
                }

                // Only result "0" starts the countdown. Results "1", "14" and "16" each show a red
                // tip, and any other code leaves the screen unchanged with the button still
                // enabled.
                switch (json.result)
                {
                    case "0":
                        viewModel.IsAuthCodeEnable = false;
                        viewModel.AuthCodeTimer.Start();
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc"), Colors.Black);
                        break;
                    case "1":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail"), Colors.Red);
                        break;
                    case "14":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone"), Colors.Red);
                        break;
                    case "16":
                        bindingViewModel.StartErrorTipTimer(ResourceHelper.LoadLanFromKey("LoginView_UserHasExist"), Colors.Red);
                        break;
                    default:
                        break;
                }
            }
        }

        public static void ValidationPhoneNumber(SubmitBindingPhoneViewModel viewModel)
        {
            if (string.IsNullOrEmpty(viewModel.Phone))
            {
            }
        }

        public static async void Submit(SubmitBindingPhoneViewModel viewModel)
        {
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/bindPhoneOrEmail";
            // The request body pairs the account number with the new phone and the typed code; no
            // region code is included.
            string content = JsonConvert.SerializeObject(new BindingModel() { mzNumber = UserInfoDPLService.UserAccount.Number, phone = viewModel.Phone, code = viewModel.AuthCode });
            string result = await HttpHelper.PostAsync(url, content, null, null, 3, null, default(System.Threading.CancellationToken), "提交绑定手机号", "application/json");
            BindingAccountModel model = JsonConvert.DeserializeObject<BindingAccountModel>(result);
            // All three conditions must hold. A success response with null data falls through
            // without updating anything and without setting the error flag.
            if (model != null && model.status == true && model.code == 200)
            {
                if (model.data != null)
                {
                    // The new mobile is written to both the stored account and the current info
                    // model, so later reads of either agree.
                    UserInfoDPLService.UserAccount.Mobile = model.data.bindIf.mobile;
                    UserInfoDPLService.GetCurrentInfoModel().Mobile = model.data.bindIf.mobile;
                    ViewModelLocator.GetInstance().MainVM.Number = UserInfoDPLService.UserAccount.Number;

                    PersonDataViewModel personDataViewModel = ViewModelLocator.GetInstance().PersonDataVM;
                    personDataViewModel.Myphone = model.data.bindIf.mobile;
                    WindowOprHelper.CloseWindow("BindingView");

                    // The success message is set on the personal-data view model, not on the
                    // binding window closed just above.
                    personDataViewModel.IsShowErrTip = System.Windows.Visibility.Visible;
                    personDataViewModel.ErrTip = ResourceHelper.LoadLanFromKey("BindingView_BindingSucess");
                }
            }
            else
            {
                // Any failed check, including a null response model, is shown as an auth-code
                // error.
                viewModel.IsAuthCodeError = true;
            }
        }
    }

}
