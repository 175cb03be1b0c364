/*
 * Drives the phone-number login screen. On load it resets the fields and fills the history
 * dropdown. It requests SMS codes from the configured REST server, logs in through BaiscService
 * with either a phone code or an account password, switches to the account or registration views,
 * and filters the dropdown as the user types. AllHistories is shared static state: InitData fills
 * it with phone-login histories whose numbers are all digits, UserTextChanged and
 * UpdateDisplayLastsetting read it, and DeleteHistoryList clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using XmppService;
using NorriNor.Models.JsonModel;
using Newtonsoft.Json;
using NorriNor.Services;
using NorriNor.Models.JsonModel.Private;
using MToolkit.Log;

namespace NorriNor.ViewModels.Services
{
    public class PhoneLoginViewModelService
    {
        /// <summary>
        /// PhoneNumber and VerificationCode are reset before InitData, so InitData can then put the
        /// last-login or just-registered number over them.
        /// </summary>
        public static void WinLoaded()
        {
            ViewModelLocator.GetInstance().LoginVM.Settingvisibility = Visibility.Collapsed;
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            vm.GetCodeBtnContent = ResourceHelper.LoadLanFromKey("LoginView_GetVerificationCode");
            vm.PhoneRegionWaterMark = ResourceHelper.LoadLanFromKey("LoginView_InputPhoneTip");
            vm.PhoneNumber = "";
            vm.VerificationCode = "";
            vm.DeleteVisibility = Visibility.Visible;
            InitData(vm);

        }
        /// <summary>
        /// Clears StartTiming, which GetVerificationCode sets to true once a code has been sent.
        /// </summary>
        public static void UseAccountPWDLogin()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            vm.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            ViewModelLocator.GetInstance().PhoneLoginVm.StartTiming = false;
        }
        /// <summary>
        /// Language is "en" only when the UI language is "en-us"; every other setting sends
        /// "zh_CN".
        /// </summary>
        public async static void GetVerificationCode(string no,string phoneNumber)
        {
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            string lang = "zh_CN";
            if (SoftwareInfoModel.Instance.Language == "en-us")
            {
                lang = "en";
            }
            else
            {
                lang = "zh_CN";
            }
            // The first character of the selected region is dropped, so a region such as "+1"
            // sends areaCode 1.
            string areaCode = vm.PhoneRegionSelectedNo.Substring(1);
            var phone = string.Format("authcode?phone={0}&areaCode={1}&type=1&language={2}", phoneNumber, areaCode, lang);
            var url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + phone;
            LogHelper.LogInfo(url);
            var result = await HttpHelper.GetAsync(url, null, null, 1, null, default(System.Threading.CancellationToken), "手机号登录获取验证码");
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
            // An empty response or a body that deserializes to null ends the method without any
            // message.
            if (string.IsNullOrEmpty(result)) return;
            ReSetPswRep jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);
            if (jsonResult == null) return;
            // Maps the result code to a localized message in LoginVM.ErrTip. Only "0" sets
            // StartTiming, and codes not listed show nothing.
            switch (jsonResult.result)
            {
                case "0":
                    vm.StartTiming = true;
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_VerificationCodeSendSuc");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    break;
                case "1":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_SendCodeFail");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    break;
                case "10":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LosPhoneParam");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    break;
                case "13":
                case "14":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildPhone");
                    loginvm.ErrtipVisibility = Visibility.Visible; ;
                    break;
                case "15":
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserNotExist");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Logs in with the verification code. The user name is "#" plus the region number plus the
        /// phone number; for example, no "1" and phone "5550100" give "#15550100". The version sent
        /// is the text before the first '(', and the port falls back to 5222. LoginInView opens
        /// after the call whatever it returns.
        /// </summary>
        public static void Login(string no, string phoneNumber, string varificationCode)
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            ViewModelLocator.GetInstance().LoginVM.Type = LoginType.PhoneLogin;
            string ipaddress = SoftwareInfoModel.Instance.GetSysConfigUrl;
            if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
            {
                ipaddress = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
            }
            BaiscService.Login(ipaddress, "#" + no + phoneNumber, varificationCode, GlobalModel.SoftWareVer.Split('(')[0], string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? 5222 : int.Parse(SoftwareInfoModel.Instance.Port));

            WindowOprHelper.CreateWindow("LoginInView");
        }

        /// <summary>
        /// Password login that still marks the login type as PhoneLogin. In private mode, a license
        /// check answering result 1 shows an error and stops before any window opens. Otherwise
        /// LoginInView opens first, and then DoLogin runs.
        /// </summary>
        public async static void Login(string userName, string password)
        {
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;
            //获取授权验证
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
            loginvm.Type = LoginType.PhoneLogin;
            if (ViewModelLocator.GetInstance().PhoneLoginVm.IsPrivate)
            {
                string lencenResult = await HttpHelper.GetAsync(SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/lencenCheck", null, null, 3, null, default(System.Threading.CancellationToken), "私有云手机号账号密码登录时获取授权状态");
                RecvCheckLencenModel lencenModelResult = JsonConvert.DeserializeObject<RecvCheckLencenModel>(lencenResult);
                if (lencenModelResult.result == 1)
                {
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LencenErr");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    return;
                }
            }
            WindowOprHelper.CreateWindow("LoginInView");
            if (!DoLogin(vm, userName, password)) return;
            LogHelper.LogInfo("login end");
        }
        /// <summary>
        /// Returns false only when the view model is null. Otherwise it uses the same address
        /// stripping as the phone-code login, a default port of "5222", and returns
        /// BaiscService.Login's result.
        /// </summary>
        private static bool DoLogin(AccountLoginViewModel vm, string userName, string password)
        {
            if (vm != null)
            {
                LogHelper.LogInfo("LoadFun begin...");
                string prot = string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? "5222" : SoftwareInfoModel.Instance.Port;
                string ipaddress = SoftwareInfoModel.Instance.GetSysConfigUrl;
                if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
                {
                    ipaddress = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
                }
                LogHelper.LogInfo("LoadFun Base_Login begin...");
                bool isSucceed = BaiscService.Login(ipaddress, userName, password, GlobalModel.SoftWareVer.Split('(')[0], int.Parse(prot));
                LogHelper.LogInfo("LoadFun Base_Login end ..." + isSucceed);
                LogHelper.LogInfo("LoadFun end...");
                return isSucceed;
            }
            LogHelper.LogInfo("AccountLoginViewModel vm is null...");
            return false;
        }
        /// <summary>
        /// Shows the private-cloud or the free registration view, and records PhoneLoginView as
        /// RegisterFreeVM.LastControl.
        /// </summary>
        public static void Regist()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            if (SoftwareInfoModel.Instance.IsPrivate)
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("PrivateCloudRegistView");
            }
            else
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("RegisterFreeView");
            }
            ViewModelLocator.GetInstance().RegisterFreeVM.LastControl = WindowOprHelper.GetUserControl("PhoneLoginView");
        }

        /// <summary>
        /// Shared history cache. InitData replaces it and DeleteHistoryList clears it, and the
        /// dropdown filtering reads it.
        /// </summary>
        public static List<HistoryLoginModel> AllHistories = new List<HistoryLoginModel>();
        static string lastNUmber = "";
        static int i = 60;
        static void InitData(PhoneLoginViewModel vm)
        {
            // With no number waiting from either registration success view, the history and the
            // last login are loaded. Otherwise the newly registered number is filled in instead.
            if (string.IsNullOrEmpty(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber) && string.IsNullOrEmpty(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber))
            {
                UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
                AllHistories = HistoryLoginPoolModel.GetInstance().GetHistoriesByType(LoginType.PhoneLogin);
                // The pattern ^[0-9]*$ keeps numbers made only of digits. An empty number also
                // matches.
                AllHistories = AllHistories.FindAll(p => Regex.IsMatch(p.Number, "^[0-9]*$"));
                vm.DisplayLastsetting = AllHistories.Select(b => b.Number).ToList().ToObservableCollection();
                // The last account is prefilled only if the last login was not WeChat and a
                // history entry matches both the number and the server address.
                if (!LastLoginModel.Instance.IsWechat)
                {
                    if (!string.IsNullOrEmpty(LastLoginModel.Instance.Number))
                    {
                        // 查找最后一次登录账号
                        HistoryLoginModel m = AllHistories
                            .FirstOrDefault(p => p.Number == LastLoginModel.Instance.Number && p.ServerAddress == LastLoginModel.Instance.ServerAddress);
                        if (m != null)
                        {
                            vm.PhoneNumber = m.Number;
                            vm.IsRememberPassword = m.IsRememberPassword;
                            // A stored password is filled in only when it was remembered and the
                            // view is in password mode.
                            if(vm.IsRememberPassword && vm.IsPWDLogin)
                                vm.VerificationCode = Md5Helper.Md5Decrypt(m.Password);
                        }
                    }
                }
                // After a successful password reset, any prefilled code or password is cleared.
                if (ViewModelLocator.GetInstance().ForgotPasswordVM.IsForgotSucess)
                {
                    vm.VerificationCode = string.Empty;
                }
            }
            else
            {

                // Each registration number is used once and then set to null. If both are present,
                // the private-cloud one is applied second and wins. Its spaces are removed before
                // the digit check, so "555 0100" becomes "5550100".
                if (!string.IsNullOrEmpty(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber) && Regex.IsMatch(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber, "^[0-9]*$"))
                {
                    vm.PhoneNumber = ViewModelLocator.GetInstance().RegistSucVm.RegistNumber;
                    vm.VerificationCode = "";//如果vm.PhoneNumber直接下一行会出现bug使验证码文本框不为空 所以先清空验证码
                    ViewModelLocator.GetInstance().RegistSucVm.RegistNumber = null;
                }
                if (!string.IsNullOrEmpty(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber) && Regex.IsMatch(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber.Replace(" ", ""), "^[0-9]*$"))
                {
                    vm.PhoneNumber = ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber.Replace(" ", "");
                    vm.VerificationCode = "";//如果vm.PhoneNumber直接下一行会出现bug使验证码文本框不为空 所以先清空验证码
                    ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber = null;
                }
            }
        }
        /// <summary>
        /// 删除历史登录列表
        /// </summary>
        public static void DeleteHistoryList()
        {
            // Removes the phone-login histories from the store, the cache and the dropdown, and
            // closes the dropdown.
            HistoryLoginPoolModel.GetInstance().DeleteAllLoginList(LoginType.PhoneLogin);
            AllHistories.Clear();
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            vm.PhoneNumber = "";
            vm.VerificationCode = "";//vm.PhoneNumber下一行会出现bug使验证码文本框不为空 所以先清空验证码
            vm.DisplayLastsetting.Clear();
            vm.UserListTogChecked = false;
        }

        /// <summary>
        /// The picked dropdown item becomes the phone number, and the list closes.
        /// </summary>
        public static void UserListChanged(object j)
        {
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            vm.UserListTogChecked = false;
            vm.PhoneNumber = j.ToString();
        }

        public static void ToggelButtonClick(object obj)
        {

        }

        /// <summary>
        /// Returns at once when there is no history, so typing then leaves the remember flag and
        /// the code untouched. Empty text restores the full list. An exact history match fills the
        /// remembered password. Any other text opens the dropdown only if at least one stored
        /// number contains the typed text.
        /// </summary>
        public static void UserTextChanged()
        {
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            if (AllHistories == null || AllHistories.Count == 0) return;
            vm.IsRememberPassword = false;
            vm.VerificationCode = "";//vm.PhoneNumber下一行会出现bug使验证码文本框不为空 所以先清空验证码
            if (vm.PhoneNumber == "")
            {
                vm.DisplayLastsetting = AllHistories.Select(b => b.Number).ToList().ToObservableCollection();
                vm.UserListTogChecked = false;
                vm.DeleteVisibility = Visibility.Visible;
                return;
            }
            HistoryLoginModel m = AllHistories
                .FirstOrDefault(x => x.Number == vm.PhoneNumber);
            if (m != null)
            {
                
                vm.UserListTogChecked = false;
                vm.IsRememberPassword = m.IsRememberPassword;
                if (vm.IsRememberPassword && vm.IsPWDLogin)
                {
                    string decodePassword = Md5Helper.Md5Decrypt(m.Password);
                    vm.VerificationCode = decodePassword;
                }
                else
                {
                    vm.VerificationCode = string.Empty;
                }
                UpdateDisplayLastsetting();
            }
            else
            {
                vm.UserListTogChecked = true;
                UpdateDisplayLastsetting();
                if (!(vm.DisplayLastsetting.Count > 0))
                    vm.UserListTogChecked = false;
            }
        }

        /// <summary>
        /// Rebuilds the dropdown from numbers that contain the typed text, skipping empty,
        /// duplicate and non-digit entries. The delete button shows only when every history entry
        /// matched; for example, 3 histories with 2 matches collapse it. When nothing matches,
        /// DeleteVisibility is left as it was.
        /// </summary>
        private static void UpdateDisplayLastsetting()
        {
            PhoneLoginViewModel vm = ViewModelLocator.GetInstance().PhoneLoginVm;
            vm.DisplayLastsetting.Clear();
            foreach (HistoryLoginModel m in AllHistories)
            {
                if (string.IsNullOrEmpty(m.Number))
                {
                    continue;
                }
                else
                {
                    if (m.Number.Contains(vm.PhoneNumber))
                    {
                        if (!vm.DisplayLastsetting.Contains(m.Number)&&Regex.IsMatch(m.Number, "^[0-9]*$"))
                        {
                            vm.DisplayLastsetting.Add(m.Number);
                        }
                    }
                }
            }
            if (vm.DisplayLastsetting.Count > 0)
            {
                //当输入框输入匹配历史记录的值时隐藏删除按钮
                if (vm.DisplayLastsetting.Count == AllHistories.Count)
                    vm.DeleteVisibility = Visibility.Visible;
                else
                    vm.DeleteVisibility = Visibility.Collapsed;
            }
        }
    }
}
