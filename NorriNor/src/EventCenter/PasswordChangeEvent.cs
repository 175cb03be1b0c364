using System;
using System.Windows;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using XmppService.EventArgs;

namespace NorriNor.EventCenter
{
    /// <summary>
    /// The account's password was changed elsewhere: the saved password no longer signs in, so it
    /// is forgotten and the user is signed out to the login window.
    /// </summary>
    public class PasswordChangeEvent
    {
        public static void PassWordChange(object sender, PasswordChangedEventArg arg)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var user = UserInfoDPLService.GetCurrentInfoModel();
                if (user != null)
                {
                    user.Password = "";
                    user.IsAutoLogin = false;
                }
                MainViewModelService.Logout();
            }));
        }
    }
}
