/*
 * Holds the settings for joining or creating a conference room: session, room identity, password,
 * creator, mode, key server, capacity limits, window layout, host and lock flags. An instance is
 * built either from the individual values or by pulling each value out of a JSON-like text, and
 * both constructors route everything through CopyData. Equality and hashing compare every
 * property, so two models built from the same text compare equal.
 */
using System;
using System.Collections.Generic;
using RendaLia.Services;

namespace NorriNor.IxvoVo.Models
{
    /// <summary>
    /// Both constructors end in CopyData, which sets every property, so the initializers below
    /// never survive construction; they only document the intended defaults.
    /// </summary>
    public class CONF_JoinRoom_StatusModel : IEquatable<CONF_JoinRoom_StatusModel>
    {
        /// <summary>
        /// 与服务器的会话ID
        /// </summary>
        public string SessionId { get; set; }
        /*roomId 否 string 如果id=1代表系统建议用户登录时被分配的房间id；id大于1时为后台创建房间使用，
         * 这种房间人员加入需要输入房间密码入会else id=1的房间不需要密码入会*/
        public string RoomId { get; set; } = "";
        //是 string 房间名称
        public string RoomName { get; set; } = "";
        //否 string 房间密码(如果不传入SessionId.roomId=1的房间密码为后台管理界面设置的房间密码，如果不传入SessionId.roomId>1和传入SessionId.roomId设置房间信息时会默认此密码)
        public string Password { get; set; } = "";
        //是 string 创建者(默认使用SessionId.userName)
        public string Creator { get; set; } = "";
        //是 string 创建者用户名(默认使用SessionId.realName)
        public string CreatorUsername { get; set; } = "";
        //是 int 创建方式:0可编辑 1不可编辑, 待恢复出初始化之前配置的状态
        public int CreateWay { get; set; } = 1;
        /*roommode 否 string 房间模式: 
          调度：只会议(dispatch)调度模式
          调度全开(dispatchall)调度全开模式
          视频(video)视频会议模式
          监控(monitor)监控模式
          直播(live)直播模式
          对讲(talk)对讲模式
          互动课程(interaction)互动课堂*/
        public string RoomMode { get; set; } = "";
        /*kmsLevel 否 kms认证地址模式: 1 主认证 KMS 2 旁路认证 KMS
         * 房间认证服务器类型(此项参数取决于IxvoVoCC部署时kms服务器的网络配置情况
         * 当IxvoVoCC部署于内网或者通过NAT方式使外网可访问内网建议使用0主认证，
         * 如果IxvoVoCC部署于外网，但可通过附属内网IP访问内部KMS和此外网旁路服务器部署有KMS服务，
         * 建议设置为1旁路认证模式。其他情况建议设置为2
         */
        public int KmsLevel { get; set; } = 1;
        /*kms_url 否 string KMS地址(默认设置为由IxvoVoCC灌入KMS地址。如果为调度全开请确保用户认证于同一KMS中认证否则用户之间无法查看对方视频
         */
        public string Kms_url { get; set; } = "";
        //personNumMax 否 Int 默认10, 房间拥有10个看的人
        public int PersonNumMax { get; set; } = 10;
        //publisherNumMax 否 Int 默认6， 0 房间拥有最大6个人可以上视频
        public int PublisherNumMax { get; set; } = 6;
        /*winMode 否 int 房间模式,参见表格5.1*/
        public int WinMode { get; set; } = 0;
        /*host 是 String 主持人的坐席 账号*/
        public string Host { get; set; } = "";
        /*maxWin 否 String 当前大屏坐席ID*/
        public string MaxWin { get; set; } = "-1";
        //isHideWin 否 Bool 是否隐藏当前大屏坐席的预览，默认值为 false
        public bool IsHideWin { get; set; } = false;
        //isCloseMic 否 Bool 是否闭麦，后入会坐席自动闭麦，默认值 false
        public bool IsCloseMic { get; set; } = false;
        //isCloseInOutSound 否 Bool 是否启用进入会议室坐席播出 Tone 声音，默认值 true 播放。
        public bool IsCloseInOutSound { get; set; } = true;
        //hostAccessLock否默认值 true true：代表主持人锁定入会，坐席只能通过主持人的通知入会 false：代表主持人不需要锁定坐席入会，坐席可以自由入会
        public bool HostAccessLock { get; set; } = true;
        //joinLock否 默认值为 false true:代表锁定入会 false: 代表可以自由入会
        public bool JoinLock { get; set; } = false;
        //psLock否 Bool 默认值 false true：代表锁定主持人调度，使观看坐席(执行者/被调度端)不能自由关闭本地摄像头，对方的视频推送等；false :代表不锁定主持人调度，观看坐席(执行者/被调度端)执行端可以自由投视频/关本地视频等;
        public bool PsLock { get; set; } = false;

        public CONF_JoinRoom_StatusModel(string sessionId,string roomId,string roomName,string password,string creator,string creatorUsername,int createWay
            , string roomMode,int kmsLevel,string kms_url,int personNumMax,int publisherNumMax,int winMode,string host
            , string maxWin,bool isHideWin,bool isCloseMic,bool isCloseInOutSound,bool hostAccessLock,bool joinLock,bool psLock)
        {
            // Rejects a null for any string argument with ArgumentNullException; value-type
            // arguments are stored as given.
            CopyData(sessionId, roomId, roomName, password, creator, creatorUsername, createWay, roomMode, kmsLevel, kms_url, personNumMax, publisherNumMax, winMode, host, maxWin, isHideWin, isCloseMic, isCloseInOutSound, hostAccessLock, joinLock, psLock);
        }

        /// <summary>
        /// Reads each field by passing its quoted key, including the colon, and an end marker to
        /// SubStringService, not by parsing the JSON.
        /// </summary>
        public CONF_JoinRoom_StatusModel(string json)
        {
            int lastIndex = 0;
            // String fields include the opening quote in the key and end at the next quote, so
            // "sessionId":"abc" yields abc; if a lookup yields null, CopyData throws
            // ArgumentNullException.
            string sessionId = SubStringService.SubString(json, "\"sessionId\":\"", "\"", out lastIndex, 0);
            string roomId = SubStringService.SubString(json, "\"roomId\":\"", "\"", out lastIndex, 0);
            string roomName = SubStringService.SubString(json, "\"roomName\":\"", "\"", out lastIndex, 0);
            string password = SubStringService.SubString(json, "\"password\":\"", "\"", out lastIndex, 0);

            string creator = SubStringService.SubString(json, "\"creator\":\"", "\"", out lastIndex, 0);
            string creatorUsername = SubStringService.SubString(json, "\"creatorUsername\":\"", "\"", out lastIndex, 0);
            // Numeric fields end at the next comma, so "createWay":1, yields "1" and then 1. Each
            // of these fields must therefore be followed by a comma. An empty result makes
            // Convert.ToInt32 throw FormatException, while null gives 0.
            int createWay = Convert.ToInt32(SubStringService.SubString(json, "\"createWay\":", ",", out lastIndex, 0));
            string roomMode = SubStringService.SubString(json, "\"roomMode\":\"", "\"", out lastIndex, 0);
            int kmsLevel = Convert.ToInt32(SubStringService.SubString(json, "\"kmsLevel\":", ",", out lastIndex, 0));

            string kms_url = SubStringService.SubString(json, "\"kms_url\":\"", "\"", out lastIndex, 0);
            int personNumMax = Convert.ToInt32(SubStringService.SubString(json, "\"personNumMax\":", ",", out lastIndex, 0));
            int publisherNumMax = Convert.ToInt32(SubStringService.SubString(json, "\"publisherNumMax\":", ",", out lastIndex, 0));
            int winMode = Convert.ToInt32(SubStringService.SubString(json, "\"winMode\":", ",", out lastIndex, 0));
            string host = SubStringService.SubString(json, "\"host\":\"", "\"", out lastIndex, 0);
            string maxWin = SubStringService.SubString(json, "\"maxWin\":\"", "\"", out lastIndex, 0);
            // Boolean fields also end at a comma. Convert.ToBoolean accepts true or false in any
            // letter case, returns false for null and throws FormatException on other text.
            bool isHideWin = Convert.ToBoolean(SubStringService.SubString(json, "\"isHideWin\":", ",", out lastIndex, 0));
            bool isCloseMic = Convert.ToBoolean(SubStringService.SubString(json, "\"isCloseMic\":", ",", out lastIndex, 0));
            bool isCloseInOutSound = Convert.ToBoolean(SubStringService.SubString(json, "\"isCloseInOutSound\":", ",", out lastIndex, 0));
            bool hostAccessLock = Convert.ToBoolean(SubStringService.SubString(json, "\"hostAccessLock\":", ",", out lastIndex, 0));
            string jltemp= SubStringService.SubString(json, "\"joinLock\":", ",", out lastIndex, 0);
            // An empty result is taken to mean joinLock has no trailing comma because it ends the
            // object. For ..."joinLock":false} the value is read again up to the closing brace,
            // giving "false".
            if(jltemp=="")
            {
                jltemp = SubStringService.SubString(json, "\"joinLock\":", "}", out lastIndex, 0);
            }
            bool joinLock = Convert.ToBoolean(jltemp);
            // psLock is read from its key to the end of the text, so nothing may follow its value
            // except whitespace and closing braces.
            string psltemp = SubStringService.SubStringToEnd(json, "\"psLock\":", out lastIndex, 0);
            // Example: "false}\r\n" is trimmed to "false}", TrimEnd removes the brace, and the
            // result is false. A null lookup result stays null through ?. and Convert.ToBoolean
            // then returns false.
            bool psLock = Convert.ToBoolean(psltemp?.Trim().TrimEnd('}'));
            CopyData(sessionId, roomId, roomName, password, creator, creatorUsername, createWay, roomMode, kmsLevel, kms_url, personNumMax, publisherNumMax, winMode, host, maxWin, isHideWin, isCloseMic, isCloseInOutSound, hostAccessLock, joinLock, psLock);
        }

        /// <summary>
        /// Each string is checked just before it is stored, and the checks run in order. If
        /// RoomMode is null, the fields before it have already been overwritten when the exception
        /// escapes.
        /// </summary>
        public void CopyData(string sessionId, string roomId, string roomName, string password, string creator, string creatorUsername, int createWay
            , string roomMode, int kmsLevel, string kms_url, int personNumMax, int publisherNumMax, int winMode, string host
            , string maxWin, bool isHideWin, bool isCloseMic, bool isCloseInOutSound, bool hostAccessLock, bool joinLock, bool psLock)
        {
            this.SessionId = sessionId ?? throw new ArgumentNullException(nameof(sessionId));
            this.RoomId = roomId ?? throw new ArgumentNullException(nameof(roomId));
            this.RoomName = roomName ?? throw new ArgumentNullException(nameof(roomName));
            this.Password = password ?? throw new ArgumentNullException(nameof(password));
            this.Creator = creator ?? throw new ArgumentNullException(nameof(creator));
            this.CreatorUsername = creatorUsername ?? throw new ArgumentNullException(nameof(creatorUsername));
            this.CreateWay = createWay;
            this.RoomMode = roomMode ?? throw new ArgumentNullException(nameof(roomMode));
            this.KmsLevel = kmsLevel;
            this.Kms_url = kms_url ?? throw new ArgumentNullException(nameof(kms_url));
            this.PersonNumMax = personNumMax;
            this.PublisherNumMax = publisherNumMax;
            this.WinMode = winMode;
            this.Host = host ?? throw new ArgumentNullException(nameof(host));
            this.MaxWin = maxWin ?? throw new ArgumentNullException(nameof(maxWin));
            this.IsHideWin = isHideWin;
            this.IsCloseMic = isCloseMic;
            this.IsCloseInOutSound = isCloseInOutSound;
            this.HostAccessLock = hostAccessLock;
            this.JoinLock = joinLock;
            this.PsLock = psLock;
        }

        /// <summary>
        /// The as cast gives null for a different type or a null obj, and the typed Equals then
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as CONF_JoinRoom_StatusModel);
        }
        public bool Equals(CONF_JoinRoom_StatusModel other)
        {
            // The null test uses the overloaded != operator, which goes through EqualityComparer
            // and returns false for a null other. Strings are compared ordinally with ==, and two
            // null strings count as equal.
            return other != null &&
                   SessionId == other.SessionId &&
                   RoomId == other.RoomId &&
                   RoomName == other.RoomName &&
                   Password == other.Password &&
                   Creator == other.Creator &&
                   CreatorUsername == other.CreatorUsername &&
                   CreateWay == other.CreateWay &&
                   RoomMode == other.RoomMode &&
                   KmsLevel == other.KmsLevel &&
                   Kms_url == other.Kms_url &&
                   PersonNumMax == other.PersonNumMax &&
                   PublisherNumMax == other.PublisherNumMax &&
                   WinMode == other.WinMode &&
                   Host == other.Host &&
                   MaxWin == other.MaxWin &&
                   IsHideWin == other.IsHideWin &&
                   IsCloseMic == other.IsCloseMic &&
                   IsCloseInOutSound == other.IsCloseInOutSound &&
                   HostAccessLock == other.HostAccessLock &&
                   JoinLock == other.JoinLock &&
                   PsLock == other.PsLock;
        }

        /// <summary>
        /// Every property has a public setter, so changing any of them changes the hash. An
        /// instance must therefore not be changed while it is a key in a dictionary or set.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from a fixed seed. Each step multiplies the running value by a constant and
            // adds the next property's hash, so the order of properties affects the result.
            var hashCode = -1356489864;
            // EqualityComparer<string>.Default hashes a null string as 0 instead of throwing,
            // which matches Equals treating null strings as equal.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SessionId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RoomId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RoomName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Password);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Creator);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CreatorUsername);
            hashCode = hashCode * -1521134295 + CreateWay.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RoomMode);
            hashCode = hashCode * -1521134295 + KmsLevel.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Kms_url);
            hashCode = hashCode * -1521134295 + PersonNumMax.GetHashCode();
            hashCode = hashCode * -1521134295 + PublisherNumMax.GetHashCode();
            hashCode = hashCode * -1521134295 + WinMode.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Host);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MaxWin);
            hashCode = hashCode * -1521134295 + IsHideWin.GetHashCode();
            hashCode = hashCode * -1521134295 + IsCloseMic.GetHashCode();
            hashCode = hashCode * -1521134295 + IsCloseInOutSound.GetHashCode();
            hashCode = hashCode * -1521134295 + HostAccessLock.GetHashCode();
            hashCode = hashCode * -1521134295 + JoinLock.GetHashCode();
            hashCode = hashCode * -1521134295 + PsLock.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(CONF_JoinRoom_StatusModel model1, CONF_JoinRoom_StatusModel model2)
        {
            // EqualityComparer.Default handles the null cases itself: it returns true when both
            // are null and false when only one is. Otherwise it calls
            // Equals(CONF_JoinRoom_StatusModel), which avoids recursing into this operator.
            return EqualityComparer<CONF_JoinRoom_StatusModel>.Default.Equals(model1, model2);
        }

        public static bool operator !=(CONF_JoinRoom_StatusModel model1, CONF_JoinRoom_StatusModel model2)
        {
            // Defined as the negation of == so the two operators cannot disagree, including for
            // null operands.
            return !(model1 == model2);
        }
    }
}
