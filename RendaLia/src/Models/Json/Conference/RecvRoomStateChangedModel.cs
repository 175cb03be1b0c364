namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// Room-state change notice. Only the arrays that match the change reason are expected to be
    /// filled, so the others may be null.
    /// </summary>
    internal class RecvRoomStateChangedModel
    {
        /// <summary>
        /// 改变原因
        /// </summary>
        public string chg_reason { get; set; }

        /// <summary>
        /// 会议状态信息
        /// </summary>
        public Room_Status room_status { get; set; }

        /// <summary>
        /// Members who joined, left, or changed state. In the change and leave items, the flags are
        /// strings, unlike the join items.
        /// </summary>
        public Participants_Join[] participants_join { get; set; }
        /// <summary>
        /// Leave entries also carry leaveTime.
        /// </summary>
        public Participants_leave[] participants_leave { get; set; }
        /// <summary>
        /// Flags are typed string here, so they keep the raw "true"/"false" text instead of bool.
        /// </summary>
        public Participants_chg[] participants_chg { get; set; }

        /// <summary>
        /// 改变相关的操作类型（是指员工share出错，或心跳失败被服务器踢出）
        /// ShareData - 当远端部分无法接受主端的video时,将提示该行为
        /// wrongInterface-当需要发送的消息的JSON格式不正确时,将提示该行为
        /// overTimeNoResponse-心跳失败时，提示会议中心踢出
        /// </summary>
        public string actType { get; set; }

        /// <summary>
        /// Changed member. Its flags bind as strings, not bool.
        /// </summary>
        public class Participants_chg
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
            public string isPresenter { get; set; }

            /// <summary>
            /// true 表示视频关闭 false 表示打开连线 stType配合标识音视频收发状态
            /// </summary>
            public string isCloseVideo { get; set; }

            /// <summary>
            /// true为静音
            /// </summary>
            public string isCloseMic { get; set; }

            /// <summary>
            /// true为关闭会议声音
            /// </summary>
            public string isCloseSpeaker { get; set; }

            /// <summary>
            /// true为隐藏窗口
            /// </summary>
            public string isHideWin { get; set; }

            /// <summary>
            /// true表示主持人驱赶。客户端弹出提示后踢出会议室
            /// </summary>
            public string isDriving { get; set; }

            /// <summary>
            /// 登录等级
            /// </summary>
            public int level { get; set; }
        }

        /// <summary>
        /// Nested copy of room status, separate from the top-level Room_Status type.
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
            /// 说明当前模式。传音模式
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

            /// <summary>
            /// Extra field present only in this nested copy.
            /// </summary>
            public string obj { get; set; }
        }

        /// <summary>
        /// Joined member. Unlike the change and leave items, its flags bind as bool.
        /// </summary>
        public class Participants_Join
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
        /// Departed member, with leaveTime. Its flags bind as strings.
        /// </summary>
        public class Participants_leave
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
            /// 离会时间
            /// </summary>
            public string leaveTime { get; set; }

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
            public string isPresenter { get; set; }

            /// <summary>
            /// true 表示视频关闭 false 表示打开连线 stType配合标识音视频收发状态
            /// </summary>
            public string isCloseVideo { get; set; }

            /// <summary>
            /// true为静音
            /// </summary>
            public string isCloseMic { get; set; }

            /// <summary>
            /// true为关闭会议声音
            /// </summary>
            public string isCloseSpeaker { get; set; }

            /// <summary>
            /// true为隐藏窗口
            /// </summary>
            public string isHideWin { get; set; }

            /// <summary>
            /// true表示主持人驱赶。客户端弹出提示后踢出会议室
            /// </summary>
            public string isDriving { get; set; }

            /// <summary>
            /// 登录等级
            /// </summary>
            public int level { get; set; }
        }
    }
}
