/*
 * Reacts to basic user-info messages. A SelfInfo message stores the local user's profile. An
 * OtherInfo message stores the looked-up peer in P2PData and then either starts a direct P2P call
 * or, when ShareData marks a wireless share, walks the peer's share state to decide between
 * failing, joining a room as a screen-only conference member, starting a speed share, or starting
 * a P2P screen-share call. Results go out as WirelessShareEventArg, VideoCallMessageEventArgs or
 * BoolEventArg events. Most decisions read and write the singletons ShareData, P2PData, SelfData,
 * CommonData and XmppSendInfoHelper, so flags must be set before the helpers that read them run.
 */
using System;
using CallService.Common;
using CallService.DAL;
using CallService.EventArgs;
using CallService.MediaHelper;
using CallService.Model;
using CallService.ServiceHelper;
using Newtonsoft.Json;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.XmppEnum;
using XmppService.XmppHelper;

namespace CallService.Event
{
    /// <summary>
    /// Static-only handler; all state it works on lives in the shared singletons, not in this
    /// class.
    /// </summary>
    internal class UserInfoEvent
    {
        /// <summary>
        /// Attaches UserinfoMessage to BasicMessageEventArgs published through the aggregator; pair
        /// each call with UnRegist.
        /// </summary>
        public static void Regist()
        {
            EventAggregator<BasicMessageEventArgs>.Instance.Subscribe(UserinfoMessage);
        }

        /// <summary>
        /// Message types other than SelfInfo and OtherInfo are ignored. Content is turned into text
        /// with ToString, so it must be non-null for either handled type.
        /// </summary>
        internal static void UserinfoMessage(object arg1, BasicMessageEventArgs arg2)
        {
            switch (arg2.MessageType)
            {
                case BasicMessageEnum.SelfInfo:
                    // Replaces the whole local profile; later code in this class reads Number,
                    // Jid, NickName, AvatarID, Turn and Stun from this object.
                    SelfData.Instance.SelfInfo=JsonConvert.DeserializeObject<XmppService.Model.BaseUserinfoModel>(arg2.Content.ToString());
                    break;
                case BasicMessageEnum.OtherInfo:
                    // The literal reply notExits is reported as roomNotExists to the share side,
                    // or as a Hungup carrying the same text to the call side.
                    if (arg2.Content.ToString() == "notExits")
                    {
                        if (ShareData.Instance.IsWirelessShare)
                        {
                            EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = "roomNotExists"});
                        }
                        else
                        {
                            EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,
                                new VideoCallMessageEventArgs()
                                {
                                    MessageType = VideoCallMessageEnum.Hungup,
                                    Content = "notExits"
                                });
                        }
                    }
                    else
                    {
                        // Stored even in share mode: the share path below reads the peer's PST,
                        // version and jid from this object through P2PData, while shareinfo is a
                        // second, separate deserialization of the same text.
                        P2PData.Instance.P2PCallObject = JsonConvert.DeserializeObject<UserinfoModel>(arg2.Content.ToString());
                        if (!ShareData.Instance.IsWirelessShare) //表示P2P语音视频
                        {
                            HandleP2PCallStatusAndCreatePeerConnection();
                        }
                        else //表示搜索接口返回
                        {
                            var shareinfo=JsonConvert.DeserializeObject<UserinfoModel>(arg2.Content);
                            // Kept so WirelessShareEvent can fall back to its turn, stun and
                            // connectType when the share reply has no coturn block.
                            ShareData.Instance.ShareInfoModel = shareinfo;
                            // State -1 ends the share at once; -2 and every other value go on to
                            // the screen-model and room checks below.
                            if (shareinfo.state == "-1")
                            {
                                EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = "roomNotExists"});
                                ShareData.Instance.ClearShareData();
                            }
                            else if(shareinfo.state == "-2")
                            {
                                // A peer whose screenModel is second is reported as device_busy
                                // before anything else is tried; the same check repeats in the
                                // general branch.
                                if (shareinfo.CflagDetail?.screenModel == "second")
                                {
                                    EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = "device_busy"});
                                    ShareData.Instance.ClearShareData();
                                    return;
                                }
                                if (!string.IsNullOrEmpty(shareinfo.mzNum))
                                {
                                    // When only searching, the UI is told to begin selecting a
                                    // share and ShareData is left intact for that later step, so
                                    // no room is joined yet.
                                    if(ShareData.Instance.OnlySearchInfo)
                                    {
                                        EventAggregator<BoolEventArg>.Instance.Publish(null,new BoolEventArg(){Boolean = false},"BeginSelectShare");
                                        return;
                                    }
                                    // ScreenOnlyJoinRoom reads ShareNumber, so it has to be
                                    // assigned before the join; both conference flags are switched
                                    // on first as well.
                                    EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "SpeedToNormal");
                                    XmppSendInfoHelper.Instance.IsConference = true;
                                    CommonData.Instance.IsConference = true;
                                    ShareData.Instance.ShareNumber = shareinfo.mzNum;
                                    ScreenOnlyJoinRoom();
                                }
                                else
                                {
                                    // A -2 state with no mzNum gives a plain failure with no
                                    // Reason.
                                    EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false});
                                    ShareData.Instance.ClearShareData();
                                }
                                
                            }
                            else
                            {
                                if (shareinfo.CflagDetail?.screenModel == "second")
                                {
                                    EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = "device_busy"});
                                    ShareData.Instance.ClearShareData();
                                    return;
                                }
                                // When moreInfo is null nothing is published and the share data is
                                // kept.
                                var moreInfo=shareinfo.moreInfo;
                                if (moreInfo != null)
                                {
                                    // Only shareScreen 1 continues; 0 and any other value give a
                                    // plain failure and clear the share data.
                                    if (moreInfo.shareScreen == "1")
                                    {
                                        // Direct P2P is taken only when the peer allows it and has
                                        // no room yet; with an empty mzNum this branch does
                                        // nothing at all.
                                        if (moreInfo.canP2P == "1"&&string.IsNullOrEmpty(moreInfo.roomID))
                                        {
                                            if (!string.IsNullOrEmpty(shareinfo.mzNum))
                                            {
                                                // A main-screen peer is joined as a conference with
                                                // its own number as the room, and an invite to its
                                                // main screen is queued in TaskManager under that
                                                // number.
                                                if (shareinfo.CflagDetail?.screenModel == "main")
                                                {
                                                    ShareData.Instance.IsSpeedShare = false;
                                                    EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "SpeedToNormal");
                                                    XmppSendInfoHelper.Instance.IsConference = true;
                                                    CommonData.Instance.IsConference = true;
                                                    ShareData.Instance.ShareNumber = shareinfo.mzNum;
                                                    ScreenOnlyJoinRoom();
                                                    TaskManager.Instance.AddTask(shareinfo.mzNum,()=>ConferenceService.InviteMainScreen(shareinfo.mzNum));
                                                    return;
                                                }
                                                if (ShareData.Instance.OnlySearchInfo)
                                                {
                                                    EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = false }, "BeginSelectShare");
                                                    return;
                                                }
                                                // Speed share hands the window handle, screen name,
                                                // sink, audio choice, local number and jid to the
                                                // interop wrapper instead of building a peer
                                                // connection here.
                                                if (ShareData.Instance.IsSpeedShare)
                                                {
                                                    var shareData=ShareData.Instance;
                                                    // The window handle is widened through ToInt64 and
                                                    // cast to ulong to fit WindowId.
                                                    var registParam=new StartScreenShareRequest()
                                                    {
                                                        WindowId = (ulong)shareData.ShareHwnd.ToInt64(),
                                                        ScreenName = shareData.ScreenName,
                                                        Sink = shareData.SpeedSink,
                                                        AudioEnable = shareData.IsCollectPCSound,
                                                        IxvoVoNum = SelfData.Instance.SelfInfo.Number,
                                                        OwnJid = SelfData.Instance.SelfInfo.Jid
                                                    };
                                                    VShareInteropWrapper.StartScreenShare(registParam);
                                                    return;
                                                }
                                                var callee = P2PData.Instance.P2PCallObject;
                                                // Math.Abs(...) == 1 matches the same -1 and 1
                                                // results that
                                                // HandleP2PCallStatusAndCreatePeerConnection treats
                                                // as a version mismatch; a callee that is not online
                                                // or mismatched is reported by
                                                // HandleWirelessShareStatus and the share data
                                                // cleared.
                                                if (callee.PST != UserinfoModel.PstEnum.online || Math.Abs(XmppHelper.XmppIsSupportCall(callee.xmpp_ver ?? callee.ver)) == 1)
                                                {
                                                    HandleWirelessShareStatus();
                                                    ShareData.Instance.ClearShareData();
                                                    return;
                                                }
                                                // These flags must be set before
                                                // HandleP2PCallStatusAndCreatePeerConnection:
                                                // IsVideoCallShare makes CreatePeerConnectionByP2P
                                                // capture the shared window instead of the camera,
                                                // and IsCall makes VideoCallEvent apply incoming ICE
                                                // candidates directly instead of buffering them.
                                                XmppSendInfoHelper.Instance.IsConference = false;
                                                P2PData.Instance.IsCall = true;
                                                CommonData.Instance.IsConference = false;
                                                ShareData.Instance.IsVideoCallShare = true;
                                                ShareData.Instance.ShareNumber = shareinfo.mzNum;
                                                HandleP2PCallStatusAndCreatePeerConnection();
                                                // Success is published without waiting for the peer
                                                // connection's outcome; Type 0 with IsP2P marks this
                                                // path, while WirelessShareEvent publishes Type 1
                                                // for the room path.
                                                EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = true,IsP2P = true,Number = shareinfo.mzNum,Name = shareinfo.nickName,Type = "0"});
                                            }
                                        }
                                        else
                                        {
                                            // With P2P not allowed and no room, the peer's
                                            // presence decides the failure reason.
                                            if (string.IsNullOrEmpty(moreInfo.roomID))
                                            {
                                                HandleWirelessShareStatus();
                                                ShareData.Instance.ClearShareData();
                                            }
                                            else
                                            {
                                                ShareData.Instance.IsSpeedShare = false;
                                                // A roomID containing | is joined by queuing an
                                                // act_share_screen_srs_join XMPP message instead of
                                                // calling ScreenOnlyJoinRoom; the part before the
                                                // first | becomes ShareNumber, so a roomID of 123|x
                                                // gives 123.
                                                if (moreInfo.roomID.Contains("|"))
                                                {
                                                    // Unlike the other join paths, this one publishes
                                                    // SpeedToNormal with false.
                                                    EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = false }, "SpeedToNormal");
                                                    if (ShareData.Instance.OnlySearchInfo)
                                                    {
                                                        EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = false }, "BeginSelectShare");
                                                        return;
                                                    }
                                                    XmppSendInfoHelper.Instance.IsConference = true;
                                                    ShareData.Instance.ShareNumber = moreInfo.roomID.Split('|')[0];
                                                    XmppSendInfoHelper.Instance.AddMessage(new System.Collections.Generic.List<string>{"act_share_screen_srs_join",ShareData.Instance.ShareNumber,ShareData.Instance.ShareNickName});
                                                    CommonData.Instance.IsConference = true;
                                                }
                                                else
                                                {
                                                    // A P2P-capable main-screen peer that already sits
                                                    // in a plain room gives a plain failure.
                                                    if (moreInfo.canP2P == "1"&&shareinfo.CflagDetail?.screenModel == "main")
                                                    {
                                                        EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false});
                                                        ShareData.Instance.ClearShareData();
                                                        return;
                                                    }
                                                    // A room id differing from the peer's own number is
                                                    // accepted only for jids ending in STB, TV or TVX,
                                                    // which fall through to joining roomID; any other
                                                    // mismatch is reported as roomNotExists.
                                                    if (moreInfo.roomID != shareinfo.mzNum)
                                                    {
                                                        if (shareinfo.jid.EndsWith("STB")||shareinfo.jid.EndsWith("TV")||shareinfo.jid.EndsWith("TVX"))
                                                        {

                                                        }
                                                        else
                                                        {
                                                            EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = "roomNotExists"});
                                                            ShareData.Instance.ClearShareData();
                                                            return;
                                                        }
                                                    }
                                                    EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "SpeedToNormal");
                                                    XmppSendInfoHelper.Instance.IsConference = true;
                                                    CommonData.Instance.IsConference = true;
                                                    ShareData.Instance.ShareNumber = moreInfo.roomID;
                                                    ScreenOnlyJoinRoom();
                                                    
                                                }
                                                
                                            }
                                            
                                        }
                                    }
                                    else if(moreInfo.shareScreen == "0")
                                    {
                                        EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false});
                                        ShareData.Instance.ClearShareData();
                                    }
                                    else
                                    {
                                        EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false});
                                        ShareData.Instance.ClearShareData();
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Joins the room named by ShareData.ShareNumber with the local nickname and avatar and a
        /// fixed flag set; every caller assigns ShareNumber first.
        /// </summary>
        public static void ScreenOnlyJoinRoom()
        {
            ConferenceService.JoinRoom(ShareData.Instance.ShareNumber, "",SelfData.Instance.SelfInfo.NickName, SelfData.Instance.SelfInfo.AvatarID, true, true, false, false,true,true);
        }
        /// <summary>
        /// Builds the outgoing P2P peer connection from the peer's turn, stun and connectType and
        /// ends by creating the offer; IsCreateing is true while this runs and is cleared only on
        /// the path where a peer id above zero came back.
        /// </summary>
        public static void CreatePeerConnectionByP2P()
        {
            P2PData.Instance.IsCreateing = true;
            // turn must hold at least three comma-separated fields, since turnSp[1] and turnSp[2]
            // are read unconditionally; for a,b,c the local Turn becomes a, and b and c are passed
            // on as the two values after stun. With any count other than three the previous local
            // Turn is kept.
            var turnSp = P2PData.Instance.P2PCallObject.turn.Split(',');
            int connectType=0;
            if (turnSp.Length == 3)
            {
                SelfData.Instance.SelfInfo.Turn = turnSp[0];
            }
            // An empty peer stun keeps the local one.
            if(!string.IsNullOrEmpty(P2PData.Instance.P2PCallObject.stun)) SelfData.Instance.SelfInfo.Stun = P2PData.Instance.P2PCallObject.stun;
            // An empty connectType stays 0; any other value must be a decimal integer or
            // Convert.ToInt32 throws.
            if (!string.IsNullOrEmpty(P2PData.Instance.P2PCallObject.connectType))
                connectType = Convert.ToInt32(P2PData.Instance.P2PCallObject.connectType);
            // The string key joins local and peer numbers with a comma, for example 1001,2002; the
            // last argument switches share mode on the native side.
            int peerid = ConversationHelper.Media_CreatePeerConnection(SelfData.Instance.SelfInfo.Turn, SelfData.Instance.SelfInfo.Stun, turnSp[1],turnSp[2], connectType,SelfData.Instance.SelfInfo.Number+","+P2PData.Instance.P2PCallObject.mzNum,false,ShareData.Instance.IsVideoCallShare);
            if (peerid > 0)
            {
                // Stored first because the callback registration and each later media call address
                // the connection by this id.
                P2PData.Instance.PeerConntationId = peerid;
                MediaCallBackHelper.RegistMediaCallBack(P2PData.Instance.PeerConntationId,false);
                // Camera mode: camera capture is set from P2pCollectCameraData, its size and frame
                // rate are logged, and echo cancellation is applied.
                if (!ShareData.Instance.IsVideoCallShare)
                {
                    DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId,0,IntPtr.Zero,null);
                    ConversationParamHelper.Media_SetCameraCaptureParam(P2PData.Instance.PeerConntationId, ConferenceData.Instance.P2pCollectCameraData.videoSizeWidth, ConferenceData.Instance.P2pCollectCameraData.videoSizeHeight, ConferenceData.Instance.P2pCollectCameraData.frame,false);
                    XmppService.LogsHelper.WriteLog("11 Start P2P Set Collect Camera Capture:"+ConferenceData.Instance.P2pCollectCameraData.videoSizeWidth.ToString() + "*" + ConferenceData.Instance.P2pCollectCameraData.videoSizeHeight.ToString() +
                                        "*" + ConferenceData.Instance.P2pCollectCameraData.frame.ToString());
                    DeviceService.SetAudioAec();
                }
                else
                {
                    // Share mode captures ShareData.ShareHwnd, narrows to a screen when ScreenName
                    // is set, and favours smoothness.
                    DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId,255,ShareData.Instance.ShareHwnd,null);
                    if (!string.IsNullOrEmpty(ShareData.Instance.ScreenName))
                    {
                        ShareScreenHelper.Media_SetScreenSourceId(P2PData.Instance.PeerConntationId,ShareData.Instance.ScreenName);
                    }
                    ConferenceService.SetVideoSmoothnessFirst(P2PData.Instance.PeerConntationId);
                    ShareScreenService.SetShareViewIntPtr(IntPtr.Zero, true);
                }
                // add track
                ConversationHelper.Media_AddTracks(P2PData.Instance.PeerConntationId,0,0);
                if (!ShareData.Instance.IsVideoCallShare)
                {

                }
                else
                {
                    // In share mode local audio is sent only when PC sound collection is on, and
                    // the speaker is always muted.
                    if(!ShareData.Instance.IsCollectPCSound)DeviceHelper.Media_SetAudioEnable(P2PData.Instance.PeerConntationId,false);
                    DeviceHelper.Media_SetSpeakerEnable(P2PData.Instance.PeerConntationId,false);
                }
                // create data channel
                ConversationHelper.Media_AddDataChannel(P2PData.Instance.PeerConntationId);
                //create p2p call
                var success=ConversationHelper.Media_CreateOffer(P2PData.Instance.PeerConntationId,true,true);
                P2PData.Instance.IsCreateing = false;
            }
            else
            {
                
            }
        }

        /// <summary>
        /// Acts on the peer's presence in P2PData.P2PCallObject: only an online peer on a supported
        /// version whose screenModel is not second gets a peer connection; every other case ends
        /// with a VideoCallMessageEventArgs for the UI.
        /// </summary>
        public static void HandleP2PCallStatusAndCreatePeerConnection()
        {
            if (P2PData.Instance.P2PCallObject.PST == UserinfoModel.PstEnum.online)
            {
                // xmpp_ver wins when non-null and ver is the fallback; an XmppIsSupportCall result
                // of -1 is published as Up, 1 as Down, and any other result counts as supported.
                var version =P2PData.Instance.P2PCallObject.xmpp_ver??P2PData.Instance.P2PCallObject.ver;
                int diffResult=XmppHelper.XmppIsSupportCall(version);
                if (diffResult==-1||diffResult==1)
                {
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.DiffVersion,Content = diffResult==-1?"Up":"Down"});
                }
                else if (P2PData.Instance.P2PCallObject.CflagDetail?.screenModel == "second")
                {
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.Hungup,Content = "device_busy"});
                }
                else
                {
                    CreatePeerConnectionByP2P();
                }
            }
            else
            {
                switch (P2PData.Instance.P2PCallObject.PST)
                {
                    case UserinfoModel.PstEnum.online:
                        break;
                    case UserinfoModel.PstEnum.offline:
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.Hungup,Content = "offline"});
                        break;
                    case UserinfoModel.PstEnum.call:
                        string tips = "busy";
                        if (P2PData.Instance.P2PCallObject.jid.EndsWith("STB") || 
                            P2PData.Instance.P2PCallObject.jid.EndsWith("TV") || 
                            P2PData.Instance.P2PCallObject.jid.EndsWith("TVX")) 
                        {
                            // 对端设备支持多Client
                            tips = "device_busy";
                        }
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.Hungup,Content = tips});
                        break;
                    case UserinfoModel.PstEnum.upgrade:
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.Hungup,Content = "upgrade"});
                        break;
                    // Presence values without their own case are reported as busy.
                    default:
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,new VideoCallMessageEventArgs(){MessageType = VideoCallMessageEnum.Hungup,Content = "busy"});
                        break;
                }
                
            }
        }

        /// <summary>
        /// Share-side counterpart of the presence check that only publishes a failed
        /// WirelessShareEventArg. An online peer with a version mismatch gets version_mismatch with
        /// Up or Down and its share data cleared here; an online peer on a supported version gets a
        /// failure with no reason.
        /// </summary>
        public static void HandleWirelessShareStatus()
        {
            if (P2PData.Instance.P2PCallObject.PST == UserinfoModel.PstEnum.online)
            {
                var version = P2PData.Instance.P2PCallObject.xmpp_ver ?? P2PData.Instance.P2PCallObject.ver;
                int diffResult = XmppHelper.XmppIsSupportCall(version);
                if (diffResult==-1||diffResult==1)
                {
                    EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,IsP2P = true,Reason = "version_mismatch",DiffVersion = diffResult==-1?"Up":"Down"});
                    ShareData.Instance.ClearShareData();
                }
                else
                    EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false});
            }
            else
            {
                // The reason is the enum member's name, so offline becomes offline; call becomes
                // device_busy for jids ending in STB, TV or TVX. Callers clear the share data
                // afterwards.
                var reason = P2PData.Instance.P2PCallObject.PST.ToString();
                var userInfo = P2PData.Instance.P2PCallObject;
                if (reason == "call")
                {
                    if (userInfo.jid.EndsWith("STB") || userInfo.jid.EndsWith("TV") || userInfo.jid.EndsWith("TVX")) 
                    {
                        reason = "device_busy";
                    }
                }
                EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,Reason = reason});
            }
        }
        
        /// <summary>
        /// Detaches the handler added by Regist.
        /// </summary>
        public static void UnRegist()
        {
            EventAggregator<BasicMessageEventArgs>.Instance.Unsubscribe(UserinfoMessage);
        }

        private static bool CompareVersion(string selfVersion,string otherVersion)
        {
            var selfVersionValue = selfVersion.Split('#')[1];
            var otherVersionValue = otherVersion.Split('#')[1];
            return selfVersionValue == otherVersionValue;
        }
    }
}
