namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// Server reply to a join request. The hand-written parser CONF_JoinRoomModel reads the same
    /// message.
    /// </summary>
    internal class RecvJoinroomInfo
    {
        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// true 静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 与会者相关的信息
        /// </summary>
        public Myself_Info myself_info { get; set; }

        /// <summary>
        /// 登录等级
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 入会请求结果码 9999999
        /// </summary>
        public string result_code { get; set; }

        /// <summary>
        /// 入会顺序号
        /// </summary>
        public int joinIdx { get; set; }

        /// <summary>
        /// 服务器配置的coturn节点信息，该节点不工作时，请考虑其他节点
        /// 或者通知服务器加载备份节点到配置文件。
        /// </summary>
        public Coturn coturn { get; set; }

        /// <summary>
        /// 成功标志
        /// </summary>
        public bool return_code { get; set; }

        /// <summary>
        /// 会场分辨率
        /// </summary>
        public Resolution resolution { get; set; }

        /// <summary>
        /// Room creation time, kept as raw text.
        /// </summary>
        public string rCreateTime { get; set; }

        /// <summary>
        /// 会议状态
        /// </summary>
        public Roominfo roomInfo { get; set; }
    }

    /// <summary>
    /// 成员相关信息
    /// </summary>
    public class Myself_Info
    {
        /// <summary>
        /// 呼叫端IP
        /// </summary>
        public string cliIp { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// 成员账号
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// 成员昵称
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 成员头像ID
        /// </summary>
        public string avatarID { get; set; }

        /// <summary>
        /// 用户手机
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 入会时间
        /// </summary>
        public string joinTime { get; set; }

        /// <summary>
        /// 入会顺序
        /// </summary>
        public int joinIdx { get; set; }

        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// 视频交换方式：audioOnly 只收发音频 /sendReceive 双向音视频收发
        /// </summary>
        public string stType { get; set; }

        /// <summary>
        /// 是否演讲者 true为演讲者
        /// </summary>
        public bool isPresenter { get; set; }

        /// <summary>
        /// true 表示视频关闭 false 表示打开连线 stType配合标识音视频收发状态
        /// </summary>
        public bool isCloseVideo { get; set; }

        /// <summary>
        /// true为静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// true为关闭会议声音
        /// </summary>
        public bool isCloseSpeaker { get; set; }

        /// <summary>
        /// true为隐藏窗口
        /// </summary>
        public bool isHideWin { get; set; }

        /// <summary>
        /// true表示主持人驱赶。客户端弹出提示后踢出会议室
        /// </summary>
        public bool isDriving { get; set; }

        /// <summary>
        /// 登录等级
        /// </summary>
        public int level { get; set; }
    }

    /// <summary>
    /// coturn服务器 Coturn分配情况
    /// </summary>
    public class Coturn
    {
        /// <summary>
        /// 取值如下：
        /// 0 - 数据无法回应，不需要连接
        /// 1 - udp 连接
        /// 2 - tcp 连接
        /// </summary>
        public int connectType { get; set; }

        /// <summary>
        /// turn 转发地址
        /// </summary>
        public string turn { get; set; }

        /// <summary>
        /// stun 数据探测地址
        /// </summary>
        public string stun { get; set; }
    }

    /// <summary>
    /// 大窗口分辨率
    /// </summary>
    public class Resolution
    {
        /// <summary>
        /// Width and height arrive as strings. CONF_JoinRoomModel converts them to int, so
        /// non-numeric text would throw there.
        /// </summary>
        public string width { get; set; }
        public string height { get; set; }
    }

    /// <summary>
    /// 会议状态信息
    /// </summary>
    public class Roominfo
    {
        /// <summary>
        /// 受邀请者列表
        /// </summary>
        public Invitee[] invitees { get; set; }

        /// <summary>
        /// 已参会者列表
        /// </summary>
        public Participants_Exist[] participants_exist { get; set; }

        /// <summary>
        /// 会议状态信息
        /// </summary>
        public Room_Status room_status { get; set; }
    }

    /// <summary>
    /// Room state shared by the join reply. RecvRoomStateChangedModel has its own nested copy with
    /// an extra obj field.
    /// </summary>
    public class Room_Status
    {
        /// <summary>
        /// 与会者视频数量等
        /// </summary>
        public string sessionId { get; set; }

        /// <summary>
        /// 会议版本，会议实时消息服务所用
        /// </summary>
        public string roomVersion { get; set; }

        /// <summary>
        /// 会议ID
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// 会议名称
        /// </summary>
        public string roomName { get; set; }

        /// <summary>
        /// 会议类型：spk-传音模式 srs-共享模式
        /// </summary>
        public string roomMode { get; set; }

        /// <summary>
        /// 会议创建者账号
        /// </summary>
        public string creator { get; set; }

        /// <summary>
        /// 创建者注册名
        /// </summary>
        public string creatorUsername { get; set; }

        /// <summary>
        /// 会议创建者方式 0-PC 1-Web
        /// </summary>
        public int createWay { get; set; }

        /// <summary>
        /// 会议密码
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// 管理员密码
        /// </summary>
        public string hostPassword { get; set; }

        /// <summary>
        /// 会议密码等级 0-普通会议 1-认证会议
        /// </summary>
        public int kmsLevel { get; set; }

        /// <summary>
        /// 关联的kms服务器地址
        /// </summary>
        public string kms_url { get; set; }

        /// <summary>
        /// 会议允许旁观者数量上限
        /// </summary>
        public int personNumMax { get; set; }

        /// <summary>
        /// 会议允许发言者数量上限
        /// </summary>
        public int publisherNumMax { get; set; }

        /// <summary>
        /// 说明当前模式。传音模式和共享模式
        /// </summary>
        public int winMode { get; set; }

        /// <summary>
        /// 主持人账号
        /// </summary>
        public string host { get; set; }

        /// <summary>
        /// 联席主持人账号
        /// </summary>
        public string[] cohost { get; set; }

        /// <summary>
        /// 大窗口表示的成员账号
        /// </summary>
        public string maxWin { get; set; }

        /// <summary>
        /// 演讲者账号
        /// </summary>
        public string presenter { get; set; }

        /// <summary>
        /// 是否有员隐藏窗口
        /// </summary>
        public bool isHideWin { get; set; }

        /// <summary>
        /// 是否会议静音，受邀请的人入会时继承此选项，除非其在receiveCall中指定了禁言
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 开启静音进来的成员将无法听到会议中的声音，但其他人可以听到他
        /// 受邀请的人入会时继承此选项
        /// </summary>
        public bool isCloseInOutSound { get; set; }

        /// <summary>
        /// 资源访问上锁 静态锁
        /// </summary>
        public bool hostAccessLock { get; set; }

        /// <summary>
        /// 入会上锁 静态锁 新成员不得参与
        /// </summary>
        public bool joinLock { get; set; }

        /// <summary>
        /// 观众上锁 锁住后无法变成演讲者
        /// </summary>
        public bool psLock { get; set; }
    }

    /// <summary>
    /// 受邀请者
    /// </summary>
    public class Invitee
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// 是否关闭视频
        /// </summary>
        public bool isCloseVideo { get; set; }

        /// <summary>
        ///是否静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 是否关闭会场声音
        /// </summary>
        public bool isCloseSpeaker { get; set; }

        /// <summary>
        /// 是否隐藏窗口
        /// </summary>
        public bool isHideWin { get; set; }
    }

    /// <summary>
    /// 会议已经参与者
    /// </summary>
    public class Participants_Exist
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 头像标识
        /// </summary>
        public string avatarID { get; set; }

        /// <summary>
        /// 视频交换方式：audioOnly 只收发音频 /sendReceive 双向音视频收发
        /// </summary>
        public string stType { get; set; }

        /// <summary>
        /// 会议成员身份，取值如下：
        /// member - 普通与会者
        /// host - 会议主持人 成员离开后会议即结束
        /// cohost - 会议联席主持人 成员离开后会议即结束
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        ///演讲者标志 取值如下：
        /// true - 该成员为演说者
        /// false - 该成员为目标者
        /// </summary>
        public bool isPresenter { get; set; }

        /// <summary>
        /// 入会情况
        /// </summary>
        public int joinIdx { get; set; }

        /// <summary>
        /// 入会时间
        /// </summary>
        public string joinTime { get; set; }

        /// <summary>
        /// 是否关闭视频
        /// </summary>
        public bool isCloseVideo { get; set; }

        /// <summary>
        ///是否静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 是否关闭会场声音
        /// </summary>
        public bool isCloseSpeaker { get; set; }

        /// <summary>
        /// 是否隐藏窗口
        /// </summary>
        public bool isHideWin { get; set; }
    }
}
