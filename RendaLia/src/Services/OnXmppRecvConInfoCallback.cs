/*
 * Handles conference messages from the XMPP layer. A single static delegate receives an action, a
 * room and a JSON content string, deserializes the content into the model that action calls for,
 * and publishes CONF_MessageEventArg events through EventAggregator. It also drives media work.
 * SDP answers and ICE candidates go to the peer connection found in
 * ConferenceData.Instance.PeerconnectionMapping, and join messages open download connections.
 * ConferenceData.Instance.Roominfo is the shared state between messages: answer_join_room writes
 * it, and later join_room status messages read its coturn settings, so that reply must be handled
 * first. Private helpers turn action strings into enum values and flags, and actions not listed
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaLia.DAL;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Helpers;
using RendaLia.Models;
using RendaLia.Models.Json.Conference;
using RendaLia.Struct;

namespace RendaLia.Services
{
    /// <summary>
    /// All members are static, and the class keeps no state of its own apart from the delegate
    /// instance below.
    /// </summary>
    class OnXmppRecvConInfoCallback
    {
       /// <summary>
       /// Created once when the type is initialized. Each invocation handles one message: action
       /// selects the case and content holds its JSON body. Every case ends in break, so a message
       /// yields only the events of its own case.
       /// </summary>
       internal static OnXmppRecvConfInfo confInfo = new OnXmppRecvConfInfo((action, room, content) =>
        {
            Console.WriteLine("RendaLia.Services OnXmppRecvConInfoCallback V6.0.24");
            LogsHelper.WriteLog("SRSServer OnXmppRecvConInfoCallback V6.0.24 Record");
            switch (action)
            {
                case "answer_join_room":
                    {
                        // Roominfo is assigned before return_code is checked, so a failed reply
                        // also replaces any earlier room info, and the join_room branch later
                        // reads coturn from whatever was stored here.
                        var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvJoinroomInfo>(content);
                        DAL.ConferenceData.Instance.Roominfo = jsonObj;
                        LogsHelper.WriteLog("answer_join_room -- return_code: " + jsonObj.return_code);
                        // On failure only result_code is forwarded, as JoinFailureReason;
                        // roomInfo, myself_info and coturn are not read on this path.
                        if (jsonObj.return_code == false)
                        {
                            LogsHelper.WriteLog("answer_join_room fail -- result_code: " + jsonObj.result_code);
                            EventAggregator<CONF_MessageEventArg>.Instance.Publish("answer_join_room", 
                                new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.JoinroomResult,
                                    Content = new JoinRoomResultModel
                                    {
                                        Result = jsonObj.return_code,
                                        JoinFailureReason=jsonObj.result_code
                                    }
                                });
                            // This break sits inside the braces of the case and leaves the outer
                            // switch, so no member list or connection is produced for a failed
                            // join.
                            break;
                        }
                        else
                        {
                            // On success the model takes its room fields from
                            // roomInfo.room_status, plus rCreateTime and level from the top level;
                            // level becomes CanshowVideo.
                            JoinRoomResultModel mode = new JoinRoomResultModel
                            {
                                Result = jsonObj.return_code,
                                RoomId = jsonObj.roomInfo.room_status.roomId,
                                RoomName = jsonObj.roomInfo.room_status.roomName,
                                Creator = jsonObj.roomInfo.room_status.creator,
                                CreateTime = jsonObj.rCreateTime,
                                HostNumber = jsonObj.roomInfo.room_status.host,
                                CoHost = jsonObj.roomInfo.room_status.cohost,
                                PresenterNum = jsonObj.roomInfo.room_status.presenter,
                                RoomPassword=jsonObj.roomInfo.room_status.password,
                                CanshowVideo=jsonObj.level
                            };
                            // Only whether a password is set is written to the log; a non-empty
                            // value is replaced by three asterisks.
                            LogsHelper.WriteLog("answer_join_room -- RoomPassword: " + (string.IsNullOrEmpty(mode.RoomPassword) ? "none" : "***"));
                            // The join result is published before the member list, so subscribers
                            // receive the room details before the MemberJoin event that follows.
                            EventAggregator<CONF_MessageEventArg>.Instance.Publish("answer_join_room", new CONF_MessageEventArg
                            {
                                Type = CONF_MessageEnum.JoinroomResult,
                                Content = mode
                            });
                            // The local user goes first in the list, followed by the members
                            // already in the room. Only this self entry copies Mobile; the entries
                            // for existing members leave it unset.
                            List<ConfMemberInfo> tempList = new List<ConfMemberInfo>();
                            tempList.Add(new ConfMemberInfo()
                            {
                                IdType = jsonObj.myself_info.idType,
                                AvatarId = jsonObj.myself_info.avatarID,
                                Number = jsonObj.myself_info.number,
                                NickName = jsonObj.myself_info.nickName,
                                Mobile = jsonObj.myself_info.mobile,
                                IsCloseMic = jsonObj.myself_info.isCloseMic,
                                IsCloseVideo = jsonObj.myself_info.isCloseVideo,
                                IsCloseSpeaker=jsonObj.myself_info.isCloseSpeaker
                            });
                            // Download connections are opened here only when at least one other
                            // member is already present. A user who joins an empty room gets them
                            // from the first join_room status message instead.
                            if (jsonObj.roomInfo.participants_exist.Count() > 0)
                            {
                                foreach (Participants_Exist member in jsonObj.roomInfo.participants_exist)
                                {
                                    tempList.Add(new ConfMemberInfo()
                                    {
                                        IdType = member.idType,
                                        AvatarId = member.avatarID,
                                        Number = member.number,
                                        NickName = member.nickName,
                                        IsCloseMic = member.isCloseMic,
                                        IsCloseVideo = member.isCloseVideo,
                                        IsCloseSpeaker = member.isCloseSpeaker
                                    });
                                }
                                // One pair of download connections for the members already
                                // present, however many there are.
                                ConferenceService.CreateVideoDownLoadConnection(jsonObj.coturn.turn, jsonObj.coturn.stun, jsonObj.coturn.connectType);
                                ConferenceService.CreateAudioDownLoadConnection(jsonObj.coturn.turn, jsonObj.coturn.stun, jsonObj.coturn.connectType);

                            }
                            // MemberJoin is published even when nobody else was present; in that
                            // case the JSON array holds only the local user's entry.
                            EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                            {
                                Type = CONF_MessageEnum.RoomStateChange,
                                Content = new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.MemberJoin,
                                    Content = Newtonsoft.Json.JsonConvert.SerializeObject(tempList)
                                }
                            });
                            break;
                        }
                    }
                case "session-accept":
                    {
                        // The SDP is applied as the remote "answer" on the peer connection mapped
                        // to the sender's peerNumber. FirstOrDefault takes the first mapping if
                        // several share that number.
                        SendSDPModel item = Newtonsoft.Json.JsonConvert.DeserializeObject<SendSDPModel>(content);
                        var curretnVnc = ConferenceData.Instance.PeerconnectionMapping.FirstOrDefault(p => p.PeerNumber == item.peerNumber);
                        MediaHelper.ConversationHelper.Media_SetRemoteDescription(curretnVnc.PeerConnectionId, "answer", item.sdp);
                        break;
                    }
                case "transport-add":
                    {
                        // The candidate is added to the peer connection mapped to peerNumber.
                        // sdpMLineIndex goes through Convert.ToInt32 because the media call takes
                        // an int.
                        SendCandidataModel item = Newtonsoft.Json.JsonConvert.DeserializeObject<SendCandidataModel>(content);
                        var curretnVnc = ConferenceData.Instance.PeerconnectionMapping.FirstOrDefault(p => p.PeerNumber == item.peerNumber);
                        MediaHelper.ConversationHelper.Media_AddIceCandidate(curretnVnc.PeerConnectionId, item.candidateStr, Convert.ToInt32(item.sdpMLineIndex), item.sdpMid);
                        break;
                    }
                // This reply is only logged; no event is published for it.
                case "answer_req_pg":
                    LogsHelper.WriteLog("answer_req_pg===" + content);
                    break;
                case "answer_invite_room":
                    {
                        // The overall return_code and each invitee's number and status are copied.
                        // The result is published as a JSON string rather than as an object,
                        // unlike the JoinroomResult content.
                        var item = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvInviteResultModel>(content);
                        SendInviteResultModel inviteResult = new SendInviteResultModel
                        {
                            Result = item.return_code
                        };
                        foreach (var temp in item.invitees)
                        {
                            inviteResult.InviteeStatus.Add(new SendInviteResultModel.Invitee
                            {
                                Number = temp.number,
                                Status = temp.status
                            });
                        }
                        EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                        {
                            Type = CONF_MessageEnum.InviteResult,
                            Content = Newtonsoft.Json.JsonConvert.SerializeObject(inviteResult)
                        });
                        break;
                    }
                case "cmd_invite_room":
                    {
                        // For an incoming conference invitation only the inviter, room id and room
                        // name are forwarded, serialized to JSON for the ConfCallIncoming event.
                        var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvCallingModel>(content);
                        SendConfIncomingModel model = new SendConfIncomingModel
                        {
                            Inviter = jsonObj.inviter,
                            RoomId = jsonObj.roomId,
                            RoomName = jsonObj.roomName
                        };
                        EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                        {
                            Type = CONF_MessageEnum.ConfCallIncoming,
                            Content = Newtonsoft.Json.JsonConvert.SerializeObject(model)
                        });
                        break;
                    }
                case "msg_room_status":
                    {
                        // The body is deserialized once, and chg_reason decides which of its
                        // fields is read: participants_leave, participants_chg, participants_join
                        // or room_status.
                        var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvRoomStateChangedModel>(content);
                        switch (jsonObj.chg_reason)
                        {
                            case "leave_room":
                                // Only the numbers of the leaving members are sent, as a JSON
                                // array of strings.
                                List<string> leaveNumber = new List<string>();
                                foreach (var item in jsonObj.participants_leave)
                                {
                                    leaveNumber.Add(item.number);
                                }
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.RoomStateChange,
                                    Content = new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.MemberLeave,
                                        Content = Newtonsoft.Json.JsonConvert.SerializeObject(leaveNumber)
                                    }
                                });
                                break;
                            // These reasons are matched but publish nothing.
                            case "room_chg_host":
                                break;
                            case "room_chg_hostAccessLock":
                                break;
                            case "room_chg_joinLock"://房间状态
                                // joinLock is passed through as its own value rather than
                                // serialized, so subscribers receive it typed as the room_status
                                // model declares it.
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                 {
                                     Type = CONF_MessageEnum.RoomStateChange,
                                     Content = new RoomStateChangedModel
                                     {
                                         ChangedType = RoomStateChangedEnum.JoinLockChanged,
                                         Content = jsonObj.room_status.joinLock
                                     }
                                 });
                                break;
                            case "room_chg_mic":
                                // This is the room-wide mic state taken from room_status;
                                // per-member mic changes arrive under user_chg instead.
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                 {
                                     Type = CONF_MessageEnum.RoomStateChange,
                                     Content = new RoomStateChangedModel
                                     {
                                         ChangedType = RoomStateChangedEnum.MuteChanged,
                                         Content = jsonObj.room_status.isCloseMic
                                     }
                                 });
                                break;
                            case "user_chg":
                                // Only the six open/close device actions are forwarded; any other
                                // actType under user_chg is dropped.
                                switch (jsonObj.actType)
                                {
                                    case "act_open_video"://会议成员音视频设备状态
                                    case "act_close_video":
                                    case "act_open_mic":
                                    case "act_close_mic":
                                    case "act_open_speaker":
                                    case "act_close_speaker":
                                        // Every member listed in participants_chg gets the same
                                        // state flag, which GetRoomStateChangeModel derives from
                                        // actType.
                                        List<string> changeNumber = new List<string>();
                                        foreach (var member in jsonObj.participants_chg)
                                        {
                                            changeNumber.Add(member.number);
                                        }
                                        EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                        {
                                            Type = CONF_MessageEnum.RoomStateChange,
                                            Content = GetRoomStateChangeModel(jsonObj.actType, changeNumber)
                                        });
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case "room_chg_psLock":
                                break;
                            case "act_cohost_set":
                            case "act_cohost_cancel":
                                // room_status.obj holds the number whose role changed; the set or
                                // cancel action becomes States true or false.
                                var model = GetSendIdentityChangeModel(jsonObj.chg_reason, jsonObj.room_status.obj);
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.RoomStateChange,
                                    Content = new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.CohostChanged,
                                        Content = Newtonsoft.Json.JsonConvert.SerializeObject(model)
                                    }
                                });
                                break;
                            case "act_presenter_set":
                            case "act_presenter_cancel":
                                // Same mapping as the cohost case; only the published change type
                                // differs.
                                var model1 = GetSendIdentityChangeModel(jsonObj.chg_reason, jsonObj.room_status.obj);
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.RoomStateChange,
                                    Content = new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.PresenterChanged,
                                        Content = Newtonsoft.Json.JsonConvert.SerializeObject(model1)
                                    }
                                });
                                break;
                            case "join_room":
                                List<ConfMemberInfo> tempList = new List<ConfMemberInfo>();
                                // An empty participants_join still publishes MemberJoin, with "[]"
                                // as content.
                                if (jsonObj.participants_join.Length > 0)
                                {
                                    foreach (var member in jsonObj.participants_join)
                                    {
                                        tempList.Add(new ConfMemberInfo()
                                        {
                                            IdType = member.idType,
                                            AvatarId = member.avatarID,
                                            Number = member.number,
                                            NickName = member.nickName,
                                            IsCloseMic = member.isCloseMic,
                                            IsCloseVideo = member.isCloseVideo,
                                            IsCloseSpeaker = member.isCloseSpeaker
                                        });
                                    }
                                }
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.RoomStateChange,
                                    Content = new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.MemberJoin,
                                        Content = Newtonsoft.Json.JsonConvert.SerializeObject(tempList)
                                    }
                                });
                                // The coturn settings come from the Roominfo stored by the last
                                // answer_join_room. Each join_room message opens another pair of
                                // download connections.
                                var coninfo = DAL.ConferenceData.Instance.Roominfo;
                                ConferenceService.CreateVideoDownLoadConnection(coninfo.coturn.turn, coninfo.coturn.stun, coninfo.coturn.connectType);
                                ConferenceService.CreateAudioDownLoadConnection(coninfo.coturn.turn, coninfo.coturn.stun, coninfo.coturn.connectType);
                                break;
                            case "act_chg_stType":
                                // content is deserialized a second time, into the share-specific
                                // model, because its participants_chg entries carry stType.
                                RecvMemberShareResultModel resultModel = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvMemberShareResultModel>(content);
                                SendMemberShareModel shareModel = GetSendMemberShareModel(resultModel);
                                EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                                {
                                    Type = CONF_MessageEnum.RoomStateChange,
                                    Content = new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                        Content = Newtonsoft.Json.JsonConvert.SerializeObject(shareModel)
                                    }
                                });
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case "cmd_leave_room":
                case "cmd_open_video":
                case "cmd_close_video":
                case "cmd_open_mic":
                case "cmd_close_mic":
                case "cmd_open_speaker":
                case "cmd_close_speaker":
                    // All seven commands share the HostCommand event type, and GetHostCommand
                    // turns the action string into the matching enum value.
                    EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                    {
                        Type = CONF_MessageEnum.HostCommand,
                        Content = GetHostCommand(action)
                    });
                    break;
                case "msg_warn_roomclose":
                    // Content is empty because the event type alone carries the meaning; the same
                    // holds for IncomingAcceptByOther below.
                    EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                    {
                        Type = CONF_MessageEnum.RoomClosed,
                        Content = ""
                    });
                    break;
                case "msg_invite_acceptByOther":
                    EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                    {
                        Type = CONF_MessageEnum.IncomingAcceptByOther,
                        Content = ""
                    });
                    break;
                case "answer_winst_join":
                    {
                        // For a screen-share join reply, the sharer's number and return_code are
                        // forwarded as JSON in a ShareScreenResult event.
                        RecvShareResult recvShare = Newtonsoft.Json.JsonConvert.DeserializeObject<RecvShareResult>(content);
                        SendShareResultModel sendShare = new SendShareResultModel
                        {
                            Number = recvShare.number,
                            Result = recvShare.return_code
                        };
                        EventAggregator<CONF_MessageEventArg>.Instance.Publish(null, new CONF_MessageEventArg
                        {
                            Type = CONF_MessageEnum.ShareScreenResult,
                            Content = Newtonsoft.Json.JsonConvert.SerializeObject(sendShare)
                        });
                        break;
                    }
                default:
                    break;
            }
        });

        /// <summary>
        /// Turns a user_chg actType into a change type and a state flag. State is the negation of
        /// "contains open", so true means the device was closed. For example, act_close_mic gives
        /// MemberMicChanged with State true, and act_open_video gives MemberCamChanged with State
        /// false. Video is tested before mic, and anything with neither, meaning the speaker
        /// actions, becomes MemberSpeakerChanged.
        /// </summary>
        private static RoomStateChangedModel GetRoomStateChangeModel(string action, List<string> numbers)
        {
            bool type = false;
            if (action.Contains("open"))
            {
                type = true;
            }
            RoomStateChangedEnum changeType;
            if (action.Contains("video"))//视频
            {
                changeType = RoomStateChangedEnum.MemberCamChanged;
            }
            else if (action.Contains("mic"))
            {
                changeType = RoomStateChangedEnum.MemberMicChanged;
            }
            else
            {
                changeType = RoomStateChangedEnum.MemberSpeakerChanged;
            }
            return new RoomStateChangedModel
            {
                ChangedType = changeType,
                Content = Newtonsoft.Json.JsonConvert.SerializeObject(new SendMemberStateChangeModel
                {
                    Numbers = numbers,
                    State = !type
                })
            };
        }

        /// <summary>
        /// Maps the seven cmd_ actions one to one. The default also returns RequestLeaveRoom, but
        /// the only caller passes one of those seven.
        /// </summary>
        private static HostCommandEnum GetHostCommand(string action)
        {
            switch (action)
            {
                case "cmd_leave_room":
                    return HostCommandEnum.RequestLeaveRoom;
                case "cmd_open_video":
                    return HostCommandEnum.RequestOpenCam;
                case "cmd_close_video":
                    return HostCommandEnum.RequestCloseCam;
                case "cmd_open_mic":
                    return HostCommandEnum.RequestOpenMic;
                case "cmd_close_mic":
                    return HostCommandEnum.RequestCloseMic;
                case "cmd_open_speaker":
                    return HostCommandEnum.RequestOpenSpeaker;
                case "cmd_close_speaker":
                    return HostCommandEnum.RequestCloseSpeaker;
                default:
                    return HostCommandEnum.RequestLeaveRoom;
            }
        }

        /// <summary>
        /// Set actions give States true and cancel actions give false. Cohost and presenter produce
        /// identical models, so the caller's choice of event type is what tells them apart. Any
        /// other action returns the empty model created first.
        /// </summary>
        private static SendIdentityChangeModel GetSendIdentityChangeModel(string action, string number)
        {
            SendIdentityChangeModel model = new SendIdentityChangeModel();
            switch (action)
            {
                case "act_cohost_set":
                    model = new SendIdentityChangeModel { Number = number, States = true };
                    break;
                case "act_cohost_cancel":
                    model = new SendIdentityChangeModel { Number = number, States = false };
                    break;
                case "act_presenter_set":
                    model = new SendIdentityChangeModel { Number = number, States = true };
                    break;
                case "act_presenter_cancel":
                    model = new SendIdentityChangeModel { Number = number, States = false };
                    break;
            }
            return model;
        }

        /// <summary>
        /// Reads only the first entry of participants_chg, so that array must hold at least one
        /// element. "normal" gives Result false and an empty Platform, scTVX and scIOS give TVX and
        /// Ios with Result true, and any other stType is reported as Android with Result true.
        /// </summary>
        private static SendMemberShareModel GetSendMemberShareModel(RecvMemberShareResultModel resultModel)
        {
            string platform = "";
            bool result = false;
            if (resultModel.participants_chg[0].stType == "normal")
            {

            }
            else if (resultModel.participants_chg[0].stType == "scTVX")
            {
                platform = "TVX";
                result = true;
            }
            else if (resultModel.participants_chg[0].stType == "scIOS")
            {
                platform = "Ios";
                result = true;
            }
            else
            {
                platform = "Android";//实际可能为其他
                result = true;
            }
            return new SendMemberShareModel
            {
                Result = result,
                Number = resultModel.participants_chg[0].number,
                Platform = platform
            };
        }
    }
}
