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
        /// The share's own connection in a conference is keyed "109" + the user's number.
        /// </summary>
        private static int ShareConnectionId()
        {
            if (!CommonData.Instance.IsConference)
                return P2PData.Instance.PeerConntationId;
            string number = "109" + SelfData.Instance.SelfInfo?.Number;
            var share = ConferenceData.Instance.PeerConnectionInfoList.FirstOrDefault(x => x.PeerNumber == number)
                ?? ConferenceData.Instance.PeerConnectionInfoList.FirstOrDefault(x => x.PeerNumber == SelfData.Instance.SelfInfo?.Number);
            return share?.PeerConnectionId ?? 0;
        }

        /// <summary>
        /// Shares a window (or, with IntPtr.Zero, the screen named screenName) in place of the
        /// camera.
        /// </summary>
        public static bool NewShare(IntPtr hwnd, bool isCollectPcSound, bool isVideoFirst, string screenName)
        {
            ShareData.Instance.ShareHwnd = hwnd;
            ShareData.Instance.ScreenName = screenName;
            int connectionId = ShareConnectionId();
            // Capture index 255 together with a window handle switches the video source to
            // screen capture.
            bool result = DeviceHelper.Media_SetVideoCapturer(connectionId, 255, hwnd, null);
            if (!string.IsNullOrEmpty(screenName))
                ShareScreenHelper.Media_SetScreenSourceId(connectionId, screenName);
            DeviceService.ScreenSetMicrophoneEnable(isCollectPcSound);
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
        /// Ends the share: the camera (cameraIndex) is captured again.
        /// </summary>
        public static bool StopScreen(int cameraIndex = 0)
        {
            // Switching back to the camera restores the call's video; screen_stop is only sent
            // if that succeeds.
            if (DeviceHelper.Media_SetVideoCapturer(ShareConnectionId(), cameraIndex, IntPtr.Zero, null) && !CommonData.Instance.IsConference)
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
