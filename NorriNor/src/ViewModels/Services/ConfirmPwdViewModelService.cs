/*
 * Sets a new password at the end of the forgotten-password flow. UpdatePwd checks the two entries
 * in a fixed order and shows only the first failure on the login view. If all checks pass, it
 * posts the phone number, the encrypted password and the forgot-password view model's token as
 * JSON. The server's result code then either clears the flow and shows the success panel, or shows
 * one localized error.
 */
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Windows;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 修改密码界面服务逻辑
    /// </summary>
    public class ConfirmPwdViewModelService
    {
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="phoneNumber">电话号码</param>
        /// <param name="authCode">验证码</param>
        /// <param name="pass">密码</param>
        /// <param name="passtwo">重复密码</param>
        public static void UpdatePwd(string phoneNumber, string authCode, string pass, string passtwo)
        {
            // Errors go to the login view's tip, not to this view model; this view model is only
            // cleared on success.
            ConfirmPwdViewModel viewModel = ViewModelLocator.GetInstance().ConfirmPwdVm;
            LoginViewModel loginViewModel = ViewModelLocator.GetInstance().LoginVM;
            // Example: pass "abc12" with passtwo "abc12" stops at the length check. "abcdef" with
            // "abcdeg" passes that check and stops at the mismatch check.
            if (string.IsNullOrEmpty(pass))
            {
                loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_PasswordTip");
                loginViewModel.ErrtipVisibility = Visibility.Visible;
            }
            else if (string.IsNullOrEmpty(passtwo))
            {
                loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_InputPwdAgain");
                loginViewModel.ErrtipVisibility = Visibility.Visible;
            }
            else if (pass.Length < 6 || pass.Length >20|| passtwo.Length<6 || passtwo.Length>20)
            {
                loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("Common_PwdLengthErr");
                loginViewModel.ErrtipVisibility = Visibility.Visible;
            }
            else if (!string.Equals(pass, passtwo))
            {
                loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_TwoPwdERR");
                loginViewModel.ErrtipVisibility = Visibility.Visible;
            }
            else
            {
                // The token is read from the forgot-password view model at this point, and the
                // success case clears it.
                ModifyPassModel mpm = new ModifyPassModel
                {
                    phone = phoneNumber,
                    psw = DesEncryptHelper.Encrypt(pass),
                    token = ViewModelLocator.GetInstance().ForgotPasswordVM.Token
                };
                string setPhoneNumber = JsonConvert.SerializeObject(mpm);//设置密码的json对象
                // The endpoint is built on the configured system URL, so the host follows
                // SoftwareInfoModel's setting.
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/setpsw_v2";
                // Dispatcher.Invoke runs the lambda only up to its first await, so UpdatePwd
                // returns before the reply arrives. The code after the await resumes on the UI
                // thread, which lets it set view-model properties.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(async () =>
                {
                    string result = await HttpHelper.PostAsync(url, setPhoneNumber, null, null, 3, null, default(System.Threading.CancellationToken), "修改密码", "application/json");
                    var jsonResult = JsonConvert.DeserializeObject<ReSetPswRep>(result);
                    // A reply that deserializes to null, or that carries a code not listed,
                    // matches no case and shows nothing.
                    switch (jsonResult?.result)
                    {
                        // Success clears the phone, code, token and both password fields, so the
                        // flow starts empty next time. It then swaps the login view's panel to the
                        // success control.
                        case "0":
                            ForgotPasswordViewModel forgotvm = ViewModelLocator.GetInstance().ForgotPasswordVM;
                            forgotvm.PhoneNumber = "";
                            forgotvm.AuthCode = "";
                            forgotvm.Token = "";
                            viewModel.Password = "";
                            viewModel.AgainPassword = "";
                            loginViewModel.SelectUctrol = Helpers.WindowOprHelper.GetUserControl("RepeatPwdSucView");
                            break;
                        case "1":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_AuthcodeErr");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "2":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_AccountHasExist");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "4":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_EmailHasRegist");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "10":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_LackOfPhoneErr");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "11":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_LackOfAuthcode");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "12":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_LackOfPwd");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "13":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_LackOfEmail");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "14":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_PhoneInvalid");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                        case "15":
                            loginViewModel.ErrTip = Helpers.ResourceHelper.LoadLanFromKey("RegistView_EmailInvalid");
                            loginViewModel.ErrtipVisibility = Visibility.Visible;
                            break;
                    }
                }));

            }
        }
    }
}
