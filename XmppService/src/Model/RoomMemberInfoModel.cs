/*
 * Mutable record of one meeting member: number and mobile, share type, join order and state,
 * camera, mic and speaker switches, speaking state and audio energy, and an image size and offset.
 * The eight-argument constructor fills the core fields and turns a joined boolean into
 * JoinStateEnum through Boolean2IDTypeEnum, while the empty constructor keeps the field defaults.
 * Setters only store values and raise no notifications.
 */
using System;
namespace XmppService.Model
{
    /// <summary>
    /// 会议成员信息
    /// </summary>
    public class RoomMemberInfoModel
    {
        /// <summary>
        /// Starts as an empty string, so a member built with the empty constructor has no null
        /// Number until a caller sets one.
        /// </summary>
        private string number = "";
        private bool isScreen;
        private string mobile;
        private IDTypeEnum idType;
        private int joinIdx = 0;
        private bool isClsoeVideo = false;
        private bool isCloseMic = false;
        private bool isCloseSpeaker = false;
        /// <summary>
        /// audioEnergy, imgWidth, imgHeight and the two offsets start at zero and isPresent at
        /// false, because these fields have no initializers.
        /// </summary>
        private double audioEnergy ;
        private bool isPresent ;
        private string srcScreenNumber;
        private string nickName;
        private string avatarId;
        private int imgWidth;
        private int imgHeight;
        private double offsetX;
        private double offsetY;

        /// <summary>
        /// New members start as JOINNING; only the constructor or the JoinState setter moves them
        /// to JOINED.
        /// </summary>
        private JoinStateEnum joinState = JoinStateEnum.JOINNING;
        private bool isSelf = false;
        private bool isSpeak = false;

        public RoomMemberInfoModel()
        {
        }

        public RoomMemberInfoModel(string number, bool isCloseVideo, bool isCloseMic,
            bool isCloseSpeaker, bool isJoined, IDTypeEnum type, bool ispresent, string mobile)
        {
            // Number is the only argument checked: null throws ArgumentNullException, while a null
            // mobile is stored as given.
            Number = number ?? throw new ArgumentNullException("number");
            IsCloseVideo = isCloseVideo;
            IsCloseMic = isCloseMic;
            IsCloseSpeaker = isCloseSpeaker;
            // Maps isJoined to the enum: true gives JOINED and false keeps JOINNING.
            JoinState = Boolean2IDTypeEnum(isJoined);
            IDType = type;
            IsPresent = ispresent;
            Mobile = mobile;
        }

        /// <summary>
        /// The equality check returns early when the value is unchanged; IsSelf uses the same early
        /// return, and the stored result is the same either way.
        /// </summary>
        public bool IsScreen { get { return isScreen; } set { if (isScreen == value) return; isScreen = value; } }
        /// <summary>
        /// 会议成员号码
        /// </summary>
        public string Number { get => number; set => number = value; }

        public string Mobile { get => mobile; set => mobile = value; }

        /// <summary>
        /// 成员分享号码类型
        /// </summary>
        public IDTypeEnum IDType { get => idType; set => idType = value; }

        /// <summary>
        /// 成员进入会议的序号
        /// </summary>
        public int JoinIdx { get => joinIdx; set => joinIdx = value; }

        /// <summary>
        /// 是否关闭摄像头
        /// </summary>
        public bool IsCloseVideo { get => isClsoeVideo; set => isClsoeVideo = value; }

        /// <summary>
        /// 是否关闭麦克风
        /// </summary>
        public bool IsCloseMic { get => isCloseMic; set => isCloseMic = value; }

        /// <summary>
        /// 是否关闭扬声器
        /// </summary>
        public bool IsCloseSpeaker { get => isCloseSpeaker; set => isCloseSpeaker = value; }

        /// <summary>
        /// 当前成员是否在会议中.
        /// </summary>
        public JoinStateEnum JoinState { get => joinState; set => joinState = value; }

        /// <summary>
        /// 是否为本人
        /// </summary>
        public bool IsSelf { get { return isSelf; } set { if (isSelf == value) return; isSelf = value; } }

        /// <summary>
        /// 当前成员是否正在发言.
        /// </summary>
        public bool IsSpeak { get => isSpeak; set => isSpeak = value; }

        /// <summary>
        /// 音频音量
        /// </summary>
        public double AudioEnergy { get => audioEnergy; set => audioEnergy = value; }

        public bool IsPresent { get => isPresent; set => isPresent = value; }

        public string SrcScreenNumber { get => srcScreenNumber; set => srcScreenNumber = value; }

        public string NickName { get => nickName; set => nickName = value; }

        public string AvatarId { get => avatarId; set => avatarId = value; }

        /// <summary>
        /// Image size is held in whole ints, while the offsets are doubles.
        /// </summary>
        public int ImgWidth { get => imgWidth; set => imgWidth = value; }

        public int ImgHeight { get => imgHeight; set => imgHeight = value; }

        public double OffSetX { get => offsetX; set => offsetX = value; }

        public double OffsetY { get => offsetY; set => offsetY = value; }

        /// <summary>
        /// Returns JOINED when isJoined is true and JOINNING otherwise; it is public and static, so
        /// other code can convert without a member instance.
        /// </summary>
        public static JoinStateEnum Boolean2IDTypeEnum(bool isJoined)
        {
            var p = JoinStateEnum.JOINNING;
            if (isJoined)
            {
                p = JoinStateEnum.JOINED;
            }
            return p;
        }

        /// <summary>
        /// 成员的加入状态
        /// </summary> 
        public enum JoinStateEnum
        {


            /// <summary>
            /// Declared first, so it is the default value of JoinStateEnum and of any JoinStateEnum
            /// field left unset.
            /// </summary>
            JOINNING, //正在加入中
            JOINED//已经加入
        }
    }
}
