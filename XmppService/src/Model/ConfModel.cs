/*
 * Plain data classes for conference messages: request bodies for inviting members and joining a
 * room, and result classes describing the joined room and its members. JoinRoomJsonModel and
 * JoinSRSRoomJsonModel are the two join requests, and both carry a LocalDEeviceModel in cliInfs.
 * JoinRoomResultModel holds room settings plus a list of ConfMemberInfo, and
 * MemberStateChangeModel pairs a flag with such a list. Under Json.NET's default settings each
 * property serializes under its name exactly as written, so renaming one changes the JSON key. No
 * class here holds logic; values are filled and read elsewhere.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace XmppService.Model
{
    /// <summary>
    /// 会议邀请
    /// </summary>
    class ConfInviteModel
    {
        /// <summary>
        /// The list starts empty, so an invite with no entries serializes as an empty array rather
        /// than being dropped by a null-ignoring setting.
        /// </summary>
        public List<Invite> invitees = new List<Invite>();
    }

    /// <summary>
    /// 参会人信息
    /// </summary>
    public class ConfMemberInfo
    {
        public string IdType { get; set; }

        public string Number { get; set; }

        public string NickName { get; set; }

        public string Mobile { get; set; }

        public string AvatarId { get; set; }

        public bool IsCloseMic { get; set; }

        public bool IsCloseSpeaker { get; set; }

        public bool IsCloseVideo { get; set; }

        /// <summary>
        /// 是否暂停屏幕共享
        /// </summary>
        public bool ShareIsPause { get; set; }

        public bool IsPlay { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// 拉流ip
        /// </summary>
        public string PullStreamIp { get; set; }

        /// <summary>
        /// 拉流port
        /// </summary>
        public string PullStreamPort { get; set; }

        /// <summary>
        /// Each entry gives one stream's integer width and height plus its Stype; the property
        /// stays null when nothing is assigned.
        /// </summary>
        public vStreamProperty[] vstreamProperty { get; set; }

        public bool WhiteBoardIsOpen { get; set; }

        public bool WhiteBoardSettingAllowOther { get; set; }

        public bool WhiteBoardSettingShowNickName { get; set; }

        /// <summary>
        /// 是否是屏幕共享参会方
        /// </summary>
        public bool IsScreenOnly { get; set; }
    }

    /// <summary>
    /// 参会员发送操作成功信息
    /// </summary>
    class MemberControlContent
    {
        public string toNumber {get;set;}
    }

    /// <summary>
    /// A new Invite already has idType set to "publisher"; another role is sent only if a caller
    /// assigns one.
    /// </summary>
    class Invite
    {
        /// <summary>
        /// publisher
        /// </summary>
        public string idType { get; set; } = "publisher";

        public string number { get; set; }

    }

    /// <summary>
    /// Join request. JoinSRSRoomJsonModel repeats these fields and adds isPlay, timeZone,
    /// isScreenOnly and isWirelessScreenJoin.
    /// </summary>
    class JoinRoomJsonModel
    {
        /// <summary>
        /// KmsOnly
        /// </summary>
        public string kms { get; set; }

        public string roomId { get; set; }

        public string password { get; set; }

        public string nickName { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseVideo { get; set; }

        public string avatarID { get; set; }

        /// <summary>
        /// Carries the local machine description. All of its values, including cpu_num and mem, are
        /// strings.
        /// </summary>
        public LocalDEeviceModel cliInfs { get; set; }

        /// <summary>
        /// 1默认进行视频布发布（统计用）
        /// </summary>
        public string vnum { get; set; }
    }

    class JoinSRSRoomJsonModel
    {
        /// <summary>
        /// srsOnly
        /// </summary>
        public string kms { get; set; }

        public string roomId { get; set; }

        public string password { get; set; }

        public string nickName { get; set; }

        public bool isCloseMic { get; set; }

        public bool isCloseVideo { get; set; }

        public bool isPlay { get; set; }

        /// <summary>
        /// +08:00
        /// </summary>
        public string timeZone { get; set; }

        public string avatarID { get; set; }

        public LocalDEeviceModel cliInfs { get; set; }

        /// <summary>
        /// 1默认进行视频布发布（统计用）
        /// </summary>
        public string vnum { get; set; }

        /// <summary>
        /// 屏幕共享参会方
        /// </summary>
        public bool isScreenOnly { get; set; }

        /// <summary>
        /// 无线投屏登录
        /// </summary>
        public bool isWirelessScreenJoin { get; set; }
    }

    /// <summary>
    /// Result of a join. Its Coturn property resolves to the top-level Coturn, whose connectType is
    /// an int, and not to the string-typed class nested in RecvCallingModel.
    /// </summary>
    public class JoinRoomResultModel
    {


        public bool Result { get; set; }

        public string RoomId { get; set; }

        public string RoomName { get; set; }

        public string Creator { get; set; }

        public string CreatorUsername { get; set; }

        public string HostNumber { get; set; }

        public int ExistMemberNum { get; set; }

        /// <summary>
        /// -1当前无主讲
        /// </summary>
        public string PresenterNum { get; set; }

        /// <summary>
        /// 当前联席主持人
        /// </summary>
        public string[] CoHost { get; set; }

        public int RoomMaxCount { get; set; }

        public int RoomPublisherMaxCount { get; set; }

        public bool IsP2pToConference { get; set; }

        /// <summary>
        /// -1表示不限制
        /// </summary>
        public int CanshowVideo { get; set; }

        public string RoomPassword { get; set; }

        public string CreateTime { get; set; }

        public string RoomTheme { get; set; }

        public bool IsScreening { get; set; }

        public bool JoinLock { get; set; }

        public string JoinFailureReason { get; set; }

        public string DiffVersion { get; set; }

        /// <summary>
        /// 0全员控制聊天；1禁止全员聊天；3主持人禁止所有人聊天（不允许主持人及其联席主持人聊天）
        /// </summary>
        public string ChatPermission { get; set; }

        public string Sid { set; get; }

        /// <summary>
        /// nat及stun转发地址
        /// </summary>
        public Coturn Coturn { get; set; }

        /// <summary>
        /// SRS流媒体服务器地址
        /// </summary>
        public string SrsUrl { get; set; }

        /// <summary>
        /// SRS管理端口
        /// </summary>
        public string SrsHttpApiPort { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string JoinTime { get; set; }

        /// <summary>
        /// 参会人列表
        /// </summary>
        public List<ConfMemberInfo> MemberInfo { get; set; }
    }

    /// <summary>
    /// 成员状态改变返回模型
    /// </summary>
    public class MemberStateChangeModel
    {
        /// <summary>
        /// These are public fields rather than properties, and Json.NET still serializes them.
        /// </summary>
        public bool State;
        /// <summary>
        /// Holds full ConfMemberInfo entries, not bare number strings.
        /// </summary>
        public List<ConfMemberInfo> Numbers;
    }

    /// <summary>
    /// 本机设备信息
    /// </summary>
    public class LocalDEeviceModel
    {
        public string source { get; set; }

        public string cpu_model { get; set; }

        public string cpu_num { get; set; }

        public string cpu_freq { get; set; }

        public string[] cpu_detail { get; set; }

        public string mem { get; set; }

    }
}
