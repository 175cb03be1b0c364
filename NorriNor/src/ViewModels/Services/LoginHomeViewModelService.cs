/*
 * Handles the login home screen, which changes the login window's content by setting
 * LoginVM.SelectUctrol to a named sub-view. Load shows the settings control and saves the current
 * content as RegisterFreeVM.LastControl. Login chooses email or phone login from the last
 * account's history entry, and Regist chooses the private or public registration view from the
 * deployment setting.
 */
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Views;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NorriNor.ViewModels.Services
{
    public class LoginHomeViewModelService
    {
        #region 窗体事件
        public static  void Load()
        {
           LoginViewModel vm= ViewModelLocator.GetInstance().LoginVM;
            vm.Settingvisibility = Visibility.Visible;
            ViewModelLocator.GetInstance().RegisterFreeVM.LastControl = vm.SelectUctrol;
        }
        #endregion
        /// <summary>
        /// 立即登录
        /// </summary>
        public static  void Login()
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            // Account login is chosen only when the remembered number has a history entry of type
            // EmailLogin; with no last number, no entry or any other type, control falls through
            // to phone login.
            if (!string.IsNullOrEmpty(LastLoginModel.Instance.Number))
            {
                var his = HistoryLoginPoolModel.GetInstance().GetHistories().Find(h => h.Number == LastLoginModel.Instance.Number);
                if (his != null)
                {
                    if (his.Type == LoginType.EmailLogin)
                    {
                        vm.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
                        // Phone-login timing is stopped when the account view is shown instead.
                        ViewModelLocator.GetInstance().PhoneLoginVm.StartTiming = false;
                        return;
                    }
                }
            }
            vm.SelectUctrol =  WindowOprHelper.GetUserControl("PhoneLoginView");
        }
        /// <summary>
        /// 立即注册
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
        }
        /// <summary>
        /// 微信登录
        /// </summary>
        public static  void WeChatLogin()
        {
            // The new window is owned by the login window and does not replace the login window's
            // content.
            WindowOprHelper.CreateWindowWithOwner("WeChatLoginView", WindowOprHelper.GetWindow("LoginView"));
        }
    }
}
