/*
 * Holds the settings of one conference room: its name, password, creator and host roles, audio
 * mode, window options and lock flags. The parameterless constructor leaves every property at its
 * default value. The full constructor rejects null strings and fixes the creation channel and both
 * size limits itself.
 */
namespace RendaLia.Models
{
    //进入房间
    //设置是否显示画廊
    public class RoomInfoModel
    {
        public RoomInfoModel()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException when roomName, pWD, creator, host or maxWin is null; empty
        /// strings are accepted. The three bool role and lock arguments are copied as given.
        /// </summary>
        public RoomInfoModel(string roomName, string pWD, bool isCreator, bool isHost, string creator, bool isAudio, int winMode, string host, string maxWin, bool isHideWin, bool isCloseMic, bool isCloseInOutSound, bool isHostAccessLock, bool isJoinLock)
        {
            RoomName = roomName ?? throw new System.ArgumentNullException(nameof(roomName));
            PWD = pWD ?? throw new System.ArgumentNullException(nameof(pWD));
            IsCreator = isCreator;
            IsHost = isHost;
            Creator = creator ?? throw new System.ArgumentNullException(nameof(creator));
            // These three values do not come from the arguments: CreateWay is 0, PersonNumMax is 9
            // and PublisherNumMax is 6. A caller that needs other limits must set the properties
            // after construction.
            CreateWay = 0;
            IsAudio = isAudio;
            PersonNumMax = 9;
            PublisherNumMax = 6;
            WinMode = winMode;
            Host = host ?? throw new System.ArgumentNullException(nameof(host));
            MaxWin = maxWin ?? throw new System.ArgumentNullException(nameof(maxWin));
            IsHideWin = isHideWin;
            IsCloseMic = isCloseMic;
            IsCloseInOutSound = isCloseInOutSound;
            // The argument named isHostAccessLock is stored in IsHostAccess.
            IsHostAccess = isHostAccessLock;
            IsJoinLock = isJoinLock;
        }

        //房间名称
        public string RoomName { get; set; }

        //房间密码
        public string PWD { get; set; }

        //是否是创建者
        public bool IsCreator { get; set; }

        //是否是主持人
        public bool IsHost { get; set; }

        public string Creator { get; set; }

        //创建渠道，手动0
        public int CreateWay { get; set; }

        //是否纯净音；0为视频会议，1为语音会议
        public bool IsAudio { get; set; }

        //会议最大人数
        public int PersonNumMax { get; set; }

        //最大开窗数量
        public int PublisherNumMax { get; set; }

        //会议模式
        public int WinMode { get; set; }

        public string Host { get; set; }

        public string MaxWin { get; set; }

        public bool IsHideWin { get; set; }

        public bool IsCloseMic { get; set; }

        public bool IsCloseInOutSound { get; set; }

        public bool IsHostAccess { get; set; }

        public bool IsJoinLock { get; set; }
    }
}
