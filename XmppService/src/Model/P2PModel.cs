/*
 * Data shapes for call and room messages: RecvCallingModel for an incoming call,
 * RecvInviteResultModel for the outcome of an invitation, and RecvJoinroomInfo or
 * RecvJoinSRSroomInfo for room details with participant lists. Each join model nests the member's
 * own entry (Myself_Info), relay addresses (Coturn) and a resolution. It also holds a room object
 * that comes in a plain and an SRS flavour: Roominfo with Participants_Exist and Room_Status, or
 * RoomSRSinfo with Participants_SRS_Exist and Room_SRS_Status. The SRS flavour repeats the plain
 * fields and adds stream, playback and whiteboard values. Under Json.NET, a key missing from the
 * input leaves a property at its default: null for strings and arrays, false for bools and 0 for
 * ints.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace XmppService.Model
{
    /// <summary>
    /// Inside this class the name Coturn resolves to the nested Coturn below, whose connectType is
    /// a string. The top-level Coturn, with an int connectType, is a different type.
    /// </summary>
    class RecvCallingModel
    {
        /// <summary>
        /// 授权等级
        /// </summary>
        public int kmsLevel { get; set; }
        /// <summary>
        /// 当前用户角色
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// 邀请者账号
        /// </summary>
        public string[] invitees { get; set; }

        /// <summary>
        /// 会议超载方式
        /// </summary>
        public string roomMode { get; set; }

        /// <summary>
        /// 点对点
        /// </summary>
        public bool isP2P { get; set; }

        /// <summary>
        /// 邀请者账号
        /// </summary>
        public string inviter { get; set; }

        /// <summary>
        /// 邀请者域账号
        /// </summary>
        public string inviterJid { get; set; }

        /// <summary>
        /// 已加入会议的账号
        /// </summary>
        public string[] participants_exist { get; set; }

        public Coturn coturn { get; set; }

        /// <summary>
        /// participants_exist lists the numbers already present as plain strings, not as
        /// participant objects.
        /// </summary>
        public string roomId { get; set; }

        public string roomName { get; set; }

        /// <summary>
        /// 组播
        /// </summary>
        public bool isMultiCastAllowed { get; set; }
        /// <summary>
        /// nat及stun转发地址
        /// </summary>
        public class Coturn
        {
            public string connectType { get; set; }

            public string turn { get; set; }

            public string stun { get; set; }
        }
    }

    /// <summary>
    /// 邀请者获取参会人列表
    /// </summary>
    class RecvInviteResultModel
    {

        /// <summary>
        /// result_code is a string while return_code is a bool. Each Invitee also carries its own
        /// return_code, so outcomes are reported both overall and per invitee.
        /// </summary>
        public string result_code { get; set; }

        public bool return_code { get; set; }

        public string roomId { get; set; }

        /// <summary>
        /// Here Invitee means the nested class with number, return_code and status, not the
        /// top-level Invitee. The list starts empty, and Json.NET's default object creation adds
        /// deserialized entries into it instead of replacing it, so a missing key leaves it empty
        /// rather than null.
        /// </summary>
        public List<Invitee> invitees { get; set; } = new List<Invitee>();

        public class Invitee
        {
            public string number { get; set; }

            /// <summary>
            /// fase失败;true成功
            /// </summary>
            public bool return_code { get; set; }

            public string status { get; set; }
        }
    }

    /// <summary>
    /// 接受者获取参会人列表
    /// </summary>
    class RecvJoinroomInfo
    {
        /// <summary>
        /// subscriber观察者，publisher发言人
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// isCloseMic appears both here and inside myself_info. The two are separate values read
        /// from separate keys.
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 我的信息
        /// </summary>
        public Myself_Info myself_info { get; set; }

        public int level { get; set; }

        public string result_code { get; set; }

        public int joinIdx { get; set; }

        /// <summary>
        /// nat及stun转发地址
        /// </summary>
        public Coturn coturn { get; set; }

        /// <summary>
        /// return_code is a bool while result_code is a string; both sit beside the room data.
        /// </summary>
        public bool return_code { get; set; }

        public Resolution resolution { get; set; }

        /// <summary>
        /// 会创建时间
        /// </summary>
        public string rCreateTime { get; set; }

        /// <summary>
        /// Plain room data, with participants as Participants_Exist and status as Room_Status. The
        /// SRS join model uses RoomSRSinfo under the same key.
        /// </summary>
        public Roominfo roomInfo { get; set; }

        public string password { get; set; }

        public string roomId { get; set; }
    }

    /// <summary>
    /// SRS接受者获取参会人列表
    /// </summary>
    class RecvJoinSRSroomInfo
    {
        /// <summary>
        /// subscriber观察者，publisher发言人
        /// </summary>
        public string idType { get; set; }

        public bool isCloseMic { get; set; }

        /// <summary>
        /// 我的信息
        /// </summary>
        public Myself_Info myself_info { get; set; }

        public int level { get; set; }

        public string result_code { get; set; }

        /// <summary>
        /// roomVersion and clientVersion exist only in this SRS join model, not in
        /// RecvJoinroomInfo.
        /// </summary>
        public string roomVersion { get; set; }

        public string clientVersion { get; set; }

        public int joinIdx { get; set; }

        /// <summary>
        /// nat及stun转发地址
        /// </summary>
        public Coturn coturn { get; set; }

        public bool return_code { get; set; }

        public Resolution resolution { get; set; }

        /// <summary>
        /// 会创建时间
        /// </summary>
        public string rCreateTime { get; set; }

        /// <summary>
        /// RoomSRSinfo carries Participants_SRS_Exist and Room_SRS_Status, so code reading SRS
        /// rooms also gets the extra stream fields.
        /// </summary>
        public RoomSRSinfo roomInfo { get; set; }

        public string password { get; set; }

        public string roomId { get; set; }
    }

    /// <summary>
    /// The member's own entry in the room. Its level packs flags as bit values, so test one with a
    /// mask: for example, 66 is 64 + 2, so (66 &amp; 64) != 0 and (66 &amp; 2) != 0, while (66
    /// &amp; 1) == 0.
    /// </summary>
    public class Myself_Info
    {
        /// <summary>
        /// 本机ip
        /// </summary>
        public string cliIp { get; set; }
        /// <summary>
        /// 会议app类型
        /// </summary>
        public string source { get; set; }

        public string number { get; set; }

        public string nickName { get; set; }

        public string avatarID { get; set; }

        public string mobile { get; set; }

        public string joinTime { get; set; }

        public int joinIdx { get; set; }

        public string idType { get; set; }

        /// <summary>
        /// 订阅or发布:订阅:"-1",发布:如果srs,为"11-(sessionid)-sip:"
        /// </summary>
        public string stType { get; set; }

        public bool isPresenter { get; set; }

        public bool isCloseVideo { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseSpeaker { get; set; }

        public bool isHideWin { get; set; }

        public bool isDriving { get; set; }

        /// <summary>
        /// 有效低8位：会议授权等级：1密钥等级（ENCRYPT_WRAP_LEVEL）；2高清（HIGH_DEFINITION_LEVEL）；4双流（TOW_STREAM_LEVEL ）；8全会议录制（RECORD_CONFERENCE_LEVEL）；16单个授权录制（RECORD_CONFERENCE_LEVEL_SINGLE）；32混流录制（RECORD_CONFERENCE_LEVEL_MIX）；64屏幕共享（SCREEN_SHARE_LEVEL）。第9位：null默认显示，0：不显示白板，1：会方参与白板、显示白板。
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 是否是屏幕共享方
        /// </summary>
        public bool isScreenOnly { get; set; }
    }

    /// <summary>
    /// Top-level relay address type used by RecvJoinroomInfo, RecvJoinSRSroomInfo and
    /// JoinRoomResultModel. Its connectType is an int, unlike the string in
    /// RecvCallingModel.Coturn.
    /// </summary>
    public class Coturn
    {
        public int connectType { get; set; }

        public string turn { get; set; }

        public string stun { get; set; }
    }

    /// <summary>
    /// width and height are strings here, while vStreamProperty uses ints for the same dimensions.
    /// </summary>
    public class Resolution
    {
        public string width { get; set; }

        public string height { get; set; }
    }

    /// <summary>
    /// Backs RecvJoinroomInfo.roomInfo; its invitees use the top-level Invitee class.
    /// </summary>
    public class Roominfo
    {
        /// <summary>
        /// 总的邀请者，含离开的参会人
        /// </summary>
        public Invitee[] invitees { get; set; }

        /// <summary>
        /// 接受到的的参会人列表
        /// </summary>
        public Participants_Exist[] participants_exist { get; set; }

        /// <summary>
        /// 会议状态信息
        /// </summary>
        public Room_Status room_status { get; set; }
    }

    /// <summary>
    /// SRS counterpart of Roominfo. It uses the same invitees type, but its participant and status
    /// members use the SRS classes.
    /// </summary>
    public class RoomSRSinfo
    {
        /// <summary>
        /// 总的邀请者，含离开的参会人
        /// </summary>
        public Invitee[] invitees { get; set; }

        /// <summary>
        /// 接受到的的参会人列表
        /// </summary>
        public Participants_SRS_Exist[] participants_exist { get; set; }

        /// <summary>
        /// 会议状态信息
        /// </summary>
        public Room_SRS_Status room_status { get; set; }
    }

    /// <summary>
    /// SRS当前会议状态
    /// </summary>
    public class Room_SRS_Status
    {
        /// <summary>
        /// SRS授权等级1
        /// </summary>
        public int srsLevel { get; set; }

        /// <summary>
        /// srsLevel, srs_url and srs_http_api_port exist only in this status class; the remaining
        /// fields repeat Room_Status.
        /// </summary>
        public string srs_url { get; set; }

        public string srs_http_api_port { get; set; }

        public string sessionId { get; set; }

        /// <summary>
        /// 会议版本
        /// </summary>
        public string roomVersion { get; set; }

        public string roomId { get; set; }

        public string roomName { get; set; }

        /// <summary>
        /// 会议超载方式
        /// </summary>
        public string roomMode { get; set; }

        /// <summary>
        /// 会议创建者
        /// </summary>
        public string creator { get; set; }

        public string creatorUsername { get; set; }

        /// <summary>
        /// 创建模式，1：密钥、2：app传球
        /// </summary>
        public int createWay { get; set; }

        public string password { get; set; }

        public string hostPassword { get; set; }

        /// <summary>
        /// 授权等级
        /// </summary>
        public int kmsLevel { get; set; }

        public string kms_url { get; set; }

        /// <summary>
        /// Member limits are ints, so a missing key deserializes as 0, which reading code cannot
        /// tell apart from an explicit zero.
        /// </summary>
        public int personNumMax { get; set; }

        public int publisherNumMax { get; set; }

        public int winMode { get; set; }

        public string host { get; set; }

        /// <summary>
        /// cohost is null, not empty, when the key is absent.
        /// </summary>
        public string[] cohost { get; set; }

        /// <summary>
        /// 1主讲人模式宽窗口个数
        /// </summary>
        public string maxWin { get; set; }

        /// <summary>
        ///  -1当前无主讲
        /// </summary>
        public string presenter { get; set; }

        public bool isHideWin { get; set; }

        public bool isCloseMic { get; set; }

        /// <summary>
        /// 会议是否允许终端接收声音
        /// </summary>
        public bool isCloseInOutSound { get; set; }

        /// <summary>
        /// true:会议上限400，用户入会后关闭会议，会议室创建新的会议 false:会议上限100，滚动会议
        /// </summary>
        public bool hostAccessLock { get; set; }

        public bool joinLock { get; set; }

        /// <summary>
        /// true:开启主讲轮询
        /// </summary>
        public bool psLock { get; set; }

        /// <summary>
        /// 0全员控制聊天；1禁止全员聊天；3主持人禁止所有人聊天（不允许主持人及其联席主持人聊天）
        /// </summary>
        public string chatPermission { get; set; }
    }

    /// <summary>
    /// 当前会议状态
    /// </summary>
    public class Room_Status
    {
        /// <summary>
        /// Non-SRS status. It lacks srsLevel, srs_url and srs_http_api_port but otherwise matches
        /// Room_SRS_Status field for field.
        /// </summary>
        public string sessionId { get; set; }

        /// <summary>
        /// 会议版本
        /// </summary>
        public string roomVersion { get; set; }

        public string roomId { get; set; }

        public string roomName { get; set; }

        /// <summary>
        /// 会议超载方式
        /// </summary>
        public string roomMode { get; set; }

        /// <summary>
        /// 会议创建者
        /// </summary>
        public string creator { get; set; }

        public string creatorUsername { get; set; }

        /// <summary>
        /// 创建模式，1：密钥、2：app传球
        /// </summary>
        public int createWay { get; set; }

        public string password { get; set; }

        public string hostPassword { get; set; }

        /// <summary>
        /// 授权等级
        /// </summary>
        public int kmsLevel { get; set; }

        public string kms_url { get; set; }

        public int personNumMax { get; set; }

        public int publisherNumMax { get; set; }

        public int winMode { get; set; }

        public string host { get; set; }

        public string[] cohost { get; set; }

        /// <summary>
        /// 1主讲人模式宽窗口个数
        /// </summary>
        public string maxWin { get; set; }

        /// <summary>
        ///  -1当前无主讲
        /// </summary>
        public string presenter { get; set; }

        public bool isHideWin { get; set; }

        public bool isCloseMic { get; set; }

        /// <summary>
        /// 会议是否允许终端接收声音
        /// </summary>
        public bool isCloseInOutSound { get; set; }

        /// <summary>
        /// true:会议上限400，用户入会后关闭会议，会议室创建新的会议 false:会议上限100，滚动会议
        /// </summary>
        public bool hostAccessLock { get; set; }

        public bool joinLock { get; set; }

        /// <summary>
        /// true:开启主讲轮询
        /// </summary>
        public bool psLock { get; set; }

        /// <summary>
        /// 0全员控制聊天；1禁止全员聊天；3主持人禁止所有人聊天（不允许主持人及其联席主持人聊天）
        /// </summary>
        public string chatPermission { get; set; }
    }

    /// <summary>
    /// Shared by Roominfo and RoomSRSinfo. It is distinct from RecvInviteResultModel.Invitee, which
    /// has return_code and status instead of the mute and window flags.
    /// </summary>
    public class Invitee
    {
        public string number { get; set; }

        public string nickName { get; set; }

        /// <summary>
        /// publisher发言人，subscriber观察者
        /// </summary>
        public string idType { get; set; }

        public bool isCloseVideo { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseSpeaker { get; set; }

        public bool isHideWin { get; set; }
    }

    /// <summary>
    /// Plain participant entry. Participants_SRS_Exist repeats every field here and adds isPlay,
    /// the pull-stream address, stream sizes, whiteboard flags, source and isScreenOnly.
    /// </summary>
    public class Participants_Exist
    {
        public string number { get; set; }

        public string nickName { get; set; }

        public string avatarID { get; set; }

        /// <summary>
        /// 订阅or发布:订阅:"-1",发布:如果srs,为"11-(sessionid)-sip:"
        /// </summary>
        public string stType { get; set; }

        /// <summary>
        /// publisher发言人，subscriber观察者
        /// </summary>
        public string idType { get; set; }

        public bool isPresenter { get; set; }

        public int joinIdx { get; set; }

        public string joinTime { get; set; }

        public bool isCloseVideo { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseSpeaker { get; set; }

        public bool isHideWin { get; set; }

        public string mobile { get; set; }

        /// <summary>
        /// 是否暂停屏幕共享
        /// </summary>
        public bool isScreenPausing { get; set; }
    }

    /// <summary>
    /// SRS participant entry. Its playback, pull-stream, stream-size, whiteboard, source and
    /// screen-only values have counterparts among the properties of ConfMemberInfo.
    /// </summary>
    public class Participants_SRS_Exist
    {
        public string number { get; set; }

        public string nickName { get; set; }

        public string avatarID { get; set; }

        /// <summary>
        /// 订阅or发布:订阅:"-1",发布:如果srs,为"11-(sessionid)-sip:"
        /// </summary>
        public string stType { get; set; }

        /// <summary>
        /// publisher发言人，subscriber观察者
        /// </summary>
        public string idType { get; set; }

        public bool isPresenter { get; set; }

        public int joinIdx { get; set; }

        public string joinTime { get; set; }

        public bool isCloseVideo { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseSpeaker { get; set; }

        /// <summary>
        /// 主持人暂停参会方播放流或者取消暂停配置成功后
        /// </summary>
        public bool isPlay { get; set; }

        public bool isHideWin { get; set; }

        public string mobile { get; set; }

        /// <summary>
        /// 是否暂停屏幕共享
        /// </summary>
        public bool isScreenPausing { get; set; }

        /// <summary>
        /// 拉流ip
        /// </summary>
        public string pullStreamIp { get; set; }

        /// <summary>
        /// 拉流port
        /// </summary>
        public string pullStreamPort { get; set; }

        /// <summary>
        /// One entry per stream, each giving an integer width and height and an Stype label.
        /// </summary>
        public vStreamProperty[] vstreamProperty { get; set; }

        public bool whiteBoardIsOpen { get; set; }

        public bool whiteBoardSettingAllowOther { get; set; }

        public bool whiteBoardSettingShowNickName { get; set; }

        public string source { get; set; }

        /// <summary>
        /// 是否是屏幕共享参会方
        /// </summary>
        public bool isScreenOnly { get; set; }
    }

    /// <summary>
    /// Also used by ConfMemberInfo.vstreamProperty, so both models share one stream description.
    /// </summary>
    public class vStreamProperty
    {
        public int width { get; set; }

        public int height { get; set; }

        /// <summary>
        /// mainrtc,sharertc
        /// </summary>
        public string Stype { get; set; }

    }
}
