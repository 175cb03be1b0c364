/*
 * Turns conference server messages into internal models by plain text searching rather than a JSON
 * parser. Each json constructor pulls a field out with SubStringService.SubString, searching
 * between a quoted key and a closing delimiter, and converts numbers and flags with Convert.
 * Member lists are cut into {...} chunks that go to the CONF_RoomMemberInfoModel string
 * constructor, so the join, status-change and join-notice parsers all depend on that one member
 * parser. Keys are matched as literal text, so their spelling and case in the incoming message
 * decide what is read. CONF_AnwserInviteRoomModel only carries an invite reply built from values.
 */
using System;
using System.Collections.Generic;
using RendaLia.Enums;

namespace RendaLia.Models.Internal
{
    /// <summary>
    /// 回复邀请
    /// </summary>
    internal class CONF_AnwserInviteRoomModel
    {
        /// <summary>
        /// 受邀者
        /// </summary>
        public List<RoomInviteeInfoModel> Invitees { get; set; } = new List<RoomInviteeInfoModel>();

        /// <summary>
        /// 邀请结果
        /// </summary>
        public RoomInviteResultEnum ResultCode { get; set; }

        /// <summary>
        /// 成功标志，true为邀请成功
        /// </summary>
        public bool ReturnCode { get; set; }

        /// <summary>
        /// Leaves Invitees as the empty list from its initializer and the other properties at their
        /// defaults.
        /// </summary>
        public CONF_AnwserInviteRoomModel()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="invitees"></param>
        /// <param name="resultCode"></param>
        /// <param name="returnCode"></param>
        /// <param name="roomID"></param>
        public CONF_AnwserInviteRoomModel(List<RoomInviteeInfoModel> invitees, RoomInviteResultEnum resultCode, bool returnCode, string roomID)
        {
            // A null list throws here before ResultCode and ReturnCode are set; a non-null list is
            // stored as the same reference, so later changes made by the caller show through.
            Invitees = invitees ?? throw new ArgumentNullException(nameof(invitees));
            ResultCode = resultCode;
            ReturnCode = returnCode;
        }
    }

    /// <summary>
    /// 解析进入会议返回的消息
    /// </summary>
    internal class CONF_JoinRoomModel
    {
        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string IdType { get; set; }

        /// <summary>
        /// 与会者相关信息
        /// </summary>
        public CONF_RoomMemberInfoModel Myself_info { get; set; }

        /// <summary>
        /// 入会请求结果码 9999999 成功
        /// </summary>
        public string Result_code { get; set; }

        /// <summary>
        /// 入会顺序
        /// </summary>
        public int JoinIdx { get; set; }

        /// <summary>
        /// 大窗口分辨率-宽
        /// </summary>
        public int Resolution_Width { get; set; }

        /// <summary>
        /// 大窗口分辨率-高
        /// </summary>
        public int Resolution_Height { get; set; }

        /// <summary>
        /// 会议room一定参数
        /// </summary>
        public string RoomInfo { get; set; }

        /// <summary>
        /// 会议类型
        ///     0 ：普通会议
        ///     1 ：认证会议
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 会议状态
        /// </summary>
        public NorriNor.IxvoVo.Models.CONF_JoinRoom_StatusModel Room_status { get; set; }

        /// <summary>
        /// 初始受邀者账号集合
        /// </summary>
        public List<CONF_RoomMemberInfoModel> Invitees { get; set; } = new List<CONF_RoomMemberInfoModel>();

        /// <summary>
        /// 会议成员
        /// </summary>
        public List<CONF_RoomMemberInfoModel> Participants_exist { get; set; } = new List<CONF_RoomMemberInfoModel>();

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="json"></param>
        public CONF_JoinRoomModel(string json)
        {
            // tt receives the position out parameter of each search; the single-field searches
            // ignore it, and it is reset to 0 before each list loop.
            int tt = 0;
            string idType = Services.SubStringService.SubString(json, "\"idType\":\"", "\"", out tt);
            // 6 is only a placeholder: both branches below overwrite it or throw.
            int level = 6;
            // The level text ends at the next comma, and only its first character is kept when it
            // is longer, e.g. "1 " or "12" both give 1. An empty result makes Convert.ToInt32
            // throw FormatException, and a null one fails on Length.
            string lv = Services.SubStringService.SubString(json, "\"level\":", ",", out tt);
            if (lv.Length > 1)
                level = Convert.ToInt32(lv.Substring(0, 1));
            else
                level = Convert.ToInt32(lv);
            // The myself_info object is cut at its first closing brace, so it must hold no nested
            // object; an empty result leaves Myself_info null.
            string self = Services.SubStringService.SubString(json, "\"myself_info\":{", "}", out tt);
            // result_code is read as the text between braces after the key, not as a quoted
            // string.
            string resultc = Services.SubStringService.SubString(json, "\"result_code\":{", "}", out tt);
            // joinIdx ends at the next comma; Convert.ToInt32 returns 0 for null and throws
            // FormatException for empty or non-numeric text.
            int index = Convert.ToInt32(Services.SubStringService.SubString(json, "\"joinIdx\":", ",", out tt));
            string resolution = Services.SubStringService.SubString(json, "\"resolution\":{", "}", out tt);
            // width and height are searched only inside the resolution text and must be quoted
            // numbers, e.g. "width":"1280" becomes 1280 at the conversion below.
            string width = Services.SubStringService.SubString(resolution, "\"width\":\"", "\"", out tt);
            string height = Services.SubStringService.SubString(resolution, "\"height\":\"", "\"", out tt);
            // roomInfo runs to the end of json, and the list and status searches that follow look
            // only inside it, so same-named keys earlier in the message are not picked up.
            string roomInfo = Services.SubStringService.SubStringToEnd(json, "\"roomInfo\":{", out tt);
            string invitees = Services.SubStringService.SubString(roomInfo, "\"invitees\":[", "]", out tt);
            string participants_exist = Services.SubStringService.SubString(roomInfo, "\"participants_exist\":[", "]", out tt);
            // room_status likewise takes the rest of roomInfo and is handed whole to the status
            // model's constructor.
            string room_status = Services.SubStringService.SubStringToEnd(roomInfo, "\"room_status\":{", out tt);
            // The ?? throw checks fire only when a search returns null; an empty string passes
            // through as a value.
            IdType = idType ?? throw new ArgumentNullException("idType");
            if (self != "")
            {
                Myself_info = new CONF_RoomMemberInfoModel(self);
            }
            JoinIdx = index;
            Level = level;
            Result_code = resultc ?? throw new ArgumentNullException("result_code");
            // Width and height are converted after the earlier properties are set, so bad text
            // here throws from the constructor and the caller gets no instance at all.
            Resolution_Width = Convert.ToInt32(width);
            Resolution_Height = Convert.ToInt32(height);
            RoomInfo = roomInfo ?? throw new ArgumentNullException("roomInfo");
            // Each list is cut at its first ']' and then read one {...} member at a time, so a
            // member containing nested braces or brackets would be cut short.
            if (invitees != "")
            {
                // Resetting tt starts the scan at the head of the list text. The out position from
                // each call is fed back as the start of the next, so the loop walks forward
                // through the members and stops when a search yields empty.
                tt = 0;
                string temp = Services.SubStringService.SubString(invitees, "{", "}", out tt, tt);
                while (temp != "")
                {
                    CONF_RoomMemberInfoModel inviteesModel = new CONF_RoomMemberInfoModel(temp);
                    if (inviteesModel != null)
                    {
                        Invitees.Add(inviteesModel);
                    }
                    temp = Services.SubStringService.SubString(invitees, "{", "}", out tt, tt);
                }
            }
            // Same walk as the invitees loop, over the members already in the room.
            if (participants_exist != "")
            {
                tt = 0;
                string temp = Services.SubStringService.SubString(participants_exist, "{", "}", out tt, tt);
                while (temp != "")
                {
                    CONF_RoomMemberInfoModel participants_existModel = new CONF_RoomMemberInfoModel(temp);
                    if (participants_existModel != null)
                    {
                        Participants_exist.Add(participants_existModel);
                    }
                    temp = Services.SubStringService.SubString(participants_exist, "{", "}", out tt, tt);
                }
            }
            //插入roomstatus
            Room_status = new NorriNor.IxvoVo.Models.CONF_JoinRoom_StatusModel(room_status);
        }
    }

    /// <summary>
    /// 成员相关消息(会议室状态~用户状态变更)
    /// </summary>
    internal class CONF_MsgRoomStatus_UserChgModel
    {
        /// <summary>
        /// 改变原因 成员状态改变
        /// </summary>
        public string Chg_reason { get; set; }

        /// <summary>
        /// 被改变者的信息
        /// </summary>
        public List<CONF_RoomMemberInfoModel> Participants_chg { get; set; } = new List<CONF_RoomMemberInfoModel>();

        /// <summary>
        /// 改变相关的操作类型（是指员工share出错，或心跳失败被服务器踢出）
        ///     ShareData - 当远端部分无法接受主端的video时,将提示该行为
        ///     wrongInterface-当需要发送的消息的JSON格式不正确时,将提示该行为
        ///     overTimeNoResponse-心跳失败时，提示会议中心踢出
        /// </summary>
        public string ActType { get; set; }

        /// <summary>
        /// 会议id
        /// </summary>
        public string RoomID { get; set; }

        /// <summary>
        /// 会议中大窗口显示的成员账号
        /// </summary>
        public string MaxWin { get; set; }

        /// <summary>
        /// 会议成员参名单
        /// </summary>
        public List<CONF_RoomMemberInfoModel> Participants { get; set; } = new List<CONF_RoomMemberInfoModel>();

        /// <summary>
        /// 构造方法
        /// </summary>
        public CONF_MsgRoomStatus_UserChgModel()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="json"></param>
        public CONF_MsgRoomStatus_UserChgModel(string json)
        {
            // Unlike the join parser, nothing here is required: the strings are stored exactly as
            // the searches returned them, with no null check.
            int tt = 0;
            string chg_reason = Services.SubStringService.SubString(json, "\"chg_reason\":\"", "\"", out tt);
            string participants_chg = Services.SubStringService.SubString(json, "\"participants_chg\":[", "]", out tt);
            string actType = Services.SubStringService.SubString(json, "\"actType\":\"", "\"", out tt);
            string maxWin = Services.SubStringService.SubString(json, "\"maxWin\":\"", "\"", out tt);
            string roomid = Services.SubStringService.SubString(json, "\"roomId\":\"", "\"", out tt);
            // The key "participants" is followed by a quote, so this search does not match
            // participants_chg, whose key continues with an underscore.
            string participants = Services.SubStringService.SubString(json, "\"participants\":[", "]", out tt);
            Chg_reason = chg_reason;
            ActType = actType;
            MaxWin = maxWin;
            RoomID = roomid;
            // Lists are walked as in CONF_JoinRoomModel, with tt restarting at 0 and each member
            // chunk parsed by CONF_RoomMemberInfoModel.
            if (participants_chg != "")
            {
                tt = 0;
                string temp = Services.SubStringService.SubString(participants_chg, "{", "}", out tt, tt);
                while (temp != "")
                {
                    CONF_RoomMemberInfoModel participants_chgModel = new CONF_RoomMemberInfoModel(temp);
                    if (participants_chgModel != null)
                    {
                        Participants_chg.Add(participants_chgModel);
                    }
                    temp = Services.SubStringService.SubString(participants_chg, "{", "}", out tt, tt);
                }
            }
            //Participants
            if (participants != "")
            {
                // Reset so the second list is scanned from its own start, not from where the
                // participants_chg walk stopped.
                tt = 0;
                string temp = Services.SubStringService.SubString(participants, "{", "}", out tt, tt);
                while (temp != "")
                {
                    CONF_RoomMemberInfoModel participantsModel = new CONF_RoomMemberInfoModel(temp);
                    if (participantsModel != null)
                    {
                        Participants.Add(participantsModel);
                    }
                    temp = Services.SubStringService.SubString(participants, "{", "}", out tt, tt);
                }
            }
        }
    }

    /// <summary>
    /// 会议室成员相关信息模型
    /// </summary>
    internal class CONF_RoomMemberInfoModel
    {
        /// <summary>
        /// 呼叫端IP
        /// </summary>
        public string CliIp { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 成员账号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 成员昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 入会时间
        /// </summary>
        public string JoinTime { get; set; }

        /// <summary>
        /// 离开时间
        /// </summary>
        public string LeaveTime { get; set; }

        /// <summary>
        /// 入会顺序
        /// </summary>
        public int JoinIdx { get; set; }

        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string IdType { get; set; }

        /// <summary>
        ///  true 表示视频关闭 false 表示打开连线
        /// </summary>
        public bool IsCloseVideo { get; set; }

        /// <summary>
        /// true为静音
        /// </summary>
        public bool IsCloseMic { get; set; }

        /// <summary>
        /// true为关闭会议声音
        /// </summary>
        public bool IsCloseSpeaker { get; set; }

        /// <summary>
        /// true为隐藏窗口
        /// </summary>
        public bool IsHideWin { get; set; }

        /// <summary>
        /// true表示主持人驱赶。客户端弹出提示后踢出会议室
        /// </summary>
        public bool IsDriving { get; set; }

        /// <summary>
        /// Leaves every string null and every flag false.
        /// </summary>
        public CONF_RoomMemberInfoModel()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public CONF_RoomMemberInfoModel(
            string cliIp,
            string source,
            string number,
            string nickname,
            string joinTime,
            string leaveTime,
            int joinIdx,
            string idType,
            bool isCloseVideo,
            bool isCloseMic,
            bool isCloseSpeaker,
            bool isHideWin,
            bool isDriving)
        {
            // Every string argument must be non-null, and the first null throws naming that
            // parameter; joinIdx and the flags are taken as given.
            CliIp = cliIp ?? throw new ArgumentNullException(nameof(cliIp));
            Source = source ?? throw new ArgumentNullException(nameof(source));
            Number = number ?? throw new ArgumentNullException(nameof(number));
            Nickname = nickname ?? throw new ArgumentNullException(nameof(nickname));
            JoinTime = joinTime ?? throw new ArgumentNullException(nameof(joinTime));
            LeaveTime = leaveTime ?? throw new ArgumentNullException(nameof(leaveTime));
            JoinIdx = joinIdx;
            IdType = idType ?? throw new ArgumentNullException(nameof(idType));
            IsCloseVideo = isCloseVideo;
            IsCloseMic = isCloseMic;
            IsCloseSpeaker = isCloseSpeaker;
            IsHideWin = isHideWin;
            IsDriving = isDriving;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="json"></param>
        public CONF_RoomMemberInfoModel(string json)
        {
            // Parses one member from the chunk text handed in by the list loops or the myself_info
            // search.
            int tt = 0;
            string cliIp = Services.SubStringService.SubString(json, "\"cliIp\":\"", "\"", out tt);
            string source = Services.SubStringService.SubString(json, "\"source\":\"", "\"", out tt);
            string number = Services.SubStringService.SubString(json, "\"number\":\"", "\"", out tt);
            // Searches for lower-case "nickname". The JSON models spell it nickName, and the match
            // is case-sensitive, so that spelling is tried next when the first search finds nothing.
            string nickname = Services.SubStringService.SubString(json, "\"nickname\":\"", "\"", out tt);
            if (nickname == "")
            {
                nickname = Services.SubStringService.SubString(json, "\"nickName\":\"", "\"", out tt);
            }
            string joinTime = Services.SubStringService.SubString(json, "\"joinTime\":\"", "\"", out tt);
            string leaveTime = Services.SubStringService.SubString(json, "\"leaveTime\":\"", "\"", out tt);
            // joinIdx is tried three ways because it may be the last field: up to a comma, then up
            // to a closing brace, then to the end of the text. For example, a chunk ending in
            // "joinIdx":3 with nothing after it yields "3" from the third search.
            string join = Services.SubStringService.SubString(json, "\"joinIdx\":", ",", out tt);
            if (join == "")
            {
                join = Services.SubStringService.SubString(json, "\"joinIdx\":", "}", out tt);
            }
            if (join == "")
            {
                join = Services.SubStringService.SubStringToEnd(json, "\"joinIdx\":", out tt);
            }
            // A null result converts to 0, while empty or non-numeric text throws FormatException.
            int joinIdx = Convert.ToInt32(join);
            string idType = Services.SubStringService.SubString(json, "\"idType\":\"", "\"", out tt);
            // Each flag defaults to false and is searched only up to a comma, so it stays false
            // when its search yields empty, as for a flag written last in the chunk.
            bool isCloseVideo = false;
            // ?.ToString() keeps a null result null. Null passes the != "" test, and
            // Convert.ToBoolean turns it into false; text other than true or false throws
            // FormatException.
            string iscv = Services.SubStringService.SubString(json, "\"isCloseVideo\":", ",", out tt)?.ToString();
            if (iscv != "")
            {
                isCloseVideo = Convert.ToBoolean(iscv);
            }
            bool isCloseMic = false;
            string iscm = Services.SubStringService.SubString(json, "\"isCloseMic\":", ",", out tt)?.ToString();
            if (iscm != "")
            {
                isCloseMic = Convert.ToBoolean(iscm);
            }
            bool isCloseSpeaker = false;
            string iscs = Services.SubStringService.SubString(json, "\"isCloseSpeaker\":", ",", out tt)?.ToString();
            if (iscs != "")
            {
                isCloseSpeaker = Convert.ToBoolean(iscs);
            }
            bool isHideWin = false;
            string ishw = Services.SubStringService.SubString(json, "\"isHideWin\":", ",", out tt)?.ToString();
            if (ishw != "")
            {
                isHideWin = Convert.ToBoolean(ishw);
            }
            bool isDriving = false;
            string isd = Services.SubStringService.SubString(json, "\"isDriving\":", ",", out tt)?.ToString();
            if (isd != "")
            {
                isDriving = Convert.ToBoolean(isd);
            }

            // All searches run before any property is set, so a null field throws before the
            // object is filled; these checks name the JSON keys as literals.
            CliIp = cliIp ?? throw new ArgumentNullException("cliIp");
            Source = source ?? throw new ArgumentNullException("source");
            Number = number ?? throw new ArgumentNullException("number");
            Nickname = nickname ?? throw new ArgumentNullException("nickname");
            JoinTime = joinTime ?? throw new ArgumentNullException("joinTime");
            LeaveTime = leaveTime ?? throw new ArgumentNullException("leaveTime");
            JoinIdx = joinIdx;
            IdType = idType ?? throw new ArgumentNullException("idType");
            IsCloseVideo = isCloseVideo;
            IsCloseMic = isCloseMic;
            IsCloseSpeaker = isCloseSpeaker;
            IsHideWin = isHideWin;
            IsDriving = isDriving;
        }
    }

    /// <summary>
    /// 会议室加入相关消息 ~会议室状态、成员加入
    /// </summary>
    internal class CONF_MsgRoomStatus_JoinRoomModel
    {
        /// <summary>
        /// 改变原因 成员入会
        /// </summary>
        public string Chg_reason { get; set; }

        /// <summary>
        /// 新加入成员的信息
        /// </summary>
        public List<CONF_RoomMemberInfoModel> Participants_join { get; set; } = new List<CONF_RoomMemberInfoModel>();

        /// <summary>
        /// 会议ID
        /// </summary>
        public string RoomID { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        public CONF_MsgRoomStatus_JoinRoomModel()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="json"></param>
        public CONF_MsgRoomStatus_JoinRoomModel(string json)
        {
            // Reads a member-joined notice: chg_reason and roomId as plain strings, then the
            // participants_join list.
            int tt = 0;
            string chg_reason = Services.SubStringService.SubString(json, "\"chg_reason\":\"", "\"", out tt);
            string roomid = Services.SubStringService.SubString(json, "\"roomId\":\"", "\"", out tt);
            string participants_join = Services.SubStringService.SubString(json, "\"participants_join\":[", "]", out tt);
            Chg_reason = chg_reason;
            RoomID = roomid;
            // This list is tested against null rather than empty, so empty list text still enters
            // the loop, which ends as soon as a member search yields empty.
            if (participants_join != null)
            {
                tt = 0;
                string temp = Services.SubStringService.SubString(participants_join, "{", "}", out tt, tt);
                while (temp != "")
                {
                    // A joined member with no usable joinIdx or a malformed flag throws inside the
                    // member parser, and that aborts this constructor too.
                    CONF_RoomMemberInfoModel participants_joinModel = new CONF_RoomMemberInfoModel(temp);
                    if (participants_joinModel != null)
                    {
                        Participants_join.Add(participants_joinModel);
                    }
                    temp = Services.SubStringService.SubString(participants_join, "{", "}", out tt, tt);
                }
            }
        }
    }
}
