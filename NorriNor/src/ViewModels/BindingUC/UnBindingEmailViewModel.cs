/*
 * Lets the user remove the email bound to the account after re-entering the password. Loaded
 * clears the password and the error tip. UnBinding compares the password locally, then posts the
 * account number and email to the unBindPhoneOrEmail endpoint. On success it clears the email from
 * the user account, the current info model and PersonDataViewModel before closing the binding
 * window. GoBack returns the shared BindingViewModel to the email management screen.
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
    public class UnBindingEmailViewModel : BaseViewModel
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

        public ICommand LoadedCommand { get; set; }
        public ICommand UnBindingCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        #endregion

        #region 自定义方法

        private void Loaded(object obj)
        {
            // Reset on every load, so text and an error from an earlier attempt do not carry into
            // a new visit.
            IsShowErrorTip = false;
            PasswordValue = string.Empty;
        }


        /// <summary>
        /// 解除邮箱绑定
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

            // The email travels in BindingModel's phone field; the phone unbinding screen fills
            // that same field with the mobile and posts to the same endpoint.
            string requestContent = JsonConvert.SerializeObject(new BindingModel()
            {
                mzNumber = UserInfoDPLService.UserAccount.Number,
                phone = UserInfoDPLService.UserAccount.Email
            });

            string content = await HttpHelper.PostAsync(requestUri, requestContent, null, null, 3, null, default, "取消绑定邮箱");

            BindingAccountModel json = JsonConvert.DeserializeObject<BindingAccountModel>(content);
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel;

            // Failure means either a null parse or anything other than code 200 with status true.
            // In that case only the binding window's bottom error tip shows, and the local email
            // stays as it was.
            if (json == null || !(json.code == 200 && (bool)json.status == true))
            {
                bindingVM.IsBottomErrorpTip = true;
                return;
            }
            // Cleared in both the account and the current info model, so a later read from either
            // finds no email.
            UserInfoDPLService.UserAccount.Email = string.Empty;
            UserInfoDPLService.GetCurrentInfoModel().Email = string.Empty;

            PersonDataViewModel personDataVM = ViewModelLocator.GetInstance().PersonDataVM;
            personDataVM.MyEmail = string.Empty;

            // The window closes first; the success text is then placed on PersonDataViewModel so
            // that it shows on the personal data screen.
            WindowOprHelper.CloseWindow("BindingView");
            personDataVM.IsShowErrTip = System.Windows.Visibility.Visible;
            personDataVM.ErrTip = ResourceHelper.LoadLanFromKey("UnBindingView_UnBindingSucess");
        }

        private void GoBack(object obj)
        {
            BindingViewModel bindingVM = ViewModelLocator.GetInstance().BindingViewModel; 
            bindingVM.SelectedUserControl = WindowOprHelper.GetUserControl("BindingEmailManageView");
        }
        #endregion
    }
}
