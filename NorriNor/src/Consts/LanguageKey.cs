/*
 * Declares the program's text keys as public string constants, grouped by #region blocks named
 * after screens and dialogs. Every constant's value repeats its own identifier character for
 * character, so a key seen at run time can be traced straight back to its declaration. The class
 * holds no state and no logic. Callers read the constants through the class name, and the compiler
 * places each value directly into the calling code. The region blocks only fold the editor view
 * and have no effect on the compiled members.
 */
namespace NorriNor.Consts
{
    /// <summary>
    /// Const members are implicitly static in C#, so they are reached as LanguageKey.Name, and C#
    /// rejects access through an instance. Any instance of this non-static class therefore carries
    /// nothing. Since each value is a compile-time constant, it can also serve as a switch case
    /// label or an attribute argument.
    /// </summary>
    public class LanguageKey
    {
        //通用
        public const string Key_Common_Add = "Key_Common_Add";
        public const string Key_Common_Cancel = "Key_Common_Cancel";
        /// <summary>
        /// Key_Common_Confirm and Key_Common_ConfirmText are two different strings. Editing or
        /// removing one leaves the other as it was, and a lookup by one value never matches the
        /// other.
        /// </summary>
        public const string Key_Common_Confirm = "Key_Common_Confirm";
        public const string Key_Common_UpdateText = "Key_Common_UpdateText";
        // 确定
        public const string Key_Common_ConfirmText= "Key_Common_ConfirmText";
        public const string Key_Common_DisableText = "Key_Common_DisableText";
        public const string Key_Common_Delete = "Key_Common_Delete";
        public const string Key_Common_Open = "Key_Common_Open";
        public const string Key_Common_Exit = "Key_Common_Exit";
        /// <summary>
        /// This key is separate from Key_ConferenceSetting_ResetdefalutText further down. The two
        /// strings share no value, so each is resolved on its own.
        /// </summary>
        public const string Key_Common_RestoreDefaults = "Key_Common_RestoreDefaults";


        #region MainView
        /// <summary>
        /// The MainView region mixes prefixes. Most names start with Key_MainView_, but
        /// Key_UpdateTitleText also sits here, so searching by prefix alone misses it.
        /// </summary>
        public const string Key_MainView_Title = "Key_MainView_Title";

        public const string Key_MainView_MeetingNum = "Key_MainView_MeetingNum";
        public const string Key_MainView_MeetingState = "Key_MainView_MeetingState";
        public const string Key_MainView_MeetingPWD = "Key_MainView_MeetingPWD";
        /// <summary>
        /// The value keeps the spelling JionMeeting exactly. C# string == is ordinal and
        /// case-sensitive, so any text compared against this key must use the same letters.
        /// </summary>
        public const string Key_MainView_JionMeeting = "Key_MainView_JionMeeting";
        public const string Key_MainView_AppointMeeting = "Key_MainView_AppointMeeting";

        public const string Key_MainView_Home = "Key_MainView_Home";
        public const string Key_MainView_UsePersonalNum = "Key_MainView_UsePersonalNum";
        public const string Key_MainView_CopyLink = "Key_MainView_CopyLink";
        /// <summary>
        /// Key_MainView_CopySucTip and Key_VideoView_CopyIdSucTip, declared later, are separate
        /// values. Changing the text behind one does not affect the other.
        /// </summary>
        public const string Key_MainView_CopySucTip = "Key_MainView_CopySucTip";
        public const string Key_MainView_InviteText = "Key_MainView_InviteText";
        // 会议名称
        public const string Key_MainView_MeetingThemeText = "Key_MainView_MeetingThemeText";
        // 会议时间
        public const string Key_MainView_MeetingTimeText = "Key_MainView_MeetingTimeText";
        // 无密码
        public const string Key_MainView_NoPwdText = "Key_MainView_NoPwdText";
        /// <summary>
        /// These two failure keys keep the spelling Faild in both identifier and value. The pairing
        /// of name and value holds exactly as written.
        /// </summary>
        public const string Key_MainView_UserSettingFaildTip = "Key_MainView_UserSettingFaildTip";
        public const string Key_MainView_BookMeetingFaildTip = "Key_MainView_BookMeetingFaildTip";
        // 预约会议成功
        public const string Key_MainView_BookMeetingSucTip = "Key_MainView_BookMeetingSucTip";

        /// <summary>
        /// Key_MainView_LoaclNumber and Key_AboutView_LocalNumberText are different strings even
        /// though their names are close. A case-sensitive comparison treats the spelling difference
        /// as a different key.
        /// </summary>
        public const string Key_MainView_LoaclNumber = "Key_MainView_LoaclNumber";
        public const string Key_MainView_AccountType = "Key_MainView_AccountType";
        public const string Key_MainView_Video = "Key_MainView_Video";
        public const string Key_MainView_Share = "Key_MainView_Share";
        public const string Key_MainView_Meeting = "Key_MainView_Meeting";
        public const string Key_MainView_CallRecord = "Key_MainView_CallRecord";
        public const string Key_MainView_Contact = "Key_MainView_Contact";
        /// <summary>
        /// FreeUser and PaidUser are two independent constants. Code that chooses between them
        /// picks one string or the other, and this class defines nothing beyond the two values.
        /// </summary>
        public const string Key_MainView_FreeUser = "Key_MainView_FreeUser";
        public const string Key_MainView_PaidUser = "Key_MainView_PaidUser";
        public const string Key_MainView_UserTypeToolTip = "Key_MainView_UserTypeToolTip";
        // 呼叫方式
        public const string Key_MainView_CallMethod = "Key_MainView_CallMethod";

        /// <summary>
        /// Three similar keys exist: Key_MainView_Unkown here, Key_InviteView_UnknowText and
        /// Key_VideoView_UnkownErrorTip. Each is spelled as declared, and none equals another.
        /// </summary>
        public const string Key_MainView_Unkown = "Key_MainView_Unkown";
        public const string Key_MainView_DeleteContact = "Key_MainView_DeleteContact";
        public const string Key_MainView_MainMenu = "Key_MainView_MainMenu";
        /// <summary>
        /// This identifier lacks the MainView segment that its neighbours carry, yet it sits in the
        /// same region. Its value is exactly Key_UpdateTitleText.
        /// </summary>
        public const string Key_UpdateTitleText = "Key_UpdateTitleText";              // 更新联系人
        public const string Key_MainView_UpdateContact = "Key_MainView_UpdateContact";
        public const string Key_MainView_NewContact = "Key_MainView_NewContact";
        /// <summary>
        /// Key_MainView_DeleteContactContent and Key_MainView_DeleteContactContentAfter are two
        /// separate constants. Neither value is a prefix-based lookup of the other, since string
        /// equality compares whole values.
        /// </summary>
        public const string Key_MainView_DeleteContactContent = "Key_MainView_DeleteContactContent";
        public const string Key_MainView_DeleteContactContentAfter = "Key_MainView_DeleteContactContentAfter";
        public const string Key_MainView_VideoCalling = "Key_MainView_VideoCalling";
        public const string Key_MainView_VoiceCalling = "Key_MainView_VoiceCalling";
        public const string Key_MainView_SearchWaterText = "Key_MainView_SearchWaterText";
        /// <summary>
        /// Key_MainView_Exit, Key_Common_Exit and Key_VideoView_ExitText are three distinct values.
        /// Replacing one in a caller changes which key that caller uses.
        /// </summary>
        public const string Key_MainView_Exit = "Key_MainView_Exit";
        public const string Key_MainView_Logoff = "Key_MainView_Logoff";
        public const string Key_MainView_Settings = "Key_MainView_Settings";
        public const string Key_MainView_Recharge = "Key_MainView_Recharge";
        public const string Key_MainView_Invoice = "Key_MainView_Invoice";
        public const string Key_MainView_About = "Key_MainView_About";
        public const string Key_MainView_Offline = "Key_MainView_Offline";


        #endregion

        #region CallRecordView
        /// <summary>
        /// This region is labelled CallRecordView, but its constants use the Key_MainView_ prefix.
        /// Region labels never alter identifiers, so callers refer to these by the names shown.
        /// </summary>
        public const string Key_MainView_AddToContact = "Key_MainView_AddToContact";
        public const string Key_MainView_ViewCallDetails = "Key_MainView_ViewCallDetails";
        public const string Key_MainView_DeleteCallRecord = "Key_MainView_DeleteCallRecord";
        #endregion

        #region ContactView

        /// <summary>
        /// The #endregion that closes this block carries the text MainView. The compiler ignores
        /// any text after #endregion, so it pairs with the ContactView #region opened just above.
        /// </summary>
        public const string Key_MainView_Parties = "Key_MainView_Parties";
        public const string Key_MainView_LocalMac = "Key_MainView_LocalMac";
        public const string Key_MainView_NewContactSuccess = "Key_MainView_NewContactSuccess";
        public const string Key_MainView_DeleteContactSuccess = "Key_MainView_DeleteContactSuccess";
        public const string Key_MainView_UpdateContactSuccess = "Key_MainView_UpdateContactSuccess";

        #endregion MainView

        #region MainView(ERROR)

        /// <summary>
        /// Keys under an (ERROR) region are ordinary string constants like all the others. The
        /// grouping is only visual and gives them no special type or behaviour.
        /// </summary>
        public const string Key_MainView_NotCallLocal = "Key_MainView_NotCallLocal";
        /// <summary>
        /// The lowercase hint segment is part of both identifier and value. Key_MainView_hint
        /// compares unequal to any capitalised form under ordinal equality.
        /// </summary>
        public const string Key_MainView_hint = "Key_MainView_hint";
        public const string Key_MainView_Name = "Key_MainView_Name";
        public const string Key_MainView_Number = "Key_MainView_Number";
        public const string Key_MainView_Join = "Key_MainView_Join";
        public const string Key_MainView_DisBand = "Key_MainView_DisBand";
        public const string Key_MainView_CallingText = "Key_MainView_CallingText";
        public const string Key_MainView_NameNotNull = "Key_MainView_NameNotNull";
        /// <summary>
        /// Key_MainView_MzError appears here as declared. This class gives no meaning to the Mz
        /// segment beyond the string itself.
        /// </summary>
        public const string Key_MainView_MzError = "Key_MainView_MzError";
        public const string Key_MainView_NumberExist = "Key_MainView_NumberExist";
        public const string Key_MainView_NoNetWork = "Key_MainView_NoNetWork";
        public const string Key_MainView_NoSelectCallRecord = "Key_MainView_NoSelectCallRecord";
        public const string Key_MainView_NoSelectContact = "Key_MainView_NoSelectContact";
        /// <summary>
        /// Key_MainView_KMSBus and Key_MainView_KMSError are two distinct values.
        /// Key_VideoView_NoKMSTip, further down, is a third separate string.
        /// </summary>
        public const string Key_MainView_KMSBus = "Key_MainView_KMSBus";
        public const string Key_MainView_KMSError = "Key_MainView_KMSError";
        public const string Key_MainView_RoomNoExist = "Key_MainView_RoomNoExist";
        public const string Key_MainView_RepeatedConference = "Key_MainView_RepeatedConference";
        public const string Key_MainView_RoomIsLock = "Key_MainView_RoomIsLock";

        #endregion

        #region LoginView
        /// <summary>
        /// The five LoginView keys below all start with Key_LoginView_. The next region instead
        /// uses the shorter Key_Login_ prefix.
        /// </summary>
        public const string Key_LoginView_UserName = "Key_LoginView_UserName";
        public const string Key_LoginView_Password = "Key_LoginView_Password";
        public const string Key_LoginView_Login = "Key_LoginView_Login";
        public const string Key_LoginView_ForgotPassword = "Key_LoginView_ForgotPassword";
        public const string Key_LoginView_Register = "Key_LoginView_Register";
        #endregion

        #region LoginView(ERROR)

        /// <summary>
        /// Each field has two keys, a NullInputTip and a NullTip, and they are separate values. A
        /// caller picks one explicitly, and nothing here links the two.
        /// </summary>
        public const string Key_Login_UserNameNullInputTip = "Key_Login_UserNameNullInputTip";
        public const string Key_Login_UserNameNullTip = "Key_Login_UserNameNullTip";
        public const string Key_Login_PasswordNullInputTip = "Key_Login_PasswordNullInputTip";
        public const string Key_Login_PasswordNullTip = "Key_Login_PasswordNullTip";
        public const string Key_Login_AutoLoginContent = "Key_Login_AutoLoginContent";
        public const string Key_Login_LoginingTip = "Key_Login_LoginingTip";
        /// <summary>
        /// Key_ReTry and Key_CallBack carry no view segment, yet they sit inside the
        /// LoginView(ERROR) region.
        /// </summary>
        public const string Key_ReTry = "Key_ReTry";
        public const string Key_CallBack = "Key_CallBack";
        public const string Key_Login_NoNetTip = "Key_Login_NoNetTip";
        public const string Key_Login_UNOrPwdErrorText = "Key_Login_UNOrPwdErrorText";  
        #endregion

        #region JoinMeetingView
        /// <summary>
        /// The JoinMeetingView region declares Key_Login_ constants. Anything that groups keys by
        /// identifier prefix would place these with the login keys.
        /// </summary>
        public const string Key_Login_RoomnumberTitleText = "Key_Login_RoomnumberTitleText";
        public const string Key_Login_NickNameTitleText = "Key_Login_NickNameTitleText";
        public const string Key_Login_JoinroomOpenMic = "Key_Login_JoinroomOpenMic";
        /// <summary>
        /// This identifier uses the spelling Jionroom while the microphone key above uses Joinroom.
        /// Each value matches its own identifier, so the two differ in more than the last word.
        /// </summary>
        public const string Key_Login_JionroomOpenCam = "Key_Login_JionroomOpenCam";
        public const string Key_Login_RoomNumberTip = "Key_Login_RoomNumberTip";
        public const string Key_Login_NickNameTip = "Key_Login_NickNameTip";
        public const string Key_Login_Logout = "Key_Login_Logout";
        public const string Key_Login_NetsetText = "Key_Login_NetsetText";
        /// <summary>
        /// Key_Login_JionmeetingText and Key_MainView_JionMeeting differ in prefix and casing, so
        /// they are unequal strings.
        /// </summary>
        public const string Key_Login_JionmeetingText = "Key_Login_JionmeetingText";
        #endregion

        #region NetSetView
        /// <summary>
        /// The NetSetView region also uses the Key_Login_ prefix. Its keys are ServeripaddressTip,
        /// HttppostTip and the like, as spelled.
        /// </summary>
        public const string Key_Login_LoginTitleText = "Key_Login_LoginTitleText";
        public const string Key_Login_RemberPassText = "Key_Login_RemberPassText";
        public const string Key_Login_ServceIPAddressTitleText = "Key_Login_ServceIPAddressTitleText";
        public const string Key_Login_HttpPortTitleText = "Key_Login_HttpPortTitleText";
        public const string Key_Login_ServeripaddressTip = "Key_Login_ServeripaddressTip";
        public const string Key_Login_HttppostTip = "Key_Login_HttppostTip";
        public const string Key_Login_NetSetTip = "Key_Login_NetSetTip";
        #endregion

        #region RegisterView
        /// <summary>
        /// The register block mixes casing: the Title keys start with Key_ and the Content keys
        /// with lowercase key_. Each value follows its identifier's casing exactly.
        /// </summary>
        public const string Key_RegisterPwdSucByPhone_Title = "Key_RegisterPwdSucByPhone_Title";
        /// <summary>
        /// The value begins with lowercase key_. An ordinal lookup using
        /// Key_RegisterPwdSucByPhone_Content with a capital K would not match it.
        /// </summary>
        public const string key_RegisterPwdSucByPhone_Content = "key_RegisterPwdSucByPhone_Content";
        /// <summary>
        /// This identifier and value use the spelling Registr, unlike the phone title above. The
        /// two titles do not share a common prefix for prefix-based searches.
        /// </summary>
        public const string Key_RegistrPwdSucByEmail_Title = "Key_RegistrPwdSucByEmail_Title";
        public const string key_RegisterPwdSucByEmail_Content = "key_RegisterPwdSucByEmail_Content";
        public const string Key_Register_RegisterByEmail = "Key_Register_RegisterByEmail";
        public const string Key_Register_RegisterByPhone = "Key_Register_RegisterByPhone";
        public const string Key_Register_Title = "Key_Register_Title";
        #endregion

        #region ForgotView
        /// <summary>
        /// Many ForgotView keys, such as Key_PhoneText and Key_Send, have no view segment. They are
        /// still plain constants of this class, reachable from any caller.
        /// </summary>
        public const string Key_ForgotPassword_Title = "Key_ForgotPassword_Title";
        public const string Key_ForgotPassword_ResetPwdByPhone = "Key_ForgotPassword_ResetPwdByPhone";
        public const string Key_PhoneText = "Key_PhoneText";
        public const string Key_PhoneNullInputTip = "Key_PhoneNullInputTip";
        public const string Key_AuthCodeText = "Key_AuthCodeText";
        public const string Key_AuthCodeNullInputTip = "Key_AuthCodeNullInputTip";
        public const string Key_GetAuthCode = "Key_GetAuthCode";
        public const string Key_NewPwdText = "Key_NewPwdText";
        public const string Key_NewPwdNullInputTip = "Key_NewPwdNullInputTip";
        public const string Key_ConfirmNewPwdText = "Key_ConfirmNewPwdText";
        public const string Key_ConfirmNewPwdNullInputTip = "Key_ConfirmNewPwdNullInputTip";
        public const string Key_ForgotPassword_ResetPwdByEmail = "Key_ForgotPassword_ResetPwdByEmail";
        public const string Key_ForgotPassword_ResetPwdByEmailTip = "Key_ForgotPassword_ResetPwdByEmailTip";
        public const string Key_ForgotPassword_EmailUserName = "Key_ForgotPassword_EmailUserName";
        public const string Key_Send = "Key_Send";

        /// <summary>
        /// The Key_Tip keys are separate from the NullInputTip keys above. Key_TipPhoneNull and
        /// Key_PhoneNullInputTip, for example, are different strings.
        /// </summary>
        public const string Key_TipPhoneNull = "Key_TipPhoneNull";
        public const string Key_TipAuthCodeNull = "Key_TipAuthCodeNull";
        public const string Key_TipPaswordNull = "Key_TipPaswordNull";
        public const string Key_TipInconsistenPasswords = "Key_TipInconsistenPasswords";
        public const string Key_TipPasswordLengthLimit = "Key_TipPasswordLengthLimit";
        /// <summary>
        /// Key_TipEmailNull and Key_ForgotPassword_EmailUserName are independent keys. Nothing in
        /// this class ties one to the other.
        /// </summary>
        public const string Key_TipEmailNull = "Key_TipEmailNull";

        // Title
        public const string Key_ResetPwdSucByPhone_Title = "Key_ResetPwdSucByPhone_Title";
        // Content
        public const string Key_ResetPwdSucByPhone_Content = "Key_ResetPwdSucByPhone_Content";

        // Title
        public const string Key_ResetPwdSucByEmail_Title = "Key_ResetPwdSucByEmail_Title";
        // Content
        public const string Key_ResetPwdSucByEmail_Content = "Key_ResetPwdSucByEmail_Content";
        #endregion

        #region ForgotView(ERROR)
        //发送短信失败
        public const string Key_RP_SendFail = "Key_RP_SendFail";
        //手机号码参数缺失
        public const string Key_RP_LosPhoneParam = "Key_RP_LosPhoneParam";
        //手机号码无效
        public const string Key_RP_InvaildPhone = "Key_RP_InvaildPhone";
        //无效的类型参数
        public const string Key_RP_InvaildTypeParam = "Key_RP_InvaildTypeParam";
        //用户不存在
        public const string Key_RP_UserNoExist = "Key_RP_UserNoExist";
        //用户已经存在
        public const string Key_RP_UserHasExist = "Key_RP_UserHasExist";
        //验证码无效
        public const string Key_RP_InvaildAuthcode = "Key_RP_InvaildAuthcode";
        //Email未注册
        public const string Key_RP_EmailUnRegister = "Key_RP_EmailUnRegister";
        //Email已经注册
        public const string Key_RP_EmailHasRegister = "Key_RP_EmailHasRegister";
        //缺失验证码参数
        public const string Key_RP_LosAuthcodeParam = "Key_RP_LosAuthcodeParam";
        //缺失密码参数
        public const string Key_RP_LosPWDParam = "Key_RP_LosPWDParam";
        //缺失Email参数
        public const string Key_RP_LosEmailParam = "Key_RP_LosEmailParam";
        //Email无效
        public const string Key_RP_InvaildEmial = "Key_RP_InvaildEmial";
        //Title
        public const string Key_Setting_Title = "Key_Setting_Title";
        /// <summary>
        /// These Key_Setting_ constants sit inside the ForgotView(ERROR) region, because that
        /// region's #endregion comes after them. Their identifiers are unaffected.
        /// </summary>
        public const string Key_Setting_AudioSet = "Key_Setting_AudioSet";
        public const string Key_Setting_VideoSettingText = "Key_Setting_VideoSettingText";
        public const string Key_Setting_PersonalSettingText = "Key_Setting_PersonalSettingText";
        public const string Key_Setting_CommonSettingText = "Key_Setting_CommonSettingText";
        public const string Key_Setting_ConferenceSettingText = "Key_Setting_ConferenceSettingText";
        #endregion

        #region SettingView-Persondata
        /// <summary>
        /// The SettingView-Persondata keys share the Key_PersonDataSetting_ prefix, and each value
        /// repeats that prefix in full.
        /// </summary>
        public const string Key_PersonDataSetting_Title = "Key_PersonDataSetting_Title";
        //修改
        public const string Key_PersonDataSetting_ModifyText = "Key_PersonDataSetting_ModifyText";
        /// <summary>
        /// Key_PersonDataSetting_CancellationText is distinct from Key_Common_Cancel. Both values
        /// exist side by side.
        /// </summary>
        public const string Key_PersonDataSetting_CancellationText = "Key_PersonDataSetting_CancellationText";
        public const string Key_PersonDataSetting_AccountnumberText = "Key_PersonDataSetting_AccountnumberText";
        public const string Key_PersonDataSetting_PasswordText = "Key_PersonDataSetting_PasswordText";
        public const string Key_PersonDataSetting_ModifyPasswordText = "Key_PersonDataSetting_ModifyPasswordText";
        public const string Key_PersonDataSetting_EmailText = "Key_PersonDataSetting_EmailText";
        public const string Key_PersonDataSetting_ModifyEmailText = "Key_PersonDataSetting_ModifyEmailText";
        public const string Key_PersonDataSetting_PhoneText = "Key_PersonDataSetting_PhoneText";
        public const string Key_PersonDataSetting_EnterpriseText = "Key_PersonDataSetting_EnterpriseText";
        public const string Key_PersonDataSetting_NoEnterpriseText = "Key_PersonDataSetting_NoEnterpriseText";
        public const string Key_PersonDataSetting_CreateEnterpriseText = "Key_PersonDataSetting_CreateEnterpriseText";
        /// <summary>
        /// This nickname tip differs from Key_Login_NickNameTip. Choosing one in a caller never
        /// yields the other's string.
        /// </summary>
        public const string Key_PersonDataSetting_NickNameNullTip = "Key_PersonDataSetting_NickNameNullTip";
        #endregion

        #region SettingView-CommonSetting
        /// <summary>
        /// The CommonSetting keys are spelled as declared, including MiniToTry and Nutejoin. The
        /// value of each is its identifier.
        /// </summary>
        public const string Key_CommonSetting_Title = "Key_CommonSetting_Title";
        public const string Key_CommonSetting_SelfStartText = "Key_CommonSetting_SelfStartText";
        public const string Key_CommonSetting_MiniToTryText = "Key_CommonSetting_MiniToTryText";
        /// <summary>
        /// Key_CommonSetting_NutejoinText and Key_JoinRoom_MuteJoinText are separate, unequal
        /// strings.
        /// </summary>
        public const string Key_CommonSetting_NutejoinText = "Key_CommonSetting_NutejoinText";
        public const string Key_CommonSetting_ScreennumText = "Key_CommonSetting_ScreennumText";
        public const string Key_CommonSetting_LanguageText = "Key_CommonSetting_LanguageText";
        #endregion

        #region SettingView-ConferenceSetting
        /// <summary>
        /// Several names here echo AppointMeeting keys, such as UsePersonalNum and MeetingPwdText.
        /// The prefixes differ, so each pair is two distinct values.
        /// </summary>
        public const string Key_ConferenceSetting_Title = "Key_ConferenceSetting_Title";
        public const string Key_ConferenceSetting_ConferenceNameText = "Key_ConferenceSetting_ConferenceNameText";
        public const string Key_ConferenceSetting_UsepersonalnumText = "Key_ConferenceSetting_UsepersonalnumText";
        public const string Key_ConferenceSetting_MeetingPwdText = "Key_ConferenceSetting_MeetingPwdText";
        /// <summary>
        /// The value keeps Resetdefalut as written. It is separate from Key_Common_RestoreDefaults.
        /// </summary>
        public const string Key_ConferenceSetting_ResetdefalutText = "Key_ConferenceSetting_ResetdefalutText";
        public const string Key_ConferenceSetting_RoomTitle = "Key_ConferenceSetting_RoomTitle";
        #endregion

        #region SettingView-VideoSetting
        /// <summary>
        /// The VideoSetting block declares three keys under the Key_VideoSetting_ prefix.
        /// </summary>
        public const string Key_VideoSetting_Title = "Key_VideoSetting_Title";
        public const string Key_VideoSetting_CamText = "Key_VideoSetting_CamText";
        public const string Key_VideoSetting_HardwarerenderingText = "Key_VideoSetting_HardwarerenderingText";
        #endregion

        #region SettingView-AudioSetting
        /// <summary>
        /// The AudioSetting keys are independent of the SettingView-Setting keys below.
        /// Key_AudioSetting_MicrophoneText and Key_Setting_MacrophoneText, for example, differ.
        /// </summary>
        public const string Key_AudioSetting_Title = "Key_AudioSetting_Title";
        public const string Key_AudioSetting_MicrophoneText = "Key_AudioSetting_MicrophoneText";
        public const string Key_AudioSetting_AutoadjustmentMicText = "Key_AudioSetting_AutoadjustmentMicText";
        public const string Key_AudioSetting_MicnoisecancellationText = "Key_AudioSetting_MicnoisecancellationText";
        public const string Key_AudioSetting_SpeakerText = "Key_AudioSetting_SpeakerText";
        public const string Key_AudioSetting_TestSpeakerText = "Key_AudioSetting_TestSpeakerText";
        /// <summary>
        /// The value keeps the spelling NoiseCallation. It differs from
        /// Key_AudioSetting_MicnoisecancellationText in more than casing.
        /// </summary>
        public const string Key_AudioSetting_SpeakerNoiseCallationText = "Key_AudioSetting_SpeakerNoiseCallationText";
        #endregion

        #region SettingView-Setting
        /// <summary>
        /// Key_Setting_ keys continue here after the earlier group in the ForgotView(ERROR) region.
        /// All of them are members of one class, whichever region holds them.
        /// </summary>
        public const string Key_Setting_MeetingSet = "Key_Setting_MeetingSet";
        public const string Key_Setting_AudioSetPanelText = "Key_Setting_AudioSetPanelText";
        public const string Key_Setting_MacrophoneText = "Key_Setting_MacrophoneText";
        public const string Key_Setting_SpeakerText = "Key_Setting_SpeakerText";
        public const string Key_Setting_DeviceText = "Key_Setting_DeviceText";
        public const string Key_Setting_RoomPwdSetText = "Key_Setting_RoomPwdSetText";
        /// <summary>
        /// The no-password and need-password keys are two separate values. Code choosing between
        /// them selects one constant by name.
        /// </summary>
        public const string Key_Setting_NoRoomPwdSetContent = "Key_Setting_NoRoomPwdSetContent";
        public const string Key_Setting_NeedRoomPwdSetContent = "Key_Setting_NeedRoomPwdSetContent";
        public const string Key_Setting_AnotherSetText = "Key_Setting_AnotherSetText";
        public const string Key_Setting_RoomCloseSrcText = "Key_Setting_RoomCloseSrcText";
        public const string Key_Setting_RoomPlaySrcText = "Key_Setting_RoomPlaySrcText";
        public const string Key_Setting_RoomHostAccessLockText = "Key_Setting_RoomHostAccessLockText";
        public const string Key_Setting_MeetingSetPanelText = "Key_Setting_MeetingSetPanelText";
        public const string Key_Setting_NoMacrophoneText = "Key_Setting_NoMacrophoneText";
        public const string Key_Setting_NoSpeakerText = "Key_Setting_NoSpeakerText";
        public const string Key_Setting_NoDeviceText = "Key_Setting_NoDeviceText";
        /// <summary>
        /// This key starts with lowercase key_, unlike the other Key_Setting_ constants. Its value
        /// keeps that lowercase k.
        /// </summary>
        public const string key_Setting_PWDErrorTip = "key_Setting_PWDErrorTip";
        #endregion

        #region CallingView
        /// <summary>
        /// The CallingView keys use the Key_Calling_ prefix. HongUpText is spelled as declared.
        /// </summary>
        public const string Key_Calling_Title = "Key_Calling_Title";
        public const string Key_Calling_SwitchAudioContent = "Key_Calling_SwitchAudioContent";
        public const string Key_Calling_HongUpText = "Key_Calling_HongUpText";
        public const string Key_Calling_TipText = "Key_Calling_TipText";
        #endregion

        #region CallingView(ERROR)
        /// <summary>
        /// The CallingView(ERROR) block mixes Key_ and key_ starts. Each value mirrors its
        /// identifier's casing.
        /// </summary>
        public const string Key_Calling_NoExistUserTip = "Key_Calling_NoExistUserTip";
        public const string key_Calling_UserOutLineTip = "key_Calling_UserOutLineTip";
        public const string key_Calling_UserCallingTip = "key_Calling_UserCallingTip";
        public const string Key_Calling_UserUpdateingTip = "Key_Calling_UserUpdateingTip";
        public const string Key_Calling_UserRefuseTip = "Key_Calling_UserRefuseTip";
        public const string Key_Calling_SwitchToAudioTip = "Key_Calling_SwitchToAudioTip";
        public const string Key_Calling_OtherBusTip = "Key_Calling_OtherBusTip";
        /// <summary>
        /// Key_Calling_VersionToLow is one value among the calling error keys. The class defines no
        /// ordering or priority among them.
        /// </summary>
        public const string Key_Calling_VersionToLow = "Key_Calling_VersionToLow";
        #endregion

        #region InComingView
        /// <summary>
        /// InComingView keys use the Key_InComing_ prefix. One of them below starts with lowercase
        /// key_.
        /// </summary>
        public const string Key_InComing_Title = "Key_InComing_Title";
        public const string Key_InComing_InComingTip = "Key_InComing_InComingTip";
        public const string Key_InComing_AudioInComingContent = "Key_InComing_AudioInComingContent";
        /// <summary>
        /// The value starts with lowercase key_. Only that exact form equals this key under ordinal
        /// comparison.
        /// </summary>
        public const string key_InComing_VideoComingTip = "key_InComing_VideoComingTip";
        public const string Key_InComing_HongUpContent = "Key_InComing_HongUpContent";
        public const string Key_InComing_ConfComingTip = "Key_InComing_ConfComingTip";
        public const string Key_InComing_ConfComingMemberTip = "Key_InComing_ConfComingMemberTip";
        #endregion

        #region InComingView(ERROR)
        /// <summary>
        /// Key_InComing_SwitchToAudioTip and Key_Calling_SwitchToAudioTip share a suffix but differ
        /// in prefix, so they are distinct strings.
        /// </summary>
        public const string Key_InComing_SwitchToAudioTip = "Key_InComing_SwitchToAudioTip";
        public const string Key_InComing_TipText = "Key_InComing_TipText";
        public const string Key_InComing_OtherHongUpTip = "Key_InComing_OtherHongUpTip";
        public const string Key_InComing_OtherDeviceListenTip = "Key_InComing_OtherDeviceListenTip";
        public const string Key_InComing_OtherDeviceHongUpTip = "Key_InComing_OtherDeviceHongUpTip";
        /// <summary>
        /// Key_InComing_MeetingHasDismis and Key_VideoView_HasDismisTip are two independent keys.
        /// </summary>
        public const string Key_InComing_MeetingHasDismis = "Key_InComing_MeetingHasDismis";
        #endregion

        #region JoinRoomView
        /// <summary>
        /// The JoinRoomView region has two keys, each with the Key_JoinRoom_ prefix.
        /// </summary>
        public const string Key_JoinRoom_MuteJoinText = "Key_JoinRoom_MuteJoinText";
        public const string Key_JoinRoom_JoinNoCamText = "Key_JoinRoom_JoinNoCamText";
        #endregion

        #region ShareScreenView
        /// <summary>
        /// ShareScreenView declares a single key.
        /// </summary>
        public const string Key_ShareScreen_StartShareText = "Key_ShareScreen_StartShareText";
        #endregion

        #region CallRecordDetailsView
        /// <summary>
        /// Morning and Afternoon are two separate keys within CallRecordDetails. Nothing here
        /// defines when either is chosen.
        /// </summary>
        public const string Key_CallRecordDetails_Title = "Key_CallRecordDetails_Title";
        public const string Key_CallRecordDetails_EditContact = "Key_CallRecordDetails_EditContact";
        public const string Key_CallRecordDetails_Call = "Key_CallRecordDetails_Call";
        public const string Key_CallRecordDetails_Morning = "Key_CallRecordDetails_Morning";
        public const string Key_CallRecordDetails_Afternoon = "Key_CallRecordDetails_Afternoon";
        #endregion

        #region VideoView
        /// <summary>
        /// The VideoView region holds open and close pairs for the speaker, video device,
        /// microphone and share screen. Each side of a pair is its own constant.
        /// </summary>
        public const string Key_VideoView_QuickFullScreenTip = "Key_VideoView_QuickFullScreenTip";
        public const string Key_VideoView_RoomIdText = "Key_VideoView_RoomIdText";
        public const string Key_VideoView_MeetingTimeText = "Key_VideoView_MeetingTimeText";
        public const string Key_VideoView_AudioCallingTip = "Key_VideoView_AudioCallingTip";
        public const string key_VideoView_SpeakerSelectText = "key_VideoView_SpeakerSelectText";
        public const string Key_VideoView_DeviceSelectText = "Key_VideoView_DeviceSelectText";
        public const string Key_VideoView_MacroPhoneSelectText = "Key_VideoView_MacroPhoneSelectText";
        public const string Key_VideoView_MemberInviteText = "Key_VideoView_MemberInviteText";
        public const string Key_VideoView_MeetingManageText = "Key_VideoView_MeetingManageText";
        public const string Key_VideoView_OverCallingText = "Key_VideoView_OverCallingText";
        public const string Key_VideoView_CloseShareScreenText = "Key_VideoView_CloseShareScreenText";
        public const string Key_VideoView_OpenShareScreenText = "Key_VideoView_OpenShareScreenText";
        public const string Key_VideoView_MeetingModelText = "Key_VideoView_MeetingModelText";
        public const string Key_VideoView_InteractModelText = "Key_VideoView_InteractModelText";
        public const string Key_VideoView_OpenAudioSpeakerText = "Key_VideoView_OpenAudioSpeakerText";
        public const string Key_VideoView_CloseAudioSpeakerText = "Key_VideoView_CloseAudioSpeakerText";
        /// <summary>
        /// This identifier is spelled OpenVdieoDeviceText, while its pair is spelled
        /// CloseVideoDeviceText. The values keep those spellings.
        /// </summary>
        public const string Key_VideoView_OpenVdieoDeviceText = "Key_VideoView_OpenVdieoDeviceText";
        public const string Key_VideoView_CloseVideoDeviceText = "Key_VideoView_CloseVideoDeviceText";
        /// <summary>
        /// The prefix here is Key_VieoView_, not Key_VideoView_, so a prefix search for
        /// Key_VideoView_ does not find this key.
        /// </summary>
        public const string Key_VieoView_CloseMicaroPhoneText = "Key_VieoView_CloseMicaroPhoneText";
        public const string Key_VideoView_OpenMicaroPhoneText = "Key_VideoView_OpenMicaroPhoneText";
        public const string Key_VideoView_CloseMeetingText = "Key_VideoView_CloseMeetingText";
        public const string Key_VideoView_ConfirmQuickCallingTip = "Key_VideoView_ConfirmQuickCallingTip";
        public const string Key_VideoView_ExitText = "Key_VideoView_ExitText";
        public const string Key_VideoView_CancelText = "Key_VideoView_CancelText";
        /// <summary>
        /// Five NetWorkFlow keys follow: MiniLes, Mini, Mid, Max and MaxLes. They are independent
        /// strings, and this class gives no numeric scale for them.
        /// </summary>
        public const string Key_VideoView_NetWorkFlowMiniLesText = "Key_VideoView_NetWorkFlowMiniLesText";
        public const string Key_VideoView_NetWorkFlowMiniText = "Key_VideoView_NetWorkFlowMiniText";
        public const string Key_VideoView_NetWorkFlowMidText = "Key_VideoView_NetWorkFlowMidText";
        public const string Key_VideoView_NetWorkFlowMaxText = "Key_VideoView_NetWorkFlowMaxText";
        public const string Key_VideoView_NetWorkFlowMaxLesText = "Key_VideoView_NetWorkFlowMaxLesText";
        #endregion

        #region VideoView(ERROR)
        public const string Key_VideoView_OtherHongUpText = "Key_VideoView_OtherHongUpText";
        /// <summary>
        /// The prefix Key_VideoVie_ is kept exactly in both identifier and value.
        /// </summary>
        public const string Key_VideoVie_TipText = "Key_VideoVie_TipText";
        public const string Key_VideoView_RoomPwdText = "Key_VideoView_RoomPwdText";
        public const string Key_VideoView_AccountNoExistTip = "Key_VideoView_AccountNoExistTip";
        public const string Key_VideoView_P2PCallingTip = "Key_VideoView_P2PCallingTip";
        public const string Key_VideoView_ConferenceCallingTip = "Key_VideoView_ConferenceCallingTip";
        public const string Key_VideoView_UpdatingTip = "Key_VideoView_UpdatingTip";
        public const string Key_VideoView_NotOnlineTip = "Key_VideoView_NotOnlineTip";
        public const string Key_VideoView_HasDismisTip = "Key_VideoView_HasDismisTip";
        public const string Key_VideoView_IsOutRoomTip = "Key_VideoView_IsOutRoomTip";
        /// <summary>
        /// The value uses the spelling Respuest. It is separate from
        /// Key_VideoView_RequestFormatErrorTip.
        /// </summary>
        public const string Key_VideoView_RespuestNoRoomErrorTip = "Key_VideoView_RespuestNoRoomErrorTip";
        public const string Key_VideoView_RequestFormatErrorTip = "Key_VideoView_RequestFormatErrorTip";
        public const string Key_VideoView_UnkownErrorTip = "Key_VideoView_UnkownErrorTip";
        public const string Key_VideoView_NoKMSTip = "Key_VideoView_NoKMSTip";
        public const string Key_VideoView_NoPowerTip = "Key_VideoView_NoPowerTip";
        public const string Key_VideoView_NoBusinessTypeTip = "Key_VideoView_NoBusinessTypeTip";
        public const string Key_VideoView_OtherRefushTip = "Key_VideoView_OtherRefushTip";
        public const string Key_VideoView_TimeOutTip = "Key_VideoView_TimeOutTip";
        public const string Key_VideoView_RoomFullTip = "Key_VideoView_RoomFullTip";
        #endregion VideoView(ERROR)

        #region VideoWindowView
        /// <summary>
        /// The VideoWindowView region reuses the Key_VideoView_ prefix. These keys sit beside the
        /// VideoView keys under a different region label.
        /// </summary>
        public const string Key_VideoView_CameraIsDisableText = "Key_VideoView_CameraIsDisableText";
        public const string Key_VideoView_SpeakerIsDisableText = "Key_VideoView_SpeakerIsDisableText";
        public const string Key_VideoView_MicIsDisableText = "Key_VideoView_MicIsDisableText";
        public const string Key_VideoView_SetAsAdminText = "Key_VideoView_SetAsAdminText";
        public const string Key_VideoView_SetAsMaxWin = "Key_VideoView_SetAsMaxWin";
        public const string Key_VideoView_CloseCameraText = "Key_VideoView_CloseCameraText";
        public const string Key_VideoView_CloseMicText = "Key_VideoView_CloseMicText";
        public const string Key_VideoView_SetLeaveRoomText = "Key_VideoView_SetLeaveRoomText";
        #endregion

        #region TopWindowView
        /// <summary>
        /// TopWindowView holds two frame keys, Pre and Next, as separate constants.
        /// </summary>
        public const string Key_VideoView_PreFrameText = "Key_VideoView_PreFrameText";
        public const string Key_VideoView_NextFrameText = "Key_VideoView_NextFrameText";
        #endregion

        #region ShareView
        /// <summary>
        /// In ShareView, key_ShareView_SharingScreenText starts lowercase while the others start
        /// with Key_. Each value matches its identifier.
        /// </summary>
        public const string Key_ShareView_PaintText = "Key_ShareView_PaintText";
        public const string key_ShareView_SharingScreenText = "key_ShareView_SharingScreenText";
        public const string Key_ShareView_LookingText = "Key_ShareView_LookingText";
        public const string Key_ShareView_NewShareText = "Key_ShareView_NewShareText";
        #endregion

        #region VideoView NetGrid
        /// <summary>
        /// The NetGrid keys name column-like entries such as bit stream, loss and delay. Each is a
        /// plain string, with no order enforced here.
        /// </summary>
        public const string Key_VideoView_NetGridBitStream = "Key_VideoView_NetGridBitStream";
        public const string Key_VideoView_NetGridLossPackage = "Key_VideoView_NetGridLossPackage";
        public const string Key_VideoView_NetGridResolution = "Key_VideoView_NetGridResolution";
        public const string Key_VideoView_NetGridName = "Key_VideoView_NetGridName";
        public const string Key_VideoView_NetGridFrame = "Key_VideoView_NetGridFrame";
        public const string Key_VideoView_NetGridDelayTime = "Key_VideoView_NetGridDelayTime";
        /// <summary>
        /// IsLastPageTip and IsFirstPageTip are two distinct keys.
        /// </summary>
        public const string Key_VideoView_IsLastPageTip = "Key_VideoView_IsLastPageTip";
        public const string Key_VideoView_IsFirstPageTip = "Key_VideoView_IsFirstPageTip";
        #endregion

        #region CONFManagerView
        /// <summary>
        /// The region is labelled CONFManagerView, but the keys carry the Key_VideoView_ prefix.
        /// The next region, CONFManageView, uses Key_CONFManageView_.
        /// </summary>
        public const string Key_VideoView_Subscriber = "Key_VideoView_Subscriber";
        public const string Key_VideoView_Ask = "Key_VideoView_Ask";
        public const string Key_VideoView_PublishAsk = "Key_VideoView_PublishAsk";
        public const string Key_VideoView_NoNetMessage = "Key_VideoView_NoNetMessage";
        public const string Key_VideoView_Member = "Key_VideoView_Member";
        public const string Key_VideoView_AskSpeask = "Key_VideoView_AskSpeask";
        public const string Key_VideoView_AskMicText = "Key_VideoView_AskMicText";
        public const string Key_VideoView_AskCamText = "Key_VideoView_AskCamText";
        public const string Key_VideoView_BeSetPresenterText = "Key_VideoView_BeSetPresenterText";
        public const string Key_VideoView_BeCancelPresenterText = "Key_VideoView_BeCancelPresenterText";
        public const string Key_VideoView_BeSetCoHostText = "Key_VideoView_BeSetCoHostText";
        public const string Key_VideoView_BeCancelCoHostText = "Key_VideoView_BeCancelCoHostText";
        public const string Key_VideoView_BecloseMicText = "Key_VideoView_BecloseMicText";
        public const string Key_VideoView_BeCloseCamText = "Key_VideoView_BeCloseCamText";
        public const string Key_VideoView_CannotShareText = "Key_VideoView_CannotShareText";
        public const string Key_VideoView_WaitShareEndText = "Key_VideoView_WaitShareEndText";
        public const string Key_VideoView_CannotLayoutText = "Key_VideoView_CannotLayoutText";
        public const string Key_VideoView_CancelPresentText = "Key_VideoView_CancelPresentText";
        /// <summary>
        /// HOST and COHOST are uppercase in both identifier and value. Ordinal comparison
        /// distinguishes them from any mixed-case spelling.
        /// </summary>
        public const string Key_VideoView_HOST = "Key_VideoView_HOST";
        public const string Key_VideoView_COHOST = "Key_VideoView_COHOST";

        /// <summary>
        /// Key_VideoView_CopyIdSucTip is separate from Key_MainView_CopySucTip.
        /// </summary>
        public const string Key_VideoView_CopyIdSucTip = "Key_VideoView_CopyIdSucTip";
        #endregion

        #region CONFManageView
        /// <summary>
        /// All CONFManageView keys share the Key_CONFManageView_ prefix. They include lock, unlock
        /// and microphone pairs, each as its own constant.
        /// </summary>
        public const string Key_CONFManageView_SwitchTypeErrorTip = "Key_CONFManageView_SwitchTypeErrorTip";
        public const string Key_CONFManageView_UnlockCONFConfirmText = "Key_CONFManageView_UnlockCONFConfirmText";
        public const string Key_CONFManageView_LockCONFConfirmText = "Key_CONFManageView_LockCONFConfirmText";
        public const string Key_CONFManageView_Title = "Key_CONFManageView_Title";
        public const string Key_CONFManageView_SwitchPublisherBtnText = "Key_CONFManageView_SwitchPublisherBtnText";
        /// <summary>
        /// The value keeps Sublisher exactly as written, next to the Publisher key above.
        /// </summary>
        public const string Key_CONFManageView_SwitchSublisherBtnText = "Key_CONFManageView_SwitchSublisherBtnText";
        public const string Key_CONFManageView_SelectBoxBackText = "Key_CONFManageView_SelectBoxBackText";
        public const string Key_CONFManageView_InMeetingSetBtnText = "Key_CONFManageView_InMeetingSetBtnText";
        public const string Key_CONFManageView_UnLockCONFBtnText = "Key_CONFManageView_UnLockCONFBtnText";
        public const string Key_CONFManageView_LockCONFBtnText = "Key_CONFManageView_LockCONFBtnText";
        public const string Key_CONFManageView_ConferenceSetBtnText = "Key_CONFManageView_ConferenceSetBtnText";
        public const string Key_CONFManageView_UnLockCloseAllMicBtnText = "Key_CONFManageView_UnLockCloseAllMicBtnText";
        public const string Key_CONFManageView_CloseAllMicBtnText = "Key_CONFManageView_CloseAllMicBtnText";
        public const string Key_CONFManageView_InviteBtnText = "Key_CONFManageView_InviteBtnText";
        public const string Key_CONFManageView_AllSelectText = "Key_CONFManageView_AllSelectText";
        public const string Key_CONFManageView_NoCloseMicText = "Key_CONFManageView_NoCloseMicText";
        public const string Key_CONFManageView_JoinMeetingSetTitle = "Key_CONFManageView_JoinMeetingSetTitle";
        public const string Key_CONFManageView_SetAllCloeMicContent = "Key_CONFManageView_SetAllCloeMicContent";
        public const string Key_CONFManageView_AllHaveAdminContent = "Key_CONFManageView_AllHaveAdminContent";
        public const string Key_CONFManageView_IntoPlayAudioContent = "Key_CONFManageView_IntoPlayAudioContent";
        /// <summary>
        /// These Cancel and Ok keys are separate from Key_Common_Cancel and Key_Common_Confirm.
        /// </summary>
        public const string Key_CONFManageView_CancelText = "Key_CONFManageView_CancelText";
        public const string Key_CONFManageView_OkText = "Key_CONFManageView_OkText";
        /// <summary>
        /// Agree and Refuse are two independent keys.
        /// </summary>
        public const string Key_CONFManageView_Agree = "Key_CONFManageView_Agree";
        public const string Key_CONFManageView_Refuse = "Key_CONFManageView_Refuse";

        public const string Key_CONFManageView_OpenMeetingModeBtnText = "Key_CONFManageView_OpenMeetingModeBtnText";
        public const string Key_CONFManageView_LockScreenShareText = "Key_CONFManageView_LockScreenShareText";
        public const string Key_CONFManageView_UnLockScreenShareText = "Key_CONFManageView_UnLockScreenShareText";


        public const string Key_CONFManageView_SpeakingText = "Key_CONFManageView_SpeakingText";
        public const string Key_CONFManageView_CancelCoHostText = "Key_CONFManageView_CancelCoHostText";
        public const string Key_CONFManageView_More = "Key_CONFManageView_More";

        #endregion 

        #region InviteWindow
        /// <summary>
        /// The InviteWindow region uses the Key_InviteView_ prefix.
        /// </summary>
        public const string Key_InviteView_Title = "Key_InviteView_Title";
        public const string Key_InviteView_SelectedText = "Key_InviteView_SelectedText";
        public const string Key_InviteView_AddToInviteListText = "Key_InviteView_AddToInviteListText";
        public const string Key_InviteView_VideoCallText = "Key_InviteView_VideoCallText";
        public const string Key_InviteView_AudioCallText = "Key_InviteView_AudioCallText";
        public const string Key_InviteView_UnknowText = "Key_InviteView_UnknowText";
        /// <summary>
        /// AddInviterErrorTip and AddInvitesLimitTip are two separate values. This class holds no
        /// numeric limit.
        /// </summary>
        public const string Key_InviteView_AddInviterErrorTip = "Key_InviteView_AddInviterErrorTip";
        public const string Key_InviteView_AddInvitesLimitTip = "Key_InviteView_AddInvitesLimitTip";
        public const string Key_InviteView_InviteLinkText = "Key_InviteView_InviteLinkText";
        public const string Key_InviteView_AddContactText = "Key_InviteView_AddContactText";
        public const string Key_InviteView_LoadAddressText = "Key_InviteView_LoadAddressText";
        public const string Key_InviteView_DownLoadAddress = "Key_InviteView_DownLoadAddress";
        public const string Key_InviteView_VersionTipText = "Key_InviteView_VersionTipText";
        public const string Key_InviteView_CopyLinkText = "Key_InviteView_CopyLinkText";
        #endregion

        #region Dismis View
        /// <summary>
        /// The Dismis View region holds Key_ExitCONFView_ keys. The region label and the prefix
        /// differ.
        /// </summary>
        public const string Key_ExitCONFView_Title = "Key_ExitCONFView_Title";
        public const string Key_ExitCONFView_DismisTip = "Key_ExitCONFView_DismisTip";
        public const string Key_ExitCONFView_LeaveTip = "Key_ExitCONFView_LeaveTip";
        public const string Key_ExitCONFView_SubTip = "Key_ExitCONFView_SubTip";
        public const string Key_ExitCONFView_DismisBtnText = "Key_ExitCONFView_DismisBtnText";   
        public const string Key_ExitCONFView_LeaveBtnText = "Key_ExitCONFView_LeaveBtnText";
        #endregion

        #region NoNetGridView
        /// <summary>
        /// The NoNetGrid timer keys come as a Pre and End pair of separate strings.
        /// </summary>
        public const string Key_NoNetGrid_Title = "Key_NoNetGrid_Title";
        public const string Key_NoNetGrid_ConnectBtnText = "Key_NoNetGrid_ConnectBtnText";

        public const string Key_NoNetGrid_TimerPreTip = "Key_NoNetGrid_TimerPreTip";
        public const string Key_NoNetGrid_TimerEndTip = "Key_NoNetGrid_TimerEndTip";
        #endregion

        #region AboutView
        /// <summary>
        /// The AboutView keys are plain constants. Key_AboutView_SoftWareVertionText is spelled as
        /// declared.
        /// </summary>
        public const string Key_AboutView_Title = "Key_AboutView_Title";
        public const string Key_AboutView_LocalNumberText = "Key_AboutView_LocalNumberText";
        public const string Key_AboutView_ServicePhoneText = "Key_AboutView_ServicePhoneText";
        public const string Key_AboutView_SoftWareVertionText = "Key_AboutView_SoftWareVertionText";
        public const string Key_AboutView_UrlText = "Key_AboutView_UrlText"; 
        #endregion

        #region ConfCode
        /// <summary>
        /// The ConfCode region holds three keys.
        /// </summary>
        public const string Key_ConfCode_Title = "Key_ConfCode_Title";
        public const string Key_ConfCode_ContentText = "Key_ConfCode_ContentText";
        public const string Key_ConfCode_CodeErrorText = "Key_ConfCode_CodeErrorText";
        #endregion

        #region AppointMeeting
        /// <summary>
        /// AppointMeeting keys are separate from ConferenceSetting keys, even where their suffixes
        /// match.
        /// </summary>
        public const string Key_AppointMeeting_Title = "Key_AppointMeeting_Title";
        public const string Key_AppointMeeting_StartTimeText = "Key_AppointMeeting_StartTimeText";
        public const string Key_AppointMeeting_EndTimeText = "Key_AppointMeeting_EndTimeText";
        public const string Key_AppointMeeting_MeetingThemeText = "Key_AppointMeeting_MeetingThemeText";
        public const string Key_AppointMeeting_ConferenceSetting = "Key_AppointMeeting_ConferenceSetting";
        public const string Key_AppointMeeting_UsePersonalNum = "Key_AppointMeeting_UsePersonalNum";
        public const string Key_AppointMeeting_MeetingPwdText = "Key_AppointMeeting_MeetingPwdText";
        public const string Key_AppointMeeting_TimeValidateFaileText = "Key_AppointMeeting_TimeValidateFaileText";
        /// <summary>
        /// DefaultTheme and ThemeNullTip are two independent keys.
        /// </summary>
        public const string Key_AppointMeeting_DefaultTheme = "Key_AppointMeeting_DefaultTheme";
        public const string Key_AppointMeeting_ThemeNullTip = "Key_AppointMeeting_ThemeNullTip";
        #endregion

        #region SelectShare

        /// <summary>
        /// The SelectShare keys follow the same rule: each value equals its identifier.
        /// </summary>
        public const string Key_SelectShare_Title = "Key_SelectShare_Title";
        public const string Key_SelectShare_ConfirmShare = "Key_SelectShare_ConfirmShare";        
        public const string Key_SelectShare_GetPcSound = "Key_SelectShare_GetPcSound";        
        public const string Key_SelectShare_VideoFirst = "Key_SelectShare_VideoFirst";        

        #endregion

        #region 12358会议质量检测

        /// <summary>
        /// The digits in these identifiers are part of both name and value. This class assigns them
        /// no meaning.
        /// </summary>
        public const string Key_12358info_Title = "Key_12358info_Title";        
        public const string Key_12358info_NetStatus = "Key_12358info_NetStatus";        
        public const string Key_12358info_MemberStatus = "Key_12358info_MemberStatus";        

        #endregion
        #region 会议自动结束提示
        /// <summary>
        /// This block declares a single key, Key_ConferenceOver_Title.
        /// </summary>
        public const string Key_ConferenceOver_Title = "Key_ConferenceOver_Title";
        #endregion
    }
}
