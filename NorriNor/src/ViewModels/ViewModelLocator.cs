/*
 * Hands out the application's view models from one object that is kept as the application resource
 * keyed "Locator". Code-behind reaches that same object through GetInstance. Each property getter
 * asks IocContainer for a view model every time it is read. Most getters resolve by a string key
 * and the rest by type alone, so whether two reads return the same object depends on how each type
 * was registered with the container. The four Get… methods build fresh view models from their
 * arguments with new and never use the container. The class keeps no per-instance state.
 */
using MToolKit.MVVM.Framework;
using System.Windows;

namespace NorriNor.ViewModels
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Cache for the object found under the "Locator" resource. It starts null and is filled on
        /// the first GetInstance call.
        /// </summary>
        private static ViewModelLocator _viewModelLocator;
        public static bool IsEpubEnabled = false;

        /// <summary>
        /// On the first call this looks up the "Locator" resource through Application.Current and
        /// keeps it, so later calls skip the lookup. It needs a running WPF Application whose
        /// resources define that key, because FindResource throws when the key is missing.
        /// Code-behind should use this method instead of creating its own locator, so that it
        /// shares the same object with any XAML bound to the resource.
        /// </summary>
        public static ViewModelLocator GetInstance()
        {
            if (_viewModelLocator == null)
            {
                _viewModelLocator = (ViewModelLocator)Application.Current.FindResource("Locator");
            }
            return _viewModelLocator;
        }

        /// <summary>
        /// 登录模块
        /// </summary>
        public LoginViewModel LoginVM
        {
            // Every read goes back to IocContainer with the string key, and the key must match the
            // name the type was registered under. Renaming a key here without changing the
            // registration breaks the lookup for every view that uses this property.
            get => IocContainer.Resolve<LoginViewModel>("LoginViewModel");
        }
        public LoginInViewModel LoginInVM
        {
            get => IocContainer.Resolve<LoginInViewModel>("LoginInViewModel");
        }
        public MainViewModel MainVM
        {
            get => IocContainer.Resolve<MainViewModel>("MainViewModel");
        }
        public AppointMeetingViewModel AppointMeetingVM
        {
            get => IocContainer.Resolve<AppointMeetingViewModel>("AppointMeetingViewModel");
        }

        public JoinRoomViewModel JoinRoomVM
        {
            // The key here is "JoinRoomVM" and not the full type name, unlike most keys in this
            // class. It must stay equal to whatever name this type was registered with.
            get => IocContainer.Resolve<JoinRoomViewModel>("JoinRoomVM");
        }

        public ShareScreenViewModel ShareScreenVM
        {
            // The key is "ShareScreenVM". It follows the same short pattern as JoinRoomVM and does
            // not match the type name.
            get => IocContainer.Resolve<ShareScreenViewModel>("ShareScreenVM");
        }
        public AddContactViewModel AddContactVM
        {
            get => IocContainer.Resolve<AddContactViewModel>("AddContactViewModel");
        }
        public CallingViewModel CallingVM
        {
            get => IocContainer.Resolve<CallingViewModel>("CallingViewModel");
        }
        public IncomingViewModel IncomingVM
        {
            get => IocContainer.Resolve<IncomingViewModel>("IncomingViewModel");
        }
        public VideoViewModel VideoVM
        {
            get => IocContainer.Resolve<VideoViewModel>("VideoViewModel");
        }
        public ConferenceInviteViewModel ConfInviteVM
        {
            get => IocContainer.Resolve<ConferenceInviteViewModel>("ConferenceInviteViewModel");
        }
        public ConferenceManageViewModel ConfManageVM
        {
            get => IocContainer.Resolve<ConferenceManageViewModel>("ConferenceManageViewModel");
        }
        public RegisterFreeViewModel RegisterFreeVM
        {
            get => IocContainer.Resolve<RegisterFreeViewModel>("RegisterFreeViewModel");
        }
        public ForgotPasswordViewModel ForgotPasswordVM
        {
            get => IocContainer.Resolve<ForgotPasswordViewModel>("ForgotPasswordViewModel");
        }
        public SettingViewModel SystemSettingVM
        {
            // The type is SettingViewModel, but the key is "SystemSettingViewModel". Looking it up
            // as "SettingViewModel" would not reach the same registration.
            get => IocContainer.Resolve<SettingViewModel>("SystemSettingViewModel");
        }
        public PersonDataViewModel PersonDataVM
        {
            get => IocContainer.Resolve<PersonDataViewModel>("PersonDataViewModel");
        }

        public CommonSettingViewModel CommonSettingVM
        {
            get => IocContainer.Resolve<CommonSettingViewModel>("CommonSettingViewModel");
        }

        public ConferenceSettingViewModel ConferenceSettingVM
        {
            get => IocContainer.Resolve<ConferenceSettingViewModel>("ConferenceSettingViewModel");
        }
        public VideoSettingViewModel VideoSettingVM
        {
            get => IocContainer.Resolve<VideoSettingViewModel>("VideoSettingViewModel");
        }
        public AudioSettingViewModel AudioSettingVM
        {
            get => IocContainer.Resolve<AudioSettingViewModel>("AudioSettingViewModel");
        }

        public ShareViewModel ShareVM
        {
            get => IocContainer.Resolve<ShareViewModel>("ShareViewModel");
        }
        public AboutViewModel AboutVM
        {
            get => IocContainer.Resolve<AboutViewModel>("AboutViewModel");
        }
        public ConferencExitViewModel ConferenceExitVM
        {
            // The key is spelled "ConferenceExitViewModel" while the type is
            // ConferencExitViewModel. The key, not the type name, is what the container matches.
            get => IocContainer.Resolve<ConferencExitViewModel>("ConferenceExitViewModel");
        }
        public ConfInputPwdViewModel CONFInputPwdVm
        {
            // The key keeps the upper-case "CONF" prefix, which differs from the type name
            // ConfInputPwdViewModel.
            get => IocContainer.Resolve<ConfInputPwdViewModel>("CONFInputPwdViewModel");
        }
        public ServiceSetViewModel ServiceSetVm
        {
            get => IocContainer.Resolve<ServiceSetViewModel>("ServiceSetViewModel");
        }
        public SelectShareViewModel SelectShareVm
        {
            get => IocContainer.Resolve<SelectShareViewModel>("SelectShareViewModel");
        }
        public CallStatusViewModel CallStatusVm
        {
            get => IocContainer.Resolve<CallStatusViewModel>("CallStatusViewModel");
        }
        public ConferenceOverViewModel ConferenceOverVm
        {
            get => IocContainer.Resolve<ConferenceOverViewModel>("ConferenceOverViewModel");
        }
        public ConferenceOverNewViewModel ConferenceOverNewVm
        {
            get => IocContainer.Resolve<ConferenceOverNewViewModel>("ConferenceOverNewViewModel");
        }
        public LoginHomeViewModel LoginHomeVm
        {
            get => IocContainer.Resolve<LoginHomeViewModel>("LoginHomeViewModel");
        }
        public AccountLoginViewModel AccountLoginVm
        {
            get => IocContainer.Resolve<AccountLoginViewModel>("AccountLoginViewModel");
        }
        public PhoneLoginViewModel PhoneLoginVm
        {
            get => IocContainer.Resolve<PhoneLoginViewModel>("PhoneLoginViewModel");
        }
        public LoginAboutViewModel LoginAboutVm
        {
            get => IocContainer.Resolve<LoginAboutViewModel>("LoginAboutViewModel");
        }
        public FinishPersonDataViewModel FinishPersonDataVm
        {
            get => IocContainer.Resolve<FinishPersonDataViewModel>("FinishPersonDataViewModel");
        }
        public RegistSucViewModel RegistSucVm
        {
            get => IocContainer.Resolve<RegistSucViewModel>("RegistSucViewModel");
        }
        public ConfirmPwdViewModel ConfirmPwdVm
        {
            get => IocContainer.Resolve<ConfirmPwdViewModel>("ConfirmPwdViewModel");
        }
        public RepeatPwdSucViewModel RepeatPwdSucVm
        {
            get => IocContainer.Resolve<RepeatPwdSucViewModel>("RepeatPwdSucViewModel");
        }
        public FinishNickNameViewModel FinishNickNameVm
        {
            get => IocContainer.Resolve<FinishNickNameViewModel>("FinishNickNameViewModel");
        }
        public JoiningRoomViewModel JoiningRoomVm
        {
            get => IocContainer.Resolve<JoiningRoomViewModel>("JoiningRoomViewModel");
        }
        public AppointmentDetailViewModel AppointmentDetailVm
        {
            get => IocContainer.Resolve<AppointmentDetailViewModel>("AppointmentDetailViewModel");
        }
        public WeChatLoginViewModel WeChatLoginVm
        {
            get => IocContainer.Resolve<WeChatLoginViewModel>("WeChatLoginViewModel");
        }
        public WirelessShareViewModel WirelessShareViewModel
        {
            get => IocContainer.Resolve<WirelessShareViewModel>("WirelessShareViewModel");
        }
        public RegisterEmailViewModel RegisterEmailViewModel
        {
            get => IocContainer.Resolve<RegisterEmailViewModel>("RegisterEmailViewModel");
        }
        public EmailForgotPwdViewModel EmailForgotPwdViewModel
        {
            get => IocContainer.Resolve<EmailForgotPwdViewModel>("EmailForgotPwdViewModel");
        }
        public BindingViewModel BindingViewModel
        {
            get => IocContainer.Resolve<BindingViewModel>("BindingViewModel");
        }
        public BindingUC.BindingEmailViewModel BindingEmailViewModel
        {
            // These binding view models come from the BindingUC namespace. Each one is still
            // resolved by a key equal to its short class name.
            get => IocContainer.Resolve<BindingUC.BindingEmailViewModel>("BindingEmailViewModel");
        }
        public BindingUC.SubmitBindingEmailViewModel SubmitBindingEmailViewModel
        {
            get => IocContainer.Resolve<BindingUC.SubmitBindingEmailViewModel>("SubmitBindingEmailViewModel");
        }
        public BindingUC.BindingPhoneViewModel BindingPhoneViewModel
        {
            get => IocContainer.Resolve<BindingUC.BindingPhoneViewModel>("BindingPhoneViewModel");
        }
        public BindingUC.SubmitBindingPhoneViewModel SubmitBindingPhoneViewModel
        {
            get => IocContainer.Resolve<BindingUC.SubmitBindingPhoneViewModel>("SubmitBindingPhoneViewModel");
        }
        public BindingUC.BindingPhoneManageViewModel BindingPhoneManageViewModel
        {
            get => IocContainer.Resolve<BindingUC.BindingPhoneManageViewModel>("BindingPhoneManageViewModel");
        }
        public BindingUC.BindingEmailManageViewModel BindingEmailManageViewModel
        {
            get => IocContainer.Resolve<BindingUC.BindingEmailManageViewModel>("BindingEmailManageViewModel");
        }
        public BindingUC.UnBindingPhoneViewModel UnBindingPhoneViewModel
        {
            get => IocContainer.Resolve<BindingUC.UnBindingPhoneViewModel>("UnBindingPhoneViewModel");
        }
        public BindingUC.UnBindingEmailViewModel UnBindingEmailViewModel
        {
            get => IocContainer.Resolve<BindingUC.UnBindingEmailViewModel>("UnBindingEmailViewModel");
        }
        public SelectAppointTypeViewModel SelectAppointTypeVM
        {
            // The key is "SelectAppointTypeVM", one more short key that differs from the type
            // name.
            get => IocContainer.Resolve<SelectAppointTypeViewModel>("SelectAppointTypeVM");
        }
        public BookRoomSelectTimeViewModel BookRoomSelectTimeVM
        {
            get => IocContainer.Resolve<BookRoomSelectTimeViewModel>("BookRoomSelectTimeViewModel");
        }
        public JoinEnterprise.JoinEnterpriseViewModel JoinEnterpriseVM
        {
            // The type is nested in the JoinEnterprise namespace, and the lookup uses its short
            // class name as the key.
            get => IocContainer.Resolve<JoinEnterprise.JoinEnterpriseViewModel>("JoinEnterpriseViewModel");
        }
        public ComfirmViewModel ComfirmVM
        {
            get => IocContainer.Resolve<ComfirmViewModel>("ComfirmViewModel");
        }
        public OSSLogin.OSSLoginViewModel OssLoginVm
        {
            get => IocContainer.Resolve<OSSLogin.OSSLoginViewModel>("OSSLoginViewModel");
        }

        public PrivateCloud.PrivateCloudRegistViewModel PrivateCloudRegistVM
        {
            // The PrivateCloud view models all resolve by keys equal to their short class names.
            get => IocContainer.Resolve<PrivateCloud.PrivateCloudRegistViewModel>("PrivateCloudRegistViewModel");
        }
        public PrivateCloud.PrivateCloudRegistSucViewModel PrivateCloudRegistSucVM
        {
            get => IocContainer.Resolve<PrivateCloud.PrivateCloudRegistSucViewModel>("PrivateCloudRegistSucViewModel");
        }
        public PrivateCloud.PrivateCloudForgetPassViewModel PrivateCloudForgetPassVM
        {
            get => IocContainer.Resolve<PrivateCloud.PrivateCloudForgetPassViewModel>("PrivateCloudForgetPassViewModel");
        }
        public PrivateCloud.PrivateCloudBindingPhoneViewModel PrivateCloudBindingPhoneVM
        {
            get => IocContainer.Resolve<PrivateCloud.PrivateCloudBindingPhoneViewModel>("PrivateCloudBindingPhoneViewModel");
        }
        public PrivateCloud.PrivateCloudBindingEmailViewModel PrivateCloudBindingEmailVM
        {
            get => IocContainer.Resolve<PrivateCloud.PrivateCloudBindingEmailViewModel>("PrivateCloudBindingEmailViewModel");
        }

        public TaskbarIconViewModel TaskbarIconVM
        {
            get => IocContainer.Resolve<TaskbarIconViewModel>("TaskbarIconViewModel");
        }

        public ConferenceChatViewModel ConferenceChatVM
        {
            get => IocContainer.Resolve<ConferenceChatViewModel>("ConferenceChatViewModel");
        }

        public ConferenceToolViewModel ConferenceToolVM
        {
            get => IocContainer.Resolve<ConferenceToolViewModel>("ConferenceToolViewModel");
        }

        public ConferenceEncoderSetViewModel ConferenceEncoderSetViewVM
        {
            // From here to ShareBarWindowViewModel the getters resolve by type alone with no key.
            // These types must be registered without a name, or in a way the container can find by
            // type.
            get => IocContainer.Resolve<ConferenceEncoderSetViewModel>();
        }

        internal PeerCollectionInfoViewModel PeerCollectionInfoViewVM
        {
            // The property is internal, so only this assembly can reach it in code, and it still
            // goes through the same container lookup.
            get => IocContainer.Resolve<PeerCollectionInfoViewModel>();
        }

        internal FakeSendingViewModel FakeSendingViewVM
        {
            get => IocContainer.Resolve<FakeSendingViewModel>();
        }
        public LoadingViewModel LoadingViewVM
        {
            get => IocContainer.Resolve<LoadingViewModel>();
        }

        public ChangeDisplayNameWindowViewModel ChangeDisplayNameWindowVm
        {
            get => IocContainer.Resolve<ChangeDisplayNameWindowViewModel>();
        }

        public PastMeetingsWindowViewModel PastMeetingsWindowViewModel
        {
            get => IocContainer.Resolve<PastMeetingsWindowViewModel>();
        }

        public PastMeetingDetailsWindowViewModel PastMeetingDetailsWindowViewModel
        {
            get => IocContainer.Resolve<PastMeetingDetailsWindowViewModel>();
        }
        public DIYComfirmViewModel DIYComfirmViewModel
        {
            get => IocContainer.Resolve<DIYComfirmViewModel>();
        }

        public ShareBarWindowViewModel ShareBarWindowViewModel
        {
            get => IocContainer.Resolve<ShareBarWindowViewModel>();
        }
        public WhiteBoardViewModel GetWhiteBoardViewModel(string ownerMzNumber, string sid, string nickName, string mzNumber, int roleType, bool allowOther, bool showNickName)
        {
            // This does not use the container. Every call builds a new whiteboard view model from
            // the owner, session and user details passed in, so callers own the instance they get.
            var whiteBoard = new WhiteBoardViewModel(ownerMzNumber, sid, nickName, mzNumber, roleType, allowOther, showNickName);
            return whiteBoard;
        }
        public WhiteBoard.WhiteBoardBarViewModel GetWhiteBoardBarViewModel(bool isDarkMode, bool isOwner, bool undoEnable, bool redoEnable, bool clearEnable, bool isWhiteBoard=false)
        {
            // A new bar view model is built on each call from the given mode and button-enable
            // flags. isWhiteBoard is false unless the caller passes it.
            var viewModel = new WhiteBoard.WhiteBoardBarViewModel(isDarkMode, isOwner, undoEnable, redoEnable, clearEnable, isWhiteBoard);
            return viewModel;
        }

        public Conference.InterpreterPageViewModel.InterpretersViewModel GetInterpretersViewModel(int memberDisplayLimit)
        {
            // A new interpreters view model is built on each call with the caller's member display
            // limit.
            var viewModel = new Conference.InterpreterPageViewModel.InterpretersViewModel(memberDisplayLimit);
            return viewModel;
        }
        public WhiteBoard.WhiteBoardSaveWindowViewModel GetWhiteBoardSaveWindowViewModel(bool isNeedSnapShot)
        {
            // A new save-window view model is built on each call. isNeedSnapShot is passed through
            // unchanged to the constructor.
            var viewModel = new WhiteBoard.WhiteBoardSaveWindowViewModel(isNeedSnapShot);
            return viewModel;
        }
        public static void Cleanup()
        {
        }
    }
}
