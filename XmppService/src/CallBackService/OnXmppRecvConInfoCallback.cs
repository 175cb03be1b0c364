using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XmppService.DAL;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.Model;
using XmppService.Model.Conference;
using XmppService.XmppEnum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace XmppService.CallBackService
{
    /// <summary>
    /// Everything here is static except the constructor, which only starts the queue-draining loop.
    /// The conference state read and written by the handlers lives in ConferenceData.Instance,
    /// SelfData.Instance and XmppSendInfoHelper.Instance, not in this class.
    /// </summary>
    internal class OnXmppRecvConInfoCallback
    {
        /// <summary>
        /// Private, so an instance can only be created from inside this class. Each instance starts
        /// one more endless polling loop over the shared static queue.
        /// </summary>
        private OnXmppRecvConInfoCallback()
        {
            // Task.Factory.StartNew with no options runs the loop on a thread-pool worker. Because
            // the loop never exits, that worker stays occupied for the life of the process.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    // The count check stops Dequeue from being called on an empty queue, which
                    // would throw InvalidOperationException.
                    if (ConfMsgs.Count>0)
                    {
                        // Each pass takes at most one message, and messages are handled in the
                        // order they were enqueued. Work is serialized because GetConfMessage runs
                        // synchronously until its first incomplete await.
                        ConfMsg msg = ConfMsgs.Dequeue();
                        GetConfMessage(msg.Action,msg.Room,msg.Content);
                    }
                    // Sleeps 20 ms on every pass, whether or not a message was handled. This caps
                    // the drain rate at roughly 50 messages a second and keeps an empty queue from
                    // spinning a core.
                    Thread.Sleep(20);
                }
            });
        }

        
        /// <summary>
        /// A shared static buffer of ConfMsg items, each carrying Action, Room and Content. It is
        /// read only by the polling loop above. Whatever enqueues must fill all three fields,
        /// because they are passed straight to GetConfMessage.
        /// </summary>
        internal static Queue<ConfMsg> ConfMsgs = new Queue<ConfMsg>();
        /// <summary>
        /// This is the native receive callback. Every message is logged and dispatched at once on
        /// the caller's thread; nothing is queued.
        /// </summary>
        internal static OnXmppRecvConfInfo confInfo =
            new OnXmppRecvConfInfo(
                (action, room, content) =>
                {
                    // The raw action, room and content are written to the log before any
                    // filtering. Messages that GetConfMessage later drops still leave a trace
                    // here.
                    LogsHelper.WriteLog($"RecvConfInfo:\r\nAction:{action}\r\nRoom:{room}\r\nContent:{content}");
                    // GetConfMessage is async void, so this call returns to the native caller as
                    // soon as the handler reaches an await that does not finish synchronously.
                    // That only happens in the join paths. Exceptions thrown after that point
                    // cannot reach the callback.
                    GetConfMessage(action,room,content);
                });

        
        /// <summary>
        /// This is the single dispatcher for every conference action. It returns nothing. Results
        /// leave only as EventAggregator publications and as writes to ConferenceData, SelfData and
        /// XmppSendInfoHelper. Most payloads are double-serialized: an inner model is turned into a
        /// JSON string, wrapped in a RoomStateChangedModel or sent directly, and serialized again
        /// into ConferenceMessageEventArg.Content.
        /// </summary>
        private static async void GetConfMessage(string action, string room, string content)
        {
            #region
            // This gate applies only while neither room record is set, that is, before a join
            // response has been stored. In that state, only join answers, invites, leave and close
            // commands, SDP and candidate exchange, share-screen answers and one kind of
            // room-status message are let through. Every other action returns here without
            // publishing.
            if (ConferenceData.Instance.Roominfo == null&& ConferenceData.Instance.SRSRoominfo==null)
            {
                // The list holds exact action strings. For example,
                // "answer_join_srs_room_reconnect", "msg_room_srs_status" and
                // "answer_invite_srs_room" are not in it, so they are dropped while no room record
                // exists.
                if (action == "answer_join_room" || action == "answer_join_srs_room" || action == "msg_warn_roomclose"
                                                 || action == "msg_warn_srs_roomclose" ||
                                                 action == "answer_share_screen_join" ||
                                                 action == "answer_share_screen_srs_join" || action == "cmd_invite_srs_room" ||
                                                 action == "cmd_leave_srs_room" || action == "session-accept" ||
                                                 action == "transport-add" || action == "cmd_invite_room" || action == "cmd_leave_room" ||
                                                 action=="msg_room_status")
                {
                    // For msg_room_status the content is deserialized once here just to check the
                    // reason. It is deserialized again inside the switch if it passes.
                    if (action=="msg_room_status")
                    {
                        RecvRoomStateChangedModel status =
                            JsonConvert.DeserializeObject<RecvRoomStateChangedModel>(content);
                        // Before joining, only a presenter assignment is accepted from room
                        // status. For example, a msg_room_status with chg_reason "join_room"
                        // returns here, while one with "act_presenter_set" goes on to publish
                        // PresenterChanged.
                        if (status.chg_reason != "act_presenter_set")
                        {
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            #endregion
            // From here, every known action string maps to one handler block. Most actions have a
            // plain and an "srs" spelling that share a case. Unknown actions reach the default and
            // produce nothing.
            switch (action)
            {
                //加入会议
                case "answer_join_srs_room":
                    // The response is stored in ConferenceData before return_code is checked, so
                    // even a failed join leaves SRSRoominfo non-null. As a result, the gate at the
                    // top of this method no longer treats the client as outside a room.
                    RecvJoinSRSroomInfo recvsrsinfo = JsonConvert.DeserializeObject<RecvJoinSRSroomInfo>(content);
                    ConferenceData.Instance.SRSRoominfo = recvsrsinfo;
                    // A true return_code means the server accepted the join. Only then are
                    // roomInfo, room_status, participants_exist and myself_info read. The failure
                    // branch uses only top-level fields.
                    if (recvsrsinfo.return_code)
                    {
                        // IsConferenceing is set before any subscriber is notified. Subscribers
                        // that query ConferenceData during the join-result event already see the
                        // client as in a conference.
                        ConferenceData.Instance.IsConferenceing = true;
                        #region joinresult

                        // This flattens the nested server response into the single result model
                        // that the UI consumes. ExistMemberNum counts participants_exist as sent,
                        // before anything is removed. JoinTime is filled here but not in the
                        // reconnect path.
                        var joinRoomResult = new JoinRoomResultModel
                        {
                            Result = recvsrsinfo.return_code,
                            RoomId = recvsrsinfo.roomInfo.room_status.roomId,
                            RoomName = recvsrsinfo.roomInfo.room_status.roomName,
                            Creator = recvsrsinfo.roomInfo.room_status.creator,
                            CreatorUsername = recvsrsinfo.roomInfo.room_status.creatorUsername,
                            CreateTime = recvsrsinfo.rCreateTime,
                            HostNumber = recvsrsinfo.roomInfo.room_status.host,
                            CoHost = recvsrsinfo.roomInfo.room_status.cohost,
                            PresenterNum = recvsrsinfo.roomInfo.room_status.presenter,
                            RoomPassword = recvsrsinfo.roomInfo.room_status.password,
                            CanshowVideo = recvsrsinfo.level,
                            Coturn = recvsrsinfo.coturn,
                            RoomPublisherMaxCount = recvsrsinfo.roomInfo.room_status.publisherNumMax,
                            Sid = recvsrsinfo.roomInfo.room_status.sessionId,
                            ExistMemberNum = recvsrsinfo.roomInfo.participants_exist.Length,
                            ChatPermission = recvsrsinfo.roomInfo.room_status.chatPermission,
                            SrsUrl = recvsrsinfo.roomInfo.room_status.srs_url,
                            SrsHttpApiPort = recvsrsinfo.roomInfo.room_status.srs_http_api_port,
                            JoinTime = recvsrsinfo.myself_info.joinTime
                        };
                        // True when at least one existing participant has one of the five
                        // screen-share stType values or an open whiteboard. For example, one
                        // "scIOS" member among ten "normal" ones gives true.
                        joinRoomResult.IsScreening = recvsrsinfo.roomInfo.participants_exist.Any(x=>x.stType=="scPC"|| x.stType == "scTVX"|| x.stType == "scSHARE"|| x.stType == "scIOS"|| x.stType == "scPHONE" ||x.whiteBoardIsOpen);

                        // The local user is always the first element of the member list, built
                        // from myself_info. Existing participants follow in server order, so
                        // subscribers can rely on index 0 being self.
                        List<ConfMemberInfo> confMemberInfos = new List<ConfMemberInfo>()
                        {
                            new ConfMemberInfo()
                            {
                                IdType = recvsrsinfo.myself_info.idType,
                                AvatarId = recvsrsinfo.myself_info.avatarID,
                                Number = recvsrsinfo.myself_info.number,
                                NickName = recvsrsinfo.myself_info.nickName,
                                Mobile = recvsrsinfo.myself_info.mobile,
                                IsCloseMic = recvsrsinfo.myself_info.isCloseMic,
                                IsCloseVideo = recvsrsinfo.myself_info.isCloseVideo,
                                IsCloseSpeaker = recvsrsinfo.myself_info.isCloseSpeaker,
                                Source = recvsrsinfo.myself_info.source,
                                IsScreenOnly = recvsrsinfo.myself_info.isScreenOnly
                            }
                        };
                        // Each existing participant is copied with its media flags, pull-stream
                        // address, whiteboard settings and source. The reconnect path copies fewer
                        // fields for the same participants.
                        if (recvsrsinfo.roomInfo.participants_exist.Count() > 0)
                        {
                            foreach (var item in recvsrsinfo.roomInfo.participants_exist)
                            {
                                confMemberInfos.Add(
                                    new ConfMemberInfo()
                                    {
                                        IdType = item.idType,
                                        AvatarId = item.avatarID,
                                        Number = item.number,
                                        NickName = item.nickName,
                                        IsCloseMic = item.isCloseMic,
                                        IsCloseVideo = item.isCloseVideo,
                                        IsCloseSpeaker = item.isCloseSpeaker,
                                        Mobile = item.mobile,
                                        ShareIsPause = item.isScreenPausing,
                                        IsPlay = item.isPlay,
                                        vstreamProperty = item.vstreamProperty,
                                        PullStreamIp = item.pullStreamIp,
                                        PullStreamPort = item.pullStreamPort,
                                        WhiteBoardIsOpen = item.whiteBoardIsOpen,
                                        WhiteBoardSettingAllowOther = item.whiteBoardSettingAllowOther,
                                        WhiteBoardSettingShowNickName=item.whiteBoardSettingShowNickName,
                                        Source = item.source,
                                        IsScreenOnly = item.isScreenOnly
                                    });
                            }
                        }

                        // The member list is attached after the IsScreening calculation, so both
                        // describe the same participants_exist array.
                        joinRoomResult.MemberInfo = confMemberInfos;

                        // The JSON string is built once and reused for both publications below, so
                        // both carry identical content.
                        string joinResultJson = JsonConvert.SerializeObject(joinRoomResult);

                        // Published under the key "answer_join_room", even though the action here
                        // is the SRS variant. Awaiting this call suspends the handler, and this is
                        // where the native callback regains control.
                        var results = await EventAggregator<ConferenceMessageEventArg>.Instance.PublishAsyncWithResult("answer_join_room", new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.JoinroomResult,
                            Content = joinResultJson
                        });

                        // 检查是否有异常或取消的情况
                        if (results.Any(r => r == false))
                        {
                            // If any subscriber reports false, the method returns here. The second
                            // publish, the share and whiteboard states, the presenter and the chat
                            // permission below are then all skipped, even though IsConferenceing
                            // is already true.
                            Debug.WriteLine("事件执行失败或被取消，不执行后续逻辑");
                            return; // 直接退出逻辑
                        }
                        Debug.WriteLine("全部订阅成功执行，继续后续操作");

                        // The same join result is published a second time through the non-awaited
                        // Publish, under the same key. It runs only after every awaited subscriber
                        // returned true.
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish("answer_join_room", new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.JoinroomResult,
                            Content = joinResultJson
                        });

                        #endregion

                        #region roomstatechanged

                        // This replays the room's current share and whiteboard state as individual
                        // change events, so the UI can draw existing shares right after joining.
                        // The else-if chain means a member with a share stType never also gets a
                        // whiteboard event, even if whiteBoardIsOpen is true.
                        foreach (var member in recvsrsinfo.roomInfo.participants_exist)
                        {
                            if (member.stType == "scPC")
                            {
                                // stType "scPC" maps to Platform "PC". Every event in this loop
                                // carries Result true, because it reports a share that is already
                                // active.
                                SendMemberShareModel sendShare = new SendMemberShareModel
                                {
                                    Number = member.number,
                                    Result = true,
                                    Platform = "PC"
                                };
                                // The state replays use a null key, unlike the two join-result
                                // publications, which use "answer_join_room".
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                            Content = JsonConvert.SerializeObject(sendShare)
                                        })
                                    });
                            }
                            else if (member.stType == "scTVX")
                            {
                                // stType "scTVX" is reported as Platform "Box" here. The leave
                                // handler and GetSendMemberShareModel use "TVX" for the same
                                // stType.
                                SendMemberShareModel sendShare = new SendMemberShareModel
                                {
                                    Number = member.number,
                                    Result = true,
                                    Platform = "Box"
                                };
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                            Content = JsonConvert.SerializeObject(sendShare)
                                        })
                                    });
                            }

                            else if (member.stType == "scSHARE")
                            {
                                // "scSHARE" maps to "WirelessShare". IsPCShare is not set on this
                                // path, while the join_room status handler does set it.
                                SendMemberShareModel sendShare = new SendMemberShareModel
                                {
                                    Number = member.number,
                                    Result = true,
                                    Platform = "WirelessShare"
                                };
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                            Content = JsonConvert.SerializeObject(sendShare)
                                        })
                                    });
                            }
                            else if (member.stType == "scIOS")
                            {
                                // "scIOS" maps to the spelling "IOS" here, while the leave handler
                                // and GetSendMemberShareModel send "Ios".
                                SendMemberShareModel sendShare = new SendMemberShareModel
                                {
                                    Number = member.number,
                                    Result = true,
                                    Platform = "IOS"
                                };
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                            Content = JsonConvert.SerializeObject(sendShare)
                                        })
                                    });
                            }
                            else if (member.stType == "scPHONE")
                            {
                                // "scPHONE" maps to "Android".
                                SendMemberShareModel sendShare = new SendMemberShareModel
                                {
                                    Number = member.number,
                                    Result = true,
                                    Platform = "Android"
                                };
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                            Content = JsonConvert.SerializeObject(sendShare)
                                        })
                                    });
                            }
                            else if (member.whiteBoardIsOpen)
                            {
                                // 手动创建 JObject
                                JObject data = new JObject
                                {
                                    ["Result"] = true,
                                    ["OwnerMzNumber"] = member.number,
                                    ["AllowOther"] = member.whiteBoardSettingAllowOther,
                                    ["ShowNickName"] = member.whiteBoardSettingShowNickName
                                };

                                // 如果需要将其转换为字符串
                                string json = data.ToString();

                                // This branch runs only for members whose whiteboard is open, so
                                // Result is always true. The whiteboard payload is a plain JObject
                                // string rather than a serialized model, with the keys Result,
                                // OwnerMzNumber, AllowOther and ShowNickName.
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.WhiteBoardShareChanged,
                                            Content = json
                                        })
                                    });
                            }
                        }

                        // A presenter event is published only when room_status.presenter is
                        // non-empty. A null or "" presenter produces nothing.
                        if (!string.IsNullOrEmpty(recvsrsinfo.roomInfo.room_status.presenter))
                        {
                            // States true marks the number as presenter. This is the same shape
                            // GetSendIdentityChangeModel builds for "act_presenter_set".
                            SendIdentityChangeModel sendIdentityChange = new SendIdentityChangeModel
                            {
                                Number = recvsrsinfo.roomInfo.room_status.presenter,
                                States = true
                            };
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                new ConferenceMessageEventArg
                                {
                                    MessageType = ConferenceMessageEnum.RoomStateChange,
                                    Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                    {
                                        ChangedType = RoomStateChangedEnum.PresenterChanged,
                                        Content = JsonConvert.SerializeObject(sendIdentityChange)
                                    })
                                });
                        }

                        // The chat permission is published on every successful join that passes
                        // the subscriber check. The raw room_status.chatPermission value is used
                        // as Content without further serialization.
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                            new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.ChatPermissionChanged,
                                    Content = recvsrsinfo.roomInfo.room_status.chatPermission
                                })
                            });

                        #endregion
                    }
                    else
                    {
                        // On a rejected join the flag is cleared. The stored SRSRoominfo still
                        // holds this failed response.
                        ConferenceData.Instance.IsConferenceing = false;
                        // The failure result carries the server's result_code as
                        // JoinFailureReason, plus the top-level password and roomId, so the UI
                        // can, for example, prompt for a password. The awaited results are not
                        // inspected on this path.
                        await EventAggregator<ConferenceMessageEventArg>.Instance.PublishAsyncWithResult("answer_join_room", new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.JoinroomResult,
                            Content = JsonConvert.SerializeObject(new JoinRoomResultModel
                            {
                                Result = recvsrsinfo.return_code,
                                JoinFailureReason = recvsrsinfo.result_code,
                                RoomPassword = recvsrsinfo.password,
                                RoomId = recvsrsinfo.roomId,
                                DiffVersion = GetVersionStatus(recvsrsinfo.roomVersion, recvsrsinfo.clientVersion)
                            })
                        });

                        // The failure model is rebuilt and serialized a second time with the same
                        // values, then published synchronously under the same key, matching the
                        // two-step delivery of the success path.
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish("answer_join_room", new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.JoinroomResult,
                            Content = JsonConvert.SerializeObject(new JoinRoomResultModel
                            {
                                Result = recvsrsinfo.return_code,
                                JoinFailureReason = recvsrsinfo.result_code,
                                RoomPassword = recvsrsinfo.password,
                                RoomId = recvsrsinfo.roomId,
                                DiffVersion = GetVersionStatus(recvsrsinfo.roomVersion, recvsrsinfo.clientVersion)
                            })
                        });
                    
                    }

                    break;
                // This case handles the server's answer to a rejoin after a lost connection. It is
                // not in the gate list, so it is processed only while at least one room record is
                // already stored.
                case "answer_join_srs_room_reconnect":
                    RecvJoinSRSroomInfo roomInfo = JsonConvert.DeserializeObject<RecvJoinSRSroomInfo>(content);
                    if (roomInfo.return_code)
                    {
                        // A successful rejoin is applied only if the previously stored SRS room
                        // info has a roomInfo. Otherwise the message is dropped without any event.
                        if (ConferenceData.Instance.SRSRoominfo.roomInfo != null)
                        {
                            // The new response replaces the stored one. The filter on the next
                            // line reassigns a property of this same object, so ConferenceData
                            // also ends up holding the filtered participant array.
                            ConferenceData.Instance.SRSRoominfo = roomInfo;
                            ConferenceData.Instance.IsConferenceing = true;
                            // Removes any participant whose number equals "109" followed by the
                            // local user's mzNum before anything else reads the array. For
                            // example, with mzNum "12345", the entry "10912345" is removed and
                            // ExistMemberNum drops by one.
                            roomInfo.roomInfo.participants_exist = roomInfo.roomInfo.participants_exist.Where(p => p.number != "109" + SelfData.Instance.SelfInfo.mzNum).ToArray();
                            //重连成功
                            JoinRoomResultModel model = new JoinRoomResultModel
                            {
                                Result = roomInfo.return_code,
                                RoomId = roomInfo.roomInfo.room_status.roomId,
                                RoomName = roomInfo.roomInfo.room_status.roomName,
                                Creator = roomInfo.roomInfo.room_status.creator,
                                CreatorUsername = roomInfo.roomInfo.room_status.creatorUsername,
                                CreateTime = roomInfo.rCreateTime,
                                HostNumber = roomInfo.roomInfo.room_status.host,
                                CoHost = roomInfo.roomInfo.room_status.cohost,
                                PresenterNum = roomInfo.roomInfo.room_status.presenter,
                                RoomPassword = roomInfo.roomInfo.room_status.password,
                                CanshowVideo = roomInfo.level,
                                Coturn = roomInfo.coturn,
                                RoomPublisherMaxCount = roomInfo.roomInfo.room_status.publisherNumMax,
                                Sid = roomInfo.roomInfo.room_status.sessionId,
                                ExistMemberNum = roomInfo.roomInfo.participants_exist.Length,
                                ChatPermission = roomInfo.roomInfo.room_status.chatPermission,
                                SrsUrl = roomInfo.roomInfo.room_status.srs_url,
                                SrsHttpApiPort = roomInfo.roomInfo.room_status.srs_http_api_port
                            };
                            // The same share test as the join path, but without the whiteboard
                            // check. An open whiteboard alone does not set IsScreening on
                            // reconnect.
                            model.IsScreening = roomInfo.roomInfo.participants_exist.Any(x=>x.stType=="scPC"||x.stType=="scTVX"||x.stType=="scSHARE"||x.stType=="scIOS"|| x.stType == "scPHONE");
                            string str = JsonConvert.SerializeObject(model);
                            // Published as ReconnectRoom rather than JoinroomResult, with a null
                            // key and without awaiting subscribers. JoinTime is not filled in this
                            // model.
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.ReconnectRoom,
                                Content = str
                            });

                            // Blocks the current thread for 500 ms between the reconnect event and
                            // the member list. Subscribers to ReconnectRoom are expected to have
                            // reset their state before MemberJoin arrives. When called from the
                            // native callback, that caller is blocked too.
                            Thread.Sleep(500);
                            // Self info omits IsScreenOnly here, and the participant entries below
                            // omit the whiteboard fields and IsScreenOnly, unlike the join path.
                            List<ConfMemberInfo> info = new List<ConfMemberInfo>()
                            {
                                new ConfMemberInfo()
                                {
                                    IdType = roomInfo.myself_info.idType,
                                    AvatarId = roomInfo.myself_info.avatarID,
                                    Number = roomInfo.myself_info.number,
                                    NickName = roomInfo.myself_info.nickName,
                                    Mobile = roomInfo.myself_info.mobile,
                                    IsCloseMic = roomInfo.myself_info.isCloseMic,
                                    IsCloseVideo = roomInfo.myself_info.isCloseVideo,
                                    IsCloseSpeaker = roomInfo.myself_info.isCloseSpeaker,
                                    Source = roomInfo.myself_info.source
                                }
                            };
                            // The null-conditional makes a null array skip the loop, since null >
                            // 0 is false for a nullable int.
                            if (roomInfo.roomInfo.participants_exist?.Count() > 0)
                            {
                                foreach (var item in roomInfo.roomInfo.participants_exist)
                                {
                                    info.Add(
                                        new ConfMemberInfo()
                                        {
                                            IdType = item.idType,
                                            AvatarId = item.avatarID,
                                            Number = item.number,
                                            NickName = item.nickName,
                                            IsCloseMic = item.isCloseMic,
                                            IsCloseVideo = item.isCloseVideo,
                                            IsCloseSpeaker = item.isCloseSpeaker,
                                            Mobile = item.mobile,
                                            ShareIsPause = item.isScreenPausing,
                                            IsPlay = item.isPlay,
                                            vstreamProperty = item.vstreamProperty,
                                            PullStreamIp = item.pullStreamIp,
                                            PullStreamPort = item.pullStreamPort,
                                            Source = item.source
                                        });
                                }
                            }

                            // The whole rebuilt list, self included, is sent as one MemberJoin
                            // event, whereas the initial join sends members inside the join result
                            // instead.
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.MemberJoin,
                                    Content = JsonConvert.SerializeObject(info)
                                })
                            });

                            // The same platform mapping as the join replay. The final else
                            // differs, though: every non-sharing participant produces a whiteboard
                            // event.
                            foreach (var item in roomInfo.roomInfo.participants_exist)
                            {
                                if (item.stType == "scPC")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "PC"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else if (item.stType == "scTVX")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "Box"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else if (item.stType == "scSHARE")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "WirelessShare"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else if (item.stType == "scIOS")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "IOS"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else if (item.stType == "scPHONE")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "Android"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else
                                {
                                    // 手动创建 JObject
                                    JObject data = new JObject
                                    {
                                        ["Result"] = item.whiteBoardIsOpen,
                                        ["OwnerMzNumber"] = item.number,
                                        ["AllowOther"] = item.whiteBoardSettingAllowOther,
                                        ["ShowNickName"] = item.whiteBoardSettingShowNickName
                                    };

                                    // 如果需要将其转换为字符串
                                    string json = data.ToString();

                                    // Result carries whiteBoardIsOpen as it is, so a participant
                                    // with a closed board is published as false. For example, five
                                    // "normal" members produce five WhiteBoardShareChanged events,
                                    // most of them reporting false.
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.WhiteBoardShareChanged,
                                                Content = json
                                            })
                                        });
                                }

                            }
                           
                            // As on join, a presenter event is sent only for a non-empty presenter
                            // number.
                            if (!string.IsNullOrEmpty(roomInfo.roomInfo.room_status.presenter))
                            {
                                SendIdentityChangeModel sendIdentityChange = new SendIdentityChangeModel
                                {
                                    Number = roomInfo.roomInfo.room_status.presenter,
                                    States = true
                                };
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                    new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.PresenterChanged,
                                            Content = JsonConvert.SerializeObject(sendIdentityChange)
                                        })
                                    });
                            }

                            // The chat permission is re-published after every successful rejoin
                            // that passed the roomInfo check.
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.ChatPermissionChanged,
                                    Content = roomInfo.roomInfo.room_status.chatPermission
                                })
                            });
                        }
                    }
                    else
                    {
                        // A failed rejoin clears the flag but leaves the previously stored
                        // SRSRoominfo in place.
                        ConferenceData.Instance.IsConferenceing = false;
                        // The failure is reported on the ReconnectRoom channel with the same
                        // fields as a failed join, including the DiffVersion hint from
                        // GetVersionStatus.
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.ReconnectRoom,
                            Content = JsonConvert.SerializeObject(new JoinRoomResultModel
                            {
                                Result = roomInfo.return_code,
                                JoinFailureReason = roomInfo.result_code,
                                RoomPassword = roomInfo.password,
                                RoomId = roomInfo.roomId,
                                DiffVersion = GetVersionStatus(roomInfo.roomVersion, roomInfo.clientVersion)
                            })
                        });
                    }

                    break;

                case "answer_share_screen_join":
                case "answer_share_screen_srs_join":
                    // Room info is taken from this answer only on an SRS server and only when none
                    // is stored yet. This gives later messages a room record, which lets them pass
                    // the gate at the top. An existing record is never overwritten here.
                    if (ConferenceData.Instance.IsSrsServer && ConferenceData.Instance.SRSRoominfo == null) ConferenceData.Instance.SRSRoominfo = JsonConvert.DeserializeObject<RecvJoinSRSroomInfo>(content);
                    // The raw content goes unchanged to wireless-share subscribers on a separate
                    // event type, not as a ConferenceMessageEventArg.
                    EventAggregator<WirelessShareMessageEventArg>.Instance.Publish(null, new WirelessShareMessageEventArg
                    {
                        content = content
                    });
                    break;

                //接受p2p或会议通话
                case "session-accept":
                    // The SDP answer is forwarded as raw content for the media layer to parse.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.AcceptSDP,
                            Content = content
                        }
                    );
                    break;
                case "transport-add":
                    // The ICE candidate payload is forwarded unparsed, under the enum name
                    // AcceptCandidata.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.AcceptCandidata,
                            Content = content
                        }
                    );
                    break;
                case "answer_req_pg":
                    // Written only to the console. No event is published and nothing is logged
                    // through LogsHelper.
                    Console.WriteLine("answer_req_pg=\t" + content);
                    break;
                case "answer_req_srs_pg":
                    // Logged and forwarded raw as SetSrsIpAndPort, so subscribers parse the
                    // address from the content themselves.
                    LogsHelper.WriteLog("answer_req_srs_pg===" + content);
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.SetSrsIpAndPort,
                        Content = content
                    });
                    break;
                //会议邀请返回
                case "answer_invite_room":
                case "answer_invite_srs_room":
                    // Each invitee's number and server status string are copied as they are into
                    // the result list. Result mirrors the server's return_code.
                    var recvInviteResult = JsonConvert.DeserializeObject<RecvInviteResultModel>(content);
                    var sendInvite = new SendInviteResultModel
                    {
                        Result = recvInviteResult.return_code
                    };
                    foreach (var item in recvInviteResult.invitees)
                    {
                        sendInvite.InviteeStatus.Add(new SendInviteResultModel.Invitee
                        {
                            Number = item.number,
                            Status = item.status
                        });
                    }

                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.InviteResult,
                        Content = JsonConvert.SerializeObject(sendInvite)
                    });
                    break;

                //来电
                case "cmd_invite_room":
                case "cmd_invite_srs_room":
                    // Only inviter, room id, room name and the multicast flag are passed to the
                    // UI.
                    var recvincoming = JsonConvert.DeserializeObject<RecvCallingModel>(content);
                    var sendModel = new SendConfIncomingModel
                    {
                        Inviter = recvincoming.inviter,
                        RoomId = recvincoming.roomId,
                        RoomName = recvincoming.roomName,
                        IsMultiCastAllowed = recvincoming.isMultiCastAllowed
                    };
                    // The invited room id is kept in ConferenceData before the UI is notified, so
                    // an accept handler can use it without the event payload.
                    ConferenceData.Instance.tempRoomId = recvincoming.roomId;
                    // IsP2Ping decides how an invite is shown. Normally it appears as an incoming
                    // conference call. During a point-to-point call it becomes
                    // VideoCallToConference, and the flag is cleared so that the next invite is
                    // treated normally.
                    if (!XmppSendInfoHelper.Instance.IsP2Ping)
                    {
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.ConfCallIncoming,
                            Content = JsonConvert.SerializeObject(sendModel)
                        });
                    }
                    else
                    {

                        XmppSendInfoHelper.Instance.IsP2Ping = false;
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.VideoCallToConference,
                            Content = JsonConvert.SerializeObject(sendModel)
                        });
                    }

                    break;

                //与会人变化通知
                case "msg_room_status":
                case "msg_room_srs_status":
                    // The content is deserialized once for all room-status reasons. Which
                    // collection is read (participants_leave, participants_chg, participants_join
                    // or room_status) depends on chg_reason.
                    RecvRoomStateChangedModel s = JsonConvert.DeserializeObject<RecvRoomStateChangedModel>(content);
                    switch (s.chg_reason)
                    {
                        //有看会人离会
                        case "leave_room":
                        case "leave_srs_room":
                            // Collects the numbers of departing members, excluding wireless-share
                            // entries and any number starting with "109". For example, leavers
                            // "2001" (normal), "3001" (scSHARE) and "1092001" give ["2001"].
                            List<string> numbers = new List<string>();
                            foreach (var item in s.participants_leave)
                            {
                                
                                if (item.stType != "scSHARE"&&!item.number.StartsWith("109"))
                                {
                                    numbers.Add(item.number);
                                }
                                
                            }

                            // MemberLeave is published only if at least one number survived the
                            // filter. A departure made only of share sessions sends no leave
                            // event.
                            if (numbers.Count>0)
                            {
                                EventAggregator<ConferenceMessageEventArg>.Instance.Publish(
                                    null,new ConferenceMessageEventArg
                                    {
                                        MessageType = ConferenceMessageEnum.RoomStateChange,
                                        Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                        {
                                            ChangedType = RoomStateChangedEnum.MemberLeave,
                                            Content = JsonConvert.SerializeObject(numbers)
                                        })
                                    });
                            }
                            // A second pass turns off shares for departing share-type entries.
                            // Result is false for each of them. A departing scIOS, scPHONE or
                            // scTVX member gets both a MemberLeave entry and a share-off event.
                            foreach (var item in s.participants_leave)
                            {
                                if (item.number.StartsWith("109") || item.stType == "scSHARE" || item.stType == "scIOS"||item.stType == "scPHONE"||item.stType=="scTVX")
                                {
                                    bool result = false;
                                    // Platform defaults to "PC", so "scSHARE" entries and
                                    // "109"-prefixed numbers of any other type are reported as
                                    // "PC". Only scTVX, scIOS and scPHONE get their own names.
                                    string platform = "PC";
                                    if (item.stType == "scTVX")
                                    {
                                        platform = "TVX";
                                    }
                                    else if (item.stType == "scIOS")
                                    {
                                        platform = "Ios";
                                    }
                                    else if (item.stType=="scPHONE")
                                    {
                                        platform = "Android";
                                    }

                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = result,
                                        Platform = platform
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                            }

                            break;

                        //开关会议锁
                        case "room_chg_joinLock":
                        case "room_chg_srs_joinLock":
                            // The raw joinLock value from room_status is passed on as Content.
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.JoinLockChanged,
                                    Content = s.room_status.joinLock
                                })
                            });
                            break;

                        //与会人静音
                        case "room_chg_mic":
                        case "room_chg_srs_mic":
                            // Here isCloseMic is read from room_status, so it is a room-wide mute
                            // state rather than per participant.
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.MuteChanged,
                                    Content = s.room_status.isCloseMic
                                })
                            });
                            break;
                        case "user_chg":
                        case "user_srs_chg":
                            // Inside a "user_chg" reason, the per-user action in actType selects
                            // the handler. Unlisted values fall to the inner default and publish
                            // nothing.
                            var actType = s.actType;
                            switch (actType)
                            {
                                // There is no "act_open_video" label and no srs spelling for the
                                // speaker actions. Those values reach the inner default and are
                                // ignored.
                                case "act_open_srs_video":
                                case "act_close_video":
                                case "act_close_srs_video":
                                case "act_open_mic":
                                case "act_open_srs_mic":
                                case "act_close_mic":
                                case "act_close_srs_mic":
                                case "act_open_speaker":
                                case "act_close_speaker":
                                case "act_pause_screen":
                                case "act_pause_srs_screen":
                                case "act_continue_screen":
                                case "act_continue_srs_screen":
                                    // Only number, mic, video, play and pull-stream fields are
                                    // copied for each changed participant. GetRoomStateChangeModel
                                    // then picks the event type and the State flag from actType.
                                    var members = new List<ConfMemberInfo>();
                                    foreach (var item in s.participants_chg)
                                    {
                                        members.Add(new ConfMemberInfo
                                        {
                                            Number = item.number,
                                            IsCloseMic = item.isCloseMic,
                                            IsCloseVideo = item.isCloseVideo,
                                            IsPlay = item.isPlay,
                                            PullStreamIp = item.pullStreamIp,
                                            PullStreamPort = item.pullStreamPort
                                        });
                                    }
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(GetRoomStateChangeModel(s.actType, members))
                                        });
                                    break;
                                case "act_chg_srs_nickName":

                                    // A nickname change uses only the first changed participant.
                                    // If there is none, the break leaves the inner switch without
                                    // publishing.
                                    var member = s.participants_chg.FirstOrDefault();
                                    if (member == null)
                                    {
                                        break;
                                    }
                                    ConfMemberInfo info = new ConfMemberInfo()
                                    {
                                        Number = member.number,
                                        NickName = member.nickName
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.ChangeNickName,
                                                Content = JsonConvert.SerializeObject(info)
                                            })
                                        });
                                    break;

                                //手机取消分享和手机开启分享
                                case "act_chg_stType":
                                case "act_chg_srs_stType":
                                    // Indexing [0] assumes the server sent at least one changed
                                    // participant for a stType change.
                                    var participant = s.participants_chg[0];
                                    // result is true when the participant went back to "normal",
                                    // that is, stopped sharing. The share event at the end sends
                                    // its inverse.
                                    var result = participant.stType == "normal";
                                    // A phone that starts or stops sharing is re-announced with
                                    // its full member details as PhoneShareChanged.
                                    // Convert.ToBoolean is applied to the media flags and isPlay.
                                    if (participant.stType == "scIOS" || participant.stType == "scPHONE")
                                    {
                                        List<ConfMemberInfo> joins2 = new List<ConfMemberInfo>();
                                        joins2.Add(new ConfMemberInfo()
                                        {
                                            IdType = participant.idType,
                                            AvatarId = participant.avatarID,
                                            Number = participant.number,
                                            NickName = participant.nickName,
                                            IsCloseMic = Convert.ToBoolean(participant.isCloseMic),
                                            IsCloseVideo = Convert.ToBoolean(participant.isCloseVideo),
                                            IsCloseSpeaker = Convert.ToBoolean(participant.isCloseSpeaker),
                                            Mobile = participant.mobile,
                                            IsPlay = Convert.ToBoolean(participant.isPlay)
                                        });

                                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                            new ConferenceMessageEventArg
                                            {
                                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                                {
                                                    ChangedType = RoomStateChangedEnum.PhoneShareChanged,
                                                    Content = JsonConvert.SerializeObject(joins2)
                                                })
                                            });
                                        // A 50 ms pause on the current thread spaces this event
                                        // from the share event published right after.
                                        Thread.Sleep(50);
                                    }
                                    else if (participant.stType == "normal")
                                    {
                                        List<ConfMemberInfo> memberslist = new List<ConfMemberInfo>()
                                        {
                                            new ConfMemberInfo()
                                            {
                                                 Number = participant.number,
                                                 IsCloseMic= participant.isCloseMic,
                                                 IsCloseVideo = participant.isCloseVideo,
                                                 IsPlay = participant.isPlay,
                                                 PullStreamIp = participant.pullStreamIp,
                                                 PullStreamPort= participant.pullStreamPort
                                            }
                                            
                                        };
                                        // State here is isCloseVideo itself.
                                        // GetRoomStateChangeModel, by contrast, sends the inverse
                                        // of an open flag, so subscribers get a close-state in
                                        // both cases.
                                        MemberStateChangeModel rscm = new MemberStateChangeModel()
                                        {
                                            Numbers = memberslist,
                                            State = participant.isCloseVideo
                                        };
                                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberCamChanged,
                                                Content = JsonConvert.SerializeObject(rscm)
                                            })
                                        });
                                        Thread.Sleep(50);
                                    }

                                    // Every stType change ends in one share event with Platform
                                    // "Box" whatever the device type. For example, "normal" gives
                                    // Result false, and "scIOS" gives Result true.
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = s.participants_chg[0].number,
                                        Result = !result,
                                        Platform = "Box"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });

                                    break;

                                case "act_chat":
                                case "act_srs_chat":
                                    // Each chat entry in participants_chg becomes its own
                                    // MemberChat event, in the order received.
                                    foreach (var item in s.participants_chg)
                                    {
                                        RecvChatMsgModel chatMsg = new RecvChatMsgModel
                                        {
                                            Say = item.say,
                                            Type = item.type,
                                            NickName = item.nickName,
                                            IsPrivateChat = item.isPrivateChat,
                                        };
                                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                            new ConferenceMessageEventArg
                                            {
                                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                                {
                                                    ChangedType = RoomStateChangedEnum.MemberChat,
                                                    Content = JsonConvert.SerializeObject(chatMsg)
                                                })
                                            });
                                    }

                                    break;
                                case "act_srs_play":
                                    // Each changed participant's play state, stType and video
                                    // stream properties are forwarded as a separate SrsPlay event.
                                    foreach (var item in s.participants_chg)
                                    {
                                        RecvSRSPlayModel chatMsg = new RecvSRSPlayModel
                                        {
                                            number = item.number,
                                            isCloseMic = item.isCloseMic,
                                            isCloseVideo = item.isCloseVideo,
                                            isPlay = item.isPlay,
                                            stType = item.stType,
                                            vstreamProperty = item.vstreamProperty
                                        };
                                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                            new ConferenceMessageEventArg
                                            {
                                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                                {
                                                    ChangedType = RoomStateChangedEnum.SrsPlay,
                                                    Content = JsonConvert.SerializeObject(chatMsg)
                                                })
                                            });
                                    }

                                    break;
                                case "act_open_srs_whiteBoard":
                                case "act_close_srs_whiteBoard":
                                    // 使用 LINQ
                                    var mem = s.participants_chg.FirstOrDefault();
                                    // 手动创建 JObject
                                    JObject data = new JObject
                                    {
                                        ["Result"] = mem.whiteBoardIsOpen,
                                        ["OwnerMzNumber"] = mem.number,
                                        ["AllowOther"] = mem.whiteBoardSettingAllowOther,
                                        ["ShowNickName"] = mem.whiteBoardSettingShowNickName
                                    };

                                    // 如果需要将其转换为字符串
                                    string json = data.ToString();
                                    // The whiteboard owner's open flag and settings come from the
                                    // first changed participant and use the same JObject layout as
                                    // the join replay.
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.WhiteBoardShareChanged,
                                                Content = json
                                            })
                                        });
                                    break;
                                default:
                                    break;
                            }
                            break;
                        //聊天权限
                        case "room_chg_chat_permission":
                        // The raw chatPermission from room_status is forwarded, in the same way as
                        // after a join.
                        case "room_chg_chat_srs_permission":
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.ChatPermissionChanged,
                                    Content = s.room_status.chatPermission
                                })
                            });
                            break;
                        //设置或取消联席主持人
                        case "act_cohost_set":
                        case "act_cohost_srs_set":
                        case "act_cohost_cancel":
                        case "act_cohost_srs_cancel":
                            // room_status.obj carries the affected member's number. The set/cancel
                            // spelling of chg_reason decides States.
                            var model = GetSendIdentityChangeModel(s.chg_reason, s.room_status.obj);
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.CohostChanged,
                                    Content = JsonConvert.SerializeObject(model)
                                })
                            });
                            break;
                        //设置或者取消发言人
                        case "act_presenter_set":
                        case "act_presenter_srs_set":
                        case "act_presenter_cancel":
                        case "act_presenter_srs_cancel":
                            // Uses the same helper as the co-host case, but publishes as
                            // PresenterChanged.
                            var presenter = GetSendIdentityChangeModel(s.chg_reason, s.room_status.obj);
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.PresenterChanged,
                                    Content = JsonConvert.SerializeObject(presenter)
                                })
                            });
                            break;
                        //发送或取消投影
                        case "act_chg_stType":
                        case "act_chg_srs_stType":
                            // This reason is handled separately from the actType of the same name
                            // under user_chg. The content is deserialized again as a share result
                            // and mapped by GetSendMemberShareModel.
                            var shareResult = JsonConvert.DeserializeObject<RecvMemberShareResultModel>(content);
                            SendMemberShareModel sendMemberShare = GetSendMemberShareModel(shareResult);
                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                    Content = JsonConvert.SerializeObject(sendMemberShare)
                                })
                            });
                            break;
                        case "join_room":
                        case "join_srs_room":
                            // Every joining participant is copied with full media, stream and
                            // source details into one MemberJoin event.
                            List<ConfMemberInfo> joins = new List<ConfMemberInfo>();
                            foreach (var item in s.participants_join)
                            {
                                joins.Add(new ConfMemberInfo()
                                {
                                    IdType = item.idType,
                                    AvatarId = item.avatarID,
                                    Number = item.number,
                                    NickName = item.nickName,
                                    IsCloseMic = item.isCloseMic,
                                    IsCloseVideo = item.isCloseVideo,
                                    IsCloseSpeaker = item.isCloseSpeaker,
                                    Mobile = item.mobile,
                                    IsPlay = item.isPlay,
                                    PullStreamIp = item.pullStreamIp,
                                    PullStreamPort = item.pullStreamPort,
                                    vstreamProperty = item.vstreamProperty,
                                    Source = item.source,
                                    IsScreenOnly = item.isScreenOnly
                                });
                            }

                            EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                            {
                                MessageType = ConferenceMessageEnum.RoomStateChange,
                                Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                {
                                    ChangedType = RoomStateChangedEnum.MemberJoin,
                                    Content = JsonConvert.SerializeObject(joins)
                                })
                            });
                            // A 200 ms pause on the current thread lets subscribers add the new
                            // members before share events that refer to them arrive.
                            Thread.Sleep(200);

                            // Only "scPC" and "scSHARE" joins are reported as active shares here.
                            // Joiners who are already sharing from a phone or a box get no share
                            // event on this path.
                            foreach (var item in s.participants_join)
                            {
                                if (item.stType == "scPC")
                                {
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "PC"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                                else if (item.stType == "scSHARE")
                                {
                                    // IsPCShare marks a wireless share whose source is "PC". Any
                                    // other source, including null, gives false.
                                    SendMemberShareModel sendShare = new SendMemberShareModel
                                    {
                                        Number = item.number,
                                        Result = true,
                                        Platform = "WirelessShare",
                                        IsPCShare = item.source == "PC"
                                    };
                                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null,
                                        new ConferenceMessageEventArg
                                        {
                                            MessageType = ConferenceMessageEnum.RoomStateChange,
                                            Content = JsonConvert.SerializeObject(new RoomStateChangedModel
                                            {
                                                ChangedType = RoomStateChangedEnum.MemberShareChanged,
                                                Content = JsonConvert.SerializeObject(sendShare)
                                            })
                                        });
                                }
                            }

                            break;
                        default:
                            break;
                    }

                    break;
                //主持人指令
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
                    // Some host commands carry no body. Empty content gives a null model, and the
                    // command is then sent with empty Number and Reason rather than failing to
                    // deserialize.
                    var number = string.IsNullOrEmpty(content) ? null : JsonConvert.DeserializeObject<RecvNumberModel>(content);
                    // GetHostCommand translates the action string, so both plain and srs spellings
                    // produce the same command enum.
                    var sendHost = new SendHostCommandModel
                    {
                        Command = GetHostCommand(action),
                        Number = number == null ? "" : number.toNumber,
                        Reason = number == null ? "" : number.reason
                    };
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.HostCommand,
                        Content = JsonConvert.SerializeObject(sendHost)
                    });
                    break;
                //发送投影结果
                case "answer_winst_join":
                case "answer_winst_srs_join":
                    // The share answer's return code, together with the SRS URL and API port, are
                    // passed on so the sharer knows where to push the stream.
                    var recvShare = JsonConvert.DeserializeObject<RecvShareResult>(content);
                    var sendShareResult = new SendShareResultModel
                    {
                        Number = recvShare.number,
                        Result = recvShare.return_code,
                        Srs_url = recvShare.srs_url,
                        Srs_http_api_port = recvShare.srs_http_api_port
                    };
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.ShareScreenResult,
                        Content = JsonConvert.SerializeObject(sendShareResult)
                    });
                    break;

                //拒绝会议
                case "msg_invite_refuse":
                case "msg_invite_srs_refuse":
                //会议呼叫超时
                case "msg_invite_timeout":
                case "msg_invite_srs_timeout":
                    // Refusal and timeout are reported the same way. Result is set to true and
                    // every listed invitee gets Status "Refuse", so subscribers cannot tell the
                    // two actions apart from this payload.
                    var confRefuseModel = JsonConvert.DeserializeObject<RecvConfRefuseModel>(content);
                    var sendInviteResult = new SendInviteResultModel
                    {
                        Result = true
                    };
                    foreach (var item in confRefuseModel.invitees)
                    {
                        sendInviteResult.InviteeStatus.Add(
                            new SendInviteResultModel.Invitee
                            {
                                Number = item,
                                Status = "Refuse"
                            });
                    }
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.InviteResult,
                        Content = JsonConvert.SerializeObject(sendInviteResult)
                    });
                    break;

                //会议解散通知
                case "msg_warn_roomclose":
                case "msg_warn_srs_roomclose":
                    {
                        // The room id is taken only from the SRS room record, using
                        // null-conditionals. Any missing level yields null.
                        string roomId = ConferenceData.Instance.SRSRoominfo?.roomInfo?.room_status?.roomId;
                        // While no SRS room is stored, a close notice is logged and ignored. This
                        // is how a close message that passed the gate before joining ends up doing
                        // nothing.
                        if (string.IsNullOrEmpty(roomId))
                        {
                            LogsHelper.WriteLog("当前房间号为空，不处理会议解散消息");
                            return;
                        }
                        // A close for a different room leaves the current conference untouched,
                        // for example a notice for a room the user left earlier.
                        if (room!= roomId)
                        {
                            LogsHelper.WriteLog("会议解散消息的RoomId和所在的RoomId不一致，不处理会议解散消息");
                            return;
                        }
                        // The flag is cleared and the closed room id is published as RoomClosed.
                        // The stored SRSRoominfo is not cleared here.
                        ConferenceData.Instance.IsConferenceing = false;
                        EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                        {
                            MessageType = ConferenceMessageEnum.RoomClosed,
                            Content = room
                        });
                        break;
                    }
               
                case "msg_invite_acceptByOther":
                case "msg_invite_srs_acceptByOther":
                    // Accept and refuse by another endpoint share one event type. The fixed
                    // content "accept" or "refuse" is the only distinction.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.IncomingAcceptByOther,
                        Content = "accept"
                    });
                    break;

                case "msg_invite_refuseByOther":
                case "msg_invite_srs_refuseByOther":
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.IncomingAcceptByOther,
                        Content = "refuse"
                    });
                    break;
                case "msg_warn_srs_restart":
                    // The content is forwarded raw so subscribers can restart their SRS streams.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.SrsRestart,
                        Content = content
                    });
                    break;
                case "msg_warn_srs_unavailable":
                    // The content is forwarded raw. This method does not change any state for an
                    // unavailable SRS.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.SrsUnavailable,
                        Content = content
                    });
                    break;
                case "msg_cohost_identity_inScheduleMeeting":
                    // The event type reuses the action string as its enum name, and the content is
                    // passed on unparsed.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.msg_cohost_identity_inScheduleMeeting,
                        Content = content
                    });
                    break;
                case "msg_cohost_identity_inScheduleMeeting_expire":
                    // As above, for the expiry of the scheduled-meeting co-host identity.
                    EventAggregator<ConferenceMessageEventArg>.Instance.Publish(null, new ConferenceMessageEventArg
                    {
                        MessageType = ConferenceMessageEnum.msg_cohost_identity_inScheduleMeeting_expire,
                        Content = content
                    });
                    break;
                // Actions without a case are dropped silently after the gate, with only the log
                // entry written by the native callback.
                default:
                    break;
            }
        }

        /// <summary>
        /// Compares the room's version with the client's as decimal numbers and returns "Up" when
        /// the room's is higher, "Down" when it is lower, and "" otherwise. It is used only to fill
        /// DiffVersion on failed joins and reconnects.
        /// </summary>
        public static string GetVersionStatus(string rVersion,string cVersion)
        {
            // decimal.TryParse with no culture argument uses the current culture's number format.
            // A dotted version such as "2.1.3" does not parse.
            bool isParseServer= decimal.TryParse(rVersion, out decimal serverVersion);
            bool isParseClient = decimal.TryParse(cVersion, out decimal clientVersion);
            // If either side fails to parse, the result is "", the same as equal versions. For
            // example, ("2.1", null) gives "".
            if (!isParseServer || !isParseClient)
            {
                return string.Empty;
            }
            else if (serverVersion > clientVersion)
            {
                // For example, a room at "2.1" and a client at "2.0" give "Up". Because whole
                // strings are compared as decimals, "1.10" versus "1.9" compares 1.10 with 1.90
                // and gives "Down".
                return "Up";
            }
            else if (serverVersion < clientVersion)
            {
                return "Down";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a user_chg actType and its member list to a RoomStateChangedModel by substring
        /// tests on the action. Cases are taken in order: "open" decides the flag; then "video" is
        /// tested before "mic"; anything else counts as speaker; and explicit pause/continue names
        /// override the result.
        /// </summary>
        private static RoomStateChangedModel GetRoomStateChangeModel(string action, List<ConfMemberInfo> numbers)
        {
            bool state = false;
            // "open" anywhere in the action marks the change as an enable. Every close, pause and
            // continue action leaves state false here.
            if (action.Contains("open"))
            {
                state = true;
            }
            RoomStateChangedEnum type;
            // "video" is tested before "mic". For example, "act_close_srs_video" becomes
            // MemberCamChanged and "act_open_srs_mic" becomes MemberMicChanged.
            if (action.Contains("video"))
            {
                type = RoomStateChangedEnum.MemberCamChanged;
            }
            else if (action.Contains("mic"))
            {
                type = RoomStateChangedEnum.MemberMicChanged;
            }
            else
            {
                // Any action with neither word, including the two pause and two continue names,
                // first falls here as a speaker change. The checks below then reassign those.
                type = RoomStateChangedEnum.MemberSpeakerChanged;
            }

            // Pause becomes ShareStateChanged with state true, which becomes State false after the
            // final negation.
            if (action == "act_pause_screen" || action == "act_pause_srs_screen")
            {
                type = RoomStateChangedEnum.ShareStateChanged;
                state = true;
            }
            // Continue becomes ShareStateChanged with state false, giving State true after
            // negation.
            if (action == "act_continue_screen" || action == "act_continue_srs_screen")
            {
                type = RoomStateChangedEnum.ShareStateChanged;
                state = false; ;
            }
            // State is the inverse of the computed flag. For example, "act_open_mic" gives
            // MemberMicChanged with State false, and "act_close_video" gives MemberCamChanged with
            // State true.
            return new RoomStateChangedModel
            {
                ChangedType = type,
                Content = JsonConvert.SerializeObject(new MemberStateChangeModel
                {
                    Numbers = numbers,
                    State = !state
                })
            };
        }

        /// <summary>
        /// Translates a host command action into HostCommandEnum. The speaker commands exist only
        /// in the plain spelling.
        /// </summary>
        private static HostCommandEnum GetHostCommand(string action)
        {
            switch (action)
            {
                case "cmd_leave_room":
                case "cmd_leave_srs_room":
                    return HostCommandEnum.RequestLeaveRoom;
                case "cmd_open_video":
                case "cmd_open_srs_video":
                    return HostCommandEnum.RequestOpenCam;
                case "cmd_close_video":
                case "cmd_close_srs_video":
                    return HostCommandEnum.RequestCloseCam;
                case "cmd_open_mic":
                case "cmd_open_srs_mic":
                    return HostCommandEnum.RequestOpenMic;
                case "cmd_close_mic":
                case "cmd_close_srs_mic":
                    return HostCommandEnum.RequestCloseMic;
                case "cmd_open_speaker":
                    return HostCommandEnum.RequestOpenSpeaker;
                case "cmd_close_speaker":
                    return HostCommandEnum.RequestCloseSpeaker;
                // Any unlisted action maps to RequestLeaveRoom. The caller passes only the listed
                // strings.
                default:
                    return HostCommandEnum.RequestLeaveRoom;
            }
        }

        /// <summary>
        /// Builds the identity change for a co-host or presenter action: set spellings give States
        /// true, cancel spellings give States false, and number is passed through unchanged.
        /// </summary>
        private static SendIdentityChangeModel GetSendIdentityChangeModel(string action, string number)
        {
            // An unlisted action returns this default-constructed model, with Number and States
            // left at whatever defaults SendIdentityChangeModel has.
            var result = new SendIdentityChangeModel();
            switch (action)
            {
                case "act_cohost_set":
                case "act_cohost_srs_set":
                    result = new SendIdentityChangeModel
                    {
                        Number = number,
                        States = true
                    };
                    break;

                case "act_cohost_cancel":
                case "act_cohost_srs_cancel":
                    result = new SendIdentityChangeModel
                    {
                        Number = number,
                        States = false
                    };
                    break;

                case "act_presenter_set":
                case "act_presenter_srs_set":
                    result = new SendIdentityChangeModel()
                    {
                        Number = number,
                        States = true
                    };
                    break;

                case "act_presenter_cancel":
                case "act_presenter_srs_cancel":
                    result = new SendIdentityChangeModel
                    {
                        Number = number,
                        States = false
                    };
                    break;
            }

            return result;
        }

        /// <summary>
        /// Derives a share state from the first changed participant's stType. "normal" gives Result
        /// false with an empty Platform. "scTVX" gives "TVX", "scIOS" gives "Ios", and every other
        /// type, including "scPC" and "scSHARE", gives "Android"; all three of these set Result
        /// true.
        /// </summary>
        private static SendMemberShareModel GetSendMemberShareModel(RecvMemberShareResultModel resultModel)
        {
            bool state = false;
            string platform = "";
            // Reading participants_chg[0] assumes the server sent at least one changed
            // participant.
            if (resultModel.participants_chg[0].stType == "normal")
            {
                //先不变化
            }
            else if (resultModel.participants_chg[0].stType == "scTVX")
            {
                // Uses the spelling "TVX", which matches the leave handler but not the "Box" used
                // in the join replays.
                platform = "TVX";
                state = true;
            }
            else if (resultModel.participants_chg[0].stType == "scIOS")
            {
                platform = "Ios";
                state = true;
            }
            else
            {
                // This final else catches every stType not tested above, so the "Android" label
                // here does not imply that the device is a phone.
                platform = "Android";
                state = true;
            }
            return new SendMemberShareModel
            {
                Result = state,
                Number = resultModel.participants_chg[0].number,
                Platform = platform
            };
        }
    }
}
