using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XmppService.DAL;
using XmppService.Enum;
using XmppService.Model;
using XmppService.Model.Conference;
using XmppService.Model.WirelsesShareScreen;
using XmppService.XmppHelper;

namespace XmppService.Helpers
{
    /// <summary>
    /// sdp处理类
    /// </summary>
    public class XmppSendInfoHelper
    {
        /// <summary>
        /// Process-wide single instance. Creating it starts the background sender, so the loop
        /// begins the first time any member of this class is touched.
        /// </summary>
        public static readonly XmppSendInfoHelper Instance = new Lazy<XmppSendInfoHelper>(() => new XmppSendInfoHelper()).Value;
        private static object obj = new object();
        /// <summary>
        /// Each queued entry is one message. Element 0 is the action name, and the meaning of the
        /// other elements depends on that action.
        /// </summary>
        private Queue<List<string>> needToSendinfo = new Queue<List<string>>();
        /// <summary>
        /// Picks which switch handles a dequeued message. When false, only the one-to-one call
        /// actions are handled. When true, only the conference actions are handled.
        /// </summary>
        public bool IsConference = false;
        public bool IsP2Ping = false;
        private XmppSendInfoHelper()
        {
            // A long-running loop that never exits. It drains the queue one message per pass,
            // roughly every 10 ms, so a burst of messages is sent in enqueue order, not all at
            // once.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        // The sleep happens outside the lock, so AddMessage callers get a chance
                        // to enqueue between passes.
                        Thread.Sleep(10);
                        // Sending happens while the lock is held. A slow send, or the wait for
                        // SelfInfo inside SendConferenceInfo, blocks AddMessage for the whole
                        // duration.
                        lock (obj)
                        {
                            if (needToSendinfo.Count > 0)
                            {
                                List<string> list = needToSendinfo.Dequeue();
                                // Screen-share join messages are sent whatever the value of
                                // IsConference. Their list must be [action, roomId, nickName].
                                if (list[0] == "act_share_screen_join" || list[0] == "act_share_screen_srs_join")
                                {
                                    ConferenceData.Instance.IsConferenceing = true;
                                    SendWirelessRequestModel sendWirelessRequestModel = new SendWirelessRequestModel();
                                    sendWirelessRequestModel.stType = "scSHARE";
                                    sendWirelessRequestModel.nickName = list[2];
                                    XmppConferenceHelper<SendWirelessRequestModel>.SendConferenceInfo(list[0],list[1], sendWirelessRequestModel);
                                }
                                // A message whose action is not listed in the active switch is
                                // dequeued and then dropped without being sent.
                                if (IsConference == false)
                                {
                                    switch (list[0])
                                    {
                                        case "session-initiate":
                                            P2PSendInfoHelper.SendInitateInfo(list);
                                            // The session id comes from list[3], so a
                                            // session-initiate list needs at least four elements.
                                            P2PData.Instance.P2PSid = list[3];
                                            IsP2Ping = true;
                                            break;
                                        case "transport-add":
                                            P2PSendInfoHelper.SendCandidata(list);
                                            break;
                                        case "session-accept":
                                            P2PSendInfoHelper.SendAccept(list);
                                            break;
                                        case "session-terminate":
                                            P2PSendInfoHelper.SendHungup(list);
                                            IsP2Ping = false;
                                            break;
                                        case "open-video":
                                        case "open-mic":
                                        case "open-speaker":
                                        case "close-video":
                                        case "close-mic":
                                        case "close-speaker":
                                            P2PSendInfoHelper.SendDeviceChange(list[0]);
                                            break;
                                        case "screen_start":
                                        case "screen_stop":
                                            P2PSendInfoHelper.SendScreenChange(list[0]);
                                            break;
                                        case "screen_pause":
                                        case "screen_continue":
                                            P2PSendInfoHelper.SendScreenChange(list[0]);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (list[0])
                                    {
                                        case "act_report_vnum":
                                            // A single-element list, or a second element of "true"
                                            // or "3", selects the entries with positive values. A
                                            // second element of "3" produces three layers:
                                            // "0:720,1:360,2:180". Anything else produces two:
                                            // "0:320,1:180".
                                            if (list.Count == 1 || (list.Count == 2 && list[1] == "true") || (list.Count == 2 && list[1] == "3"))
                                            {
                                                if (list.Count == 2 && list[1] == "3")
                                                {
                                                    ReportVnumModel reportVnumModel = new ReportVnumModel();
                                                    reportVnumModel.vnum = "0:720,1:360,2:180";
                                                    XmppConferenceHelper<ReportVnumModel>.SendConferenceInfo("act_report_vnum", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, reportVnumModel);
                                                }
                                                else
                                                {
                                                    ReportVnumModel reportVnumModel = new ReportVnumModel();
                                                    reportVnumModel.vnum = "0:320,1:180";
                                                    XmppConferenceHelper<ReportVnumModel>.SendConferenceInfo("act_report_vnum", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, reportVnumModel);
                                                }
                                            }
                                            else
                                            {
                                                // A second element of "2" keeps three entries, with
                                                // the first two set to -1. Every other case,
                                                // including an unknown value, falls back to two
                                                // entries: "0:-1,1:180".
                                                if (list.Count == 2 && list[1] == "2")
                                                {
                                                    ReportVnumModel reportVnumModel = new ReportVnumModel();
                                                    reportVnumModel.vnum = "0:-1,1:-1,2:180";
                                                    XmppConferenceHelper<ReportVnumModel>.SendConferenceInfo("act_report_vnum", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, reportVnumModel);
                                                }

                                                else
                                                {
                                                    ReportVnumModel reportVnumModel = new ReportVnumModel();
                                                    reportVnumModel.vnum = "0:-1,1:180";
                                                    XmppConferenceHelper<ReportVnumModel>.SendConferenceInfo("act_report_vnum", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, reportVnumModel);
                                                }
                                            }
                                            break;
                                        case "act_join_room":
                                            LogsHelper.WriteLog("act_join_room");
                                            // Clears the previous room data before joining. Any
                                            // later action that reads Roominfo.roomInfo throws
                                            // until new room data is set.
                                            ConferenceData.Instance.Roominfo = null;
                                            // Expected list: [action, roomId, password, nickname,
                                            // isCloseMic, isCloseVideo, icon]. Elements 4 and 5
                                            // must parse as "true" or "false". Otherwise Convert
                                            // throws, and the catch below drops the message.
                                            JoinRoomJsonModel joinRoomJsonModel = ConstructJoinRoomJsonModel(list[1], list[2], list[3], Convert.ToBoolean(list[4]), Convert.ToBoolean(list[5]),list[6]);
                                            bool result = XmppConferenceHelper<JoinRoomJsonModel>.SendConferenceInfo("act_join_room",list[1], joinRoomJsonModel);
                                            LogsHelper.WriteLog("act_join_room=" + result.ToString());
                                            break;
                                        case "act_join_srs_room":
                                            LogsHelper.WriteLog("act_join_srs_room");
                                            ConferenceData.Instance.SRSRoominfo = null;
                                            // List indices do not follow parameter order. isPlay
                                            // is list[7], isCloseMic is list[4], isCloseVideo is
                                            // list[5], isScreenOnly is list[8], and
                                            // isWirelessScreenJoin is list[9]. The list therefore
                                            // needs ten elements, and list[6] is not used here.
                                            JoinSRSRoomJsonModel joinSRSRoomJsonModel = ConstructJoinSRSRoomJsonModel(list[1], list[2], list[3], Convert.ToBoolean(list[7]), Convert.ToBoolean(list[4]), Convert.ToBoolean(list[5]), Convert.ToBoolean(list[8]), Convert.ToBoolean(list[9]));
                                            bool result1 = XmppConferenceHelper<JoinSRSRoomJsonModel>.SendConferenceInfo("act_join_srs_room",list[1], joinSRSRoomJsonModel);
                                            LogsHelper.WriteLog("act_join_srs_room=" + result1.ToString());
                                            break;
                                        case "session-initiate":
                                            // Room lookup order: normal room first, then the SRS
                                            // room, then list[6] when neither is set. Within each
                                            // room, roomInfo.room_status.roomId is preferred over
                                            // the bare roomId.
                                            string roomId = "";
                                            if(ConferenceData.Instance.Roominfo != null)
                                            {
                                                if(ConferenceData.Instance.Roominfo.roomInfo != null)
                                                {
                                                    roomId = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId = ConferenceData.Instance.Roominfo.roomId;
                                                }
                                            }else if (ConferenceData.Instance.SRSRoominfo != null)
                                            {
                                                if (ConferenceData.Instance.SRSRoominfo.roomInfo != null)
                                                {
                                                    roomId = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId = ConferenceData.Instance.SRSRoominfo.roomId;
                                                }
                                            }
                                            else
                                            {
                                                roomId = list[6];
                                            }
                                            SendSDPModel sendSDPModel = new SendSDPModel();
                                            sendSDPModel.peerNumber = list[4];
                                            sendSDPModel.sdp = list[2];
                                            // list[2] is the SDP, list[4] is the peer, and list[5]
                                            // is the sender number. An empty list[5] makes the
                                            // helper use the local mzNum.
                                            XmppConferenceHelper<SendSDPModel>.SendConferenceInfo("session-initiate", roomId, sendSDPModel, list[5]);
                                            break;
                                        case "transport-add":
                                            string roomId1 = "";
                                            if (ConferenceData.Instance.Roominfo != null)
                                            {
                                                if (ConferenceData.Instance.Roominfo.roomInfo != null)
                                                {
                                                    roomId1 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId1 = ConferenceData.Instance.Roominfo.roomId;
                                                }
                                            }
                                            else if (ConferenceData.Instance.SRSRoominfo != null)
                                            {
                                                if (ConferenceData.Instance.SRSRoominfo.roomInfo != null)
                                                {
                                                    roomId1 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId1 = ConferenceData.Instance.SRSRoominfo.roomId;
                                                }
                                            }
                                            else
                                            {
                                                roomId1 = list[6];
                                            }
                                            SendCandidataModel sendCandidataModel = new SendCandidataModel();
                                            sendCandidataModel.peerNumber = list[4];
                                            // Expected list: [action, candidate, sdpMLineIndex,
                                            // sdpMid, peer, number, fallbackRoomId].
                                            sendCandidataModel.candidateStr = list[1];
                                            sendCandidataModel.sdpMLineIndex = list[2];
                                            sendCandidataModel.sdpMid = list[3];
                                            XmppConferenceHelper<SendCandidataModel>.SendConferenceInfo("transport-add", roomId1, sendCandidataModel, list[5]);
                                            break;
                                        case "act_req_pg":
                                            string action = "act_req_pg";
                                            string roomId2 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            RequestStreamModel requestStreamModel = new RequestStreamModel();
                                            requestStreamModel.reqType = list[2];
                                            // list[1] holds a comma-separated list of video ids.
                                            // For example, "a,b" becomes ["a","b"].
                                            requestStreamModel.remoteVideo = list[1].Split(',');
                                            XmppConferenceHelper<RequestStreamModel>.SendConferenceInfo(action, roomId2, requestStreamModel);
                                            break;
                                        case "act_req_srs_pg":
                                            string action1 = "act_req_srs_pg";
                                            string roomId3 = list[1];
                                            RequestStreamModel requestStreamModelSRS = new RequestStreamModel();
                                            requestStreamModelSRS.remoteVideo = list[2].Split(',');
                                            XmppConferenceHelper<RequestStreamModel>.SendConferenceInfo(action1, roomId3, requestStreamModelSRS, SelfData.Instance.SelfInfo.mzNum);
                                            break;
                                        case "act_invite_room":
                                            ConfInviteModel confInviteModel = new ConfInviteModel();
                                            // Every element after the action is an invitee number.
                                            // A list holding only the action sends an invite with
                                            // no invitees.
                                            foreach (string str in list.Skip(1))
                                            {
                                                confInviteModel.invitees.Add(new Invite() { number = str });
                                            }
                                            XmppConferenceHelper<ConfInviteModel>.SendConferenceInfo(list[0], ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, confInviteModel);
                                            break;
                                        case "act_invite_srs_room":
                                            ConfInviteModel confInviteModelSrs = new ConfInviteModel();
                                            foreach (string str in list.Skip(1))
                                            {
                                                confInviteModelSrs.invitees.Add(new Invite() { number = str});
                                            }
                                            XmppConferenceHelper<ConfInviteModel>.SendConferenceInfo(list[0], ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, confInviteModelSrs);
                                            break;
                                        case "act_invite_srs_room_mainScreen":
                                            ConfInviteModel confInviteModelSrsShare = new ConfInviteModel();
                                            foreach (string str in list.Skip(1))
                                            {
                                                confInviteModelSrsShare.invitees.Add(new Invite() { number = str,idType = "mainScreen"});
                                            }
                                            // The "_mainScreen" suffix only selects this case. The
                                            // action actually sent is "act_invite_srs_room".
                                            XmppConferenceHelper<ConfInviteModel>.SendConferenceInfo(list[0].Replace("_mainScreen", ""), ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, confInviteModelSrsShare);
                                            break;
                                        case "act_leave_room":
                                            ConferenceData.Instance.IsConferenceing = false;
                                            string roomId5 = "";
                                            if (ConferenceData.Instance.Roominfo != null)
                                            {
                                                if (ConferenceData.Instance.Roominfo.roomInfo != null)
                                                {
                                                    roomId5 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId5 = ConferenceData.Instance.Roominfo.roomId;
                                                }
                                            }
                                            else
                                            {
                                                // When there is no room data, a NormalLeave is
                                                // dropped without sending. Any other leave type
                                                // falls back to the room id in list[2].
                                                if (list[1] == "NormalLeave" && ConferenceData.Instance.Roominfo == null)
                                                    break;
                                                roomId5 = list[2];
                                            }
                                            if (list[1] == "ShareLeave")
                                            {
                                                // A share leave is sent with "109" prefixed to the
                                                // local number, and it keeps Roominfo. Only the
                                                // other leave types clear Roominfo after sending.
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId5, null, "109" + SelfData.Instance.SelfInfo.mzNum);
                                            }
                                            else
                                            {
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId5, null, SelfData.Instance.SelfInfo.mzNum);
                                                ConferenceData.Instance.Roominfo = null;
                                            }

                                            break;
                                        case "act_leave_srs_room":
                                            // A share leave ends only the screen share, so the
                                            // user stays marked as in a conference.
                                            if (list[1] != "ShareLeave")
                                                ConferenceData.Instance.IsConferenceing = false;
                                            string roomId6 = "";
                                            if (ConferenceData.Instance.SRSRoominfo != null)
                                            {
                                                if (ConferenceData.Instance.SRSRoominfo.roomInfo != null)
                                                {
                                                    roomId6 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                                }
                                                else
                                                {
                                                    roomId6 = ConferenceData.Instance.SRSRoominfo.roomId;
                                                }
                                            }
                                            else
                                            {
                                                if (list[1] == "NormalLeave" && ConferenceData.Instance.SRSRoominfo == null)
                                                    break;
                                                roomId6 = list[2];
                                            }
                                            if (list[1] == "ShareLeave")
                                            {
                                                // On a share leave, roomInfo is used when present;
                                                // otherwise the id worked out above.
                                                if (ConferenceData.Instance.SRSRoominfo?.roomInfo == null)
                                                {
                                                    XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId6, null, "109" + SelfData.Instance.SelfInfo.mzNum);
                                                }
                                                else
                                                {
                                                    XmppConferenceHelper<object>.SendConferenceInfo(list[0], ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, null, "109" + SelfData.Instance.SelfInfo.mzNum);
                                                }
                                            }
                                            else
                                            {
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId6, null, SelfData.Instance.SelfInfo.mzNum);
                                                ConferenceData.Instance.SRSRoominfo = null;
                                            }
                                            break;
                                        case "act_close_room":
                                        case "act_close_srs_room":
                                        case "act_open_video":
                                        case "act_close_video":
                                        case "act_open_mic":
                                        case "act_close_mic":
                                        case "act_open_srs_video":
                                        case "act_close_srs_video":
                                        case "act_open_srs_mic":
                                        case "act_close_srs_mic":
                                        case "act_open_speaker":
                                        case "act_close_speaker":
                                            string roomId7 = "";
                                            // list[1] is used as the room id only when no room
                                            // data exists at all. Otherwise IsSrsServer decides
                                            // which room's id is used.
                                            if (ConferenceData.Instance.Roominfo == null && ConferenceData.Instance.SRSRoominfo == null)
                                            {
                                                roomId7 = list[1];
                                            }
                                            else
                                            {
                                                if (ConferenceData.Instance.IsSrsServer)
                                                    roomId7 = ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                                else
                                                    roomId7 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            }
                                            // The Count check lets these actions arrive as a
                                            // single-element list. "NormalShare" sends with "109"
                                            // prefixed to the local number.
                                            if (list.Count > 1 && list[1] == "NormalShare")
                                            {
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId7, null, "109" + SelfData.Instance.SelfInfo.mzNum);
                                            }
                                            else
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId7, null);
                                            // Closing either kind of room clears both rooms' data
                                            // and the in-conference flag. This happens after the
                                            // close has been sent, which still needs that data to
                                            // find the room id.
                                            if (list[0] == "act_close_room" || list[0] == "act_close_srs_room")
                                            {
                                                ConferenceData.Instance.IsConferenceing = false;
                                                ConferenceData.Instance.Roominfo = null;
                                                ConferenceData.Instance.SRSRoominfo = null;
                                            }
                                            break;
                                        case "act_chat":
                                        case "act_srs_chat":
                                            string roomId8 = "";
                                            if (ConferenceData.Instance.IsSrsServer)
                                                roomId8 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            else
                                                roomId8 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            // list[1] must be the JSON of a SendChatMsgModel.
                                            // Malformed JSON throws, and the message is dropped by
                                            // the catch below.
                                            XmppConferenceHelper<SendChatMsgModel>.SendConferenceInfo(list[0], roomId8, JsonConvert.DeserializeObject<SendChatMsgModel>(list[1]));
                                            break;
                                        case  "act_chg_srs_nickName":
                                            string roomId9 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            ChangeDisplayNameModel changeDisplayNameModel = new ChangeDisplayNameModel();
                                            changeDisplayNameModel.nickName = list[1];
                                            XmppConferenceHelper<ChangeDisplayNameModel>.SendConferenceInfo(list[0], roomId9, changeDisplayNameModel);
                                            break;
                                        case "act_preside_reset":
                                        case "act_preside_srs_reset":
                                        case "act_enable_hostAccessLock":
                                        case "act_enable_srs_hostAccessLock":
                                        case "act_disenable_hostAccessLock":
                                        case "act_disenable_srs_hostAccessLock":
                                        case "act_enable_joinLock":
                                        case "act_enable_srs_joinLock":
                                        case "act_disenable_joinLock":
                                        case "act_disenable_srs_joinLock":
                                        case "act_enable_mic":
                                        case "act_enable_srs_mic":
                                        case "act_disenable_mic":
                                        case "act_disenable_srs_mic":
                                        case "act_enable_psLock":
                                        case "act_enable_srs_psLock":
                                        case "act_disenable_psLock":
                                        case "act_disenable_srs_psLock":
                                        case "act_cohost_set":
                                        case "act_cohost_srs_set":
                                        case "act_cohost_cancel":
                                        case "act_cohost_srs_cancel":
                                        case "act_presenter_set":
                                        case "act_presenter_srs_set":
                                        case "act_presenter_cancel":
                                        case "act_presenter_srs_cancel":
                                        case "act_chat_permission":
                                        case "act_chat_srs_permission":
                                            string roomId10 = "";
                                            if (ConferenceData.Instance.IsSrsServer)
                                                roomId10 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            else
                                                roomId10 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            // list[1] carries the room-control payload as JSON.
                                            // The action name alone tells the server which setting
                                            // to change.
                                            XmppConferenceHelper<RoomControlContent>.SendConferenceInfo(list[0], roomId10, JsonConvert.DeserializeObject<RoomControlContent>(list[1]));
                                            break;
                                        case "cmd_leave_room":
                                        case "cmd_leave_srs_room":
                                        case "cmd_open_video":
                                        case "cmd_open_srs_video":
                                        case "cmd_close_video":
                                        case "cmd_close_srs_video":
                                        case "cmd_open_mic":
                                        case "cmd_open_srs_mic":
                                        case "cmd_close_mic":
                                        case "cmd_close_srs_mic":
                                        case "cmd_open_speaker":
                                        case "cmd_close_speaker":
                                            string roomId11 = "";
                                            if (ConferenceData.Instance.IsSrsServer)
                                                roomId11 = ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            else
                                                roomId11 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            XmppConferenceHelper<MemberControlContent>.SendConferenceInfo(list[0], roomId11, JsonConvert.DeserializeObject<MemberControlContent>(list[1]));
                                            break;
                                        case "act_winst_join":
                                        case "act_winst_srs_join":
                                            string roomId12 = "";
                                            if (ConferenceData.Instance.IsSrsServer)
                                                roomId12 = ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            else
                                                roomId12 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            XmppConferenceHelper<RequestShareContentModel>.SendConferenceInfo(list[0], roomId12, new RequestShareContentModel() { stType = "scPC", isCloseMic = list[1] });
                                            break;
                                        case "act_invite_refuse":
                                        case "act_invite_srs_refuse":
                                            // Refusals use tempRoomId because the user never
                                            // joined the room, so no room data exists for it.
                                            XmppConferenceHelper<object>.SendConferenceInfo(list[0], ConferenceData.Instance.tempRoomId, null, SelfData.Instance.SelfInfo.mzNum);
                                            break;
                                        case "act_continue_screen":
                                        case "act_continue_srs_screen":
                                        case "act_pause_screen":
                                        case "act_pause_srs_screen":
                                            string roomId13 = "";
                                            if (ConferenceData.Instance.IsSrsServer)
                                                roomId13 = ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId;
                                            else
                                                roomId13 = ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId;
                                            // Any value other than NormalShare or WirelessShare
                                            // sends nothing. WirelessShare takes its room id from
                                            // list[2] instead of the room data.
                                            if (list[1] == "NormalShare")
                                            {
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], roomId13, null, "109" + SelfData.Instance.SelfInfo.mzNum);
                                            }
                                            else if (list[1] == "WirelessShare")
                                            {
                                                XmppConferenceHelper<object>.SendConferenceInfo(list[0], list[2], null, SelfData.Instance.SelfInfo.mzNum);
                                            }
                                            break;
                                        case "act_srs_play":
                                            // list[1] is arbitrary JSON that is forwarded as-is,
                                            // and list[2] is the sender number.
                                            XmppConferenceHelper<object>.SendConferenceInfo(list[0], ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, JsonConvert.DeserializeObject<object>(list[1]), list[2]);
                                            break;
                                        case "act_start_srs_record":
                                        case "act_update_srs_record":
                                            XmppConferenceHelper<object>.SendConferenceInfo(list[0], ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, JsonConvert.DeserializeObject<object>(list[1]));
                                            break;
                                        case "act_suspend_srs_record":
                                        case "act_recovery_srs_record":
                                        case "act_stop_srs_record":
                                            XmppConferenceHelper<object>.SendConferenceInfo(list[0], ConferenceData.Instance.SRSRoominfo.roomId ?? ConferenceData.Instance.SRSRoominfo.roomInfo.room_status.roomId, null);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception es)
                    {
                        Console.WriteLine(es.Message);
                    }
                }
            });
        }
        /// <summary>
        /// Callers must not change the list after enqueuing it, because the sender reads it later
        /// on another thread.
        /// </summary>
        public void AddMessage(List<string> message)
        {
            lock (obj)
            {
                needToSendinfo.Enqueue(message);
            }
        }
        /// <summary>
        /// 构造JoinRoomJsonModel
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="confpass"></param>
        /// <param name="nickname"></param>
        /// <returns></returns>
        private static JoinRoomJsonModel ConstructJoinRoomJsonModel(string roomId,string confpass,string nickname,bool isCloseMic,bool isCloseVideo,string icon)
        {
            JoinRoomJsonModel jm = new JoinRoomJsonModel()
            {
                password = confpass,
                nickName = nickname,
                isCloseMic = isCloseMic,
                isCloseVideo = isCloseVideo,
                roomId = roomId,
                avatarID = icon,
                cliInfs = new LocalDEeviceModel()
                {
                    source = "PC",
                    cpu_model = LocalPCInfoData.Instance.CpuModel,
                    cpu_num = LocalPCInfoData.Instance.CpuCores,
                    cpu_freq = LocalPCInfoData.Instance.CpuFrequency,
                    mem = LocalPCInfoData.Instance.Memory
                },
            };
            return jm;
        }

        private static JoinSRSRoomJsonModel ConstructJoinSRSRoomJsonModel(string roomId, string confpass, string nickname,bool isPlay,bool isCloseMic,bool isCloseVideo,bool isScreenOnly,bool isWirelessScreenJoin)
        {
            // Builds the local UTC offset as text. For example, +8:00 becomes "+08:00", and -3:30
            // becomes "-03:30".
            var zoneInfo = TimeZoneInfo.Local;
            var zone = zoneInfo.GetUtcOffset(DateTime.Now);
            // The sign comes from the comparison, so hours and minutes are written without one.
            int h = Math.Abs(zone.Hours);
            int m = Math.Abs(zone.Minutes);
            String yz = (zone < TimeSpan.Zero ? "-" : "+") + h.ToString("D2") + ":" + m.ToString("D2");
            JoinSRSRoomJsonModel jm = new JoinSRSRoomJsonModel()
            {
                password = confpass,
                nickName = nickname,
                isCloseMic = isCloseMic,
                isCloseVideo = isCloseVideo,
                roomId = roomId,
                isPlay = isPlay,
                timeZone = "(GMT" + yz + ")",
                cliInfs = new LocalDEeviceModel()
                {
                    source = "PC",
                    cpu_model = LocalPCInfoData.Instance.CpuModel,
                    cpu_num = LocalPCInfoData.Instance.CpuCores,
                    cpu_freq = LocalPCInfoData.Instance.CpuFrequency,
                    mem = LocalPCInfoData.Instance.Memory
                },
                isScreenOnly = isScreenOnly,
                isWirelessScreenJoin = isWirelessScreenJoin
            };
            return jm;
        }
    }
}
