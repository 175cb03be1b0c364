/*
 * Takes conference messages pushed by the server as raw JSON text, reads the Action and Content
 * fields with string markers rather than a JSON parser, and routes each action to a handler.
 * Handlers keep the shared conference state held in RendaLiaDAL up to date, including the room id,
 * the mode flags and the m_confere_member list. They also drive the media SDK through
 * IxvoVoSDKHelper to join, hang up, or add and remove stream participants, and they send follow-up
 * requests through CONF_C2S_Service. Results reach the UI as EventAggregator events with a null
 * sender. The member list keeps JoinIdx values that DeleteRoomMember closes up whenever an entry
 * is removed.
 */
using System;
using System.Collections.Generic;
using RendaLia.Helpers;
using RendaLia.Models;
using RendaLia.Models.Internal;
using MToolKit.MVVM.Framework;
using RendaLia.EventHandlers;
using RendaLia.Enums;
using MToolkit.Log;
using RendaLia;
using NorriNor.IxvoVo.Models;
using NorriNor.Services.IxvoVo;
using RendaLia.Services;
using RendaLia.Services.IxvoVo;
using System.Threading;

namespace NorriNor.Services.IxvoVo
{
    /// <summary>
    /// Holds only static members and no instance is created; apart from the two lock objects, all
    /// state it reads or writes lives in RendaLiaDAL.
    /// </summary>
    class CONF_S2C_Service
    {
        /// <summary>
        /// Taken for the whole body of msg_warn_roomclose, so the check of m_is_confere and
        /// m_roomId and the teardown that follows run as one step for each close notice, even when
        /// several arrive on separate threads.
        /// </summary>
        static Object roomClose = new Object();
        /// <summary>
        /// Serialises room status notices so they do not change the member list at the same time.
        /// </summary>
        static Object roomStatusLock = new Object();
        //接收消息中心
        public static void _analyse_ONMESSAGE_CALLBACK__RECV_CONFERE_INFO(string input)
        {
            //每条消息都有这个值
            int pos1 = 0;
            // Action, RoomId and Source are each searched for in the whole input from offset 0, so
            // their order in the message does not matter. pos1 is overwritten by every call.
            // String values are cut at the next "\"," marker, so a field that is last in its
            // object would not end with that marker.
            string action = SubStringService.SubString(input, "\"Action\":\"", "\",", out pos1, 0);
            string roomId = SubStringService.SubString(input, "\"RoomId\":\"", "\",", out pos1, 0);
            string source = SubStringService.SubString(input, "\"Source\":\"", "\",", out pos1, 0);
            // Content is the text after "Content":{ up to the first "}}", without its opening
            // brace, and result_code and return_code are then looked up only inside it. The
            // return_code marker has no quote, so a bare true or false runs to the next comma; the
            // handlers compare that text with the literals "true" and "false".
            string content = SubStringService.SubString(input, "\"Content\":{", "}}", out pos1, 0);
            string result_code = SubStringService.SubString(content, "\"result_code\":\"", "\",", out pos1, 0);
            string return_code = SubStringService.SubString(content, "\"return_code\":", ",", out pos1, 0);
            // Logs the action together with the entire raw input, not just the content part.
            LogHelper.LogInfo("action:" + action + "content:___" + input);
            //开始分析Action
            //申请房间返回
            if ("answer_apply_room" == action)
            {
                // Most handlers run on their own new thread, so the receive callback returns at
                // once. As a result, handlers for different messages can run at the same time and
                // touch the shared RendaLiaDAL state in any order.
                Thread th = new Thread(() =>
                {
                    // answer_apply_room gets only the two codes; the content is not passed to it.
                    answer_apply_room(return_code, result_code);
                });
                th.Start();
            }
            //邀请人员入会回复
            else if ("answer_join_room" == action)
            {
                // Besides this thread, only msg_room_status_user_chg catches exceptions in this
                // class. Here a failure while parsing or joining is written to the console and
                // ends the thread, so none of the later steps of answer_join_room run for that
                // message.
                Thread th = new Thread(() =>
                {
                    try
                    {
                        // The join answer is what actually starts media, for both a room this user
                        // created and one it was invited to.
                        answer_join_room(return_code, result_code, content);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                });
                th.Start();
            }
            //邀请人员入会
            else if ("answer_invite_room" == action)
            {
                Thread th = new Thread(() =>
                {
                    answer_invite_room(return_code, result_code, content);
                });
                th.Start();
            }
            //接收方会议邀请消息
            else if ("cmd_invite_room" == action)
            {
                Thread th = new Thread(() =>
                {
                    cmd_invite_room(return_code, result_code, content);
                });
                th.Start();
            }
            //查看邀请情况回复
            else if ("msg_invite_room" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_invite_room(return_code, result_code, content);
                });
                th.Start();
            }
            //收到服务器邀请过期通知
            else if ("msg_invite_timeout" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_invite_timeout(return_code, result_code, content);
                });
                th.Start();
            }
            //邀请被对方拒绝
            else if ("msg_invite_refuse" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_invite_refuse(return_code, result_code, content);
                });
                th.Start();
            }
            //其他邀请被接受消息
            else if ("msg_invite_acceptByOther" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_invite_acceptByOther(return_code, result_code, content);
                });
                th.Start();
            }
            //邀请被对方第三方拒绝通知
            else if ("msg_invite_refuseByOther" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_invite_refuseByOther(return_code, result_code, content);
                });
                th.Start();
            }
            //服务器通知会议关闭
            else if ("msg_warn_roomclose" == action)
            {
                Thread th = new Thread(() =>
                {
                    // The room id comes from the top-level RoomId field of the message, not from
                    // the content, and is compared with the stored room id inside the handler.
                    msg_warn_roomclose(return_code, result_code, roomId, content);
                });
                th.Start();
            }
            else if ("cmd_leave_room" == action)   //离开房间
            {
                // Runs at once on the receiving thread and leaves the room held in
                // RendaLiaDAL.m_roomId; the RoomId field of the message is not consulted.
                RendaLia.RendaLia.CONF_LeaveRoom(RendaLiaDAL.m_roomId, false);
            }
            else if ("cmd_close_video" == action) //关闭自己摄像机
            {
                // The camera, speaker and microphone commands run on the receiving thread and only
                // publish a device-enable notice; nothing in this class switches the device
                // itself.
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.CAMERA,
                    Enable = false
                });
            }
            else if ("cmd_open_video" == action) //打开自己摄像头
            {
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.CAMERA,
                    Enable = true
                });
            }
            else if ("cmd_close_speaker" == action) //关闭扬声器
            {
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.SPEAKER,
                    Enable = false
                });
            }
            else if ("cmd_open_speaker" == action) //打开扬声器
            {
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.SPEAKER,
                    Enable = true
                });
            }
            else if ("cmd_close_mic" == action) //关闭话筒推流
            {
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.MICROPHONE,
                    Enable = false
                });
            }
            else if ("cmd_open_mic" == action) //打开话筒推流
            {
                EventAggregator<Dev_DeviceEnableNoticeEventArg>.Instance.Publish(null, new Dev_DeviceEnableNoticeEventArg()
                {
                    Type = DeviceTypeEnum.MICROPHONE,
                    Enable = true
                });
            }
            //全部成员(不包括自己)批量通知房间内其他成员预览房间状态
            else if ("msg_room_status" == action)
            {
                Thread th = new Thread(() =>
                {
                    // The lock is taken inside each new thread, so two room status notices can get
                    // the lock in a different order from the one in which they arrived.
                    lock (roomStatusLock)
                    {
                        msg_room_status(return_code, result_code, content);
                    }
                });
                th.Start();
            }
            //进程发生变化的时候进行上报
            else if ("answer_for_act" == action)
            {
            }
            //会议信息变更
            else if ("msg_warn_confere" == action) {
            }
            //分配sdp的返回
            else if ("answer_sdp" == action)
            {
            }
            //分配candidate的返回
            else if ("answer_candidate" == action)
            {
            }
            else if ("cmd_resolution_reset" == action)
            {
                // Width and height are read from the content by cmd_resolution_reset.
                Thread th = new Thread(() =>
                {
                    cmd_resolution_reset(return_code, result_code, content);
                });
                th.Start();
            }
            //应答查询房间
            else if ("answer_get_rooms" == action)
            {
                Thread th = new Thread(() =>
                {
                    answer_get_rooms(return_code, result_code, content);
                });
                th.Start();
            }
            //应答角色转换
            else if ("answer_chg_idType" == action)
            {
                // Unlike its neighbours, this answer is handled at once on the receiving thread.
                answer_chg_idType(return_code, result_code, content);
            }
            //通知角色转换
            else if ("cmd_chg_idType" == action)
            {
                Thread th = new Thread(() =>
                {
                    // The server's role change request is sent straight back as a C2S request for
                    // this user.
                    cmd_chg_idType(return_code, result_code, content);
                });
                th.Start();
                
            }
            //有人发起申请上镜头通知
            else if ("msg_apply" == action)
            {
                Thread th = new Thread(() =>
                {
                    msg_apply(return_code, result_code, content);
                });
                th.Start();
            }
            //被请求方应答结果通知
            else if ("answer_apply" == action)
            {
                Thread th = new Thread(() =>
                {
                    answer_apply(return_code, result_code, content);
                });
                th.Start();
            }
        }

        //application = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
        static private void answer_apply_room(string return_code, string result_code)
        {
            // Any return_code other than the exact text "true" takes the failure branch, including
            // the empty result when the field is absent.
            if (return_code == "true")
            {
                LogHelper.LogInfo("answer_apply_room success begin "+ RendaLiaDAL.m_number);
                // A room created by this user is given the user's own number as its id. The join
                // request below uses it immediately, so m_roomId must be set before that call.
                RendaLiaDAL.m_roomId = RendaLiaDAL.m_number;
                // The join request goes out before the success event is published. Its answer
                // arrives later as answer_join_room, which sets up media and the member list.
                CONF_C2S_Service.C2S_act_join_room(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, "");
                EventAggregator<CONF_CreateRoomResultEventArg>.Instance.Publish(null, new CONF_CreateRoomResultEventArg()
                {
                    IsSuccess = true
                });
                LogHelper.LogInfo("answer_apply_room success end " + RendaLiaDAL.m_roomId);
            }
            else
            {
                LogHelper.LogInfo("answer_apply_room failed begin " + RendaLiaDAL.m_roomId);
                // On failure the user state goes back to online, and result_code is mapped to a
                // reason enum for the UI.
                IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                EventAggregator<CONF_CreateRoomResultEventArg>.Instance.Publish(null, new CONF_CreateRoomResultEventArg()
                {
                    IsSuccess = false,
                    Result = CreateRoomResult.String2ReasonEnum(result_code)
                });
                LogHelper.LogInfo("answer_apply_room failed end " + RendaLiaDAL.m_roomId);
            }
        }

        //回复申请入会 = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
        static private void answer_join_room(string return_code, string result_code, string content)
        {
            // Only "true" and "false" are acted on. Any other return_code leaves state unchanged
            // and publishes nothing.
            if (return_code == "true")
            { 
                LogHelper.LogInfo("answer_join_room success begin" );
                // The user state is switched to room call before the content is parsed, so this
                // happens even if the model constructor below throws.
                IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ROOM_CALL, null);
                LogHelper.LogInfo("answer_join_room MTalk_SetUserState" );
                CONF_JoinRoomModel jroom = new CONF_JoinRoomModel(content);
                #region //会议室信息
                CONF_JoinRoom_StatusModel room_status = jroom.Room_status;
                // The second and third arguments are worked out here: they are true only when the
                // room's creator, and respectively its host, is this user's own number.
                RendaLiaDAL.SetCONFData(
                    room_status.RoomId,                                           //会议ID
                    (room_status.Creator == RendaLiaDAL.m_number),          // 是否主持人
                    (room_status.Host == RendaLiaDAL.m_number),
                    room_status.Password,
                    room_status.Creator,
                    room_status.Host,
                    room_status.WinMode,                                          //会议模式
                    room_status.MaxWin,
                    room_status.IsHideWin,                                        //会议大窗口是否隐藏
                    room_status.IsCloseMic,                                       //会议话筒静音
                    room_status.IsCloseInOutSound,                               //会议进出提示音 
                    room_status.HostAccessLock,                                   //会议授权锁  
                    room_status.JoinLock                                          //密码加入锁  
                    );//会议是否主持人
                RendaLiaDAL.m_canShowVideo = jroom.Level;
                // m_is_audio is reset first so a value left from an earlier call cannot carry
                // over. The mode check is case-sensitive here and accepts both "voice" and
                // "audio".
                RendaLiaDAL.m_is_audio = false;
                if (room_status.RoomMode == "voice" || room_status.RoomMode=="audio")//让会议是否平开  audio adudio
                {
                    RendaLiaDAL.m_is_audio = true;
                }
                // Only the exact text "publisher" makes this user a publisher; any other IdType,
                // including an empty one, joins as a non-publisher.
                bool is_publisher = false;
                if (jroom.IdType == "publisher")
                {
                    is_publisher = true;
                }
                #endregion
                // Audio takes priority over screen sharing, and plain stream is the default. For
                // example, with m_is_audio and m_is_screen both true the media type is AUDIO; with
                // only m_is_screen true it is SCREEN, and the camera index is reset to 0.
                MTALK_MEADIATYPE md = MTALK_MEADIATYPE.MTALK_MEDIA_STREAM;           //判断是否是语言会议
                if (RendaLiaDAL.m_is_audio)
                {
                    md = MTALK_MEADIATYPE.MTALK_MEDIA_AUDIO;
                }
                else if (RendaLiaDAL.m_is_screen)
                {
                    md = MTALK_MEADIATYPE.MTALK_MEDIA_SCREEN;
                    RendaLiaDAL.m_camera_index = 0;
                }
                // Room info is sent before the member list is rebuilt, and the member list itself
                // is sent later, after the join call.
                RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Answer_Join_Room);
                // The list is rebuilt in three groups: members already present, then this user,
                // then invitees. The last constructor argument is true for the first two groups
                // and false for invitees.
                RendaLiaDAL.m_confere_member.Clear();   //清空会议成员列表，放入已经存在的会议成员信息
                foreach (CONF_RoomMemberInfoModel member in jroom.Participants_exist)
                {
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel(
                        member.Number,
                        member.IdType,
                        member.JoinIdx,
                        member.IsCloseVideo,
                        member.IsCloseMic,
                        member.IsCloseSpeaker,
                        true
                        );
                    RendaLiaDAL.m_confere_member.Add(rmm);
                }
                //放入自己的会议成员 构建自己的会议成员信息
                if (jroom.Myself_info != null)
                {
                    // When the server sends this user's own entry, its flags are used as given.
                    CONF_RoomMemberInfoModel mem = jroom.Myself_info;
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel(
                       mem.Number,
                       mem.IdType,
                       mem.JoinIdx,
                       mem.IsCloseVideo,
                       mem.IsCloseMic,
                       mem.IsCloseSpeaker,
                       true
                       );
                    RendaLiaDAL.m_confere_member.Add(rmm);
                }
                else
                {
                    // Without a Myself_info entry, the user's own row is built from the local
                    // device flags. They are inverted because the model stores closed states, so
                    // m_camera_enable true gives IsCloseVideo false.
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel(
                        RendaLiaDAL.m_number,
                        jroom.IdType,
                        jroom.JoinIdx,
                        !RendaLiaDAL.m_camera_enable,
                        !RendaLiaDAL.m_micphone_enabel,
                        !RendaLiaDAL.m_speaker_enable,
                        true
                        );
                    RendaLiaDAL.m_confere_member.Add(rmm);
                }
                //发送邀请列表中的内容
                int publisherCount = RendaLiaDAL.GetPublisherCount();
                foreach (CONF_RoomMemberInfoModel memberinfo in jroom.Invitees)
                {
                    int jidx = memberinfo.JoinIdx;
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel(
                      memberinfo.Number,
                      memberinfo.IdType,
                      publisherCount,
                      memberinfo.IsCloseVideo,
                      memberinfo.IsCloseMic,
                      memberinfo.IsCloseSpeaker,
                      false
                      );
                    publisherCount++;
                    RendaLiaDAL.m_confere_member.Add(rmm);
                }
                LogHelper.LogInfo("answer_join_room MTALK_JoinRoom" +RendaLiaDAL.m_roomId);
                // m_is_p2p is set by cmd_invite_room when the invitation was peer to peer. The
                // same flag is passed to the SDK join and reported in the result event.
                if (RendaLiaDAL.m_is_p2p)
                {
                    IxvoVoSDKHelper.MTALK_JoinRoom(RendaLiaDAL.m_roomId, true, is_publisher, md, IxvoVo_OnCall_CallBack._fun_ONCALL_CALLBACK);
                    AfterAnswerJoinRoom(true, is_publisher);
                }
                else
                {
                    IxvoVoSDKHelper.MTALK_JoinRoom(RendaLiaDAL.m_roomId, false, is_publisher, md, IxvoVo_OnCall_CallBack._fun_ONCALL_CALLBACK);
                    AfterAnswerJoinRoom(false, is_publisher);
                }
                // Sent after the SDK join and the device requests, so listeners see the full list
                // including invitees.
                RendaLiaDAL.SendCONFMemberInfo();
                List<string> numbers = new List<string>();
                // Each existing publisher is registered with the SDK as a stream participant. The
                // numbers list holds every existing participant whatever its role, but not this
                // user and not invitees.
                foreach (CONF_RoomMemberInfoModel item in jroom.Participants_exist)
                {
                    if(item.IdType == "publisher") IxvoVoSDKHelper.MTalk_AddRoomPaticipant(item.Number, false);
                    numbers.Add(item.Number);
                }
                EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Publish(null, new CONF_MemberCountChangedEventArg()
                {
                    IsAdd = true,
                    Numbers = numbers
                });
                LogHelper.LogInfo("answer_join_room success End" + RendaLiaDAL.m_roomId);
            }
            else if (return_code == "false")
            {
                LogHelper.LogInfo("answer_join_room failed Begin" + RendaLiaDAL.m_roomId);
                // The failure event is published before the user state goes back to online.
                EventAggregator<CONF_JoinRoomResultEventArg>.Instance.Publish(null, new CONF_JoinRoomResultEventArg()
                    {
                        Result = false,
                        IsP2pToConference = false,
                        FailedReason = JoinRoomFailedReason.String2ReasonEnum(result_code)
                    });
                LogHelper.LogInfo("answer_join_room MTalk_SetUserState " + RendaLiaDAL.m_roomId);
                IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                LogHelper.LogInfo("answer_join_room MTalk_SetUserState end " + RendaLiaDAL.m_roomId);
            }
        }

        /// <summary>
        /// Sends this user's camera and speaker states to the server with codes 0 and 1; the
        /// microphone uses code 2. Each boolean is the inverse of the local enable flag, that is,
        /// whether the device is closed.
        /// </summary>
        static private void AfterAnswerJoinRoom(bool isP2pToConference, bool isPublisher)
        {
            //设置外围功能状态
            CONF_C2S_Service.C2S_act_close_open_video_mic_speaker(
                    RendaLiaDAL.m_roomId,
                    RendaLiaDAL.m_number,
                    0,
                    !RendaLiaDAL.m_camera_enable
                    );
            CONF_C2S_Service.C2S_act_close_open_video_mic_speaker(
                    RendaLiaDAL.m_roomId,
                    RendaLiaDAL.m_number,
                    1,
                    !RendaLiaDAL.m_speaker_enable
                    );
            // If the room has its microphones muted, or this user is not a publisher, the local
            // microphone is disabled instead of reporting its state to the server.
            if (RendaLiaDAL.m_is_confere_closeMic || (!isPublisher))
            {
                RendaLia.RendaLia.Dev_SetDeviceEnable(DeviceTypeEnum.MICROPHONE, false);
            }
            else
            {
                CONF_C2S_Service.C2S_act_close_open_video_mic_speaker(
                    RendaLiaDAL.m_roomId,
                    RendaLiaDAL.m_number,
                    2,
                    !RendaLiaDAL.m_micphone_enabel
                    );
            }
            // The success result for the join goes out only after the device states have been
            // sent. SetPixel follows it.
            EventAggregator<CONF_JoinRoomResultEventArg>.Instance.Publish(null, new CONF_JoinRoomResultEventArg()
            {
                Result = true,
                IsP2pToConference = isP2pToConference,
                RoomId = RendaLiaDAL.m_roomId,
                CanshowVideo = RendaLiaDAL.m_canShowVideo,
                IsDesktop = RendaLiaDAL.m_is_screen,
            });
            RendaLiaDAL.SetPixel();
        }

        //邀请人员入会回复
        static void answer_invite_room(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("answer_invite_room Begin:" + content);
            // The whole answer, including its result codes inside content, is turned into the
            // invite result event by the model.
            CONF_AnwserInviteRoomModel air = new CONF_AnwserInviteRoomModel(content);
            EventAggregator<CONF_InviteResultEventArg>.Instance.Publish(null,
                air.CreateCONF_InviteResultEventArg()
                );
            LogHelper.LogInfo("answer_invite_room End:");
        }

        //接收方会议邀请消息
        static void cmd_invite_room(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("cmd_invite_room Begin:" + result_code + content);
            // The invitation model is stored and the room id, conference flag, audio flag and
            // non-host flag are set before the P2P branch. Both paths therefore leave RendaLiaDAL
            // pointing at the invited room.
            CONF_InviteRoomModel cim = new CONF_InviteRoomModel(content);
            RendaLiaDAL.InviteRoomModel = cim;
            RendaLiaDAL.m_roomId = cim.RoomId;
            LogHelper.LogInfo("cmd_invite_room roomId" + RendaLiaDAL.m_roomId);
            RendaLiaDAL.m_is_confere = true;
            RendaLiaDAL.m_is_audio = false;
            // The mode is lowercased before comparing, and only "audio" marks an audio room here;
            // "voice" is not checked on this path.
            if (cim.RoomMode.ToLower() == "audio")
            {
                RendaLiaDAL.m_is_audio = true;
            }
            RendaLiaDAL.m_is_confere_host = false;
            // A peer to peer invitation is joined at once without asking the user. The network
            // speed timer is stopped, m_is_p2p is set for answer_join_room, and a join request is
            // sent with the invited room id.
            if (cim.IsP2P)//判断是不是P2P
            {
                LogHelper.LogInfo("cmd_invite_room IsP2P : true");
                //停止网络测速
                CallWebSpeedTimerService.StopStatistsTimer();
                RendaLiaDAL.m_is_p2p = true;
                LogHelper.LogInfo("C2S_act_join_room" + RendaLiaDAL.m_roomId);
                CONF_C2S_Service.C2S_act_join_room(cim.RoomId, RendaLiaDAL.m_number,"");
                LogHelper.LogInfo("C2S_act_join_room end" + RendaLiaDAL.m_roomId);
                LogHelper.LogInfo("cmd_invite_room IsP2P End");
            }
            else ///是会议的话需要通知上层
            {
                // A conference invitation is instead shown to the UI as an incoming call, and the
                // user state becomes calling until the UI answers.
                LogHelper.LogInfo("cmd_invite_room IsP2P : false");
                LogHelper.LogInfo("cmd_invite_room MTalk_SetUserState : STATE_CALLING");
                IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_CALLING, null);
                LogHelper.LogInfo("cmd_invite_room MTalk_SetUserState End");
                EventAggregator<CONF_IncomingEventArg>.Instance.Publish(null, new CONF_IncomingEventArg()
                {
                    Inviter = cim.Inviter,
                    RoomId = cim.RoomId,
                    RoomName = cim.RoomName,
                    RoomMode = cim.RoomMode,
                    Participants_exist = cim.Participants_exist,
                    Invitees = cim.Invitees
                });
                LogHelper.LogInfo("cmd_invite_room IsP2P  false End");
            }
            LogHelper.LogInfo("cmd_invite_room End:");
        }

        //查看邀请情况回复
        static void msg_invite_room(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_invite_room Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            // Only inviteesIdTypes supplies member data; the invitees list is checked just to be
            // non-empty.
            string idType = SubStringService.SubString(content, "\"inviteesIdTypes\":[", "]", out pos1, 0);
            string numbers = SubStringService.SubString(content, "\"invitees\":[", "]", out pos1, 0);
            if (idType != "" && numbers != "")
            {
                List<string> idlist = SubStringService.SubStringByComma(idType);
                int publisherCount = RendaLiaDAL.GetPublisherCount();
                //添加会议成员
                foreach (string id in idlist)
                {
                    // Each list item is a quoted "number:idType" pair. For example, the item
                    // "1001:publisher" in quotes gives split[0] "1001" as the number and split[1]
                    // "publisher" as the role.
                    string idd = SubStringService.SubString(id, "\"", "\"", out pos1, 0);
                    string[] sep = { ":" };
                    string[] split = idd.Split(sep, StringSplitOptions.None);
                    // New invitees are appended as not joined, with JoinIdx counting up from the
                    // publisher count. No existing entry with the same number is searched for
                    // first.
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel(split[0], split[1], publisherCount, false, false, false, false);
                    publisherCount++;
                    RendaLiaDAL.m_confere_member.Add(rmm);
                }
                RendaLiaDAL.SendCONFMemberInfo();
            }
            LogHelper.LogInfo("msg_invite_room End");
        }

        //收到服务器邀请过期通知
        static void msg_invite_timeout(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_invite_timeout Begin:" + return_code + "content" + content);
            int pos1 = 0;
            string numbers = SubStringService.SubString(content, "\"invitees\":[", "]", out pos1, 0);
            if (numbers != "")
            {
                // Items from the comma split are stripped of their surrounding quotes one at a
                // time below before being compared.
                List<string> num = SubStringService.SubStringByComma(numbers);
                foreach (string dd in num)
                {
                    string numm = SubStringService.SubString(dd, "\"", "\"", out pos1, 0);
                    // When this user's own number is in the expired list, it is the incoming
                    // invitation that timed out. A failed call is recorded, call data is cleared,
                    // the state goes back to online, and the method returns before touching the
                    // member list or publishing the refuse event.
                    if (numm == RendaLiaDAL.m_number)
                    {
                        RendaLiaDAL.SendFailCallRecord();
                        RendaLiaDAL.ClearCallData();
                        IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                        EventAggregator<CONF_IncomingTimeOutEventArg>.Instance.Publish(null, new CONF_IncomingTimeOutEventArg());
                        return;
                    }
                    // Any other expired invitee is removed from the member list, and later JoinIdx
                    // values close up by one.
                    DeleteRoomMember(numm);
                }
                // The Invitees list here is the one returned by the comma split, not the unquoted
                // numbers passed to DeleteRoomMember.
                EventAggregator<CONF_InviteRefuseByOtherEventArg>.Instance.Publish(null,
                new CONF_InviteRefuseByOtherEventArg()
                {
                    Invitees = num,
                    Reason = RoomInviteRefuseReasonEnum.TIMEOUT
                });
                RendaLiaDAL.SendCONFMemberInfo();
            }
            LogHelper.LogInfo("msg_invite_timeout End");
        }

        //邀请被对方拒绝
        static void msg_invite_refuse(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_invite_refuse Begin:" + result_code + "content" + content);
            int pos1 = 0;
            string invitees = SubStringService.SubString(content, "\"invitees\":[", "]", out pos1, 0);
            if (invitees != "")
            {
                List<string> dd = SubStringService.SubStringByComma(invitees);
                // The refuse event is published before the members are removed, the opposite order
                // to msg_invite_timeout.
                EventAggregator<CONF_InviteRefuseByOtherEventArg>.Instance.Publish(null,
                new CONF_InviteRefuseByOtherEventArg()
                {
                    Invitees = dd,
                    Reason = RoomInviteRefuseReasonEnum.REFUSE
                });
                foreach (string ss in dd)
                {
                    // Each item is unquoted before removal. An item with no matching member leaves
                    // the list as it is.
                    string num = SubStringService.SubString(ss, "\"", "\"", out pos1, 0);
                    DeleteRoomMember(num);
                }
                RendaLiaDAL.SendCONFMemberInfo();
                LogHelper.LogInfo("msg_invite_refuse End");
            }
        }

        //其他邀请被接受消息
        static void msg_invite_acceptByOther(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_invite_acceptByOther Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            // The room id here comes from the lowercase roomId key inside content, and it is only
            // passed on in the event.
            string roomId = SubStringService.SubString(content, "\"roomId\":\"", "\"", out pos1, 0);
            string jid = SubStringService.SubString(content, "\"accept_jid\":\"", "\"", out pos1, 0);
            // Call data is cleared and the state goes back to online whatever the room id. The UI
            // gets IsAccept true so it can close the incoming call prompt.
            RendaLiaDAL.ClearCallData();
            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
            EventAggregator<CONF_IncomingAcceptByThirdEventArg>.Instance.Publish(null,
            new CONF_IncomingAcceptByThirdEventArg()
            {
                RoomID = roomId,
                IsAccept = true
            });
            LogHelper.LogInfo("msg_invite_acceptByOther End");
        }

        //邀请被对方第三方拒绝通知
        static void msg_invite_refuseByOther(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_invite_refuseByOther Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            string roomId = SubStringService.SubString(content, "\"roomId\":\"", "\"", out pos1, 0);
            string jid = SubStringService.SubString(content, "\"accept_jid\":\"", "\"", out pos1, 0);
            // Same steps as msg_invite_acceptByOther, except that IsAccept is false in the event.
            RendaLiaDAL.ClearCallData();
            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
            EventAggregator<CONF_IncomingAcceptByThirdEventArg>.Instance.Publish(null,
            new CONF_IncomingAcceptByThirdEventArg()
            {
                RoomID = roomId,
                IsAccept = false
            });
            LogHelper.LogInfo("msg_invite_refuseByOther end");
        }

        //服务器通知会议关闭
        static void msg_warn_roomclose(string return_code, string result_code, string roomId, string content)
        {
            LogHelper.LogInfo("msg_warn_roomclose Begin:" + result_code + "content:" + content);
            lock (roomClose)
            {
                LogHelper.LogInfo("RendaLiaDAL.m_is_confere:" + RendaLiaDAL.m_is_confere);
                LogHelper.LogInfo("msg_warn_roomclose.m_roomId:" + roomId);
                // Teardown runs only while in a conference whose room id matches the notice. The
                // timers stop before the SDK hang-up, and the success call record is written
                // before call data is cleared.
                if (RendaLiaDAL.m_is_confere && (RendaLiaDAL.m_roomId == roomId))
                {
                    CallWebSpeedTimerService.StopStatistsTimer();
                    CallTimeUpdateTimerService.StopTimer();
                    IxvoVoSDKHelper.MTalk_HangUp();
                    RendaLiaDAL.SendSuccessCallRecord();
                    RendaLiaDAL.ClearCallData();
                    IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                }
                // The closed event is published for every notice, including one for a room this
                // client is not in.
                EventAggregator<CONF_RoomClosedEventArg>.Instance.Publish(null,
               new CONF_RoomClosedEventArg()
               {
                   RoomId = roomId
               });
            }
            LogHelper.LogInfo("msg_warn_roomclose End");
        }

        //全部成员(不包括自己)批量通知房间内其他成员预览房间状态
        static void msg_room_status(string return_code, string result_code, string content)
        {
            int pos1 = 0;
            // The reason value must be followed by another quoted key, because its end marker is
            // "\",\"". Reasons not listed below are ignored.
            string chg_reason = SubStringService.SubString(content, "\"chg_reason\":\"", "\",\"", out pos1, 0);
            LogHelper.LogInfo("msg_room_status Begin"+ chg_reason);
            //新成员加入
            if ("join_room" == chg_reason)
            {
                msg_room_status_join_room(content);
            }
            //成员离开
            else if ("leave_room" == chg_reason)
            {
                msg_room_status_leave_room(content);
            }
            //会议主持人改变
            else if ("room_chg_host" == chg_reason)
            {
                msg_room_status_room_chg_host(content);
            }
            //会议模式改变
            else if ("room_chg_mode" == chg_reason)
            {
                msg_room_status_room_chg_mode(content);
            }
            //会议大窗口改变
            else if ("room_chg_winhide" == chg_reason)
            {
                msg_room_status_room_chg_winhide(content);
            }
            //授权锁改变
            else if ("room_chg_hostAccessLock" == chg_reason)
            {
                msg_room_status_room_chg_hostAccessLock(content); 
            }
            //密码锁通知
            else if ("room_chg_joinLock" == chg_reason)
            {
                msg_room_status_room_chg_joinLock(content);
            }
            //会议话筒静音状态改变通知
            else if ("room_chg_mic" == chg_reason)
            {
                msg_room_status_room_chg_mic(content); 
            }
            //会议进出提示音状态改变通知
            else if ("room_chg_inOutSound" == chg_reason)
            {
                msg_room_status_room_chg_inOutSound(content);
            }
            //会议最大窗口改变通知
            else if ("room_chg_maxWin" == chg_reason)
            {
                msg_room_status_room_chg_maxWin( content);
            }
            //会议成员角色信息改变
            else if ("user_chg" == chg_reason)
            {
                msg_room_status_user_chg( content);
            }
        }

        static void msg_room_status_join_room(string content)
        {
            LogHelper.LogInfo("msg_room_status_join_room Begin:"+content);
            CONF_MsgRoomStatus_JoinRoomModel jr= new CONF_MsgRoomStatus_JoinRoomModel(content);
            List<string> numbers = new List<string>();
            // Each publisher that joins is registered with the SDK first; subscribers get no SDK
            // call here.
            foreach (CONF_RoomMemberInfoModel img in jr.Participants_join)
            {
                //判断该入会成员是推流还是拉流
                if (img.IdType == "publisher")
                {
                    MTALKError mtalkError=IxvoVoSDKHelper.MTalk_AddRoomPaticipant(img.Number, false);
                }
                LogHelper.LogInfo("new member join :" + img.Number+"add to MTalk_AddRoomPaticipant");
                bool flag = true;
                // A joining member who is already listed, such as an invitee placeholder, is only
                // marked joined and given the server's JoinIdx. That member is not added to the
                // numbers reported below.
                for (int j = 0; j < RendaLiaDAL.m_confere_member.Count; j++)
                {
                    //成员已经存在会议室，只做状态变更
                    if (RendaLiaDAL.m_confere_member[j].Number == img.Number)
                    {
                        RendaLiaDAL.m_confere_member[j].JoinIdx = img.JoinIdx;
                        RendaLiaDAL.m_confere_member[j].JoinState = RoomMemberInfoModel.JoinStateEnum.JOINED;
                        flag = false;
                        break;
                    }
                    
                }
                //成员不存在时增加入会成员
                if (flag)
                {
                    RoomMemberInfoModel rmm = new RoomMemberInfoModel
                                              (
                                                  img.Number,
                                                  img.IdType,
                                                  img.JoinIdx,
                                                  img.IsCloseVideo,
                                                  img.IsCloseMic,
                                                  img.IsCloseSpeaker,
                                                  true
                                              );
                    RendaLiaDAL.m_confere_member.Add(rmm);
                    numbers.Add(rmm.Number);
                }
            }
            RendaLiaDAL.SendCONFMemberInfo();
            EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Publish(null, new CONF_MemberCountChangedEventArg()
            {
                IsAdd = true,
                Numbers = numbers
            });
            LogHelper.LogInfo("msg_room_status_join_room End");
        }

        static void msg_room_status_leave_room(string content)
        {
            LogHelper.LogInfo("msg_room_status_leave_room Begin:" + content);
            CONF_MsgRoomStatus_LeaveRoomModel lr= new CONF_MsgRoomStatus_LeaveRoomModel(content);
            
            // Each leaver is removed and later JoinIdx values close up by one, and a publisher is
            // also removed from the SDK.
            foreach (CONF_RoomMemberInfoModel img in lr.Participants_leave)
            {
                DeleteRoomMember(img.Number);
                if (img.IdType == "publisher")
                {
                    IxvoVoSDKHelper.MTALK_RemoveRoomPaticipant(img.Number);
                }
            }
            // Max window and host are updated only from fields the notice actually carries. For
            // example, an empty Host with MaxWin "2001" changes only the max window before room
            // info is sent.
            if (lr.MaxWin != "" || lr.Host != "")
            {
                RendaLiaDAL.m_confere_maxwin = lr.MaxWin != "" ? lr.MaxWin : RendaLiaDAL.m_confere_maxwin;
                RendaLiaDAL.m_confere_host = lr.Host != "" ? lr.Host : RendaLiaDAL.m_confere_host;
                RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Leave_Room);
            }
            RendaLiaDAL.SendCONFMemberInfo();
            List<string> numbers = new List<string>();
            // Every leaver from the notice is reported, including numbers that were not in the
            // member list.
            foreach (CONF_RoomMemberInfoModel img in lr.Participants_leave)
            {
                numbers.Add(img.Number);
            }
            EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Publish(null, new CONF_MemberCountChangedEventArg()
            {
                IsAdd = false,
                Numbers = numbers
            });
            LogHelper.LogInfo("msg_room_status_leave_room End");
        }

        static void msg_room_status_room_chg_host(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_host Begin:" + content);
            int pos1 = 0;
            // The host value ends at "\",", and it is stored and announced even when the result is
            // empty.
            string host = SubStringService.SubString(content, "\"host\":\"", "\",", out pos1, 0);
            //modify host
            RendaLiaDAL.m_confere_host = host;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_Host);
            LogHelper.LogInfo("msg_room_status_room_chg_host End");
        }

        static void msg_room_status_room_chg_mode(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_mode Begin:" + content);
            int pos1 = 0;
            // winMode is read as an unquoted number up to the next comma. An empty value gives 0,
            // and Convert.ToInt32 throws on text that is not an integer.
            string winMode = SubStringService.SubString(content, "\"winMode\":", ",", out pos1, 0);
            int winModeInt = 0;
            if (winMode != null && winMode != "")
            {
                winModeInt = Convert.ToInt32(winMode);
            }
            //柜面会议大窗口改为自动分配
            RendaLiaDAL.m_confere_winmode = winModeInt;
            // A mode change also clears the hidden-window flag, whatever its value was before.
            RendaLiaDAL.m_is_confere_hidewin = false;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_Mode);
            LogHelper.LogInfo("msg_room_status_room_chg_mode End");
        }

        static void msg_room_status_room_chg_winhide(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_winhide Begin:" + content);
            int pos1 = 0;
            // Unquoted boolean up to the next comma. Empty gives false, and Convert.ToBoolean
            // accepts true or false in any letter case and throws on other text.
            string isHideWin = SubStringService.SubString(content, "\"isHideWin\":", ",", out pos1, 0);
            bool isHideWinBool = false;
            if (isHideWin != null && isHideWin != "")
            {
                isHideWinBool = Convert.ToBoolean(isHideWin);
            }
            RendaLiaDAL.m_is_confere_hidewin = isHideWinBool;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Win_Hide);
            LogHelper.LogInfo("msg_room_status_room_chg_winhide End:");
        }

        static void msg_room_status_room_chg_hostAccessLock(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_hostAccessLock Begin:" + content);
            int pos1 = 0;
            // Same parsing rule as isHideWin: empty gives false, and otherwise the text must be
            // true or false.
            string hostAccessLock = SubStringService.SubString(content, "\"hostAccessLock\":", ",", out pos1, 0);
            bool hostAccessLockBool = false;
            if (hostAccessLock != null && hostAccessLock != "")
            {
                hostAccessLockBool = Convert.ToBoolean(hostAccessLock);
            }
            RendaLiaDAL.m_is_confere_hostAccess = hostAccessLockBool;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_HostAccessLock);
            LogHelper.LogInfo("msg_room_status_room_chg_hostAccessLock End");
        }

        static void msg_room_status_room_chg_joinLock(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_joinLock Begin:" + content);
            int pos1 = 0;
            // Same parsing rule as isHideWin: empty gives false, and otherwise the text must be
            // true or false.
            string joinLock = SubStringService.SubString(content, "\"joinLock\":", ",", out pos1, 0);
            bool joinLockBool = false;
            if (joinLock != null && joinLock != "")
            {
                joinLockBool = Convert.ToBoolean(joinLock);
            }
            RendaLiaDAL.m_is_confere_joinLock = joinLockBool;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_JoinLock);
            LogHelper.LogInfo("msg_room_status_room_chg_joinLock End");
        }

        static void msg_room_status_room_chg_mic(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_mic Begin:" + content);
            int pos1 = 0;
            // Stored in m_is_confere_closeMic, which AfterAnswerJoinRoom reads to decide whether
            // this user's microphone starts disabled.
            string isCloseMic = SubStringService.SubString(content, "\"isCloseMic\":", ",", out pos1, 0);
            bool isCloseMicBool = false;
            if (isCloseMic != null && isCloseMic!="")
            {
                isCloseMicBool = Convert.ToBoolean(isCloseMic);
            }
            RendaLiaDAL.m_is_confere_closeMic = isCloseMicBool;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_Mic);
            LogHelper.LogInfo("msg_room_status_room_chg_mic End");
        }

        static void msg_room_status_room_chg_inOutSound(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_inOutSound Begin:" + content);
            int pos1 = 0;
            // Same parsing rule as isHideWin: empty gives false, and otherwise the text must be
            // true or false.
            string isCloseInOutSound = SubStringService.SubString(content, "\"isCloseInOutSound\":", ",", out pos1, 0);
            bool isCloseInOutSoundBool = false;
            if (isCloseInOutSound != null && isCloseInOutSound != "")
            {
                isCloseInOutSoundBool = Convert.ToBoolean(isCloseInOutSound);
            }
            RendaLiaDAL.m_is_confere_closeInOutSound = isCloseInOutSoundBool;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_InOutSound);
            LogHelper.LogInfo("msg_room_status_room_chg_inOutSound End");
        }

        static void msg_room_status_room_chg_maxWin(string content)
        {
            LogHelper.LogInfo("msg_room_status_room_chg_maxWin Begin:" + content);
            int pos1 = 0;
            // Unlike the boolean and number fields, maxWin is a quoted string ending at "\",", and
            // it is stored as text.
            string maxWin = SubStringService.SubString(content, "\"maxWin\":\"", "\",", out pos1, 0);
            RendaLiaDAL.m_confere_maxwin = maxWin;
            RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_MaxWin);
            LogHelper.LogInfo("msg_room_status_room_chg_maxWin End");
        }

        static void msg_room_status_user_chg(string content)
        {
            try
            {
                LogHelper.LogInfo("msg_room_status_user_chg Begin:" + content);
                CONF_MsgRoomStatus_UserChgModel mu = new CONF_MsgRoomStatus_UserChgModel(content);
                // For members whose role changed, the SDK is kept in step. A change to subscriber
                // removes the member's stream. A change from subscriber to publisher adds it,
                // detected by comparing the stored role with the new one before overwriting it.
                foreach (CONF_RoomMemberInfoModel member in mu.Participants_chg)
                {
                    if (member.IdType == "subscriber")//如果该成员改为拉流
                    {
                        //同步改流媒体中相应成员的拉推流状态
                        IxvoVoSDKHelper.MTALK_RemoveRoomPaticipant(member.Number);
                    }
                    for (int i = 0; i < RendaLiaDAL.m_confere_member.Count; i++)
                    {
                        if (RendaLiaDAL.m_confere_member[i].Number == member.Number)
                        {
                            if (RendaLiaDAL.m_confere_member[i].IDType == IDTypeEnum.SUBSCRIBER && member.IdType == "publisher")
                            {
                                IxvoVoSDKHelper.MTalk_AddRoomPaticipant(member.Number, false);
                            }
                            RendaLiaDAL.m_confere_member[i].JoinIdx = member.JoinIdx;
                            RendaLiaDAL.m_confere_member[i].IDType = RoomMemberInfoModel.String2IDTypeEnum(member.IdType);
                            RendaLiaDAL.m_confere_member[i].IsCloseVideo = member.IsCloseVideo;
                            RendaLiaDAL.m_confere_member[i].IsCloseMic = member.IsCloseMic;
                            RendaLiaDAL.m_confere_member[i].IsCloseSpeaker = member.IsCloseSpeaker;
                            break;
                        }
                    }
                }

                // The full participant list updates the same fields without any SDK calls. Numbers
                // not found in the member list are skipped in both loops.
                foreach (CONF_RoomMemberInfoModel member in mu.Participants)
                {
                    for (int i = 0; i < RendaLiaDAL.m_confere_member.Count; i++)
                    {
                        if (RendaLiaDAL.m_confere_member[i].Number == member.Number)
                        {
                            RendaLiaDAL.m_confere_member[i].JoinIdx = member.JoinIdx;
                            RendaLiaDAL.m_confere_member[i].IDType = RoomMemberInfoModel.String2IDTypeEnum(member.IdType);
                            RendaLiaDAL.m_confere_member[i].IsCloseVideo = member.IsCloseVideo;
                            RendaLiaDAL.m_confere_member[i].IsCloseMic = member.IsCloseMic;
                            RendaLiaDAL.m_confere_member[i].IsCloseSpeaker = member.IsCloseSpeaker;
                            break;
                        }
                    }
                }
                RendaLiaDAL.SendCONFMemberInfo();
                LogHelper.LogInfo("msg_room_status_user_chg End");
            }
            catch (Exception e)
            {
                // Any exception while parsing or updating is logged, and the member list is not
                // sent for this notice.
                LogHelper.LogError(e);
            }

        }

        //分辨率重置通知
        static void cmd_resolution_reset(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("cmd_resolution_reset Begin:" + content);
            int pos1 = 0;
            // Width and height are quoted strings. Convert.ToInt32 throws if either one is missing
            // or is not an integer.
            string width = SubStringService.SubString(content, "\"width\":\"", "\"", out pos1, 0);
            string height = SubStringService.SubString(content, "\"height\":\"", "\"", out pos1, 0);
            int w = Convert.ToInt32(width);
            int h = Convert.ToInt32(height);
            // While sharing the screen, a request for 1280x720 is raised to 1920x1080; any other
            // size, or any size when not sharing, is applied as given.
            if (w == 1280 && h == 720 && RendaLiaDAL.m_is_screen)
            {
                RendaLiaDAL.SetPixelFps(1920, 1080);
            }
            else
            {
                RendaLiaDAL.SetPixelFps(w, h);
            }
            LogHelper.LogInfo("cmd_resolution_reset End");
        }

        //应答查找会议
        static void answer_get_rooms(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("answer_get_rooms Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            int pos2 = 0;
            // pos2 is both the start offset and the returned offset for each search, so every pass
            // continues from where the last one ended. The loop stops when the offset comes back
            // as -1.
            do
            {
                string roomId = SubStringService.SubString(content, "\"roomId\":\"", "\"", out pos2, pos2);
                string creator = SubStringService.SubString(content, "\"creator\":\"", "\",", out pos2, pos2);
                string numbers = SubStringService.SubString(content, "\"participants\":[", "]", out pos2, pos2);
                // The first entry with both a room id and a non-empty participant list is
                // published and ends the search, so at most one result event is sent per answer.
                if (roomId != "" && numbers != "")
                {
                    List<string> nums = SubStringService.SubStringByComma(numbers);
                    for (int i = 0; i < nums.Count; i++)
                    {
                        int yy = 0;
                        string yan = nums[i];
                        // Each participant item is unquoted in place before the list is published.
                        string num = SubStringService.SubString(yan, "\"", "\"", out yy, 0);
                        nums[i] = num;
                    }
                    EventAggregator<CONF_FindRoomResultEventArg>.Instance.Publish(null, new CONF_FindRoomResultEventArg()
                    {
                        RoomID = roomId,
                        Numbers = nums,
                        Creator = creator
                    });
                    break;
                }
                else
                {
                    // pos1 counts passes that found no usable room. The eleventh such pass makes
                    // it 11 and ends the loop even if the offset is not -1.
                    pos1++;
                    if (pos1 > 10)
                    {
                        break;
                    }
                }
            }
            while (pos2 != -1);
            LogHelper.LogInfo("answer_get_rooms End");
        }

        //应答角色转换
        static void answer_chg_idType(string return_code, string result_code, string content)
        {
            // Both branches are empty, so a role change answer has no effect here.
            if (return_code == "true")
            {
            }
            else
            { }
        }

        //通知角色转换
        static void cmd_chg_idType(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("cmd_chg_idType Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            string roomId = SubStringService.SubString(content, "\"roomId\":\"", "\"", out pos1, 0);
            string idType = SubStringService.SubString(content, "\"idType\":\"", "\"", out pos1, 0);
            int idTypeint = 0;
            // The comparison ignores case. "publisher" maps to 1 and any other role, including an
            // empty one, maps to 0 in the request for this user.
            if (idType.ToLower() == "publisher")
            {
                idTypeint = 1;
            }
            CONF_C2S_Service.C2S_act_chg_idType(roomId, RendaLiaDAL.m_number, idTypeint);
            LogHelper.LogInfo("cmd_chg_idType End");
        }

        //有人发起申请上镜头通知
        static void msg_apply(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("msg_apply Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            // applyType is read, but the event carries only the applicant's number.
            string applicant = SubStringService.SubString(content, "\"applicant\":\"", "\"", out pos1, 0);
            string applyType = SubStringService.SubString(content, "\"applyType\":\"", "\"", out pos1, 0);
            EventAggregator<CONF_PublishRequestEventArg>.Instance.Publish(null, new CONF_PublishRequestEventArg()
            {
                Number = applicant
            });
            LogHelper.LogInfo("msg_apply End");
        }

        //被请求方应答结果通知
        static void answer_apply(string return_code, string result_code, string content)
        {
            LogHelper.LogInfo("answer_apply Begin:" + result_code + "content:" + content);
            int pos1 = 0;
            string applyType = SubStringService.SubString(content, "\"applyType\":\"", "\"", out pos1, 0);
            string result = SubStringService.SubString(content, "\"result\":\"", "\"", out pos1, 0);
            // Only the exact text "yes" counts as granted. The grant is followed by a request to
            // switch this user to role 1, the publisher code used by cmd_chg_idType.
            if (result == "yes")//如果请求被通过，则修改角色
            {
                CONF_C2S_Service.C2S_act_chg_idType(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, 1);
            }
            else //否则通知申请失败
            {
                // Any other result publishes an empty result event, with no reason attached.
                EventAggregator<CONF_PublishAskResultEventArg>.Instance.Publish(null, new CONF_PublishAskResultEventArg()
                {

                });
            }
            LogHelper.LogInfo("answer_apply End");
        }

        /// <summary>
        /// Removes the first member with this number. Then every JoinIdx greater than the removed
        /// member's JoinIdx is shifted down by one. For example, removing the entry with JoinIdx 2
        /// turns JoinIdx 3 and 4 into 2 and 3. Nothing changes if the number is not in the list.
        /// </summary>
        static private void DeleteRoomMember(string number)
        {
            LogHelper.LogInfo("DeleteRoomMember Begin:" + number);
            // -1 marks that no entry was found. If the removed entry's own JoinIdx is -1, the
            // renumbering below is skipped as well.
            int jj = -1;
            for (int i = 0; i < RendaLiaDAL.m_confere_member.Count; i++)
            {
                if (RendaLiaDAL.m_confere_member[i].Number == number)
                {
                    // The compare uses the JoinIdx of the removed entry.
                    jj = RendaLiaDAL.m_confere_member[i].JoinIdx;
                    RendaLiaDAL.m_confere_member.RemoveAt(i);
                    break;
                }
            }
            if (jj != -1)
            {
                // The callers send the member list after this returns; this method publishes
                // nothing itself.
                for (int i = 0; i < RendaLiaDAL.m_confere_member.Count; i++)
                {
                    if (RendaLiaDAL.m_confere_member[i].JoinIdx > jj)
                    {
                        RendaLiaDAL.m_confere_member[i].JoinIdx--;
                    }
                }
            }
            LogHelper.LogInfo("DeleteRoomMember End");
        }

    }
}
