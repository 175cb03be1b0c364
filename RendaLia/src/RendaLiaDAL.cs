/*
 * Keeps the state of the current call, conference, devices and signed-in member as static members,
 * and turns changes to that state into events on EventAggregator. SetCallData begins with
 * ClearCallData, which ends in ClearCONFData, and SetCONFData begins with ClearCONFData, so each
 * must run before anything else is stored for a new call or room. Conference members live in a
 * private list guarded by lockMember. Adding or removing a member re-sorts and de-duplicates that
 * list and notes each joined number in m_confere_record_member. When a call ends,
 * SendSuccessCallRecord or SendFailCallRecord builds a call-record event from these fields and
 * from the times kept by CallTimeUpdateTimerService.
 */
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using NorriNor.IxvoVo.Models;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Models.Internal;
using RendaLia.Struct;

namespace RendaLia
{
    /// <summary>
    /// All members are static, so every caller in the process shares one call's state; only the two
    /// conference member lists are guarded by a lock.
    /// </summary>
    public class RendaLiaDAL
    {
        #region ServiceMemberInfo
        /// <summary>
        /// User信息
        /// </summary>
        public static OnMessageCB_MemberInfoModel MemberInfo { get; set; } = new OnMessageCB_MemberInfoModel();
        #endregion

        #region service变量

        /// <summary>
        /// 人员
        /// </summary>
        public static string m_number { get; set; }
    
        /// <summary>
        /// 获取支付信息
        /// </summary>
        public static string m_payContent { get; set; }

        /// <summary>
        /// 进入私有房间
        /// </summary>
        public static bool m_access_room { get; set; }
        

        /// <summary>
        /// 设备的frep
        /// </summary>
        public static string m_cpuFrep;

        /// <summary>
        /// 设备的CPUtype
        /// </summary>
        public static string m_cpuType;

        /// <summary>
        /// 设备的cpu核心数
        /// </summary>
        public static int m_cpuNumber;

        /// <summary>
        /// 设备的内存大小
        /// </summary>
        public static int m_memoryNumber;

        /// <summary>
        /// 是否可以显示视频
        /// </summary>
        public static int m_canShowVideo;

        /// <summary>
        /// 屏幕信息
        /// </summary>
        public static string m_comptureInfo;
        #endregion

        #region Call变量
        /// <summary>
        /// ClearCallData resets this to an empty string; nothing else in this class sets it.
        /// </summary>
        public static string m_sid { get; set; }

        /// <summary>
        /// 是否语音通话
        /// </summary>
        public static bool m_is_audio { get; set; }

        /// <summary>
        /// ClearCallData resets this to true, so a call counts as incoming unless something sets it
        /// to false; both call-record events report it as IsIncoming.
        /// </summary>
        public static bool m_is_incoming { get; set; }

        /// <summary>
        /// Peer of a one-to-one call, and the only number in either call record when no conference
        /// is running; ClearCallData leaves it unchanged.
        /// </summary>
        public static string m_p2pNum { get; set; }
        public static string m_p2pJid { get; set; }

        /// <summary>
        /// 是点对点通话
        /// </summary>
        public static bool m_is_p2p { get; set; }
        #endregion

        #region PRESENT变量
        /// <summary>
        /// Chooses between the conference and one-to-one branches of the call-record methods;
        /// SetCONFData sets it true and ClearCallData sets it false, while ClearCONFData leaves it
        /// as it is.
        /// </summary>
        public static bool m_is_confere { get; set; }
        public static string m_roomId { get; set; }
        public static bool m_is_confere_creator { get; set; }
        public static bool m_is_confere_host { get; set; }
        public static string m_confere_creator { get; set; }
        /// <summary>
        /// Sent as HostNumber in the success call record.
        /// </summary>
        public static string m_confere_host { get; set; }
        /// <summary>
        /// Starts empty, and ClearCONFData resets it to an empty string.
        /// </summary>
        public static string m_confere_pwd { get; set; } = "";
        /// <summary>
        /// Read only by SendSuccessCallRecord for RoomName.
        /// </summary>
        public static string m_RoomName { get; set; }
        /// <summary>
        /// 联合主席
        /// </summary>
        public static string m_confere_cohost { get; set; }
        public static int m_confere_winmode { get; set; }
        public static string m_confere_maxwin { get; set; }
        public static bool m_is_confere_hidewin { get; set; }
        public static bool m_is_confere_closeMic { get; set; }
        public static bool m_is_confere_closeInOutSound { get; set; }
        /// <summary>
        /// Filled from SetCONFData's is_confere_hostAccessLock argument.
        /// </summary>
        public static bool m_is_confere_hostAccess { get; set; }

        /// <summary>
        /// 进入房间加入锁定.
        /// </summary>
        public static bool m_is_confere_joinLock { get; set; }
        public static bool m_is_confere_psLock { get; set; }
        /// <summary>
        /// 主持人
        /// </summary>
        public static string m_confere_present { get; set; }
        /// <summary>
        /// Live member list, guarded by lockMember; the member events pass this same list object to
        /// subscribers, so they see later changes made here.
        /// </summary>
        private static List<RoomMemberInfoModel> m_confere_member = new List<RoomMemberInfoModel>();
        /// <summary>
        /// Holds each number that has reached JOINED since the last ClearCONFData, one entry per
        /// number; SendSuccessCallRecord takes its participants from here, so members who have
        /// since left still count.
        /// </summary>
        public static List<RoomMemberInfoModel> m_confere_record_member { get; set; } = new List<RoomMemberInfoModel>();

        /// <summary>
        /// Guards both member lists; SendCONFMemberCountChangedInfo takes no lock of its own and
        /// relies on its callers holding this one.
        /// </summary>
        private static object lockMember = new object();

        #endregion

        #region Device
        public static int m_screens { get; set; }
        /// <summary>
        /// 摄像头设备数
        /// </summary>
        public static int m_camerasCount { get; set; }
        /// <summary>
        /// 声音设备数
        /// </summary>
        public static int m_speakersCount { get; set; }
        /// <summary>
        /// 麦克设备数
        /// </summary>
        public static int m_micphonesCount { get; set; }
        /// <summary>
        /// 摄像头设备id
        /// </summary>
        public static int m_camera_index { get; set; }
        /// <summary>
        /// 摄像头设备分享前备份
        /// </summary>
        public static int m_beforeshare_index { get; set; }

        /// <summary>
        /// 喇叭设备id
        /// </summary>
        public static int m_speaker_index { get; set; }

        /// <summary>
        /// 麦克设备id
        /// </summary>
        public static int m_micphone_index { get; set; }
        /// <summary>
        /// 屏幕索引
        /// </summary>
        public static int m_screen_index { get; set; }
        /// <summary>
        /// 屏幕清晰度索引
        /// </summary>
        public static int m_capture_pixel_index { get; set; }
        /// <summary>
        /// 屏幕捕获帧率索引
        /// </summary>
        public static int m_capture_fps_index { get; set; }
        /// <summary>
        /// 最大码率
        /// </summary>
        public static int m_max_bps { get; set; }
        /// <summary>
        /// 固定码率
        /// </summary>
        public static int m_fixed_bps { get; set; }
        /// <summary>
        /// GOP
        /// </summary>
        public static int m_gop { get; set; }

        /// <summary>
        /// I帧前向缓存最低值
        /// </summary>
        public static int m_ifec_min { get; set; }

        /// <summary>
        /// I帧前向缓存最高值
        /// </summary>
        public static int m_ifec_max { get; set; }
        /// <summary>
        /// P帧前向缓存最低值
        /// </summary>
        public static int m_pfec_min { get; set; }
        /// <summary>
        /// P帧前向缓存最高值
        /// </summary>
        public static int m_pfec_max { get; set; }
        /// <summary>
        /// 是否启用摄像头
        /// </summary>
        public static bool m_camera_enable { get; set; }
        /// <summary>
        /// 是否启用麦克风
        /// </summary>
        public static bool m_micphone_enabel { get; set; }
        /// <summary>
        /// 是否启用喇叭
        /// </summary>
        public static bool m_speaker_enable { get; set; }
        /// <summary>
        /// 是屏幕还是摄像头
        /// </summary>
        public static bool m_is_screen { get; set; }
        /// <summary>
        /// 如果是true，把桌面设置为黑色
        /// </summary>
        public static bool m_is_black { get; set; }
        /// <summary>
        /// 是自动还是手动
        /// </summary>
        public static bool m_is_autobps { get; set; }

        /// <summary>
        /// These flags and the name lists below are reset only by ClearDevData and not by the call
        /// resets, so device lists carry over from one call to the next.
        /// </summary>
        public static bool m_is_init_cameras { get; set; } = false;
        public static bool m_is_init_speakers { get; set; } = false;
        public static bool m_is_init_micphones { get; set; } = false;
        public static List<string> m_cameras { get; set; } = new List<string>();
        public static List<string> m_speakers { get; set; } = new List<string>();
        public static List<string> m_micphones { get; set; } = new List<string>();

        #endregion

        #region User
        /// <summary>
        /// Start empty, and no reset in this class touches them.
        /// </summary>
        public static string ContactUpdate_Name { get; set; } = "";
        public static string ContactUpdate_MzNumber { get; set; } = "";
        public static string ContactUpdate_NewMzNumber { get; set; } = "";
        #endregion

        #region Invite
        /// <summary>
        /// Read by SendFailCallRecord for conference participants; when it is null, a failed
        /// conference record carries no numbers.
        /// </summary>
        public static CONF_InviteRoomModel InviteRoomModel { get; set; }
        #endregion

        #region 清空

        /// <summary>
        /// 初始化设备信息
        /// </summary>
        public static void ClearDevData()
        {
            m_is_init_cameras = false;
            m_is_init_speakers = false;
            m_is_init_micphones = false;
            // The lists are cleared in place, so any other holder of the same list objects sees
            // them empty.
            m_cameras.Clear();
            m_speakers.Clear();
            m_micphones.Clear();
        }
        /// <summary>
        /// 清空用户数据
        /// </summary>
        public static void ClearUserData()
        {
            // MemberInfo and the call fields are left as they are.
            m_number = "";
            m_payContent = "";
            m_access_room = false;
        }
        /// <summary>
        /// 注册时初始化信息
        /// </summary>
        public static void SetCallData(string num, string p2pNum, string p2pJid, string room, bool isAudio, bool isConfere, bool isConfereHost)
        {
            // Resetting first keeps fields from a previous call or conference, member lists
            // included, from carrying over; that reset does not touch m_number, which is set next.
            ClearCallData();
            m_number = num;
            m_roomId = room;

            m_p2pNum = p2pNum;
            m_p2pJid = p2pJid;
            m_is_confere = isConfere;
            m_is_confere_host = isConfereHost;

            m_is_audio = isAudio;

            // The new call starts on the camera rather than the screen, at capture indexes 0, with
            // no forward-error buffering and with a maximum bit rate of 200 and no fixed rate.
            m_screen_index = 0;
            m_capture_pixel_index = 0;
            m_capture_fps_index = 0;
            m_is_screen = false;
            m_is_black = false;

            m_gop = 0;
            m_ifec_min = 0;
            m_ifec_max = 0;
            m_pfec_min = 0;
            m_pfec_max = 0;

            m_max_bps = 200;
            m_fixed_bps = 0;
        }

        /// <summary>
        /// 清空通话信息
        /// </summary>
        public static void ClearCallData()
        {
            // m_number, m_p2pNum and the user fields are not reset here; ClearUserData handles the
            // user fields.
            m_roomId = "";
            m_p2pJid = "";
            m_sid = "";
            m_is_confere = false;
            MToolkit.Log.LogHelper.LogInfo("DAL_ClearCallData---m_is_confere");
            m_is_confere_host = false;
            m_is_audio = false;
            m_is_incoming = true;
            m_screens = 0;
            m_camerasCount = 0;
            m_speakersCount = 0;
            m_micphonesCount = 0;

            m_camera_index = 0;
            m_speaker_index = 0;
            m_micphone_index = 0;

            // Devices default to enabled and the bit rate to automatic, with 200 as the ceiling.
            m_camera_enable = true;
            m_micphone_enabel = true;
            m_speaker_enable = true;

            m_screen_index = 0;
            m_capture_pixel_index = 0;
            m_capture_fps_index = 0;
            m_gop = 0;
            m_ifec_min = 0;
            m_ifec_max = 0;
            m_pfec_min = 0;
            m_pfec_max = 0;

            m_is_screen = false;
            m_is_black = false;
            m_is_autobps = true;
            m_max_bps = 200;
            m_fixed_bps = 0;
            m_is_p2p = false;

            // Ends with the conference reset, which also empties both member lists under
            // lockMember.
            ClearCONFData();
        }

        /// <summary>
        /// 初始化会议数据
        /// </summary>
        public static void SetCONFData(string roomId, bool is_confere_creator, bool is_confere_host, string confere_pwd, string confere_creator, string confere_host,
            int confere_winmode, string confere_maxwin, bool is_confere_hidewin, bool is_confere_closeMic, bool is_confere_closeInOutSound,
            bool is_confere_hostAccessLock, bool is_confere_joinLock, bool is_confere_psLock)
        {
            // Clearing first empties both member lists, so members added before this call are
            // lost; call it before adding the members of the room.
            ClearCONFData();

            // Set here because ClearCONFData does not touch m_is_confere.
            m_is_confere = true;
            m_roomId = roomId;
            m_is_confere_creator = is_confere_creator;
            m_is_confere_host = is_confere_host;
            m_confere_pwd = confere_pwd;
            m_confere_creator = confere_creator;
            m_confere_host = confere_host;
            m_confere_winmode = confere_winmode;
            m_confere_maxwin = confere_maxwin;
            m_is_confere_hidewin = is_confere_hidewin;
            m_is_confere_closeMic = is_confere_closeMic;
            m_is_confere_closeInOutSound = is_confere_closeInOutSound;
            m_is_confere_hostAccess = is_confere_hostAccessLock;
            m_is_confere_joinLock = is_confere_joinLock;
            m_is_confere_psLock = is_confere_psLock;
        }

        /// <summary>
        /// 清空会议数据
        /// </summary>
        public static void ClearCONFData()
        {
            // Held so that a member add, remove or re-sort on another thread cannot interleave
            // with the clear.
            lock (lockMember)
            {
                m_confere_record_member.Clear();
                m_confere_member.Clear();

                m_roomId = "";
                m_is_confere_creator = false;
                m_is_confere_host = false;
                m_confere_pwd = "";
                m_confere_creator = "";
                m_confere_host = "";

                m_confere_winmode = 0;
                m_confere_maxwin = "";
                m_is_confere_hidewin = false;
                m_is_confere_closeMic = false;
                m_is_confere_closeInOutSound = false;
                m_is_confere_hostAccess = false;
                m_is_confere_joinLock = false;
            }
        }
        #endregion

        #region 发送
        /// <summary>
        /// 发送会议信息
        /// </summary>
        public static void SendCONFInfo(RoomInfoChangedTypeEnum changedType)
        {
            // Publishes an empty argument, so receivers read the room fields from this class
            // themselves.
            EventAggregator<CONF_RoomInfoEventArg>.Instance.Publish(null, new CONF_RoomInfoEventArg());
        }

        /// <summary>
        /// 添加会议成员
        /// </summary>
        public static void AddConfMemberInfo(RoomMemberInfoModel roomMemberInfo, bool send)
        {
            // Adding under lockMember keeps the add from interleaving with
            // SendCONFMemberCountChangedInfo, which rewrites the list in place.
            lock (lockMember)
            {
                m_confere_member.Add(roomMemberInfo);

                if (!send)
                {
                    SendCONFMemberCountChangedInfo();
                }
            }
        }
        /// <summary>
        /// 删除会议成员
        /// </summary>
        public static void RemoveConfMemberInfo(string number)
        {
            lock (lockMember)
            {
                // Only the first member with this number is removed; an unknown number changes
                // nothing and publishes nothing.
                var p = m_confere_member.FirstOrDefault(x => x.Number == number);
                if (p != null)
                {
                    // The cancel-presenter message goes out before the removal, so receivers can
                    // still find the member in the list.
                    if (p.IsPresent)
                    {
                        EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg()
                        {
                            Number = number,
                            MessageEnum = RoomMessageEnum.BE_CANCEL_PERSENTER
                        });
                    }
                    m_confere_member.Remove(p);

                    SendCONFMemberCountChangedInfo();
                }
            }
        }

        /// <summary>
        /// Runs the caller's predicate under lockMember and returns the first match, or null when
        /// none matches; the result is the live list entry, so changes to it change the list.
        /// </summary>
        public static RoomMemberInfoModel FindRoomMemberInfoModel(Func<RoomMemberInfoModel, bool> searchAction)
        {
            lock (lockMember)
            {
                var p = m_confere_member.FirstOrDefault(searchAction);
                return p;
            }
        }

        /// <summary>
        /// 会议全体静音
        /// </summary>
        public static void AllMute(bool isClose)
        {
            lock (lockMember)
            {
                // Sets the mic flag on every member, then republishes the whole list with
                // NeedGetVideo true.
                foreach (var member_info in m_confere_member)
                {
                    member_info.IsCloseMic = isClose;
                }

                SendCONFMemberInfo(true);
            }
        }

        /// <summary>
        /// 用于更新成员列表
        /// </summary>
        public static void UpdateAllMember(bool isneedGetVideo)
        {
            lock (lockMember)
            {
                // Republishes the current list under lockMember, passing isneedGetVideo through as
                // NeedGetVideo.
                SendCONFMemberInfo(isneedGetVideo);
            }
        }

        /// <summary>
        /// CONF_RoomMember发生变化
        /// </summary>
        private static void SendCONFMemberCountChangedInfo()
        {
            MToolkit.Log.LogHelper.LogError("send memberInfo to UI");
            List<RoomMemberInfoModel> roomMembers = new List<RoomMemberInfoModel>();
            // With no members it returns before publishing anything, so removing the last member
            // raises no count-change event.
            if (m_confere_member == null || m_confere_member.Count <= 0)
            {
                return;
            }

            // Orders members by JoinIdx with an insertion sort. A member whose JoinIdx is above 0
            // goes in front of the first entry whose JoinIdx is negative or larger than its own,
            // and every other member is appended in arrival order. For A(3), B(-1), C(1): A gives
            // [A], B is appended to give [A, B], and C goes before A to give [C, A, B]. An entry
            // with JoinIdx 0 is neither negative nor larger, so later positive entries land after
            // it.
            for (int i = 0; i < m_confere_member.Count; i++)
            {
                RoomMemberInfoModel memberInfo = m_confere_member[i];
                var isAdd = true;
                if (memberInfo.JoinIdx > 0)
                {
                    for (int j = 0; j < roomMembers.Count; j++)
                    {
                        if (roomMembers[j].JoinIdx < 0 || roomMembers[j].JoinIdx > memberInfo.JoinIdx)
                        {
                            roomMembers.Insert(j, memberInfo);
                            isAdd = false;
                            break;
                        }
                    }
                }
                if (isAdd)
                {
                    roomMembers.Add(memberInfo);
                }
            }

            // The live list is refilled from the sorted copy. When a number is already present,
            // the later duplicate is dropped and the entry kept is marked JOINED, so each number
            // appears once, in sorted position.
            m_confere_member.Clear();
            foreach (RoomMemberInfoModel item in roomMembers)
            {
                var index = FindRoomMemberInfoList(item.Number, m_confere_member);
                if (index > -1)
                {
                    var p = m_confere_member.Where(x => x.Number == item.Number).FirstOrDefault();
                    p.JoinState = RoomMemberInfoModel.JoinStateEnum.JOINED;
                    continue;
                }
                m_confere_member.Add(item);
                // A newly placed member that is JOINED is also added to the record list, unless
                // its number is already there.
                if (item.JoinState == RoomMemberInfoModel.JoinStateEnum.JOINED)
                {
                    index = FindRoomMemberInfoList(item.Number, m_confere_record_member);
                    if (index > -1)
                    {
                        continue;
                    }
                    m_confere_record_member.Add(item);
                }
            }

            // Receivers get the live list object, not a snapshot.
            EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Publish(null, new CONF_MemberCountChangedEventArg()
            {
                MemberList = m_confere_member
            });
        }

        /// <summary>
        /// 给所有人发送人员列表
        /// </summary>
        public static void SendCONFMemberInfo(bool isNeedGetVideo)
        {
            // Takes no lock itself; AllMute and UpdateAllMember call it under lockMember.
            EventAggregator<CONF_RoomMemberInfoEventArg>.Instance.Publish(null, new CONF_RoomMemberInfoEventArg()
            {
                MemberList = m_confere_member,
                NeedGetVideo = isNeedGetVideo
            });
        }

        /// <summary>
        /// 发送通词成功呼叫记录
        /// </summary>
        public static void SendSuccessCallRecord()
        {
            // The start is the time of day in CallTime_Start. The duration uses the Hours, Minutes
            // and Seconds parts of CallTime_Count, as set at the last timer tick, and these leave
            // out whole days, so 1 day 2 h 3 min 4 s shows as 02:03:04.
            var starttime = string.Format("{0:00}:{1:00}:{2:00}", Services.CallTimeUpdateTimerService.CallTime_Start.Hour, Services.CallTimeUpdateTimerService.CallTime_Start.Minute, Services.CallTimeUpdateTimerService.CallTime_Start.Second);
            var keeptime = string.Format("{0:00}:{1:00}:{2:00}", Services.CallTimeUpdateTimerService.CallTime_Count.Hours, Services.CallTimeUpdateTimerService.CallTime_Count.Minutes, Services.CallTimeUpdateTimerService.CallTime_Count.Seconds);

            List<string> numbers = new List<string>();
            // A conference reports every number that ever joined; a one-to-one call reports only
            // the peer.
            if (RendaLiaDAL.m_is_confere)
            {
                foreach (var item in RendaLiaDAL.m_confere_record_member)
                {
                    numbers.Add(item.Number);
                }
            }
            else
            {
                numbers.Add(RendaLiaDAL.m_p2pNum);
            }

            // A conference in which nobody reached JOINED produces no record at all, while a
            // one-to-one call always produces one.
            if (RendaLiaDAL.m_is_confere && numbers.Count == 0)
            {
                return;
            }
            EventAggregator<Base_CallRecordCreateEventArg>.Instance.Publish(null, new Base_CallRecordCreateEventArg
            {
                IsCONF = RendaLiaDAL.m_is_confere,
                IsIncoming = RendaLiaDAL.m_is_incoming,
                IsSuccess = true,
                StartTime = starttime,
                KeepTime = keeptime,
                Numbers = numbers,
                RoomId = RendaLiaDAL.m_roomId,
                RoomName = RendaLiaDAL.m_RoomName,
                HostNumber = RendaLiaDAL.m_confere_host
            });
        }
        /// <summary>
        /// 发送通词失败呼叫记录
        /// </summary>
        public static void SendFailCallRecord()
        {
            // A failed call has no timer start, so the current time of day is used and the
            // duration is fixed at 00:00:00.
            var starttime = DateTime.Now;
            var starttimeStr = string.Format("{0:00}:{1:00}:{2:00}", starttime.Hour, starttime.Minute, starttime.Second);

            List<string> numbers = new List<string>();
            if (RendaLiaDAL.m_is_confere)
            {
                // Participants already in the room come first, then the invitees; duplicates are
                // not removed.
                if (RendaLiaDAL.InviteRoomModel != null)
                {
                    foreach (var item in RendaLiaDAL.InviteRoomModel.Participants_exist)
                    {
                        numbers.Add(item);
                    }
                    foreach (var item in RendaLiaDAL.InviteRoomModel.Invitees)
                    {
                        numbers.Add(item);
                    }
                }
            }
            else
            {
                numbers.Add(RendaLiaDAL.m_p2pNum);
            }

            // RoomId, RoomName and HostNumber are left unset in the failure record.
            EventAggregator<Base_CallRecordCreateEventArg>.Instance.Publish(null, new Base_CallRecordCreateEventArg
            {
                IsCONF = RendaLiaDAL.m_is_confere,
                IsIncoming = RendaLiaDAL.m_is_incoming,
                IsSuccess = false,
                StartTime = starttimeStr,
                KeepTime = "00:00:00",
                Numbers = numbers
            });
        }

        /// <summary>
        /// 获取发布者人数
        /// </summary>
        public static int GetPublisherCount()
        {
            // Counts JOINED members without taking lockMember.
            var count = 0;
            for (int i = 0; i < m_confere_member.Count; i++)
            {
                if (m_confere_member[i].JoinState == RoomMemberInfoModel.JoinStateEnum.JOINED)
                {
                    count++;
                }
            }
            return count;
        }
        #endregion

        #region private
        /// <summary>
        /// Linear search for the index of the first entry with this number, or -1 when none has it.
        /// </summary>
        private static int FindRoomMemberInfoList(string number, List<RoomMemberInfoModel> numbers)
        {
            var index = -1;

            for (int i = 0; i < numbers.Count; i++)
            {
                var alarmMsg = numbers[i];
                if (alarmMsg.Number == number)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        #endregion
        #region 信息更新
        /// <summary>
        /// 个人信息更新
        /// </summary>
        /// <param name="user"></param>
        public static void UpdateMemberInfo(UserSetting user)
        {
            // Copies the profile fields one by one into the shared MemberInfo.
            MemberInfo.Username = user.name;

            MemberInfo.MzNumber = user.mzNumber;
            MemberInfo.PicUri = user.picUrl;
            MemberInfo.Password = user.psw;

            MemberInfo.mobile = user.mobile;
            MemberInfo.email = user.email;
            MemberInfo.jid = user.jid;
        }

        /// <summary>
        /// 包分钟更新
        /// </summary>
        /// <param name="memberInfo"></param>
        public static void UpdateMemberInfo(MemberInfo memberInfo)
        {
            MemberInfo.Access = memberInfo.access;

            MemberInfo.ValidityMin = memberInfo.min;
            MemberInfo.ValidityMinDateStr = memberInfo.minValidity;

            MemberInfo.ValidityDateStr = memberInfo.dayValidity;

            // NO and OK each get their own label, and any other dayType value gets the
            // expired-user label.
            if (memberInfo.dayType == IXVOVO_DAY_TYPE.IXVOVO_DAY_TYPE_NO)
            {
                MemberInfo.StatusDay = "非包天用户";
            }
            else if (memberInfo.dayType == IXVOVO_DAY_TYPE.IXVOVO_DAY_TYPE_OK)
            {
                MemberInfo.StatusDay = "dayTypeOk";
            }
            else
            {
                MemberInfo.StatusDay = "包天用户过期";
            }

            // Maps minType the same way: NO and OK each get their own label, and any other value
            // gets the expired label.
            if (memberInfo.minType == IXVOVO_MIN_TYPE.IXVOVO_MIN_TYPE_NO)
            {
                MemberInfo.StatusMin = "非包分钟用户";
            }
            else if (memberInfo.minType == IXVOVO_MIN_TYPE.IXVOVO_MIN_TYPE_OK)
            {
                MemberInfo.StatusMin = "minTypeOk";
            }
            else
            {
                MemberInfo.StatusMin = "包分钟用户过期";
            }
        }
        #endregion
    }
}
