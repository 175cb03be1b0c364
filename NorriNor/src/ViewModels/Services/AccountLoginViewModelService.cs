/*
 * Runs the email-account login screen. It fills the username and password boxes from stored login
 * history or from a registration that just finished, and it filters the history dropdown as the
 * user types. It also checks the address, submits the login and swaps the shared login window to
 * the register, forgot-password, phone and home views. Every method is static and reaches view
 * models through ViewModelLocator. They share the static AllHistories list, which InitFun loads
 * and which UserTextChanged, UpdateDisplayLastsetting and DeleteHistoryList read or clear.
 * UserTextChanged does nothing while that list is empty, so WinLoaded has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using MToolkit.Log;
using Newtonsoft.Json;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel.Private;
using NorriNor.Services;
using XmppService;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 使用业务知识，真正的实现ViewModel里做的全部事情
    /// </summary>
    public class AccountLoginViewModelService
    {
        /// <summary>
        /// 账户名的所有历史登录记录
        /// </summary>
        public static List<HistoryLoginModel> AllHistories = new List<HistoryLoginModel>();

        #region 公共区
        /// <summary>
        /// 账户登录窗体激活完成执行方法
        /// </summary>
        public static void WinLoaded()
        {
            LogHelper.LogInfo("AccountLoginViewModel WinLoaded....");
            // The settings entry on the shared LoginVM is hidden while this view is shown.
            ViewModelLocator.GetInstance().LoginVM.Settingvisibility = Visibility.Collapsed;

            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;
            // Login reads this copied flag to decide whether to run the private-cloud license
            // check.
            vm.IsPrivate = SoftwareInfoModel.Instance.IsPrivate;

            // The boxes and dropdown are reset before InitFun, so values from an earlier visit do
            // not survive when InitFun finds no history or registration number to show.
            vm.UserValue = "";
            vm.PasswordValue = "";
            vm.UserListTogChecked = false;
            InitFun(vm);
        }

        /// <summary>
        /// 登录
        /// </summary>
        public static async void Login(string userName, string password)
        {
            LogHelper.LogInfo("login begin");
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;

            if (!Regex.IsMatch(userName, @"([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,5})+"))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_InvaildEmail");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }

            // The login type is recorded on the shared LoginVM before any request is made.
            loginvm.Type = LoginType.EmailLogin;

            //私有云
            if (vm.IsPrivate)
            {
                // On private cloud the license status is fetched from the configured server and
                // awaited, which keeps the UI thread free during the request.
                var result = await HttpHelper.GetAsync(SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/lencenCheck", null, null, 3, default(TimeSpan?), default(CancellationToken), "私有云邮箱登录时获取授权状态");
                RecvCheckLencenModel recvCheck = JsonConvert.DeserializeObject<RecvCheckLencenModel>(result);
                // Only a result of 1 stops the login and shows the license error; any other value
                // lets the login continue.
                if (recvCheck.result == 1)
                {
                    loginvm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_LencenErr");
                    loginvm.ErrtipVisibility = Visibility.Visible;
                    return;
                }
            }

            // The LoginInView window is created before the blocking DoLogin call, so it is already
            // up while the credentials are checked.
            IntoLogining();
            // Success and failure both end the method here; failure only skips the closing log
            // line.
            if (!DoLogin(vm, userName, password))
            {
                return;
            }

            LogHelper.LogInfo("login end");
        }

        /// <summary>
        /// 进入登录窗口
        /// </summary>
        private static void IntoLogining()
        {
            //跳转到LoginInView
            WindowOprHelper.CreateWindow("LoginInView");
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private static void InitFun(AccountLoginViewModel vm)
        {
            // History is used only when neither registration view model holds a pending number;
            // otherwise the new registration fills the username instead.
            if (string.IsNullOrEmpty(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber) &&
                string.IsNullOrEmpty(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber))
            {
                UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
                //获取账户名的所有历史登录记录
                AllHistories = HistoryLoginPoolModel.GetInstance().GetHistoriesByType(LoginType.EmailLogin);

                //显示在前端的节点集合
                vm.DisplayLastsetting = AllHistories.Select(b => b.Number)
                    .ToObservableCollection();

                //设置前端初始显示的数据
                if (!string.IsNullOrEmpty(LastLoginModel.Instance.Number))
                {
                    // When the last login number is not among the email histories, the boxes stay
                    // empty, as WinLoaded left them.
                    HistoryLoginModel lastHistory = AllHistories.FirstOrDefault(p => p.Number == LastLoginModel.Instance.Number);
                    if (lastHistory != null)
                    {
                        vm.UserValue = lastHistory.Number;

                        // The remember-password flag lives on PhoneLoginVm and is shared with the
                        // phone view; UserTextChanged reads and writes the same flag.
                        ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword
                            = lastHistory.IsRememberPassword;

                        //如果该文本框记住密码了，从数据库获取加密后的密码，并显示
                        if (ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword)
                        {
                            // The stored password is passed through Md5Helper.Md5Decrypt before it
                            // is shown in the box.
                            vm.PasswordValue = Md5Helper.Md5Decrypt(lastHistory.Password);
                        }
                    }
                }

                //如果刚刚通过忘记密码重置了密码，则需要标记清空密码输入框
                if (ViewModelLocator.GetInstance().ForgotPasswordVM.IsForgotSucess)
                {
                    // This runs after the history fill, so a password reset overrides a remembered
                    // password.
                    vm.PasswordValue = string.Empty;
                }

            }
            else //注册页面  跳转到 登陆页面
            {
                // After the number is used it is set to null, so the next load takes the history
                // branch.
                if (!string.IsNullOrEmpty(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber) &&
                    Regex.IsMatch(ViewModelLocator.GetInstance().RegistSucVm.RegistNumber, @"([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,5})+"))
                {
                    vm.UserValue = ViewModelLocator.GetInstance().RegistSucVm.RegistNumber;
                    vm.PasswordValue = "";
                    ViewModelLocator.GetInstance().RegistSucVm.RegistNumber = null;
                }

                if (!string.IsNullOrEmpty(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber) &&
                    Regex.IsMatch(ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber.Replace(" ", ""), @"([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,5})+"))
                {
                    vm.UserValue = ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber.Replace(" ", "");
                    vm.PasswordValue = "";
                    ViewModelLocator.GetInstance().PrivateCloudRegistSucVM.MzNumber = null;
                }
            }

        }

        /// <summary>
        /// 删除账户名的所有历史登录记录
        /// </summary>
        public static void DeleteHistoryList()
        {
            // Persisted email records are deleted first, then the in-memory list is cleared, so
            // the dropdown cannot show stale entries.
            HistoryLoginPoolModel.GetInstance().DeleteAllLoginList(LoginType.EmailLogin);
            AllHistories.Clear();

            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;

            //清空用户名和密码框
            vm.UserValue = "";
            vm.PasswordValue = "";

            //删除下拉框里的所有数据
            vm.DisplayLastsetting.Clear();

            //收起下拉框
            vm.UserListTogChecked = false;
        }

        #endregion

        #region 自己的逻辑方法
        /// <summary>
        /// 身份验证
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static bool DoLogin(AccountLoginViewModel vm, string userName, string password)
        {
            if (vm != null)
            {
                LogHelper.LogInfo("LoadFun begin...");
                // An empty configured port falls back to 5222; int.Parse below throws
                // FormatException on text that is not a number.
                string port = string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? "5222" : SoftwareInfoModel.Instance.Port;
                string ip = SoftwareInfoModel.Instance.GetSysConfigUrl;
                if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
                {
                    ip = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
                }

                LogHelper.LogInfo("LoadFun Base_Login begin...");
                // Only the version text before the first '(' is sent, so "2.1.0(beta)" becomes
                // "2.1.0"; a version with no '(' is sent whole. The call is synchronous.
                bool result = BaiscService.Login(ip, userName, password, GlobalModel.SoftWareVer.Split('(')[0], int.Parse(port));
                LogHelper.LogInfo("LoadFun Base_Login end ..." + result.ToString());
                LogHelper.LogInfo("LoadFun end...");
                return result;
            }
            else
            {
                LogHelper.LogInfo("AccountLoginViewModel vm is null...");
                return false;
            }
        }

        /// <summary>
        /// 注册账户
        /// </summary>
        public static void RegisterFree()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            if (SoftwareInfoModel.Instance.IsPrivate)
            {
                // Private cloud uses its own registration view.
                vm.SelectUctrol = WindowOprHelper.GetUserControl("PrivateCloudRegistView");
            }
            else
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("RegisterFreeView");
            }
            // LastControl records the account login view so the registration view can navigate
            // back to it.
            ViewModelLocator.GetInstance().RegisterFreeVM.LastControl = WindowOprHelper.GetUserControl("AccountLoginView");
        }

        /// <summary>
        /// 忘记密码
        /// </summary>
        public static void ForgotPassword()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            //切换到忘记密码界面UI_ForgotPasswordView
            if (SoftwareInfoModel.Instance.IsPrivate)
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("PrivateCloudForgetPassView");
            }
            else
            {
                // In the public edition, IsEmailForgetPwd picks the email-based reset view over
                // the default one.
                if (ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd)
                {
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("EmailForgotPwdView");
                }
                else
                {
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("ForgotPasswordView");
                }
            }
        }

        /// <summary>
        /// 清空账号键被点击时
        /// </summary>
        public static void ClearUserNumText()
        {
            //清空文本框
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;
            vm.UserValue = "";
        }

        /// <summary>
        /// 在账号历史列表点击某条数据时
        /// </summary>
        public static void UserListChanged(object j)
        {
            // The chosen item is one of the strings in DisplayLastsetting, so ToString gives the
            // account number.
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;

            //收起下拉列表框
            vm.UserListTogChecked = false;

            //把用户名文本框赋值该用户名
            vm.UserValue = j.ToString();
        }

        /// <summary>
        /// 下拉按钮点击时
        /// </summary>
        public static void ToggelButtonClick(object obj)
        {
        }

        /// <summary>
        /// 用户名输入框发生变化时
        /// </summary>
        public static void UserTextChanged()
        {
            #region 判断登录名框的内容发生变化，密码和记住密码的值都要变化
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;

            //如果历史列表为空，直接返回
            if (AllHistories == null || AllHistories.Count == 0) return;

            //重置记住密码和密码项
            ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword = false;
            vm.PasswordValue = "";

            //登录名为空，显示所有历史登录记录
            if (vm.UserValue == "")
            {
                // An empty username restores the full unfiltered list with the dropdown closed and
                // the delete button visible.
                vm.DisplayLastsetting = AllHistories.Select(b => b.Number).ToObservableCollection();
                vm.UserListTogChecked = false;
                vm.DeleteVisibility = Visibility.Visible;
            }
            //如果当前的账户有历史登录信息，则赋值历史记录的密码，
            //如果没有则显示下拉框
            else
            {
                // Only an exact number match fills the password; a partial match just filters the
                // list.
                var v = AllHistories.FirstOrDefault(x => x.Number == vm.UserValue);

                if (v != null)
                {
                    vm.UserListTogChecked = false;
                    ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword = v.IsRememberPassword;

                    if (v.IsRememberPassword)
                    {
                        string pwd = Md5Helper.Md5Decrypt(v.Password);
                        vm.PasswordValue = pwd;
                    }
                    UpdateDisplayLastsetting();
                }
                else
                {
                    // With no exact match the dropdown opens on the filtered list and closes again
                    // when nothing matches.
                    vm.UserListTogChecked = true;
                    UpdateDisplayLastsetting();
                    if (vm.DisplayLastsetting.Count <= 0)
                        vm.UserListTogChecked = false;
                }
            }

            #endregion
        }

        /// <summary>
        /// 更新需要显示的列表
        /// </summary>
        private static void UpdateDisplayLastsetting()
        {
            AccountLoginViewModel vm = ViewModelLocator.GetInstance().AccountLoginVm;
            // The collection is cleared and refilled in place rather than replaced.
            vm.DisplayLastsetting.Clear();
            foreach (HistoryLoginModel item in AllHistories)
            {
                // Entries with empty numbers are skipped. Matching is by substring, so an empty
                // UserValue matches all. Duplicates and numbers that fail the email pattern are
                // left out.
                if (string.IsNullOrEmpty(item.Number)) { continue; }
                else if (item.Number.Contains(vm.UserValue))
                {
                    if (!vm.DisplayLastsetting.Contains(item.Number) && Regex.IsMatch(item.Number, @"([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,5})+"))
                    {
                        vm.DisplayLastsetting.Add(item.Number);
                    }
                }
            }

            //如果包含由邮箱登采用账号的一项数据，则显示删除键，反之隐藏
            if (vm.DisplayLastsetting.Count > 0)
            {
                // The delete button shows only when the filtered list is as long as the whole
                // history, meaning nothing was filtered out. For example, with 3 histories and
                // "bo" matching 1, it is hidden. When nothing matches, DeleteVisibility keeps its
                // previous value.
                if (vm.DisplayLastsetting.Count == AllHistories.Count)
                    vm.DeleteVisibility = Visibility.Visible;
                else
                    vm.DeleteVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 使用手机账号登录的按钮被点击时
        /// </summary>
        public static void UsePhoneLogin()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            // Switches the shared login window to the phone-number login view.
            vm.SelectUctrol = WindowOprHelper.GetUserControl("PhoneLoginView");


        }

        /// <summary>
        /// 返回到登录主界面
        /// </summary>
        public static void GotoHome()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            // Switches the shared login window back to the LoginHome view.
            vm.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
        }

        #endregion
    }


}
