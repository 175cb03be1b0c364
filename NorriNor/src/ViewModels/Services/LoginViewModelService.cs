/*
 * Handles the login window. WinLoaded points the user service at the configured system URL, shows
 * the LoginHome control, turns off auto-login and closes any open main window. The settings button
 * toggles IsShowSetting, and opening either the service-settings dialog or the about dialog resets
 * it to false.
 */
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.Views;

using NorriNor.Models;


namespace NorriNor.ViewModels.Services
{
    public class LoginViewModelService
    {
        public static void WinLoaded()
        {
            UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
            var viewModel = ViewModelLocator.GetInstance().LoginVM;
            viewModel.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
            viewModel.IsAutoLogin = false;
            // IsCloseMainView is true only while MainView is being closed here. It is reset to
            // false afterwards, whether or not a main window existed.
            if (WindowOprHelper.IsExist("MainView"))
            {
                viewModel.IsCloseMainView = true;
                WindowOprHelper.CloseWindow("MainView");
            }

            viewModel.IsCloseMainView = false;
        }

        #region event

        public static void SettingBtnClick()
        {
            var viewModel = ViewModelLocator.GetInstance().LoginVM;
            viewModel.IsShowSetting = !viewModel.IsShowSetting;
        }

        public static void LoginSetting()
        {
            WindowOprHelper.CreateDialogWindow("ServiceSetView");
            var viewModel = ViewModelLocator.GetInstance().LoginVM;
            viewModel.IsShowSetting = false;
        }

        public static void About()
        {
            WindowOprHelper.CreateDialogWindow("LoginAboutView");
            var viewModel = ViewModelLocator.GetInstance().LoginVM;
            viewModel.IsShowSetting = false;
        }
        #endregion
    }
}
