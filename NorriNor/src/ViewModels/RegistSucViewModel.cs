/*
 * Handles the two exits from the registration-success screen, both by switching the user control
 * shown in the shared LoginViewModel. Going back shows FinishPersonalDataView. Logging in picks
 * the account or phone login view from LoginVM.IsEmailRegister, then blanks the phone number and
 * code held by RegisterFreeViewModel.
 */
using System.Windows.Input;
using System.Windows;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels.Services;
using NorriNor.Helpers;

namespace NorriNor.ViewModels
{
    public class RegistSucViewModel : BaseViewModel
    {

        /// <summary>
        /// Plain auto-property, so assigning it raises no change notification and bindings do not
        /// follow later changes.
        /// </summary>
        public string RegistNumber { get; set; }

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
            ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("FinishPersonalDataView");
        }
        private void Login(object j)
        {
            if (ViewModelLocator.GetInstance().LoginVM.IsEmailRegister)
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            }
            else
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("PhoneLoginView");
            }
            RegisterFreeViewModel reg = ViewModelLocator.GetInstance().RegisterFreeVM;
            // Cleared after navigating, so a later registration starts with empty fields.
            reg.PhoneNumber = "";
            reg.AuthCode = "";
        }
    }
}
