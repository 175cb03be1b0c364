using NorriNor.Helpers;
using NorriNor.Views;

namespace NorriNor
{
    public partial class App
    {
        /// <summary>
        /// The window and user-control keys of the account, settings and dialog screens; each key is
        /// the class name the code opens.
        /// </summary>
        internal static void RegisterViewsA()
        {
            // Windows
            WindowOprHelper.Register<LoginView>(nameof(LoginView));
            WindowOprHelper.Register<LoginInView>(nameof(LoginInView));
            WindowOprHelper.Register<ServiceSetView>(nameof(ServiceSetView));
            WindowOprHelper.Register<LoginAboutView>(nameof(LoginAboutView));
            WindowOprHelper.Register<WeChatLoginView>(nameof(WeChatLoginView));
            WindowOprHelper.Register<FinishNickNameView>(nameof(FinishNickNameView));
            WindowOprHelper.Register<BindingView>(nameof(BindingView));
            WindowOprHelper.Register<JoinEnterpriseView>(nameof(JoinEnterpriseView));
            WindowOprHelper.Register<JoinEnterpriseApplyView>(nameof(JoinEnterpriseApplyView));
            WindowOprHelper.Register<SettingView>(nameof(SettingView));
            WindowOprHelper.Register<ComfirmView>(nameof(ComfirmView));
            WindowOprHelper.Register<DIYComfirmView>(nameof(DIYComfirmView));

            // User controls of the login window
            WindowOprHelper.Register<LoginHome>(nameof(LoginHome));
            WindowOprHelper.Register<AccountLoginView>(nameof(AccountLoginView));
            WindowOprHelper.Register<PhoneLoginView>(nameof(PhoneLoginView));
            WindowOprHelper.Register<SSOLoginView>(nameof(SSOLoginView));
            WindowOprHelper.Register<RegisterFreeView>(nameof(RegisterFreeView));
            WindowOprHelper.Register<RegisterEmailView>(nameof(RegisterEmailView));
            WindowOprHelper.Register<FinishPersonalDataView>(nameof(FinishPersonalDataView));
            WindowOprHelper.Register<RegistSucView>(nameof(RegistSucView));
            WindowOprHelper.Register<RepeatPwdSucView>(nameof(RepeatPwdSucView));
            WindowOprHelper.Register<ForgotPasswordView>(nameof(ForgotPasswordView));
            WindowOprHelper.Register<EmailForgotPwdView>(nameof(EmailForgotPwdView));
            WindowOprHelper.Register<ConfirmPwdView>(nameof(ConfirmPwdView));
            WindowOprHelper.Register<PrivateCloudForgetPassView>(nameof(PrivateCloudForgetPassView));
            WindowOprHelper.Register<PrivateCloudRegistView>(nameof(PrivateCloudRegistView));
            WindowOprHelper.Register<PrivateCloudRegistSucView>(nameof(PrivateCloudRegistSucView));

            // User controls of the binding window
            WindowOprHelper.Register<BindingEmailView>(nameof(BindingEmailView));
            WindowOprHelper.Register<BindingEmailManageView>(nameof(BindingEmailManageView));
            WindowOprHelper.Register<BindingPhoneView>(nameof(BindingPhoneView));
            WindowOprHelper.Register<BindingPhoneManageView>(nameof(BindingPhoneManageView));
            WindowOprHelper.Register<SubmitBindingEmailView>(nameof(SubmitBindingEmailView));
            WindowOprHelper.Register<SubmitBindingPhoneView>(nameof(SubmitBindingPhoneView));
            WindowOprHelper.Register<UnBindingEmailView>(nameof(UnBindingEmailView));
            WindowOprHelper.Register<UnBindingPhoneView>(nameof(UnBindingPhoneView));
            WindowOprHelper.Register<PrivateCloudBindingEmailView>(nameof(PrivateCloudBindingEmailView));
            WindowOprHelper.Register<PrivateCloudBindingPhoneView>(nameof(PrivateCloudBindingPhoneView));

            // User controls of the settings window
            WindowOprHelper.Register<PersonalDataView>(nameof(PersonalDataView));
            WindowOprHelper.Register<CommonSettingView>(nameof(CommonSettingView));
            WindowOprHelper.Register<ConferenceSettingView>(nameof(ConferenceSettingView));
            WindowOprHelper.Register<AudioSettingView>(nameof(AudioSettingView));
            WindowOprHelper.Register<VideoSettingView>(nameof(VideoSettingView));
            WindowOprHelper.Register<AboutView>(nameof(AboutView));
        }
    }
}
