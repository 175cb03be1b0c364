using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using RendaLia.DAL;
using RendaLia.Helpers;
using RendaLia.Helpers.MediaHelper;
using RendaLia.Models;
using RendaLia.Models.Json.Conference;

namespace RendaLia
{
    /// <summary>
    /// Static entry points for conference actions; all state lives in the ConferenceData,
    /// CommonData and SelfData singletons, so only one conference is tracked at a time.
    /// </summary>
    public class ConferenceService
    {
        /// <summary>
        /// Serialises the connection-creation methods so that index reads, mapping adds and index
        /// increments happen together for each new connection.
        /// </summary>
        static object obj = new object();

        /// <summary>
        /// 用户加入会议室
        /// </summary>
        /// <param name="roomId">会议室ID</param>
        /// <param name="confpass">会议室密码</param>
        /// <param name="nickname">参会人昵称</param>
        /// <param name="isCloseMic">是否关闭话筒</param>
        /// <param name="isCloseVideo">是否关闭视频</param>
        /// <param name="useYuv">是否使用YUV格式</param>
        public static void JoinRoom(string roomId, string confpass, string nickname, bool isCloseMic, bool isCloseVideo, out string reason
            , bool useYuv = false)
        {
            //重置会议状态
            CommonData.Instance.IsConference = true;
            // Read later by the upload and video-download callback registrations, so it must be
            // set before any connection is created.
            ConferenceData.Instance.UseYUV = useYuv;

            JoinRoomJsonModel model=ConstructJoinRoomJsonModel(roomId, confpass, nickname, isCloseMic, isCloseVideo);
            XmppHelper.XmppConferenceHelper<JoinRoomJsonModel>.SendConferenceInfo("act_join_room", roomId, model,out reason);

            // Busy-waits with no sleep and no timeout until Roominfo is non-null; if no room reply
            // ever arrives, this call never returns and holds a CPU core meanwhile.
            bool isGetResult = false;
            while (isGetResult==false)
            {
                if (ConferenceData.Instance.Roominfo != null) isGetResult = true;
            }

            // Roominfo is assumed to be non-null only once the join reply has been stored, so a
            // value left over from an earlier room would end the wait at once.
            RecvJoinroomInfo result = ConferenceData.Instance.Roominfo;
            if (result.return_code)
            {
                //创建本地连接
                CreateSelfConnection(result.coturn.turn, result.coturn.stun, result.coturn.connectType, SelfData.Instance.SelfInfo.Number);
            }
           
        }   
        
        private static void CreateSelfConnection(string coturn,string stun,int conn_type,string number)
        {
            lock (obj)
            {
                // The TURN string must hold at least three comma-separated parts, used as the
                // first, third and fourth arguments; fewer parts throw IndexOutOfRangeException.
                string[] conns = coturn.Split(',');
                int?peerconnectionid= ConversationHelper.Media_CreatePeerConnection(conns[0], stun, conns[1], conns[2], conn_type, number,true,false);
                // A null id fails the lifted comparison, so both null and non-positive ids skip
                // setup silently and nothing is added to the mapping.
                if (peerconnectionid > 0)
                {
                    MediaCallBackHelper.RegistUpCallBack((int)peerconnectionid,ConferenceData.Instance.UseYUV);
                    // The entry keyed by the user's own number is what DeviceService looks up to
                    // toggle and switch local devices during a conference.
                    ConferenceData.Instance.PeerconnectionMapping.Add(new ConferenceData.PeerconnectionInfo()
                    {
                        PeerConnectionId = (int)peerconnectionid,
                        PeerNumber = SelfData.Instance.SelfInfo.Number
                    });
                    // The capture device, tracks, microphone and speaker are all set to device
                    // index 0 before the offer is created, so the offer is built with those tracks
                    // attached.
                    DeviceHelper.Media_SetVideoCapturer((int)peerconnectionid, 0, IntPtr.Zero);
                    ConversationHelper.Media_AddTracks((int)peerconnectionid, 1);
                    DeviceHelper.Media_SetAudioMicrophoneDevice((int)peerconnectionid, 0);
                    DeviceHelper.Media_SetAudioSpeakerDevice((int)peerconnectionid, 0);
                    // The two flags are true here, while the video download passes false,true and
                    // the audio download passes true,false, which matches their media types.
                    bool x = ConversationHelper.Media_CreateOffer((int)peerconnectionid, true, true);
                    LogsHelper.WriteLog("创建多方通话Offer");
                }
            }
        }

        /// <summary>
        /// 创建视频下行连接
        /// </summary>
        internal static void CreateVideoDownLoadConnection(string coturn, string stun, int conn_type)
        {
            // Video download connections are numbered from videoIndex up to Roominfo.level
            // inclusive. For example, with level 2 and a start index of 0, the names are v0, v1
            // and v2.
            if (ConferenceData.Instance.videoIndex > ConferenceData.Instance.Roominfo.level)
            {
                return;
            }
            lock (obj)
            {
                string[] conns = coturn.Split(',');
                // The "v" prefix marks video download entries in PeerconnectionMapping; the "a"
                // prefix below marks audio download entries.
                string number = "v" + ConferenceData.Instance.videoIndex;
                int? peerconnectionid = ConversationHelper.Media_CreatePeerConnection(conns[0], stun, conns[1], conns[2], conn_type, number, true, false);
                if (peerconnectionid > 0)
                {
                    MediaCallBackHelper.RegistVideoDownCallBack((int)peerconnectionid,ConferenceData.Instance.UseYUV);
                    ConferenceData.Instance.PeerconnectionMapping.Add(new ConferenceData.PeerconnectionInfo()
                    {
                        PeerConnectionId = (int)peerconnectionid,
                        PeerNumber = number
                    });

                    // The index is only incremented on success, so a failed creation is retried
                    // with the same name on the next call.
                    ConferenceData.Instance.videoIndex++;
                    ConversationHelper.Media_CreateOffer((int)peerconnectionid, false, true);
                }
            }
        }

        /// <summary>
        /// 创建音频下行连接
        /// </summary>
        internal static void CreateAudioDownLoadConnection(string coturn, string stun, int conn_type)
        {
            // The check runs outside the lock, so two concurrent calls can both pass it before
            // either increments audioIndex.
            if (ConferenceData.Instance.audioIndex > ConferenceData.Instance.Roominfo.roomInfo.room_status.publisherNumMax)
            {
                return;
            }
            lock (obj)
            {
                string[] conns = coturn.Split(',');
                string number = "a" + ConferenceData.Instance.audioIndex;
                int? peerconnectionid = ConversationHelper.Media_CreatePeerConnection(conns[0], stun, conns[1], conns[2], conn_type, number, true, false);
                if (peerconnectionid > 0)
                {
                    MediaCallBackHelper.RegistAudioDownCallBack((int)peerconnectionid);
                    ConferenceData.Instance.PeerconnectionMapping.Add(new ConferenceData.PeerconnectionInfo()
                    {
                        PeerConnectionId = (int)peerconnectionid,
                        PeerNumber = number
                    });
                    // DeviceService.SetSpeakerEnable finds these entries by checking for "a"
                    // anywhere in PeerNumber, not only as a prefix.
                    ConferenceData.Instance.audioIndex++;
                    ConversationHelper.Media_CreateOffer((int)peerconnectionid, true, false);
                }
            }
        }

        /// <summary>
        /// 切换视频画面
        /// </summary>
        /// <param name="requestStr"></param>
        /// <param name="type"></param>
        public static void RequestVideoStream(string requestStr,Enums.RequestVideoStreamType type= Enums.RequestVideoStreamType.Up)
        {
            // Any enum value not listed below is sent as "up".
            string typename = "up";
            switch (type)
            {
                case Enums.RequestVideoStreamType.Up:
                    typename = "up";
                    break;
                case Enums.RequestVideoStreamType.Add:
                    typename = "add";
                    break;
                case Enums.RequestVideoStreamType.Delete:
                    typename = "del";
                    break;
                default:
                    break;
            }
            // The message is queued as a list of action, request string and type; it is not sent
            // synchronously.
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_req_pg", requestStr, typename });
        }

        /// <summary>
        /// 邀请成员入会
        /// </summary>
        /// <param name="numbers"></param>
        public static void InviteMembers(List<string> numbers)
        {
            List<string> content = new List<string> { "act_invite_room" };
            // The invited numbers follow the action name in the message, one element each.
            content.AddRange(numbers);
            XmppSendInfoHelper.Instance.AddMessage(content);
        }
        
        /// <summary>
        /// 离开会议
        /// </summary>
        public static void LeaveConference()
        {
            // The leave message is queued before the connections are closed, and the local
            // conference data is cleared last.
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_leave_room" });
            foreach (var item in ConferenceData.Instance.PeerconnectionMapping)
            {
                ConversationHelper.Media_ClosePeerConnection(item.PeerConnectionId);
            }
            // Clearing the data after the loop matters, because the loop reads the mapping that
            // this clears.
            ConferenceData.Instance.ClearConfData();
        }

        /// <summary>
        /// 解散会议
        /// </summary>
        public static void DissolveConference()
        {
            // This mirrors LeaveConference but sends the close-room action, so the room is ended
            // for everyone rather than left.
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_close_room" });
            foreach (var item in ConferenceData.Instance.PeerconnectionMapping)
            {
                ConversationHelper.Media_ClosePeerConnection(item.PeerConnectionId);
            }
            ConferenceData.Instance.ClearConfData();
        }
        /// <summary>
        /// 拒绝会议邀请
        /// </summary>
        public static void RejectInvite()
        {

        }
        
        /// <summary>
        /// Builds the join payload and attaches the local CPU and memory figures read from
        /// LocalPCInfoData.
        /// </summary>
        private static JoinRoomJsonModel ConstructJoinRoomJsonModel(string roomId, string confpass, string nickname, bool isCloseMic, bool isCloseVideo)
        {
            JoinRoomJsonModel model = new JoinRoomJsonModel()
            {
                roomId = roomId,
                password = confpass,
                nickName = nickname,
                isCloseMic = isCloseMic,
                isCloseVideo = isCloseVideo,
                cliInfs = new LocalDEeviceModel()
                {
                    source = "PC",
                    cpu_model = LocalPCInfoData.Instance.CpuModel,
                    cpu_num = LocalPCInfoData.Instance.CpuCores,
                    cpu_freq = LocalPCInfoData.Instance.CpuFrequency,
                    mem = LocalPCInfoData.Instance.Memory
                }
            };
            return model;
        }

        /// <summary>
        /// This is the same as the join model plus isPlay.
        /// </summary>
        private static JoinSRSRoomJsonModel ConstructJoinSRSRoomJsonModel(string roomId, string confpass, string nickname, bool isPlay,bool isCloseMic, bool isCloseVideo)
        {
            JoinSRSRoomJsonModel model = new JoinSRSRoomJsonModel()
            {
                roomId = roomId,
                password = confpass,
                nickName = nickname,
                isCloseMic = isCloseMic,
                isCloseVideo = isCloseVideo,
                isPlay = isPlay,
                cliInfs = new LocalDEeviceModel()
                {
                    source = "PC",
                    cpu_model = LocalPCInfoData.Instance.CpuModel,
                    cpu_num = LocalPCInfoData.Instance.CpuCores,
                    cpu_freq = LocalPCInfoData.Instance.CpuFrequency,
                    mem = LocalPCInfoData.Instance.Memory
                }
            };
            return model;
        }

    }
}
