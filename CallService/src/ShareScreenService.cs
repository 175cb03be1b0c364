using System;
using System.Collections.Generic;
using System.Linq;
using CallService.DAL;
using CallService.Event;
using CallService.MediaHelper;
using CallService.ServiceHelper;
using Newtonsoft.Json;
using XmppService;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.XmppEnum;

namespace CallService
{
    /// <summary>
    /// Screen sharing: inside a P2P call (the call's video source becomes the screen), in a
    /// conference, and as a wireless share to another device.
    /// </summary>
    public class ShareScreenService
    {
        /// <summary>
        /// A share in a meeting goes up as a member of its own, on a connection keyed "109" + the
        /// user's number; a wireless share into a room is the user's own connection there.
        /// </summary>
        private static bool IsMeetingShare => CommonData.Instance.IsConference && !ConferenceData.Instance.IsConfSelfWirelessShare;

        private static int ShareConnectionId()
        {
            if (!CommonData.Instance.IsConference)
                return P2PData.Instance.PeerConntationId;
            string number = (IsMeetingShare ? "109" : "") + SelfData.Instance.SelfInfo?.Number;
            var share = ConferenceData.Instance.PeerConnectionInfoList.FirstOrDefault(x => x.PeerNumber == number);
            return share?.PeerConnectionId ?? 0;
        }

        /// <summary>
        /// Shares a window (or, with IntPtr.Zero, the screen named screenName): in a call in place
        /// of the camera; in a meeting the room is asked first (act_winst_join), and its answer
        /// (ShareScreenResult) creates the share's own connection and starts the share.
        /// </summary>
        public static bool NewShare(IntPtr hwnd, bool isCollectPcSound, bool isVideoFirst, string screenName)
        {
            DeviceService.ScreenSetMicrophoneEnable(isCollectPcSound);
            if (IsMeetingShare && ShareConnectionId() == 0)
            {
                ShareData.Instance.ShareHwnd = hwnd;
                ShareData.Instance.ScreenName = screenName;
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_winst_srs_join" : "act_winst_join",
                    isCollectPcSound ? "false" : "true" });
                return true;
            }
            // A share already running (ChangeShare keeps its window until StopScreen) only moves.
            if (ShareData.Instance.ShareHwnd != IntPtr.Zero)
                return ChangeShare(hwnd, screenName);
            bool result = ChangeShare(hwnd, screenName);
            SetVideoFluent(isVideoFirst);
            if (result && !CommonData.Instance.IsConference)
            {
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "screen_start" });
            }
            // The result goes to the sharer as a SelfShareStart call message.
            EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs
            {
                MessageType = VideoCallMessageEnum.SelfShareStart,
                Content = JsonConvert.SerializeObject(new { Result = result })
            });
            return result;
        }

        /// <summary>
        /// Points a running share at another window (or, with IntPtr.Zero, the screen named
        /// screenName).
        /// </summary>
        public static bool ChangeShare(IntPtr hwnd, string screenName)
        {
            ShareData.Instance.ShareHwnd = hwnd;
            ShareData.Instance.ScreenName = screenName;
            int connectionId = ShareConnectionId();
            // Capture index 255 together with a window handle switches the video source to
            // screen capture.
            bool result = DeviceHelper.Media_SetVideoCapturer(connectionId, 255, hwnd, null);
            if (!string.IsNullOrEmpty(screenName))
                ShareScreenHelper.Media_SetScreenSourceId(connectionId, screenName);
            return result;
        }

        /// <summary>
        /// The room's answer to the meeting share's join: on success the share's own connection
        /// ("109" + number) is created with the room's coturn settings, and the answer goes to the
        /// sharer as the share start (SelfShareStart).
        /// </summary>
        internal static void ShareScreenResult(object sender, ConferenceMessageEventArg e)
        {
            if (e.MessageType != ConferenceMessageEnum.ShareScreenResult)
                return;
            var answer = JsonConvert.DeserializeObject<Model.RecvShareResultModel>(e.Content.ToString());
            var room = ConferenceData.Instance.Roominfo;
            if (answer.Result && room?.Coturn != null)
                ConferenceService.CreateSelfConnection(room.Coturn.turn, room.Coturn.stun, room.Coturn.connectType, "109" + SelfData.Instance.SelfInfo.Number, true, room.RoomId);
            EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs
            {
                MessageType = VideoCallMessageEnum.SelfShareStart,
                Content = e.Content
            });
        }

        /// <summary>
        /// Ends the share: in a call the camera (cameraIndex) is captured again; in a meeting the
        /// share leaves the room and its connection closes, and the camera stays as it was.
        /// </summary>
        public static bool StopScreen(int cameraIndex = 0)
        {
            int connectionId = ShareConnectionId();
            if (IsMeetingShare)
            {
                if (connectionId > 0)
                {
                    XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_leave_srs_room" : "act_leave_room",
                        "ShareLeave", ConferenceData.Instance.Roominfo?.RoomId });
                    ConferenceData.Instance.PeerConnectionInfoList.RemoveAll(p => p.PeerConnectionId == connectionId);
                    ConversationHelper.Media_ClosePeerConnection(connectionId);
                }
            }
            // Switching back to the camera restores the call's video; screen_stop is only sent
            // if that succeeds.
            else if (DeviceHelper.Media_SetVideoCapturer(connectionId, cameraIndex, IntPtr.Zero, null) && !CommonData.Instance.IsConference)
            {
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "screen_stop" });
            }
            ShareData.Instance.ShareHwnd = IntPtr.Zero;
            return true;
        }

        public static void PauseScreen()
        {
            ShareScreenHelper.Media_SetScreenEnable(ShareConnectionId(), false);
            SendScreenState("pause");
        }

        public static void RestoreScreen()
        {
            ShareScreenHelper.Media_SetScreenEnable(ShareConnectionId(), true);
            SendScreenState("continue");
        }

        private static void SendScreenState(string state)
        {
            if (!CommonData.Instance.IsConference)
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "screen_" + state });
            else if (ConferenceData.Instance.IsConfSelfWirelessShare)
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_" + state + "_srs_screen" : "act_" + state + "_screen",
                    "WirelessShare", ConferenceData.Instance.Roominfo?.RoomId });
            else
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_" + state + "_srs_screen" : "act_" + state + "_screen", "NormalShare" });
        }

        /// <summary>
        /// A smooth share: the capture runs at the desktop settings' size and frame rate;
        /// otherwise at the camera settings'.
        /// </summary>
        public static void SetVideoFluent(bool isFluent)
        {
            int connectionId = ShareConnectionId();
            if (isFluent)
            {
                ConferenceService.SetVideoSmoothnessFirst(connectionId);
            }
            else
            {
                var camera = ConferenceData.Instance.P2pCollectCameraData;
                ConversationParamHelper.Media_SetMaxCapture(connectionId, camera.videoSizeWidth, camera.videoSizeHeight, camera.frame);
            }
        }

        /// <summary>
        /// Tells the P2P peer that the camera behind the share was opened or closed.
        /// </summary>
        public static void SendCamareOpen()
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "open-video" });
        }

        public static void SendCamareClose()
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "close-video" });
        }

        /// <summary>
        /// Keeps a window (such as the share bar) out of the screen capture; with isSelf the
        /// share's own windows stay visible.
        /// </summary>
        public static void SetShareViewIntPtr(IntPtr hwnd, bool isSelf)
        {
            if (isSelf && hwnd == IntPtr.Zero)
                return;
            DeviceHelper.Media_SetScreenExcludedWindow(ShareConnectionId(), hwnd);
        }

        /// <summary>
        /// Ends a wireless share: its P2P call is hung up, or the room it shares into is left, and
        /// the share state is cleared.
        /// </summary>
        public static void StopWirelessShare()
        {
            if (ShareData.Instance.IsVideoCallShare)
                VideoCallService.VideoHungup();
            else if (CommonData.Instance.IsConference)
                ConferenceService.LeaveConference();
            ShareData.Instance.ClearShareData();
        }

        /// <summary>
        /// Starts a wireless share to number: the target is looked up, and its reply
        /// (UserInfoEvent) picks a P2P share, a share into a room or a speed share.
        /// </summary>
        public static void WirelessShare(string number, IntPtr hwnd, string nickName, bool isCollectPCSound, bool isVideoFirst,
            string screenName, bool isSpeedShare, string speedSink, bool onlySearchInfo, bool isVideoCallShare)
        {
            var share = ShareData.Instance;
            share.IsWirelessShare = true;
            share.ShareNumber = number;
            share.ShareHwnd = hwnd;
            share.ShareNickName = nickName;
            share.IsCollectPCSound = isCollectPCSound;
            share.ScreenName = screenName;
            share.IsSpeedShare = isSpeedShare;
            share.SpeedSink = speedSink;
            share.OnlySearchInfo = onlySearchInfo;
            share.IsVideoCallShare = isVideoCallShare;
            BaiscService.QueryUser(number, "1");
        }

        /// <summary>
        /// Goes on with a share whose target was already looked up (OnlySearchInfo): the kept
        /// reply is routed again, now to start the share.
        /// </summary>
        public static void WirelessShareNoSearchUser(string number)
        {
            var share = ShareData.Instance;
            share.IsWirelessShare = true;
            share.OnlySearchInfo = false;
            share.ShareNumber = number;
            if (share.ShareInfoModel == null)
            {
                BaiscService.QueryUser(number, "1");
                return;
            }
            UserInfoEvent.UserinfoMessage(null, new BasicMessageEventArgs
            {
                MessageType = BasicMessageEnum.OtherInfo,
                Content = JsonConvert.SerializeObject(share.ShareInfoModel)
            });
        }
    }
}
