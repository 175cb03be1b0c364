/*
 * Drives the screen that shows the account's bound phone number and sends the user on to change or
 * remove it inside the shared binding window. Loaded copies the current mobile from the user
 * account into Phone. The other two commands swap BindingViewModel.SelectedUserControl to the next
 * screen, taking both view models from the ViewModelLocator instance. Changing picks the public or
 * private-cloud binding view by SoftwareInfoModel.Instance.IsPrivate, and unbinding goes ahead
 * only when the account holds both an email and a mobile.
 */
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;

using System.Windows.Input;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;

namespace NorriNor.ViewModels.BindingUC
{
    public class BindingPhoneManageViewModel : BaseViewModel
    {

        #region 自定义字段
        private string phone;
        #endregion

        protected sealed override void InitializedAttribute() { }

        protected sealed override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(Loaded);
            ChangeBindingPhoneCommand = new DelegateCommand<object>(ChangeBindingPhone);
            UnBindingPhoneCommand = new DelegateCommand<object>(UnBindingPhone);
        }

        protected sealed override void RegisterLanguageHandle() { }

        #region 自定义属性
        public string Phone
        {
            get => phone;
            set
            {
                phone = value;
                // Raised on every set, even when the value is unchanged, so each Loaded call
                // refreshes the view.
                RaisePropertyChanged(nameof(Phone));
            }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand ChangeBindingPhoneCommand { get; set; }
        public ICommand UnBindingPhoneCommand { get; set; }
        #endregion


        #region 自定义方法
        private void Loaded(object obj)
        {
            // Read again on each load, so a number changed elsewhere appears the next time this
            // screen loads.
            Phone = UserInfoDPLService.UserAccount.Mobile;
        }

        private void ChangeBindingPhone(object obj)
        {
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel;

            BindingPhoneViewModel bindingPhoneVM = ViewModelLocator.GetInstance().BindingPhoneViewModel;
            // Set before the screen is swapped, so the shared BindingPhoneViewModel is already in
            // back-button mode when its view appears.
            bindingPhoneVM.IsShowGoBack = true;

            if (!SoftwareInfoModel.Instance.IsPrivate)
            {
                bindingVM.SelectedUserControl = WindowOprHelper.GetUserControl("BindingPhoneView");
            }
            else
            {
                bindingVM.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingPhoneView");
            }
        }

        /// <summary>
        /// 解绑手机号码
        /// </summary>
        /// <param name="obj"></param>
        private void UnBindingPhone(object obj)
        {
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel;

            //需要判断是否绑定了邮箱
            //如果绑定了邮箱，则可以解除绑定手机号
            //如果没有绑定邮箱，则绑定手机号码为唯一一种绑定方式，无法解除绑定
            if (string.IsNullOrWhiteSpace(UserInfoDPLService.UserAccount.Email) || string.IsNullOrWhiteSpace(UserInfoDPLService.UserAccount.Mobile))
            {
                // Reached when either the email or the mobile is missing; only the bottom error
                // tip timer starts, and the current screen stays in place.
                bindingVM.StartBottomErrorTipTimer();
            }
            else
            {
                bindingVM.SelectedUserControl = WindowOprHelper.GetUserControl("UnBindingPhoneView");
            }
        }
        #endregion
    }
}
