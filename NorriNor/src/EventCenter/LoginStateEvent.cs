/*
 * Reacts to changes in the messaging login state and drives what follows: it shows login errors,
 * runs a background reconnect loop, restores the session when the connection opens again, and
 * tears down the signed-in state on logout. LoginStateChange is the entry point. It marshals onto
 * the UI dispatcher and branches on the state and the error. A network failure while the main
 * window is open goes through MainNetErr, which starts AutoLogin on a background task. That loop
 * retries until IsLoginSuc turns true, which StopAutoLogin does on Open, Cancel or StreamConflict,
 * or until LoginFailNum reaches 3. The static fields are shared between the loop and the UI
 * thread.
 */
using CallService;
using CallService.EventArgs;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using XmppService;
using XmppEnum = XmppService.XmppEnum;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.XmppEnum;

namespace NorriNor.EventCenter
{
    public class LoginStateEvent
    {
        /// <summary>
        /// Only read here: when it has been assigned, a successful reconnect calls CancelAsync on
        /// it.
        /// </summary>
        public static BackgroundWorker AutoLoginThread = null;
        /// <summary>
        /// Acts as the stop flag of the AutoLogin loop rather than a plain success marker:
        /// StopAutoLogin sets it true, and a network failure sets it false before the loop starts.
        /// </summary>
        public static bool IsLoginSuc = false;
        /// <summary>
        /// Counts Unauthorized results since the last StopAutoLogin; AutoLogin returns when it
        /// equals 3.
        /// </summary>
        public static int LoginFailNum = 0;
        /// <summary>
        /// Set true on any network-type failure and cleared on Open; it is not read in this class.
        /// </summary>
        public static bool HeartBeatHasBreak = false;
        private static bool isAutoLogin = false;
        /// <summary>
        /// Stamped once, when MainNetErr starts the loop, not on each retry, so AutoLogin measures
        /// the time since the outage began.
        /// </summary>
        private static DateTime _lastLoginAttemptTime; // 上次登录尝试的时间
        /// <summary>
        /// Both prompt flags are reset on Open, so a later outage can publish its 16 s and 32 s
        /// notices again.
        /// </summary>
        private static bool isReconnectPrompted = false; // 是否已经提示过重新连接次数
        private static bool isExitPrompted = false; // 是否已经提示过退出程序
        /// <summary>
        /// The whole handler runs synchronously on the UI thread through Dispatcher.Invoke, so the
        /// raising thread waits until it finishes; the two view models are fetched before
        /// marshalling.
        /// </summary>
        public static void LoginStateChange(object arg1, LoginStateChangedEventArg arg2)
        {
            LoginViewModel vm = ViewModelLocator.GetInstance().LoginVM;
            MainViewModel mainVm = ViewModelLocator.GetInstance().MainVM;
            App.Current.Dispatcher.Invoke(new Action(() =>
            {
                switch (arg2.State)
                {
                    case LoginStateEnum.Closed:
                        switch (arg2.Error)
                        {
                            // 全局手动退出，切换账户的退出打断
                            case LoginErrorEnum.None:
                                // With no error, the close is acted on only when the main view
                                // model has already marked a logout; otherwise it is just logged.
                                LogHelper.LogInfo("Base_LoginStateChangedEventArg ===================Login Failed..........................................................");
                                if (mainVm.isLogout)
                                {
                                    StopAutoLogin();
                                    LogoutAfter();
                                }
                                break;
                            // 程序运行在后台的情况下自动退出
                            case LoginErrorEnum.Cancel:
                                // Setting the stop flag first makes a running AutoLogin skip its
                                // next Login call. The video window closes without its
                                // confirmation prompt, and unlike a manual logout no user data is
                                // cleared here; the login view only gets the cancel tip.
                                StopAutoLogin();
                                LogHelper.LogInfo("Base_LoginStateChangedEventArg ===================Login Failed..........................................................");
                                if (WindowOprHelper.IsExist("VideoView"))
                                {
                                    ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                    WindowOprHelper.CloseWindow("VideoView");
                                }
                                BaiscService.Logout();
                                ViewModelLocator.GetInstance().MainVM.isLogout = true;
                                vm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_HasCancel");
                                vm.ErrtipVisibility = Visibility.Visible;
                                break;
                            // 用户名或密码错误
                            case LoginErrorEnum.Unauthorized:
                                // This also increments LoginFailNum, which is how repeated wrong
                                // credentials end the reconnect loop.
                                UserOrPwdErr(vm);
                                break;
                            case LoginErrorEnum.Xml:
                            case LoginErrorEnum.Stream:
                            case LoginErrorEnum.Version:
                            case LoginErrorEnum.TLS:
                            case LoginErrorEnum.Authorized:
                            case LoginErrorEnum.Bind:
                            case LoginErrorEnum.ConnetionClosed:
                            case LoginErrorEnum.DocumentClosed:
                            case LoginErrorEnum.Socket:
                            case LoginErrorEnum.NetworkTimeout:
                            case LoginErrorEnum.MissingUserName:
                            case LoginErrorEnum.XmppThreadNewFailure:
                            case LoginErrorEnum.PingTimeout:
                                // All transport-level failures share one path. While the login
                                // home view model reports hibernation they are ignored completely,
                                // so no tip and no loop start.
                                if (!ViewModelLocator.GetInstance().LoginHomeVm.IsHibernate)
                                {
                                    IsLoginSuc = false;
                                    HeartBeatHasBreak = true;
                                    // Before the main window exists this is a first login, so the
                                    // login view shows a no-network tip; after that the session is
                                    // kept and a background reconnect starts.
                                    if (!WindowOprHelper.IsExist("MainView"))
                                    {
                                        NetErr(vm);                               
                                    }
                                    else
                                    {
                                        // isAutoLogin makes sure only one AutoLogin task is
                                        // started per outage. Repeated failure events during
                                        // retries fall through here. The flag is cleared on
                                        // every Open, a fresh login's too.
                                        if (!isAutoLogin)
                                        {
                                            MainNetErr(mainVm);
                                            isAutoLogin = true;
                                        }
                                    }
                                }
                                break;
                            case LoginErrorEnum.StreamConflict:
                                // Signed in elsewhere: a running reconnect loop stops, as on Cancel.
                                StopAutoLogin();
                                // The handler is already on the UI thread, so this nested Invoke
                                // runs inline. ShowDialog blocks until the notice is dismissed,
                                // and only then is the video window closed and the session torn
                                // down.
                                App.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    LogHelper.LogInfo("have IxvoVo app count:" + Process.GetProcessesByName("IxvoVo").Length);
                                    LogHelper.LogInfo("have " + ResourceHelper.LoadLanFromKey("Common_IxvoVo") + " app count:" + Process.GetProcessesByName(ResourceHelper.LoadLanFromKey("Common_IxvoVo")).Length);
                                    // When more than one process has this name, only log lines are
                                    // written and no notice is shown, but the logout below still
                                    // runs.
                                    if (Process.GetProcessesByName("IxvoVo").Length > 1)
                                    {
                                        LogHelper.LogError("存在后台空置线程，建议设备重启。");
                                        LogHelper.LogError("have IxvoVo app count:" + Process.GetProcessesByName("IxvoVo").Length);
                                    }
                                    else
                                    {
                                        NoticeView n = new NoticeView(ResourceHelper.LoadLanFromKey("Common_DistanceLogin"));
                                        n.ShowDialog();
                                    }
                                    if (WindowOprHelper.IsExist("VideoView"))
                                    {
                                        ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                        WindowOprHelper.CloseWindow("VideoView");
                                    }
                                    LogoutAfter();
                                }));
                                break;
                        }
                        // Runs for every failure case.
                        WindowOprHelper.CloseWindow("LoginInView");
                        break;
                    case LoginStateEnum.Open:
                        // Ends any running AutoLogin loop and clears LoginFailNum; the flag resets
                        // below let the next outage start a fresh loop and publish its notices
                        // again.
                        StopAutoLogin();
                        HeartBeatHasBreak = false;
                        mainVm.isLogout = false;
                        // 重置提示标志位
                        isReconnectPrompted = false;
                        isExitPrompted = false;
                        isAutoLogin = false;

                        // No main window means a first sign-in, which queries the user and resets
                        // the connection banner; otherwise this Open is a successful reconnect.
                        if (!WindowOprHelper.IsExist("MainView"))
                        {
                            BaiscService.QueryUser("", "");
                            LoginSuc();                            
                        }
                        else
                        {
                            AutoLoginSuc(mainVm);
                        }
                        Services.RendaLia.GetWebToken();

                        // Presence is set to Upgrade instead of Online when either the video
                        // window or the wireless share window already exists.
                        if (!WindowOprHelper.IsExist("VideoView") && !WindowOprHelper.IsExist("WirelessShareView"))
                        {
                            BaiscService.SetUserState(XmppEnum.UserState.Online);
                        }
                        else
                        {
                            BaiscService.SetUserState(XmppEnum.UserState.Upgrade);
                        }
                        ViewModelLocator.GetInstance().VideoVM.IsSrsServer = true;

                        //重置SRS媒体服务器
                        ConferenceService.SetSrsServer(true);
                        BaiscService.SetSrsServer(true);

                        // The call is async void, so this branch finishes before the configuration
                        // arrives.
                        GetPCAvCfgSettings();

                        break;
                }

            }));
        }

        /// <summary>
        /// Switches the UI into its disconnected state and runs the reconnect loop on a background
        /// task, so the loop's sleeps do not block the dispatcher.
        /// </summary>
        private static void MainNetErr(MainViewModel mainVm)
        {
            LogHelper.LogInfo("Base_LoginStateChangedEventArg ===================Contect Close..........................................................");
            App.Current.Dispatcher.Invoke(new Action(() =>
            {
                //修复正在视频会议时断网，登录账号异常
                if (WindowOprHelper.IsExist("CallingView"))
                {
                    CallingViewModelService.WinClosed();
                }
                // A value of 1 marks the connection as down; AutoLoginSuc and LoginSuc set it back
                // to 0.
                MainViewModelService.ContectIsClose = 1;
                mainVm.ContectNetworkVisibility = Visibility.Visible;
                Services.RendaLia.StopGetWebToken();
                Services.RendaLia.RestorySocket();
                Converters.FileToIconConverter.ClearIcon();

                // Taken just before the loop starts; AutoLogin compares against it for its 16 s
                // and 32 s notices.
                _lastLoginAttemptTime = DateTime.Now;
                Task.Factory.StartNew(() =>
                {
                    AutoLogin();
                });
            }));
        }

        /// <summary>
        /// Retries the login every 3 s until IsLoginSuc turns true or LoginFailNum equals 3. The
        /// result of an attempt is not checked here: it arrives later as a LoginStateChange event,
        /// and an Open ends the loop through StopAutoLogin.
        /// </summary>
        public static void AutoLogin()
        {
            while (!IsLoginSuc)
            {
                DateTime now = DateTime.Now;
                // Because of the else-if, the 32 s notice can only fire after the 16 s one: any
                // time past 32 s is also past 16 s, so an unprompted first branch always wins. For
                // example, a pass at about 18 s publishes the notice with 15, and the first pass
                // after 32 s publishes the one with 30.
                if ((now - _lastLoginAttemptTime).TotalMilliseconds > 16000 && !isReconnectPrompted)
                {
                    isReconnectPrompted = true;
                    // 尝试重新连接指定次数之后仍未恢复成功
                    var avReconnectAttemptsEvent = XmppService.EventAggregator.EventAggregator<IceDisconnectEventArg>.Instance;
                    avReconnectAttemptsEvent.Publish(null, new IceDisconnectEventArg
                    {
                        PeerNumber = UserInfoDPLService.GetCurrentInfoModel().Number,
                        ReconnectionAttempts = 15,
                        IceDisconnectType = IceDisconnectEventArg.DisconnectType.XmppFailed
                    }, null);
                }
                else if ((now - _lastLoginAttemptTime).TotalMilliseconds > 32000 && !isExitPrompted)
                {
                    isExitPrompted = true;
                    // 尝试重新连接指定次数之后仍未恢复成功
                    var avReconnectAttemptsEvent = XmppService.EventAggregator.EventAggregator<IceDisconnectEventArg>.Instance;
                    avReconnectAttemptsEvent.Publish(null, new IceDisconnectEventArg
                    {
                        PeerNumber = UserInfoDPLService.GetCurrentInfoModel().Number,
                        ReconnectionAttempts = 30,
                        IceDisconnectType = IceDisconnectEventArg.DisconnectType.XmppFailed
                    }, null);

                }
                // The sleep comes before the attempt, so each retry waits 3 s after the previous
                // pass, the first one included.
                Thread.Sleep(3000);
                LogHelper.LogInfo("AutoLogin Again............................................");
                string port;
                // An empty configured port falls back to 5222; Convert.ToInt32 below throws a
                // FormatException for a non-numeric value.
                if (string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port))
                {
                    port = "5222";
                }
                else
                {
                    port = SoftwareInfoModel.Instance.Port;
                }
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl;
                if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
                {
                    url = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring("http://".Length);
                }
                // Checked again after the sleep because an Open event may have arrived in the
                // meantime.
                if (!IsLoginSuc)
                {
                    // The version is cut at the first parenthesis, so 2.3.1(Build 5) is sent as
                    // 2.3.1; a version without a parenthesis is sent whole.
                    BaiscService.Login(url, UserInfoDPLService.GetCurrentInfoModel().Number, UserInfoDPLService.GetCurrentInfoModel().Password, GlobalModel.SoftWareVer.Split('(')[0], Convert.ToInt32(port));
                }
                // This is an equality check, so the loop ends once three Unauthorized results have
                // been counted since the last StopAutoLogin.
                if (LoginFailNum == 3)
                    return;
            }
        }

        /// <summary>
        /// Setting IsLoginSuc to true is what makes the AutoLogin loop exit at its next check.
        /// </summary>
        public static void StopAutoLogin()
        {
            LoginFailNum = 0;
            IsLoginSuc = true;
        }

        /// <summary>
        /// 获取服务器上保存的该用户终端的音视频参数设置
        /// </summary>
        public static async void GetPCAvCfgSettings()
        {
            // The body is a JSON object with mainboard set to pc, posted to the configured base
            // URL plus the REST path; the response is handed to ConferenceService together with
            // that base URL.
            LogHelper.LogInfo("Get PC Av Cfg ...");
            string port = string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? "5222" : SoftwareInfoModel.Instance.Port;
            string url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/viidev/getPCAvCfgSettingsSettings";
            string body = JsonConvert.SerializeObject(new PCAvCfgModel
            {
                mainboard = "pc"
            });
            var response = await HttpHelper.PostAsync(url, body, null, null, 3, null, default, "获取PC音视频参数配置", "application/json");
            ConferenceService.SetPCAvCfgSettings(response, SoftwareInfoModel.Instance.GetSysConfigUrl);
        }

        /// <summary>
        /// Reconnect counterpart of LoginSuc: it clears the disconnected banner, reopens the TCP
        /// data-report channel and cancels AutoLoginThread if one was assigned.
        /// </summary>
        private static void AutoLoginSuc(MainViewModel mainVm)
        {
            App.Current.Dispatcher.Invoke(new Action(() =>
            {
                LogHelper.LogInfo("=====================Login sucess............................................");
                MainViewModelService.ContectIsClose = 0;
                mainVm.ContectNetworkVisibility = Visibility.Collapsed;
                Services.RendaLia.InitTCP(CommonKey.DataReportAddress);
                if (AutoLoginThread != null)
                {
                    AutoLoginThread.CancelAsync();
                }
            }));
        }
        /// <summary>
        /// Used only before the main window exists: it shows the login view, sets its content to
        /// LoginHome when none is selected, and shows the no-network tip.
        /// </summary>
        private static void NetErr(LoginViewModel vm)
        {
            WindowOprHelper.ShowWindow("LoginView");
            if (vm.SelectUctrol == null)
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
            }
            vm.ErrTip = ResourceHelper.LoadLanFromKey("Common_NoNetTip");
            vm.ErrtipVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Phone and email logins always show the wrong-credentials tip. Any other login type shows
        /// it only when the view model is not auto-logging in, so failed auto-logins stay silent.
        /// Each call counts toward the limit of 3 in AutoLogin.
        /// </summary>
        private static void UserOrPwdErr(LoginViewModel vm)
        {
            WindowOprHelper.ShowWindow("LoginView");
            switch (vm.Type)
            {
                case Enums.LoginType.PhoneLogin:
                    vm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserOrPwdErrTip");
                    vm.ErrtipVisibility = Visibility.Visible;
                    LogHelper.LogError("Account Login : Phone Login Err");
                    if (vm.SelectUctrol == null)
                    {
                        vm.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
                    }
                    break;
                case Enums.LoginType.EmailLogin:
                    vm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserOrPwdErrTip");
                    vm.ErrtipVisibility = Visibility.Visible;
                    LogHelper.LogError("Account Login : Email Login Err");
                    if (vm.SelectUctrol == null)
                    {
                        vm.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
                    }
                    break;
                default:
                    if (!vm.IsAutoLogin)
                    {
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("LoginView_UserOrPwdErrTip");
                        vm.ErrtipVisibility = Visibility.Visible;
                    }
                    LogHelper.LogError("Account Login : Other Login Err");
                    if (vm.SelectUctrol == null)
                    {
                        vm.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
                    }
                    break;
            }
            LoginFailNum++;
        }
        /// <summary>
        /// First-login counterpart of AutoLoginSuc: it resets the connection state and the
        /// forgot-password flag.
        /// </summary>
        private static void LoginSuc()
        {
            MainViewModelService.ContectIsClose = 0;
            ViewModelLocator.GetInstance().MainVM.ContectNetworkVisibility = Visibility.Collapsed;
            ViewModelLocator.GetInstance().ForgotPasswordVM.IsForgotSucess = false;
        }
        /// <summary>
        /// Tears down the signed-in session: it closes the secondary windows, saves the last
        /// account, clears user data and caches, then replaces MainView with a new LoginView. Any
        /// exception is logged and swallowed, so the steps after a throwing one are skipped.
        /// </summary>
        public static void LogoutAfter()
        {
            try
            {
                MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
                WindowOprHelper.CloseWindow("IncomingView");
                WindowOprHelper.CloseWindow("AppointmentMeetingView");
                WindowOprHelper.CloseWindow("AppointmentDetailView");
                WindowOprHelper.CloseWindow("BookRoomSelectTimeView");
                WindowOprHelper.CloseWindow("ShareScreenWindow");
                WindowOprHelper.CloseWindow("JoinEnterpriseApplyView");
                WindowOprHelper.CloseWindow("JoinEnterpriseView");
                WindowOprHelper.CloseWindow("PastMeetingDetailsWindow");
                WindowOprHelper.CloseWindow("PastMeetingsWindow");
                // Publishes the video-quit event with no payload so its subscribers can react
                // before ShareView is closed.
                MToolKit.MVVM.Framework.EventAggregator<VideoViewQuitEventArg>.Instance.Publish(null, null);
                WindowOprHelper.CloseWindow("ShareView");
                //退出登录清空数据
                if (!string.IsNullOrEmpty(UserInfoDPLService.UserAccount.Number))
                {
                    UserInfoDPLService.GetCurrentInfoModel().Number = UserInfoDPLService.UserAccount.Number;
                }
                LastLoginModel.Instance.IsLogout = true;
                LastSettingsDPLService.SaveLastNumber();
                // Auto-login is turned off, and remember-password takes its value from the phone
                // login view model before the save.
                UserInfoDPLService.GetCurrentInfoModel().IsAutoLogin = false;
                UserInfoDPLService.GetCurrentInfoModel().IsRememberPassword = ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword;
                UserInfoDPLService.Save(UserInfoDPLService.GetCurrentInfoModel().Number, SoftwareInfoModel.Instance.GetSysConfigUrl, true);
                UserInfoDPLService.ClearAllUserInfo();
                CallRecordDPLService.ClearLastRecord("");
                Services.RendaLia.StopGetWebToken();
                ContactPoolModel.GetInstance().Clear();
                vm.BindingContact.Clear();
                ViewModelLocator.GetInstance().JoinRoomVM.CallRecordList.Clear();
                ViewModelLocator.GetInstance().ShareScreenVM.CallRecordList.Clear();
                vm.ContactCollection.Clear();
                vm.IsCanLoadUser = false;
                vm.AppointMeetingInfos.Clear();
                vm.UserName = "";
                vm.Number = "";
                vm.PicBitmapImage = null;
                vm.HomeVisibility = Visibility.Visible;
                vm.ConnecterVisibility = Visibility.Collapsed;
                vm.EnterpriseShowModels = null;
                vm.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                vm.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                MainViewModelService.LocalUserContact = new LocalUserContactModel();
                MainViewModelService.LocalEnterpriseContact = new LocalEnterpriseContactModel();
                CommonKey.ClearAll();
                Services.RendaLia.RestorySocket();
                // LoginView is created before MainView is closed, so a window stays open through
                // the switch.
                WindowOprHelper.CreateWindow("LoginView");
                ViewModelLocator.GetInstance().LoginVM.IsCloseMainView = true;
                WindowOprHelper.CloseWindow("MainView");
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
    }
}
