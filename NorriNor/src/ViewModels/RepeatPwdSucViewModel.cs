/*
 * Handles the two exits from the password-reset success screen by changing the shared
 * LoginViewModel's displayed control. Back returns to ConfirmPwdView. Login sets
 * ForgotPasswordVM.IsForgotSucess, then returns to the account or phone login view according to
 * LoginVM.IsEmailForgetPwd, which the phone login screen's forgot-password command sets to false.
 */
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels.Services;
using NorriNor.Helpers;

namespace NorriNor.ViewModels
{
    public class RepeatPwdSucViewModel : BaseViewModel
    {
        public ICommand GoBackCommand { get; set; }
        public ICommand LoginCommand { get; set; }
        /// <summary>
        /// 属性初始化
        /// </summary>
        protected override void InitializedAttribute()
        {

        }
        /// <summary>
        /// 命令初始化
        /// </summary>
        protected override void InitializedCommand()
        {
            GoBackCommand = new DelegateCommand<object>(GoBack);
            LoginCommand = new DelegateCommand<object>(Login);

        }
        /// <summary>
        /// 语言切换命令
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }
        private void GoBack(object j)
        {
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("ConfirmPwdView");
        }
        private void Login(object j)
        {
            // Set before navigating, so it is already true when the chosen login view is shown.
            ViewModelLocator.GetInstance().ForgotPasswordVM.IsForgotSucess = true;
            if (ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd)
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            }
            else
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("PhoneLoginView");
            }
        }
    }
}
