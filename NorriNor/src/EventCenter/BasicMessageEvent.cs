/*
 * Handles the XMPP basic message that carries the logged-in user's own profile. The JSON is
 * deserialized, copied into the shared account state in UserInfoDPLService, and used to load
 * configuration, call records and cached contacts. The user is then sent either to the nickname
 * completion window or to the main window. On the main-window path the avatar may be fetched in
 * the background, and SaveCurrentLoginInfo records login history and settings, reading the current
 * info model selected earlier.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using NorriNor.Services;
using NorriNor.Helpers;
using NorriNor.Consts;
using XmppService.EventArgs;
using NorriNor.Models.JsonModel.BasicMessage;
using NorriNor.Models;
using XmppService;
using XmppEnum = XmppService.XmppEnum;

namespace NorriNor.EventCenter
{
    public class BasicMessageEvent
    {
        /// <summary>
        /// 获取在线用户信息和登陆验证结果
        /// </summary>
        /// <param name="args"></param>
        public static void Base_GetUserInfo(object arg1, BasicMessageEventArgs args)
        {
            // Only SelfInfo is handled; every other basic message type is ignored.
            switch (args.MessageType)
            {
                case XmppEnum.BasicMessageEnum.SelfInfo:
                    // The content is turned into a string and deserialized with Json.NET, so
                    // malformed JSON throws here.
                    GetSelfInfo(Newtonsoft.Json.JsonConvert.DeserializeObject<RecvSelfInfoModel>(args.Content.ToString()));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 保存当前登录账号信息
        /// </summary>
        public static void SaveCurrentLoginInfo()
        {
            var loginType = ViewModels.ViewModelLocator.GetInstance().LoginVM.Type;
            var userInfo = UserInfoDPLService.GetCurrentInfoModel();
            // The login type decides which identifier is remembered as the last login number.
            switch (loginType)
            {
                case Enums.LoginType.EmailLogin:
                    LastLoginModel.Instance.Number = userInfo.Email;
                    break;
                case Enums.LoginType.PhoneLogin:
                    // For a phone login, the account number is used when the mobile number is
                    // empty.
                    LastLoginModel.Instance.Number = string.IsNullOrEmpty(userInfo.Mobile) ? userInfo.Number : userInfo.Mobile;
                    break;
                case Enums.LoginType.WeChatLogin:
                    LastLoginModel.Instance.Number = userInfo.Number;
                    break;
                // Other login types leave the previously remembered number in place.
                default:
                    break;
            }

            // The history entry is added before the list is saved, so the saved list includes this
            // login.
            HistoryLoginPoolModel.GetInstance().AddHistoryLoginModel(LastLoginModel.Instance.Number, userInfo.Password, userInfo.Mobile, userInfo.Email, ViewModelLocator.GetInstance().LoginVM.Type);

            HistoryLoginPoolModel.GetInstance().SaveHistotyLoginList();

            // The remember-password and WeChat flags change only when auto login is on. Otherwise
            // they keep their earlier values.
            if (ViewModelLocator.GetInstance().LoginVM.IsAutoLogin)
            {
                if (loginType != Enums.LoginType.WeChatLogin)
                {
                    LastLoginModel.Instance.IsRememberPassWord = ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword;//记住密码
                    LastLoginModel.Instance.IsWechat = false;//微信暂时只有自动登录
                }
                else
                {
                    LastLoginModel.Instance.IsRememberPassWord = false;
                    LastLoginModel.Instance.IsWechat = true;//微信暂时只有自动登录
                }
            }
            // The server address and logout flag are assigned before SaveLastNumber runs.
            LastLoginModel.Instance.ServerAddress = SoftwareInfoModel.Instance.GetSysConfigUrl;
            LastLoginModel.Instance.IsLogout = false;
            LastSettingsDPLService.SaveLastNumber();
            // The software settings are serialized to Config\SoftwareInfo.dat under the
            // application base directory.
            string settingspath = AppDomain.CurrentDomain.BaseDirectory + @"Config\SoftwareInfo.dat";
            Helpers.XmlHelper.Write(SoftwareInfoModel.Instance, settingspath);

        }

        /// <summary>
        ///获取注册后登录用户个人信息
        /// </summary>
        /// <param name="recvSelfInfo"></param>
        private static void GetSelfInfo(RecvSelfInfoModel recvSelfInfo)
        {
            var vm = ViewModelLocator.GetInstance().MainVM;
            MToolkit.Log.LogHelper.LogInfo("Base_GetUserInfo is not memberInfo");
            UserInfoDPLService.UserAccount.UserName = recvSelfInfo.NickName;
            UserInfoDPLService.UserAccount.Number = recvSelfInfo.Number;
            // The display number is spaced only for 10 characters. For example, "1234567890"
            // becomes "123 4567890", then inserting at index 7 gives "123 456 7890". Other lengths
            // leave MzNumber unchanged.
            if (recvSelfInfo.Number.Length == 10)
            {
                string showStr = recvSelfInfo.Number.Insert(3, " ").Insert(7, " ");
                UserInfoDPLService.UserAccount.MzNumber = showStr;
            }

            UserInfoDPLService.UserAccount.Mobile = recvSelfInfo.Mobile;
            UserInfoDPLService.UserAccount.Email = recvSelfInfo.Email;
            UserInfoDPLService.Jid = recvSelfInfo.Jid;
            // The current info model is set before the GetCurrentInfoModel calls below and before
            // SaveCurrentLoginInfo.
            UserInfoDPLService.SetCurrentInfoModel(recvSelfInfo.Number);
            OptionalService.GetConfiguration(recvSelfInfo.Number);
            CallRecordDPLService.ReadCallRead(UserInfoDPLService.GetCurrentInfoModel().Number, SoftwareInfoModel.Instance.GetSysConfigUrl);
            ContactPoolModel.GetInstance().SetDisplayContactItems(vm.ContactCollection);
            MainViewModelService.GetLocalUserContact();//读取联系人缓存
            MainViewModelService.GetLocalEnterpriseContact();
            var user = UserInfoDPLService.GetCurrentInfoModel();
            vm.Number = recvSelfInfo.Number;
            user.IconPath = recvSelfInfo.AvatarID;
            // The nickname falls back to the mobile number when it is empty.
            user.NickName = string.IsNullOrEmpty(recvSelfInfo.NickName) ? recvSelfInfo.Mobile : recvSelfInfo.NickName;
            user.Mobile = recvSelfInfo.Mobile;
            user.Email = recvSelfInfo.Email;
            user.InCompany = recvSelfInfo.InCompany;
            user.ContactVer = recvSelfInfo.ContactVer;

            vm.NoEnterpriseTipVisibility = recvSelfInfo.InCompany ? Visibility.Collapsed : Visibility.Visible;
            // The stored password is overwritten only by a non-empty one.
            if (!string.IsNullOrEmpty(recvSelfInfo.Password))
            {
                user.Password = recvSelfInfo.Password;
                UserInfoDPLService.UserAccount.Password = recvSelfInfo.Password;
            }

            // An empty nickname on a non-private setup leads to the nickname completion window.
            // This branch never calls SaveCurrentLoginInfo.
            if (string.IsNullOrEmpty(recvSelfInfo.NickName) && !SoftwareInfoModel.Instance.IsPrivate)
            {
                var vmFinishNickNameVm = ViewModelLocator.GetInstance().FinishNickNameVm;
                vmFinishNickNameVm.Icon = System.Windows.Application.Current.FindResource("SetIconPic") as System.Windows.Media.ImageSource;
                vmFinishNickNameVm.NickName = string.Empty;
                // Window operations run synchronously on the application dispatcher thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    WindowOprHelper.CloseWindow("LoginInView");
                    WindowOprHelper.CreateWindow("FinishNickNameView");
                    if (WindowOprHelper.IsExist("JoiningRoomView"))
                        WindowOprHelper.CloseWindow("JoiningRoomView");
                    if (WindowOprHelper.IsExist("LoginView"))
                    {
                        ViewModelLocator.GetInstance().LoginVM.IsCloseLoginView = false;
                        WindowOprHelper.CloseWindow("LoginView");
                    }
                });
            }
            else
            {
                // The returned flag feeds the avatar download decision below.
                bool localicon = NorriNor.ViewModels.Services.MainViewModelService.GetIconAndNickName(vm);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    // If MainView already exists, everything after this is skipped, including the
                    // avatar fetch and SaveCurrentLoginInfo.
                    if (NorriNor.Helpers.WindowOprHelper.IsExist("MainView"))
                    {
                        MToolkit.Log.LogHelper.LogInfo("MainView is exist");
                        return;
                    }

                    NorriNor.Helpers.WindowOprHelper.CreateAndSetMain("MainView");
                    NorriNor.Helpers.WindowOprHelper.CloseWindow("LoginInView");
                    ViewModelLocator.GetInstance().LoginVM.IsCloseLoginView = false;
                    NorriNor.Helpers.WindowOprHelper.CloseWindow("LoginView");
                    var startPath = AppDomain.CurrentDomain.BaseDirectory;//启动路径

                  
                    // IsLoadAgain works as a one-shot flag: it is cleared, then the contact
                    // display items are bound again.
                    if (UserInfoDPLService.IsLoadAgain)
                    {
                        UserInfoDPLService.IsLoadAgain = false;
                        ContactPoolModel.GetInstance().SetDisplayContactItems(vm.ContactCollection);
                    }
                    MToolkit.Log.LogHelper.LogError("Base_GetUserInfo -====one=============");
                    vm.PicUrl = recvSelfInfo.AvatarID;
                   
                    // The fallback tests only for "", so a null nickname is assigned as is.
                    vm.UserName = recvSelfInfo.NickName == "" ? recvSelfInfo.Number : recvSelfInfo.NickName;
                    // IconPath was set to AvatarID above, so in practice this is true when
                    // AvatarID is null or empty, or when localicon is false.
                    if (!(!string.IsNullOrEmpty(user.IconPath) && user.IconPath == recvSelfInfo.AvatarID) || !localicon)
                    {
                        // The task polls up to 5 times, 300 ms apart (about 1.5 s), for the icon
                        // address. Once the address is set it fetches once and exits.
                        Task.Run(async () =>
                        {
                            MToolkit.Log.LogHelper.LogInfo("begin get person icon");
                            int getIconMaxCount = 0;
                            while (getIconMaxCount < 5)
                            {
                                MToolkit.Log.LogHelper.LogInfo("GetIconAddress:" + CommonKey.GetIconAddress + " maxCount:" + getIconMaxCount);
                                if (!string.IsNullOrEmpty(CommonKey.GetIconAddress) )
                                {
                                    System.Windows.Media.ImageSource iconBitmapImage = null;
                                    if (!string.IsNullOrEmpty(recvSelfInfo.AvatarID))
                                    {
                                        iconBitmapImage = await Services.RendaLia.GetIcon(CommonKey.GetIconAddress, recvSelfInfo.AvatarID);
                                    }
                                    // With no avatar id, or a fetch that yields null, the
                                    // MainDefalutPic resource is used instead.
                                    if (iconBitmapImage == null)
                                        iconBitmapImage = System.Windows.Application.Current.FindResource("MainDefalutPic") as System.Windows.Media.Imaging.BitmapImage;
                                    else
                                        getIconMaxCount = 5;

                                    // The image is assigned from the background task, not through
                                    // the dispatcher.
                                    vm.PicBitmapImage = iconBitmapImage;
                                    MToolkit.Log.LogHelper.LogError("Base_GetUserInfo -====rechange success!=============");
                                    break;
                                }
                                getIconMaxCount++;
                                await Task.Delay(300);
                            }
                            MToolkit.Log.LogHelper.LogInfo("end get person icon" + CommonKey.GetIconAddress + "-----------" + getIconMaxCount);
                        });
                    }

                    // Login info is saved right away, without waiting for the icon task.
                    SaveCurrentLoginInfo();

                });
            }
        }
    }
}
