/*
 * Handles peer-to-peer video call messages. Recv_P2PMessage receives each event, drops most of
 * them while a wireless share window is open, and sends each one by message type to a handler. The
 * handlers parse the JSON content and update view models and windows, mostly through the
 * application dispatcher. The incoming, answer and hang-up handlers open, build and tear down the
 * call windows, and the device and share handlers adjust the large and small preview models of the
 * video view model. Two static fields carry state between calls: beforeShareNick links the
 * share-state and screen-change handlers, and foxmailHwnd is filled by the EnumWindows callback
 * just before the share start reads it.
 */
using CallService;
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Models.JsonModel;
using NorriNor.Models.JsonModel.P2PCallMessage;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using XmppService.EventArgs;
using XmppService.XmppEnum;
using static NorriNor.Helpers.User32Helper;

namespace NorriNor.EventCenter
{
    public class P2PMessageEvent
    {
        /// <summary>
        /// P2P视频消息接口
        /// </summary>
        public static void Recv_P2PMessage(object arg1, VideoCallMessageEventArgs arg2)
        {
            // Exceptions raised on this thread, such as a parse failure of SelfShareStart content,
            // are caught here. Only the stack trace is logged and the message is dropped.
            try
            {
                // While a wireless share window is open, every message except Hungup and Answer is
                // dropped, so incoming calls, device changes and share events are ignored for that
                // time.
                if (WindowOprHelper.IsExist("WirelessShareView"))
                {
                    if (arg2.MessageType != VideoCallMessageEnum.Hungup && arg2.MessageType != VideoCallMessageEnum.Answer)
                    {
                        return;
                    }
                }

                // Message types that have no case here are ignored without any log entry.
                switch (arg2.MessageType)
                {
                    case VideoCallMessageEnum.Incoming:
                        P2PIncoming(arg2);
                        break;
                    case VideoCallMessageEnum.Answer:
                        P2PAccept(arg2);
                        break;
                    case VideoCallMessageEnum.Hungup:
                        P2PHungup(arg2);
                        break;
                    case VideoCallMessageEnum.DeviceChange:
                        P2PDeviceChange(arg2);
                        break;
                    case VideoCallMessageEnum.ScreenStateChange:
                        P2PShareStateChange(arg2);
                        break;
                    case VideoCallMessageEnum.DiffVersion:
                        {
                            // Invoke blocks until the UI thread has run this. The outgoing calling
                            // window is closed first so the version notice takes its place.
                            // Content "Up" and "Down" pick direction-specific texts, and any other
                            // value picks the generic one.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                WindowOprHelper.CloseWindow("CallingView");

                                if (arg2.Content.ToString() == "Up")
                                {
                                    NoticeView noticeView = new NoticeView(ResourceHelper.LoadLanFromKey("P2P_DiffVersionUp"));
                                    noticeView.Show();
                                }
                                else if (arg2.Content.ToString() == "Down")
                                {
                                    NoticeView noticeView = new NoticeView(ResourceHelper.LoadLanFromKey("P2P_DiffVersionDown"));
                                    noticeView.Show();
                                }
                                else
                                {
                                    NoticeView noticeView = new NoticeView(ResourceHelper.LoadLanFromKey("P2P_DiffVersion"));
                                    noticeView.Show();
                                }
                            });
                        }

                        break;
                    case VideoCallMessageEnum.ThirdPartyDeal:
                        // Content "1" reports that another device answered; any other value is
                        // treated as hung up elsewhere.
                        CONF_IncomingAcceptByThirdEvent(arg2.Content.ToString());
                        break;
                    case VideoCallMessageEnum.ScreenChange:
                        P2PScreenChange(arg2);
                        break;
                    case VideoCallMessageEnum.SelfShareStart:
                        {
                            // The content is JSON whose Result flag says whether the local share
                            // started.
                            ShareScreenResult model = JsonConvert.DeserializeObject<ShareScreenResult>(arg2.Content.ToString());
                            SelfShareStart(model.Result);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }
        /// <summary>
        /// Holds the sharer's name from before it was decorated with the share text.
        /// P2PShareStateChange sets it on share start, restores the name from it and clears it on
        /// stop, and P2PScreenChange reads it to build the pause and resume text.
        /// </summary>
        static string beforeShareNick = "";
        /// <summary>
        /// Written only by the testwin callback during EnumWindows and read right after that call.
        /// It is never reset, so if no window matches, it keeps its earlier value or IntPtr.Zero.
        /// </summary>
        static IntPtr foxmailHwnd = IntPtr.Zero;

        /// <summary>
        /// On success, minimizes the video window and starts capturing either the whole desktop or
        /// the window chosen in the select-share view model. On failure only the log line is
        /// written.
        /// </summary>
        private static void SelfShareStart(bool success)
        {
            LogHelper.LogInfo("P2P ShareResult:"+ success.ToString());
            Application.Current.Dispatcher.Invoke(new Action(async () =>
            {
                // Invoke returns to the caller as soon as this async lambda reaches the await, so
                // the rest runs later on the UI thread, after the 200 ms delay.
                await Task.Delay(200);
                var vm = ViewModelLocator.GetInstance().VideoVM;
                if (success)
                {
                    if (WindowOprHelper.IsExist("ConferenceManageView"))
                    {
                        ConferenceManageViewModelService.Closed();
                    }
                    vm.Canshare = false;
                    // Sharing is blocked for about 3 seconds. Canshare is set back to true from a
                    // background task, not from the UI thread.
                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(3000);
                        vm.Canshare = true;
                    });
                    CallingInfoService.P2PConvertShare();
                    vm.Win.WindowState = WindowState.Minimized;
                    vm.Win.ShowInTaskbar = false;
                    SelectShareViewModel selectshare = ViewModelLocator.GetInstance().SelectShareVm;
                    // With no selected window, the video window is still minimized and hidden from
                    // the taskbar, but no share window or capture is started.
                    if (selectshare.SelectWindow != null)
                    {
                        // A zero handle means the whole desktop: the share view is created without
                        // a location, and the title text is passed to the capture instead of a
                        // handle.
                        if (selectshare.SelectWindow.Handle == IntPtr.Zero)
                        {
                            WindowOprHelper.CreateWindowWithoutLocation("ShareView");
                            vm.IsShareDesktop = true;
                            Services.ShareScreenService.Start(IntPtr.Zero, selectshare.SelectWindow.TitleText);
                        }
                        else
                        {
                            // For a window with this title, the handle to capture is found by
                            // class name through a fresh enumeration of top-level windows instead
                            // of using the stored handle. EnumWindows is synchronous, so
                            // foxmailHwnd is filled before the next line reads it.
                            if (selectshare.SelectWindow.TitleText == "Foxmail")
                            {
                                WindowAPIHelper.EnumWindows(testwin, 0);
                                WindowOprHelper.CreateWindowWithVirtualDesktop("ShareView", foxmailHwnd);
                                Services.ShareScreenService.Start(foxmailHwnd, "");
                            }
                            else
                            {
                                WindowOprHelper.CreateWindowWithVirtualDesktop("ShareView", selectshare.SelectWindow.Handle);
                                Services.ShareScreenService.Start(selectshare.SelectWindow.Handle, "");
                            }
                            vm.IsShareDesktop = false;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// EnumWindows callback. It reads each window's class name into a 100-character buffer and
        /// stores the handle when the name matches the literal.
        /// </summary>
        private static bool testwin(IntPtr hand, int prama)
        {
            StringBuilder sb = new StringBuilder(100);
            GetClassName(hand, sb, sb.Capacity);
            if (sb.ToString() == "TFoxMainFrm.UnicodeClass")
            {
                foxmailHwnd = hand;
            }
            // Returning true continues the enumeration, so when several windows match, the last
            // one enumerated is kept.
            return true;
        }

        /// <summary>
        /// 对方向自己拨打电话
        /// </summary>
        private static void P2PIncoming(VideoCallMessageEventArgs arg2)
        {
            // Fills the incoming view model from the caller's JSON, records the session id and the
            // P2P call parameters, and then opens the incoming window.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                RecvCallMemberInfoModel callingMemberInfo = JsonConvert.DeserializeObject<RecvCallMemberInfoModel>(arg2.Content.ToString());
                CallingInfoService.SetP2PParameter(callingMemberInfo.Number, callingMemberInfo.NickName, true);
                VideoViewModelService.sessionId = callingMemberInfo.Sid;
                IncomingViewModel incomingVM = ViewModelLocator.GetInstance().IncomingVM;
                incomingVM.IsAudioCalling = false;
                incomingVM.IsConference = false;
                incomingVM.CallNumber = callingMemberInfo.Number;
                incomingVM.InComingMobile = callingMemberInfo.Mobile;
                incomingVM.IconPath = callingMemberInfo.AvatorId;
                incomingVM.IncomingName = callingMemberInfo.NickName;
                incomingVM.IsDevice = callingMemberInfo.IsDevice;
                // The mobile number is preferred for lookup and display. For example, Mobile ""
                // and Number "6001" give "6001", while Mobile "138..." gives the mobile.
                var displayNum = string.IsNullOrEmpty(callingMemberInfo.Mobile) ? callingMemberInfo.Number : callingMemberInfo.Mobile;
                ContactItemModel model = ContactPoolModel.GetInstance().GetContactByNumber(displayNum, true);
                // Name precedence is the contact-list name first, then the sent nickname, then
                // mobile, then number. The value set at the nickname assignment above is
                // overwritten on every path.
                if (model.IsExistContactList)
                {
                    incomingVM.IncomingName = model.Name;
                }
                else
                {
                    if (string.IsNullOrEmpty(callingMemberInfo.NickName))
                    {
                        incomingVM.IncomingName = string.IsNullOrEmpty(callingMemberInfo.Mobile) ? callingMemberInfo.Number : callingMemberInfo.Mobile;

                    }
                    else
                    {
                        incomingVM.IncomingName = callingMemberInfo.NickName;
                    }
                }

                WindowOprHelper.CreateWindow("IncomingView");
                // The call record uses the resolved display name and the same number used for the
                // contact lookup.
                CallRecordDPLService.SaveCallRecord(
                    "VideoCall",
                    incomingVM.IncomingName,
                    displayNum,
                    SoftwareInfoModel.Instance.GetSysConfigUrl);
            }));
        }



        /// <summary>
        /// 自己向别人拨打电话
        /// </summary>
        private static void P2PAccept(VideoCallMessageEventArgs arg2)
        {
            // Handles the peer answering an outgoing call. It builds a two-member view with the
            // peer in the large preview and the local user in the small one, then swaps the
            // calling window for the video window.
            CallingViewModel callVm = ViewModelLocator.GetInstance().CallingVM;
            // This runs on the caller's thread before the dispatcher work, so member states are
            // set before the video view is built.
            ViewModelLocator.GetInstance().VideoVM.MemberStates = MemberNetStateManager.Instance.GetMemberStates();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RecvCallMemberInfoModel recvCallMember = JsonConvert.DeserializeObject<RecvCallMemberInfoModel>(arg2.Content.ToString());
                    VideoViewModelService.sessionId = recvCallMember.Sid;
                    VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;
                    MemberInfoModel memberInfo = new MemberInfoModel
                    {
                        Number = UserInfoDPLService.UserAccount.Number,
                        NickName = UserInfoDPLService.GetCurrentInfoModel().NickName,
                        AvatarId = UserInfoDPLService.GetCurrentInfoModel().IconPath,
                        Mobile = UserInfoDPLService.GetCurrentInfoModel().Mobile,
                        IsSelf = true,
                    };
                    // With no microphone or no camera found, the local member starts with that
                    // device marked as closed.
                    if (DeviceInfoDPLService.GetMicroPhoneCollection().Count() == 0) memberInfo.IsCloseMic = true;
                    if (DeviceInfoDPLService.GetVideoCollection().Count() == 0) memberInfo.IsCloseVideo = true;

                    videoVM.CurrentShowList.Add(memberInfo);

                    bool device = false;
                    // The number prefix alone marks the peer as a device: "6123" or "8123" gives
                    // true, and "1380..." gives false.
                    if (recvCallMember.Number.StartsWith("6") || recvCallMember.Number.StartsWith("8"))
                    {
                        device = true;
                    }
                    MemberInfoModel recvMember = new MemberInfoModel
                    {
                        Number = recvCallMember.Number,
                        NickName = ViewModelLocator.GetInstance().CallingVM.CallingName,
                        AvatarId = recvCallMember.AvatorId,
                        Mobile = recvCallMember.Mobile,
                        IsDevice = device
                    };
                    // The peer's nickname comes from the calling view model's CallingName, not
                    // from the received JSON.
                    videoVM.CurrentShowList.Add(recvMember);

                    //将会议成员的集合复制到成员展示列表
                    foreach (MemberInfoModel item in videoVM.CurrentShowList)
                    {
                        videoVM.MemberShowInfo.Add(item);
                    }

                    //绑定第一次加载时大小预览框中的数据
                    videoVM.MaxPreviewInfo = videoVM.CurrentShowList.FirstOrDefault(x => x.Number == recvCallMember.Number);
                    videoVM.MiniPreviewInfo = videoVM.CurrentShowList.FirstOrDefault(x => x.Number == UserInfoDPLService.UserAccount.Number);
                    videoVM.CallObjectName = videoVM.MaxPreviewInfo.NickName;
                    videoVM.Mode = Enums.VideoStyleEnum.SizeChart;
                    WindowOprHelper.CreateWindow("VideoView");
                    WindowOprHelper.HideWindow("MainView");
                    // IsAnswer is set before CallingView is closed.
                    callVm.IsAnswer = true;
                    WindowOprHelper.CloseWindow("CallingView");
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(ex);
                }
            }));
        }

        /// <summary>
        /// 挂断
        /// </summary>
        private static void P2PHungup(VideoCallMessageEventArgs arg2)
        {
            // Maps the hang-up reason in the content to cleanup and a fading tip on the main view.
            // Cleanup at the end runs for every value, including "success" and unknown ones.
            string strResult = "";
            bool IsStop = false;
            switch (arg2.Content.ToString())
            {
                // "success" shows no fading tip, because IsStop stays false and strResult stays
                // empty.
                case "success":
                    IsStop = false;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (WindowOprHelper.IsExist("WirelessShareView"))
                        {
                            WindowOprHelper.CloseWindow("WirelessShareView");
                        }


                        if (WindowOprHelper.IsExist("CallingView"))
                        {
                            WindowOprHelper.CloseWindow("CallingView");
                        }

                        // isHungUpBySelf is forced to false inside this branch, so the "other side
                        // hung up" notice below always appears while a video window is open. Only
                        // when there is no video window does the earlier value of the flag decide.
                        if (WindowOprHelper.IsExist("VideoView"))
                        {
                            ViewModelLocator.GetInstance().VideoVM.isHungUpBySelf = false;
                            ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                            WindowOprHelper.CloseWindow("VideoView");
                        }
                        else
                        {
                            WindowOprHelper.CloseWindow("IncomingView");
                        }
                        if (!ViewModelLocator.GetInstance().VideoVM.isHungUpBySelf)
                        {
                            NoticeView noticeView = new NoticeView(ResourceHelper.LoadLanFromKey("P2P_OtherHangup"));
                            noticeView.Show();
                        }
                        WindowOprHelper.ActivateWindow("MainView");
                    });

                    break;
                // "busy" and "incompatible-parameters" show the same text. Only "busy" also closes
                // an open wireless share window, asynchronously through BeginInvoke.
                case "busy":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserCalling");
                    IsStop = true;
                    if (WindowOprHelper.IsExist("WirelessShareView"))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            WindowOprHelper.CloseWindow("WirelessShareView");
                        }));
                    }


                    break;
                case "device_busy":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_DeviceBusy");
                    IsStop = true;
                    break;
                case "offline":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserOutLine");
                    IsStop = true;
                    break;
                case "upgrade":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserUpdateing");
                    IsStop = true;
                    break;
                // Only "decline" also calls VideoHungup(false).
                case "decline":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserRefuse");
                    IsStop = true;
                    VideoCallService.VideoHungup(false);
                    break;
                case "incompatible-parameters":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserCalling");
                    IsStop = true;
                    break;
                case "notExits":
                    strResult = ResourceHelper.LoadLanFromKey("CallingView_UserNoExist");
                    IsStop = true;
                    break;
            }

            // The tip is shown from a separate thread that marshals the view model update back
            // onto the dispatcher. Unknown content leaves strResult empty, so no tip appears.
            if (IsStop && !string.IsNullOrEmpty(strResult))
            {
                Thread timeOutThread = new Thread(() =>
                {
                    MainViewModel mainVM = ViewModelLocator.GetInstance().MainVM;
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        mainVM.FadeTipText = strResult;
                        mainVM.FadeTipVisibility = Visibility.Visible;
                    }));
                });
                timeOutThread.Start();
            }

            // This final cleanup closes the tip and calling windows, shows the main view and stops
            // any screen share, whatever the reason was.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (WindowOprHelper.IsExist("TipView"))
                {
               WindowOprHelper.CloseWindow("TipView");
                }
                WindowOprHelper.CloseWindow("NTipView");
                WindowOprHelper.CloseWindow("CallingView");
                WindowOprHelper.ShowWindow("MainView");
                Services.ShareScreenService.Stop();
            }));
        }

        /// <summary>
        /// 设备变化情况
        /// </summary>
        private static void P2PDeviceChange(VideoCallMessageEventArgs arg2)
        {
            // Maps the peer's device state to the preview that shows the peer and to that peer's
            // entry in MemberShowInfo. State true means the device is on, so the "closed" flag is
            // set to the inverse.
            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;
            // The content is parsed before the null check below, so malformed JSON throws even
            // when no call view is set up, and the outer handler logs it.
            RecvCallMemberDeviceChangeModel deviceInfo = JsonConvert.DeserializeObject<RecvCallMemberDeviceChangeModel>(arg2.Content.ToString());
            // In a two-member call this is the peer: the first shown member whose number differs
            // from the local user's.
            MemberInfoModel temp = videoVM.MemberShowInfo.FirstOrDefault(x => x.Number != UserInfoDPLService.GetCurrentInfoModel().Number);
            if (videoVM.MaxPreviewInfo == null) return;
            // When the local user is in the large preview, the remote party is in the small one.
            // State is inverted on both branches, so both read the flag with the same meaning.
            if (videoVM.MaxPreviewInfo.Number == UserInfoDPLService.GetCurrentInfoModel().Number)
            {
                switch (deviceInfo.DeviceType)
                {
                    case "Cam":
                        // For example, a Cam message with State false sets IsCloseVideo to true on
                        // both the preview and the member entry.
                        videoVM.MiniPreviewInfo.IsCloseVideo = !deviceInfo.State;
                        temp.IsCloseVideo = !deviceInfo.State;
                        break;
                    case "Mic":
                        videoVM.MiniPreviewInfo.IsCloseMic = !deviceInfo.State;
                        temp.IsCloseMic = !deviceInfo.State;
                        break;
                    // Speaker changes are applied only to the preview model, not to the
                    // MemberShowInfo entry.
                    case "Speaker":
                        videoVM.MiniPreviewInfo.IsCloseSpeaker = !deviceInfo.State;
                        break;
                }
            }
            else
            {
                switch (deviceInfo.DeviceType)
                {
                    case "Cam":
                        videoVM.MaxPreviewInfo.IsCloseVideo = !deviceInfo.State;
                        temp.IsCloseVideo = !deviceInfo.State;
                        break;
                    case "Mic":
                        videoVM.MaxPreviewInfo.IsCloseMic = !deviceInfo.State;
                        temp.IsCloseMic = !deviceInfo.State;
                        break;
                    case "Speaker":
                        videoVM.MaxPreviewInfo.IsCloseSpeaker = !deviceInfo.State;
                        break;
                }
            }
        }

        /// <summary>
        /// 共享更改状态
        /// </summary>
        private static void P2PShareStateChange(VideoCallMessageEventArgs arg2)
        {
            // Updates preview models and status texts when the peer starts or stops sharing a
            // screen, and saves the peer's undecorated name in beforeShareNick for the restore on
            // stop.
            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;

            // Convert.ToBoolean accepts a boolean or a string such as "true" or "False". Other
            // strings throw, and the outer handler catches and logs that.
            bool isShare = Convert.ToBoolean(arg2.Content);
            if (videoVM.MaxPreviewInfo == null) return;
            // When the local user fills the large preview, the peer's small preview shows video
            // while sharing and is marked closed when sharing stops.
            if (videoVM.MaxPreviewInfo.Number == UserInfoDPLService.GetCurrentInfoModel().Number)
            {
                videoVM.MiniPreviewInfo.IsCloseVideo = !isShare;
            }

            if (isShare)
            {
                videoVM.MaxPreviewInfo.IsScreen = true;
                videoVM.LoadingVisibility = Visibility.Visible;
                if (videoVM.MaxPreviewInfo.Number == UserInfoDPLService.GetCurrentInfoModel().Number)
                {
                    videoVM.ShareScreenTip = videoVM.MiniPreviewInfo.NickName + ResourceHelper.LoadLanFromKey("VideoView_StartSharing");
                    // The name is saved before the share text is added to it, so the stop branch
                    // can put it back.
                    beforeShareNick = videoVM.MiniPreviewInfo.NickName;
                    // For "zh-cn" the share text is appended after the name. For other languages
                    // the prefix text comes before the name.
                    if (SoftwareInfoModel.Instance.Language == "zh-cn")
                    {
                        videoVM.MiniPreviewInfo.NickName = beforeShareNick + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare");
                    }
                    else
                    {
                        videoVM.MiniPreviewInfo.NickName = ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1") + beforeShareNick;
                    }

                }
                else
                {
                    // The small preview's hide option follows whether its video is closed. A null
                    // MiniPreviewInfo gives false.
                    videoVM.HideSmallIsChecked = false;
                    if (videoVM.MiniPreviewInfo?.IsCloseVideo ?? false) videoVM.HideSmallIsChecked = true;
                    // Here the peer is in the large preview, and only ShareNickName is decorated,
                    // so NickName keeps the plain name.
                    videoVM.ShareScreenTip = videoVM.MaxPreviewInfo.NickName + ResourceHelper.LoadLanFromKey("VideoView_StartSharing");
                    beforeShareNick = videoVM.MaxPreviewInfo.NickName;
                    if (SoftwareInfoModel.Instance.Language == "zh-cn")
                    {
                        videoVM.MaxPreviewInfo.ShareNickName = beforeShareNick + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare");
                    }
                    else
                    {
                        videoVM.MaxPreviewInfo.ShareNickName = ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1") + beforeShareNick;
                    }
                }
                videoVM.IsFirstDrawing = true;
                // This status text uses the saved name, which P2PScreenChange reuses for the pause
                // and resume messages.
                videoVM.ShareScreenStateText = ResourceHelper.LoadLanFromKey("VideoView_WatchShare") + beforeShareNick + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare");
            }
            else
            {
                videoVM.HideSmallIsChecked = false;
                if (videoVM.MiniPreviewInfo?.IsCloseVideo ?? false) videoVM.HideSmallIsChecked = true;
                videoVM.LoadingVisibility = Visibility.Collapsed;
                videoVM.ShareScreenStateVisibility = Visibility.Collapsed;
                videoVM.MaxPreviewInfo.IsScreen = false;
                videoVM.ShareScreenTip = "";

                // The saved name is written back to the preview that shows the peer. A stop with
                // no earlier start writes an empty name, because beforeShareNick is then "".
                if (videoVM.MaxPreviewInfo.Number == UserInfoDPLService.GetCurrentInfoModel().Number)
                {
                    videoVM.MiniPreviewInfo.NickName = beforeShareNick;
                }
                else
                {
                    videoVM.MaxPreviewInfo.NickName = beforeShareNick;
                }
                // Clearing the saved name means a later P2PScreenChange builds its text without a
                // name until sharing starts again.
                beforeShareNick = "";
            }
        }

        /// <summary>
        /// Switches the share status text between watching and paused, using the name saved when
        /// the peer started sharing.
        /// </summary>
        private static void P2PScreenChange(VideoCallMessageEventArgs arg2)
        {
            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;

            bool isShare = Convert.ToBoolean(arg2.Content);
            if (isShare)
            {
                videoVM.ShareScreenStateText = ResourceHelper.LoadLanFromKey("VideoView_WatchShare") + beforeShareNick + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare");
            }
            else
            {
                videoVM.ShareScreenStateText = beforeShareNick + ResourceHelper.LoadLanFromKey("VideoView_ScreenSharePause");
            }
        }
        /// <summary>
        /// Tells the user that another device of theirs took or rejected the incoming call, then
        /// closes the incoming window.
        /// </summary>
        public static void CONF_IncomingAcceptByThirdEvent(string accept)
        {
            string content = "";
            if (accept == "1")
            {
                content = ResourceHelper.LoadLanFromKey("CallIncoming_OtherDiveceAnswer");
            }
            else
            {
                content = ResourceHelper.LoadLanFromKey("CallIncoming_OtherDiveceHangup");
            }
            // The helper thread waits inside Invoke while the modal dialog is open, so the caller
            // does not wait on the dialog and goes on to close IncomingView.
            Thread videoBusyThread = new Thread(() =>
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    NoticeView noticeView = new NoticeView(content);
                    noticeView.ShowDialog();
                }));
            });
            videoBusyThread.Start();

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WindowOprHelper.CloseWindow("IncomingView");
            }));
        }
    }
}
