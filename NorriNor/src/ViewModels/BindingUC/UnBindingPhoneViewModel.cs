/*
 * Lets the user remove the phone number bound to the account after re-entering the password.
 * Loaded clears the password and the error tip. UnBinding compares the password locally, then
 * posts the account number and mobile to the unBindPhoneOrEmail endpoint. On success it clears the
 * mobile from the user account, the current info model and PersonDataViewModel, resets
 * MainVM.Number from the account number, and closes the binding window. GoBack returns to the
 * phone management screen.
 */
using System;
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;
using System.Windows.Input;

using Newtonsoft.Json;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Services;
using NorriNor.Helpers;

namespace NorriNor.ViewModels.BindingUC
{
    public class UnBindingPhoneViewModel : BaseViewModel
    {

        #region 自定义字段
        private string passwordValue;
        private bool isShowErrorTip;
        #endregion

        protected sealed override void InitializedAttribute()
        {
        }

        protected sealed override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(Loaded);
            UnBindingCommand = new DelegateCommand<object>(UnBinding);
            GoBackCommand = new DelegateCommand<object>(GoBack);
        }

        protected sealed override void RegisterLanguageHandle()
        {
        }


        #region 自定义属性
        public string PasswordValue
        {
            get => passwordValue;
            set
            {
                passwordValue = value;
                RaisePropertyChanged(nameof(PasswordValue));
            }
        }

        public bool IsShowErrorTip
        {
            get => isShowErrorTip;
            set
            {
                isShowErrorTip = value;
                RaisePropertyChanged(nameof(IsShowErrorTip));
            }
        }
        #endregion

        #region 自定义属性
        public ICommand LoadedCommand { get; set; }
        public ICommand UnBindingCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        #endregion

        #region 自定义方法

        private void Loaded(object obj)
        {
            // Reset on every load, so a password or error from an earlier attempt does not carry
            // into a new visit.
            IsShowErrorTip = false;
            PasswordValue = string.Empty;
        }

        /// <summary>
        /// 解除手机绑定
        /// </summary>
        /// <param name="obj"></param>
        private async void UnBinding(object obj)
        {
            // The password the screen asks for must be the account's, as the binding screens check.
            if (PasswordValue != UserInfoDPLService.UserAccount.Password)
            {
                // A mismatch stops here and no request is sent.
                IsShowErrorTip = true;
                return;
            }
            string requestUri = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/account/unBindPhoneOrEmail";

            // Sends the mobile in the phone field together with the account number; the email
            // screen sends the email in that same field to the same URL.
            string requestContent = JsonConvert.SerializeObject(new BindingModel()
            {
                mzNumber = UserInfoDPLService.UserAccount.Number,
                phone = UserInfoDPLService.UserAccount.Mobile
            });

            string content = await HttpHelper.PostAsync(requestUri, requestContent, null, null, 3, null, default, "解除绑定手机号");

            BindingAccountModel json = JsonConvert.DeserializeObject<BindingAccountModel>(content);
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel;

            // Failure means either a null parse or anything other than code 200 with status true.
            // Then only the binding window's bottom error tip shows, and the stored mobile is left
            // unchanged.
            if (json == null || !(json.code == 200 && (bool)json.status == true))
            {
                bindingVM.IsBottomErrorpTip = true;
                return;
            }

            // Cleared in both the account and the current info model, so a later read from either
            // finds no mobile.
            UserInfoDPLService.UserAccount.Mobile = string.Empty;
            UserInfoDPLService.GetCurrentInfoModel().Mobile = string.Empty;
            // MainVM.Number is set again from the account number once the mobile is gone; the
            // email unbinding path does not touch MainVM.
            ViewModelLocator.GetInstance().MainVM.Number = UserInfoDPLService.UserAccount.Number;

            PersonDataViewModel personDataVM = ViewModelLocator.GetInstance().PersonDataVM;
            personDataVM.Myphone = string.Empty;

            // The window closes first; the success text then goes to PersonDataViewModel so that
            // it shows on the personal data screen.
            WindowOprHelper.CloseWindow("BindingView");
            personDataVM.IsShowErrTip = System.Windows.Visibility.Visible;
            personDataVM.ErrTip = ResourceHelper.LoadLanFromKey("UnBindingView_UnBindingSucess");
        }

        private void GoBack(object obj)
        {
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel;
            // Going back lands on the management screen, whose Loaded reloads Phone from the
            // account.
            bindingVM.SelectedUserControl = WindowOprHelper.GetUserControl("BindingPhoneManageView");
        }
        #endregion

    }
}
