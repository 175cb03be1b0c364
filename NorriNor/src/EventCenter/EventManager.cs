/*
 * Wires handlers to the typed EventAggregator singletons and routes each event to the matching
 * handler class in this namespace. ListenEvent performs all the subscriptions. Most handlers only
 * forward their arguments to a static method elsewhere. IceDisconnect holds the real logic:
 * depending on which call windows are open, whose connection dropped, the disconnect type and the
 * attempt count, it shows tips, switches local devices off or closes windows with a notice. Window
 * checks go through WindowOprHelper, and UI work runs through synchronous Dispatcher.Invoke calls.
 */
using CallService;
using CallService.Enum;
using CallService.EventArgs;
using System.Collections.Generic;
using System.Linq;
using XmppService;
using XmppService.EventAggregator;
using XmppService.EventArgs;

namespace NorriNor.EventCenter
{
    /// <summary>
    /// Static-only class with no fields; every handler takes the sender and the typed argument the
    /// aggregator delivers.
    /// </summary>
    public class EventManager
    {
        /// <summary>
        /// 事件侦听
        /// </summary>
        public static void ListenEvent()
        {
            // Registers every handler below with the EventAggregator instance for its argument
            // type. The second Subscribe argument is passed as null throughout.
            EventAggregator<LoginStateChangedEventArg>.Instance.Subscribe(LoginState, null);//订阅监听
            EventAggregator<OptionalMessageEventArg>.Instance.Subscribe(Optional, null);//订阅可选消息监听   
            EventAggregator<BasicMessageEventArgs>.Instance.Subscribe(Basic, null);//订阅基础消息监听  
            EventAggregator<VideoCallMessageEventArgs>.Instance.Subscribe(VideoCall, null);//订阅音视频消息监听 
            EventAggregator<ConferenceMessageEventArg>.Instance.Subscribe(Conference, null);//订阅会议消息监听

            // Conference messages are subscribed twice: once to the plain handler, and once
            // through SubscribeAsyncWaitResult to ConferenceAsync, which returns a Task<bool>.
            EventAggregator<ConferenceMessageEventArg>.Instance.SubscribeAsyncWaitResult(ConferenceAsync, null);//订阅会议消息异步等待处理

            EventAggregator<DeviceChangedEventArg>.Instance.Subscribe(DeviceChanged, null); //订阅设备变更事件
            EventAggregator<WirelessShareEventArg>.Instance.Subscribe(WirelessShare_Event, null);//订阅共享监听
            EventAggregator<CallStatsEventArg>.Instance.Subscribe(CallStats_Event, null);//订阅数据监听
            EventAggregator<IceDisconnectEventArg>.Instance.Subscribe(IceDisconnect, null);//订阅IceDisconnect监听
            EventAggregator<CameraErrEventArg>.Instance.Subscribe(CameraErr, null);//订阅CameraErr监听
            EventAggregator<SelfInfoChangeEventArg>.Instance.Subscribe(SelfInfoChange, null);//自身个人信息修改监听
            EventAggregator<PasswordChangedEventArg>.Instance.Subscribe(PasswordChange, null);//密码修改监听
            // Tips that IceDisconnect publishes below come back in through this subscription to
            // VideoViewTipShow.
            EventAggregator<VideoViewEventArg>.Instance.Subscribe(VideoViewTipShow, null);

        }
        /// <summary>
        /// VideoView 提醒信息显示
        /// </summary>
        private static void VideoViewTipShow(object arg1, VideoViewEventArg arg)
        {
            // TipText carries the strings published in IceDisconnect, such as
            // "VideoView_PushFalse".
            ViewModels.Services.VideoViewModelService.TipShow(arg.TipText);
        }


        /// <summary>
        /// 密码修改事件
        /// </summary>
        private static void PasswordChange(object arg1, PasswordChangedEventArg arg2)
        {
            PasswordChangeEvent.PassWordChange(arg1, arg2);
        }
        /// <summary>
        /// 自身信息变更
        /// </summary>
        private static void SelfInfoChange(object arg1, SelfInfoChangeEventArg arg2)
        {
            SelfInfoMessageEvent.UpDateSelfInfo(arg1, arg2);
        }

        /// <summary>
        /// CameraErr 事件
        /// </summary>
        private static void CameraErr(object arg1, CameraErrEventArg arg2)
        {
            CameraErrEvent.CameraErr(arg1, arg2);
        }

        /// <summary>
        /// Ice连接中断
        /// </summary>
        private static void IceDisconnect(object arg1, IceDisconnectEventArg arg2)
        {
            try
            {
                // Every disconnect is logged with its peer, type and attempt count before any
                // branch runs. The whole body sits inside try, so any exception, including one
                // rethrown from a Dispatcher.Invoke callback, is only logged.
                MToolkit.Log.LogHelper.LogInfo($"IceDisconnect PeerNumber:{arg2.PeerNumber} IceDisconnectType:{arg2.IceDisconnectType.ToString()} Attempts:" + arg2.ReconnectionAttempts.ToString());
                #region 异常断开

                // A failed connection while CallingView is open closes that window and shows a
                // notice. The return skips both the VideoView and the WirelessShareView handling.
                if (Helpers.WindowOprHelper.IsExist("CallingView") &&
                    arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.ConnectFailed)
                {
                    // Invoke rather than BeginInvoke, so the window is closed and the notice shown
                    // before the handler returns.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        Helpers.WindowOprHelper.CloseWindow("CallingView");
                        var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForP2P"), 8);
                        noticeView.Topmost = true;
                        noticeView.Show();
                    });
                    return;
                }



                if (Helpers.WindowOprHelper.IsExist("VideoView"))
            {
                //RTC服务器端断开连接了
                if (arg2.PeerNumber == Services.UserInfoDPLService.GetCurrentInfoModel().Number) //通话
                {
                    // The peer equals the user's own number, so the local call connection is the
                    // one affected. Conference and two-party calls then follow separate rules.
                    if (ViewModels.ViewModelLocator.GetInstance().VideoVM.IsConference) //Conference:多方通话（会议）                                                                                
                    {
                        // In a conference, an internal reconnect only shows the
                        // VideoView_PushFalse tip, and only on attempts 2 and 3; other counts are
                        // ignored.
                        if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.ReconnectInternal)//内部
                        {
                            if (arg2.ReconnectionAttempts == 2 || arg2.ReconnectionAttempts == 3)
                            {
                                EventAggregator<VideoViewEventArg>.Instance.Publish(null, new VideoViewEventArg() { TipText = "VideoView_PushFalse" }, null);
                            }

                        }
                        else if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.StopReconnect)//内部重连失败
                        {
                            // Once reconnecting has stopped, the microphone and camera flags are
                            // turned off on the UI thread. Each device still open on the local
                            // tile MemberShowInfo[0] is closed in the call service and announced
                            // with its own tip, so a device already closed produces no tip.
                            // UpdataCurrentMode runs last.
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                var vmodel = ViewModels.ViewModelLocator.GetInstance().VideoVM;
                                vmodel.IsOpenAudioMicrophone = false;
                                vmodel.IsOpenVideoDevice = false;
                                vmodel.IsStopReconnect = true;
                                if (!vmodel.MemberShowInfo[0].IsCloseMic)
                                {
                                    vmodel.MemberShowInfo[0].IsCloseMic = true;
                                    CallService.DeviceService.SetMicrophoneEnable(false);
                                    EventAggregator<VideoViewEventArg>.Instance.Publish(null, new VideoViewEventArg() { TipText = "VideoView_DownThenCloseMic" }, null);
                                }
                                if (!vmodel.MemberShowInfo[0].IsCloseVideo)
                                {
                                    vmodel.MemberShowInfo[0].IsCloseVideo = true;
                                    CallService.DeviceService.SetCameraEnable(false);
                                    EventAggregator<VideoViewEventArg>.Instance.Publish(null, new VideoViewEventArg() { TipText = "VideoView_DownThenCloseVideo" }, null);
                                }
                                vmodel.UpdataCurrentMode();
                            });
                        }
                        else if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.XmppFailed)//聊天服务器主动踢出 不在重连聊天服务器 退出界面 （arg.ReconnectionAttempts= 15---》3）
                        {
                            // Attempt 15 only shows a tip. Attempt 30 clears
                            // RequireCloseConfirmation, closes VideoView and shows the leave-room
                            // notice. Any other count does nothing.
                            if (arg2.ReconnectionAttempts == 15)
                            {
                                EventAggregator<VideoViewEventArg>.Instance.Publish(null, new VideoViewEventArg() { TipText = "VideoView_XmppFalse" }, null);

                            }
                            else if (arg2.ReconnectionAttempts == 30)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    ViewModels.ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                    Helpers.WindowOprHelper.CloseWindow("VideoView");
                                    var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_DownThenLeaveRoom"), 15);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                           
                        }
                        else if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.ConnectFailed)
                        {
                            // ConnectFailed in a conference closes VideoView straight away, with
                            // the same leave-room notice as attempt 30.
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                ViewModels.ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                Helpers.WindowOprHelper.CloseWindow("VideoView");
                                var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_DownThenLeaveRoom"), 15);
                                noticeView.Topmost = true;
                                noticeView.Show();
                            });
                        }

                    }
                    else
                    {
                        // In a two-party call, XmppFailed follows the same 15/30 rule but uses the
                        // P2P no-network message. Every other disconnect type closes VideoView at
                        // once.
                        if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.XmppFailed)//聊天服务器主动踢出 不在重连聊天服务器 退出界面 （arg.ReconnectionAttempts= 15---》3）
                        {
                            if (arg2.ReconnectionAttempts == 15)
                            {
                                EventAggregator<VideoViewEventArg>.Instance.Publish(null, new VideoViewEventArg() { TipText = "VideoView_XmppFalse" }, null);
                               
                            }
                            else if (arg2.ReconnectionAttempts == 30)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    ViewModels.ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                    Helpers.WindowOprHelper.CloseWindow("VideoView");
                                    var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForP2P"), 15);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                        }
                        else
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                ViewModels.ViewModelLocator.GetInstance().VideoVM.RequireCloseConfirmation = false;
                                Helpers.WindowOprHelper.CloseWindow("VideoView");

                                var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForP2P"), 8);
                                noticeView.Topmost = true;
                                noticeView.Show();
                            });
                        }
                    }                  
                }
                else if (arg2.PeerNumber == "109" + Services.UserInfoDPLService.GetCurrentInfoModel().Number) //共享
                {
                    // This branch runs when the peer is the own number prefixed with "109". It
                    // closes ShareView only when that window is open; otherwise the event is just
                    // logged.
                    if (Helpers.WindowOprHelper.IsExist("ShareView"))
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            Helpers.WindowOprHelper.CloseWindow("ShareView");
                            string message = Helpers.ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForShareScreen");
                            var noticeView = new Controls.Base.NoticeView(message, 8);
                            noticeView.Topmost = true;
                            noticeView.Show();
                        });
                    }
                    else
                        MToolkit.Log.LogHelper.LogInfo("IceDisconnect But not have ShareView Page");
                }
                else //某用户断开
                {
                    // Any other peer value may name several peers separated by commas; a single
                    // peer becomes a one-item list.
                    List<string> peers = new List<string>();
                    if (arg2.PeerNumber.Contains(","))
                        peers = arg2.PeerNumber.Split(',').ToList();
                    else
                        peers.Add(arg2.PeerNumber);

                    var vmodel = ViewModels.ViewModelLocator.GetInstance().VideoVM;
                    // Prefixes are tested longest first, because "v109…" and "a109…" also start
                    // with "v" and "a". For example, "v1098001" matches the first branch and looks
                    // up member "8001", while "v8001" reaches the third branch and also looks up
                    // "8001".
                    foreach (var peer in peers)
                    {
                        //显示类型
                        if (peer.StartsWith("v109")) //视频共享流
                        {
                            // SingleOrDefault yields null when no member has that number, and then
                            // nothing is shown. It throws if several members match, and the outer
                            // catch logs that.
                            var member = vmodel.MemberShowInfo.SingleOrDefault(m => m.Number == peer.Replace("v109", ""));
                            if (member != null)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    // The notice text is the member's nickname followed by the
                                    // localized stream-failure text; the stream branches below
                                    // differ only in that text.
                                    string message = member.NickName + Helpers.ResourceHelper.LoadLanFromKey("VideoView_ScreenStreamFailed");
                                    var noticeView = new Controls.Base.NoticeView(message, 8);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                        }
                        else if (peer.StartsWith("a109")) //音频共享流
                        {
                            var member = vmodel.MemberShowInfo.SingleOrDefault(m => m.Number == peer.Replace("a109", ""));
                            if (member != null)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    string message = member.NickName + Helpers.ResourceHelper.LoadLanFromKey("VideoView_ScreenAudioStreamFailed");
                                    var noticeView = new Controls.Base.NoticeView(message, 8);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                        }
                        else if (peer.StartsWith("v"))//视频流
                        {
                            var member = vmodel.MemberShowInfo.SingleOrDefault(m => m.Number == peer.Replace("v", ""));
                            if (member != null)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    string message = member.NickName + Helpers.ResourceHelper.LoadLanFromKey("VideoView_VideoStreamFailed");
                                    var noticeView = new Controls.Base.NoticeView(message, 8);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                        }
                        else if (peer.StartsWith("a"))//音频流
                        {
                            var member = vmodel.MemberShowInfo.SingleOrDefault(m => m.Number == peer.Replace("a", ""));
                            if (member != null)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    string message = member.NickName + Helpers.ResourceHelper.LoadLanFromKey("VideoView_AudioStreamFailed");
                                    var noticeView = new Controls.Base.NoticeView(message, 8);
                                    noticeView.Topmost = true;
                                    noticeView.Show();
                                });
                            }
                        }
                        else
                            MToolkit.Log.LogHelper.LogInfo("IceDisconnect But the peerNumber is invalid");
                    }
                }
            }

            // This block runs after the VideoView handling unless the CallingView branch returned,
            // so both windows can react to one event. An XmppFailed disconnect at attempt 15
            // leaves WirelessShareView open; any other disconnect closes it with the share-screen
            // notice.
            if (Helpers.WindowOprHelper.IsExist("WirelessShareView"))
            {
                if (arg2.IceDisconnectType == IceDisconnectEventArg.DisconnectType.XmppFailed)//聊天服务器主动踢出 不在重连聊天服务器 退出界面 （arg.ReconnectionAttempts= 15---》3）
                {
                    if (arg2.ReconnectionAttempts == 15)
                    {
                        return;
                    }
                }
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    Helpers.WindowOprHelper.CloseWindow("WirelessShareView");

                    var noticeView = new Controls.Base.NoticeView(Helpers.ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForShareScreen"), 8);
                    noticeView.Topmost = true;
                    noticeView.Show();
                });
            }

            #endregion
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failing disconnect handler never
                // propagates back to the publisher.
                MToolkit.Log.LogHelper.LogError(ex);
            }
        }


        /// <summary>
        /// 数据变更事件
        /// </summary>
        private static void CallStats_Event(object arg1, CallStatsEventArg arg2)
        {
            // Call statistics are passed on without the sender argument.
            CallStatsEvents.UpdataCallStats(arg2);
        }

        /// <summary>
        /// 分享屏幕事件
        /// </summary>
        /// <param name="arg1">状态参数</param>
        /// <param name="arg2">分享实体</param>
        private static void WirelessShare_Event(object arg1, WirelessShareEventArg arg2)
        {
            // A successful share is applied through ShareScreenResultEvent and then saved as a
            // call record tagged "Wireless". The record takes the name, number and type from the
            // event and the configured system URL from SoftwareInfoModel.
            if (arg2.Result)
            {
                ShareScreenResultEvent.ShareScreen(arg2);

                Services.CallRecordDPLService.SaveCallRecord("Wireless", arg2.Name, arg2.Number,
                Models.SoftwareInfoModel.Instance.GetSysConfigUrl, arg2.Type);
            }
            else
            {
                //分享窗口 如果在呼叫中关闭就关闭 ，当通过手机或其他方式通知关闭 当你有分享窗口时应该无条件关闭
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    // At most one share window is closed, with ShareView checked first. The error
                    // is reported after the UI callback has finished, using Reason, DiffVersion
                    // and IsP2P.
                    if (Helpers.WindowOprHelper.IsExist("ShareView"))
                        Helpers.WindowOprHelper.CloseWindow("ShareView");
                    else if (Helpers.WindowOprHelper.IsExist("WirelessShareView"))
                        Helpers.WindowOprHelper.CloseWindow("WirelessShareView");
                });
                ShareScreenResultEvent.ShareScreenError(arg2.Reason, arg2.DiffVersion, arg2.IsP2P);
            }
        }

        /// <summary>
        /// 设备变更事件
        /// </summary>
        private static void DeviceChanged(object arg1, CallService.EventArgs.DeviceChangedEventArg arg2)
        {
           // Device changes are handled entirely by DeviceChangedEvent.UpdateDeviceInfo, which
           // queues its view updates on the dispatcher and returns at once.
           DeviceChangedEvent.UpdateDeviceInfo(arg1, arg2);
        }

        #region IM

        /// <summary>
        /// 会议事件
        /// </summary>
        private static void Conference(object arg1, ConferenceMessageEventArg arg2)
        {
            ConfMessageEvent.RecvConfMessage(arg1, arg2);            
        }


        /// <summary>
        /// 会议事件异步等待
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> ConferenceAsync(object arg1, ConferenceMessageEventArg arg2)
        {
            // Awaits the conference handler and passes its bool result back unchanged.
            return await ConfMessageEvent.RecvConfMessageAsync(arg1, arg2);
        }


        /// <summary>
        /// 点对点事件
        /// </summary>
        private static void VideoCall(object arg1, VideoCallMessageEventArgs arg2)
        {
            // Forwards point-to-point call messages with both arguments unchanged; the basic,
            // login and optional handlers below follow the same forwarding pattern.
            P2PMessageEvent.Recv_P2PMessage(arg1, arg2);          
        }     

        /// <summary>
        /// 基础信息事件
        /// </summary>
        private static void Basic(object arg1, BasicMessageEventArgs arg2)
        {
            BasicMessageEvent.Base_GetUserInfo(arg1, arg2);           
        }

        /// <summary>
        /// 登录事件
        /// </summary>
        private static void LoginState(object arg1, LoginStateChangedEventArg arg2)
        {
            LoginStateEvent.LoginStateChange(arg1, arg2);        
        }

        /// <summary>
        /// 可选事件
        /// </summary>
        private static void Optional(object arg1, OptionalMessageEventArg arg2)
        {
            OptionalMessageEvent.OptionalInfo(arg1, arg2);
        }
        #endregion
    }
}
