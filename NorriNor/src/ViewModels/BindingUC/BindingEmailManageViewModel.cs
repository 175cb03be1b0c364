/*
 * Backs the view that shows the account's bound email and offers to rebind or unbind it. Loaded
 * copies the email from UserInfoDPLService.UserAccount into Email for display. The other two
 * handlers change no state here; they switch the view shown by the shared BindingViewModel taken
 * from ViewModelLocator. Rebinding first turns on the go-back button of the BindingEmailViewModel,
 * then picks the public or the private-cloud bind view by SoftwareInfoModel.Instance.IsPrivate.
 */
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.BindingUC
{
    /// <summary>
    /// 绑定邮箱管理视图模型
    /// </summary>
    public class BindingEmailManageViewModel : BaseViewModel
    {        
        private string email;

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(Loaded);
            ChangeBindingEmailCommand = new DelegateCommand<object>(ChangeBindingEmail);
            UnBindingEmailCommand = new DelegateCommand<object>(UnBindingEmail);
        }

        protected override void RegisterLanguageHandle()
        {

        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get => email; set { email = value; RaisePropertyChanged("Email"); } }

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 换绑命令
        /// </summary>
        public ICommand ChangeBindingEmailCommand { get; set; }

        /// <summary>
        /// 解绑命令
        /// </summary>
        public ICommand UnBindingEmailCommand { get; set; }

        /// <summary>
        /// 加载命令处理方法
        /// </summary>
        /// <param name="obj"></param>
        private void Loaded(object obj)
        {
            // The email is read again on every load rather than cached, so a rebind made elsewhere
            // shows the next time this view loads.
            Email = UserInfoDPLService.UserAccount.Email;
        }

        /// <summary>
        /// 换绑命令处理方法
        /// </summary>
        /// <param name="obj"></param>
        private void ChangeBindingEmail(object obj)
        {
            BindingViewModel vm = ViewModelLocator.GetInstance().BindingViewModel;
            BindingEmailViewModel emailviewmodel = ViewModelLocator.GetInstance().BindingEmailViewModel;

            // Set on the shared BindingEmailViewModel so the bind view reached from this screen
            // shows its go-back button.
            emailviewmodel.IsShowGoBack = true;
            if (!SoftwareInfoModel.Instance.IsPrivate)
            {
                vm.SelectedUserControl = WindowOprHelper.GetUserControl("BindingEmailView");
            }
            else
            {
                vm.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingEmailView");
            }
        }

        /// <summary>
        /// 解绑命令处理方法
        /// </summary>
        /// <param name="obj"></param>
        private void UnBindingEmail(object obj)
        {
            BindingViewModel vm = ViewModelLocator.GetInstance().BindingViewModel;
            // Unbinding is allowed only when both the email and the mobile number are non-blank.
            // If either is null, empty or whitespace, the bottom error tip is started instead and
            // the current view stays.
            if (string.IsNullOrWhiteSpace(UserInfoDPLService.UserAccount.Email) ||
                string.IsNullOrWhiteSpace(UserInfoDPLService.UserAccount.Mobile))
            {
                vm.StartBottomErrorTipTimer();
            }
            else
            {
                vm.SelectedUserControl = WindowOprHelper.GetUserControl("UnBindingEmailView");
            }
        }
    }
}
