using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using CallService.Common;
using CallService.DAL;
using CallService.Enum;
using CallService.EventArgs;
using CallService.MediaHelper;
using CallService.Model;
using CallService.ServiceHelper;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.XmppEnum;

namespace CallService
{
    /// <summary>
    /// Static entry points for conference actions. Messages go out through XmppService's send
    /// queue; all state lives in the ConferenceData, CommonData and SelfData singletons, so only
    /// one conference is tracked at a time.
    /// </summary>
    public class ConferenceService
    {
        /// <summary>
        /// Serialises the connection-creation methods so that mapping adds happen together for
        /// each new connection.
        /// </summary>
        static object obj = new object();

        /// <summary>
        /// The numbers whose audio the room view wants to hear.
        /// </summary>
        internal static List<string> RequestedAudioNumbers { get; private set; } = new List<string>();

        /// <summary>
        /// 用户加入会议室. The reply arrives as a JoinroomResult conference message (JoinRoomResult).
        /// </summary>
        /// <param name="roomId">会议室ID</param>
        /// <param name="confpass">会议室密码</param>
        /// <param name="nickname">参会人昵称</param>
        /// <param name="avatar">参会人头像</param>
        /// <param name="isCloseMic">是否关闭话筒</param>
        /// <param name="isCloseVideo">是否关闭视频</param>
        /// <param name="isPlay">是否播放</param>
        /// <param name="useYuv">是否使用YUV格式</param>
        /// <param name="isScreenOnly">只共享屏幕入会</param>
        /// <param name="isWirelessScreenJoin">无线投屏入会</param>
        public static void JoinRoom(string roomId, string confpass, string nickname, string avatar, bool isCloseMic, bool isCloseVideo,
            bool isPlay, bool useYuv, bool isScreenOnly, bool isWirelessScreenJoin)
        {
            //重置会议状态
            CommonData.Instance.IsConference = true;
            XmppSendInfoHelper.Instance.IsConference = true;
            ConferenceData.Instance.UseYUV = useYuv;
            ConferenceData.Instance.Roominfo = null;
            ConferenceData.Instance.IsConfSelfWirelessShare = isWirelessScreenJoin;

            if (ConferenceData.Instance.IsSrsServer)
            {
                // The SRS join reads isCloseMic and isCloseVideo at 4 and 5, isPlay at 7,
                // isScreenOnly at 8 and isWirelessScreenJoin at 9.
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_join_srs_room", roomId, confpass, nickname,
                    isCloseMic.ToString(), isCloseVideo.ToString(), avatar, isPlay.ToString(), isScreenOnly.ToString(), isWirelessScreenJoin.ToString() });
            }
            else
            {
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_join_room", roomId, confpass, nickname,
                    isCloseMic.ToString(), isCloseVideo.ToString(), avatar });
            }
        }

        /// <summary>
        /// Keeps the join result as the current room and, on success, creates the local upload
        /// connection with the room's coturn settings. A join that shares the screen to a room
        /// device uploads the screen and answers the share (WirelessShareEventArg) instead.
        /// </summary>
        internal static void JoinRoomResult(object sender, ConferenceMessageEventArg e)
        {
            if (e.MessageType != ConferenceMessageEnum.JoinroomResult)
                return;
            var room = JsonConvert.DeserializeObject<RoomInfoModel>(e.Content.ToString());
            ConferenceData.Instance.Roominfo = room;
            if (!room.Result)
            {
                CommonData.Instance.IsConference = false;
                return;
            }
            CommonData.Instance.CurrentStatu = CurrentStatus.Conferenceing;
            // Work that waited for the room, such as inviting a main screen, goes out now.
            TaskManager.Instance.RunTasks();
            bool isShare = ConferenceData.Instance.IsConfSelfWirelessShare;
            if (room.Coturn != null)
            {
                CreateSelfConnection(room.Coturn.turn, room.Coturn.stun, room.Coturn.connectType, SelfData.Instance.SelfInfo.Number, isShare, room.RoomId);
            }
            if (isShare)
                EventAggregator<WirelessShareEventArg>.Instance.Publish(null, new WirelessShareEventArg { Result = true, Name = room.RoomName, Number = ShareData.Instance.ShareNumber, IsP2P = false, Type = "1" });
        }

        /// <summary>
        /// The room's answer (session-accept) and candidates (transport-add) for one of this
        /// client's connections in a meeting, found by the number it went up under (peerNumber).
        /// </summary>
        internal static void RemoteMediaResult(object sender, ConferenceMessageEventArg e)
        {
            if (!CommonData.Instance.IsConference)
                return;
            if (e.MessageType == ConferenceMessageEnum.AcceptSDP)
            {
                var answer = JsonConvert.DeserializeObject<SendSDPModel>(e.Content.ToString());
                var peer = ConferenceData.Instance.PeerConnectionInfoList.Find(p => p.PeerNumber == answer.peerNumber);
                if (peer != null)
                    ConversationHelper.Media_SetRemoteDescription(peer.PeerConnectionId, "answer", answer.sdp);
            }
            else if (e.MessageType == ConferenceMessageEnum.AcceptCandidata)
            {
                var candidate = JsonConvert.DeserializeObject<SendCandidataModel>(e.Content.ToString());
                var peer = ConferenceData.Instance.PeerConnectionInfoList.Find(p => p.PeerNumber == candidate.peerNumber);
                if (peer != null)
                    ConversationHelper.Media_AddIceCandidate(peer.PeerConnectionId, candidate.candidateStr, Convert.ToInt32(candidate.sdpMLineIndex), candidate.sdpMid);
            }
        }

        /// <summary>
        /// Creates the local upload connection of a room: camera (or, for a screen share, the
        /// screen), tracks, devices, and the offer.
        /// </summary>
        public static void CreateSelfConnection(string coturn, string stun, int conn_type, string number, bool isScreen, string roomId)
        {
            lock (obj)
            {
                // The TURN string must hold at least three comma-separated parts, used as the
                // first, third and fourth arguments; fewer parts throw IndexOutOfRangeException.
                string[] conns = coturn.Split(',');
                int peerconnectionid = ConversationHelper.Media_CreatePeerConnection(conns[0], stun, conns[1], conns[2], conn_type, number, true, isScreen);
                // Non-positive ids skip setup silently and nothing is added to the mapping.
                if (peerconnectionid > 0)
                {
                    MediaCallBackHelper.RegistMediaCallBack(peerconnectionid, ConferenceData.Instance.UseYUV);
                    // The entry keyed by the user's own number is what DeviceService looks up to
                    // toggle and switch local devices during a conference.
                    ConferenceData.Instance.PeerConnectionInfoList.First(p => p.PeerConnectionId == peerconnectionid).PeerNumber = number;
                    if (isScreen)
                    {
                        DeviceHelper.Media_SetVideoCapturer(peerconnectionid, 255, ShareData.Instance.ShareHwnd, null);
                        if (!string.IsNullOrEmpty(ShareData.Instance.ScreenName))
                            ShareScreenHelper.Media_SetScreenSourceId(peerconnectionid, ShareData.Instance.ScreenName);
                        SetVideoSmoothnessFirst(peerconnectionid);
                    }
                    else
                    {
                        DeviceHelper.Media_SetVideoCapturer(peerconnectionid, 0, IntPtr.Zero, null);
                    }
                    ConversationHelper.Media_AddTracks(peerconnectionid, 1, 0);
                    DeviceHelper.Media_SetAudioMicrophoneDevice(peerconnectionid, 0);
                    DeviceHelper.Media_SetAudioSpeakerDevice(peerconnectionid, 0);
                    if (isScreen && !ShareData.Instance.IsCollectPCSound)
                        DeviceHelper.Media_SetAudioEnable(peerconnectionid, false);
                    ConversationHelper.Media_CreateOffer(peerconnectionid, true, true);
                    XmppService.LogsHelper.WriteLog("创建多方通话Offer " + roomId);
                }
            }
        }

        /// <summary>
        /// Screen content prefers a smooth frame rate to sharpness: the capture runs at the
        /// desktop settings' size and frame rate.
        /// </summary>
        public static void SetVideoSmoothnessFirst(int peerConnectionId)
        {
            var desktop = ConferenceData.Instance.P2pCollectDesktopData;
            ConversationParamHelper.Media_SetMaxCapture(peerConnectionId, desktop.videoSizeWidth, desktop.videoSizeHeight, desktop.frame);
        }

        /// <summary>
        /// 切换视频画面: the numbers (and sizes) whose video the room view shows.
        /// </summary>
        public static void RequestVideoStream(string requestStr, RequestVideoStreamType type = RequestVideoStreamType.Up)
        {
            if (ConferenceData.Instance.IsSrsServer)
            {
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_req_srs_pg", ConferenceData.Instance.Roominfo?.RoomId, requestStr });
                return;
            }
            // Any enum value not listed below is sent as "up".
            string typename = "up";
            switch (type)
            {
                case RequestVideoStreamType.Add:
                    typename = "add";
                    break;
                case RequestVideoStreamType.Delete:
                    typename = "del";
                    break;
            }
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_req_pg", requestStr, typename });
        }

        /// <summary>
        /// Keeps the numbers whose audio the room view wants to hear.
        /// </summary>
        public static void RequestAudioStream(List<string> numbers)
        {
            RequestedAudioNumbers = numbers ?? new List<string>();
        }

        /// <summary>
        /// The local user left the large view: only the small stream layer is reported.
        /// </summary>
        public static void ChangeSmallOrTiled()
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_report_vnum", "false" });
        }

        /// <summary>
        /// The local user is in the large view: every stream layer is reported.
        /// </summary>
        public static void ChangeLargeOrMain()
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_report_vnum", "true" });
        }

        /// <summary>
        /// The stream level a view asks for: "h" for the large view (type 0), "m" for a tile.
        /// </summary>
        public static string GetLevelByType(int type)
        {
            return type == 0 ? "h" : "m";
        }

        /// <summary>
        /// 邀请成员入会
        /// </summary>
        public static void InviteMembers(List<string> numbers)
        {
            List<string> content = new List<string> { ConferenceData.Instance.IsSrsServer ? "act_invite_srs_room" : "act_invite_room" };
            // The invited numbers follow the action name in the message, one element each.
            content.AddRange(numbers);
            XmppSendInfoHelper.Instance.AddMessage(content);
        }

        /// <summary>
        /// Invites a main-screen device into the current room.
        /// </summary>
        public static void InviteMainScreen(string number)
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_invite_srs_room_mainScreen", number });
        }

        /// <summary>
        /// 离开会议
        /// </summary>
        public static void LeaveConference()
        {
            // The leave message is queued before the connections are closed, and the local
            // conference data is cleared last.
            string action = ConferenceData.Instance.IsSrsServer ? "act_leave_srs_room" : "act_leave_room";
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { action, "NormalLeave", ConferenceData.Instance.Roominfo?.RoomId });
            CloseConference();
        }

        /// <summary>
        /// 解散会议
        /// </summary>
        public static void DissolveConference()
        {
            // This mirrors LeaveConference but sends the close-room action, so the room is ended
            // for everyone rather than left.
            string action = ConferenceData.Instance.IsSrsServer ? "act_close_srs_room" : "act_close_room";
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { action, ConferenceData.Instance.Roominfo?.RoomId });
            CloseConference();
        }

        private static void CloseConference()
        {
            // Clearing the data after the loop matters, because the loop reads the mapping that
            // this clears.
            foreach (var item in ConferenceData.Instance.PeerConnectionInfoList)
            {
                ConversationHelper.Media_ClosePeerConnection(item.PeerConnectionId);
            }
            ConferenceData.Instance.ClearConfData();
            CommonData.Instance.IsConference = false;
            CommonData.Instance.CurrentStatu = CurrentStatus.Online;
        }

        /// <summary>
        /// 拒绝会议邀请
        /// </summary>
        public static void RejectInvite()
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_invite_srs_refuse" : "act_invite_refuse" });
        }

        /// <summary>
        /// 会议聊天: the chat message as JSON.
        /// </summary>
        public static void SendChat(string json)
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { ConferenceData.Instance.IsSrsServer ? "act_srs_chat" : "act_chat", json });
        }

        /// <summary>
        /// 设置服务器类型
        /// </summary>
        public static void SetSrsServer(bool isSrs)
        {
            ConferenceData.Instance.IsSrsServer = isSrs;
        }

        /// <summary>
        /// Takes the camera and desktop capture settings (p2pCollectCamera1, p2pCollectDesktop1)
        /// from the server's PC A/V configuration.
        /// </summary>
        public static void SetPCAvCfgSettings(string response, string url)
        {
            if (string.IsNullOrEmpty(response))
                return;
            try
            {
                var settings = JToken.Parse(response);
                var camera = settings.SelectToken("$..p2pCollectCamera1");
                if (camera != null)
                    ConferenceData.Instance.P2pCollectCameraData = camera.ToObject<P2pCollectCamera1>();
                var desktop = settings.SelectToken("$..p2pCollectDesktop1");
                if (desktop != null)
                    ConferenceData.Instance.P2pCollectDesktopData = desktop.ToObject<P2pCollectDesktop1>();
            }
            catch (Exception ex)
            {
                XmppService.LogsHelper.WriteLog("SetPCAvCfgSettings " + url + ": " + ex.Message);
            }
        }
    }
}
