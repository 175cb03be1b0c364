using System.Windows;
using System.Windows.Media;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models.VideoManager;
using XmppService.EventArgs;
using XmppService.Model;

namespace NorriNor.Models.Conference
{
    /// <summary>
    /// One participant tile of the meeting or call screen. While subscribed (a member of
    /// VideoViewModel.MemberShowInfo) it draws the video frames of its number into ImageFrame.
    /// </summary>
    public class MemberInfoModel : ObservableObject
    {
        private string number;
        private string nickName;
        private string shareNickName;
        private string avatarId;
        private string mobile;
        private string idType;
        private bool isSelf;
        private bool isDevice;
        private bool isScreen;
        private bool isScreenOnly;
        private bool isPresent;
        private bool isPlay;
        private bool isCloseMic;
        private bool isCloseSpeaker;
        private bool isCloseVideo;
        private bool showMore;
        private string shareType;
        private double audioEnergy;
        private ImageSource imageFrame;
        private ImageSource mouseImageFrame;
        private Rect mouseImageRect;
        private bool mouseImageVisibility;
        private readonly FrameModel frameModel = new FrameModel();

        public string Number { get { return number; } set { number = value; RaisePropertyChanged("Number"); } }

        public string NickName { get { return nickName; } set { nickName = value; RaisePropertyChanged("NickName"); } }

        /// <summary>
        /// 屏幕共享时显示的名称
        /// </summary>
        public string ShareNickName { get { return shareNickName; } set { shareNickName = value; RaisePropertyChanged("ShareNickName"); } }

        /// <summary>
        /// 头像Id
        /// </summary>
        public string AvatarId { get { return avatarId; } set { avatarId = value; RaisePropertyChanged("AvatarId"); } }

        public string Mobile { get { return mobile; } set { mobile = value; RaisePropertyChanged("Mobile"); } }

        /// <summary>
        /// 身份：host、cohost，或空
        /// </summary>
        public string IdType { get { return idType; } set { idType = value; RaisePropertyChanged("IdType"); } }

        /// <summary>
        /// 是否是自己
        /// </summary>
        public bool IsSelf { get { return isSelf; } set { isSelf = value; RaisePropertyChanged("IsSelf"); } }

        /// <summary>
        /// 是否是设备
        /// </summary>
        public bool IsDevice { get { return isDevice; } set { isDevice = value; RaisePropertyChanged("IsDevice"); } }

        /// <summary>
        /// 是否是屏幕共享画面
        /// </summary>
        public bool IsScreen { get { return isScreen; } set { isScreen = value; RaisePropertyChanged("IsScreen"); } }

        /// <summary>
        /// 只共享屏幕的参会方
        /// </summary>
        public bool IsScreenOnly { get { return isScreenOnly; } set { isScreenOnly = value; RaisePropertyChanged("IsScreenOnly"); } }

        /// <summary>
        /// 是否是演讲者
        /// </summary>
        public bool IsPresent { get { return isPresent; } set { isPresent = value; RaisePropertyChanged("IsPresent"); } }

        /// <summary>
        /// 是否在拉流
        /// </summary>
        public bool IsPlay { get { return isPlay; } set { isPlay = value; RaisePropertyChanged("IsPlay"); } }

        public bool IsCloseMic { get { return isCloseMic; } set { isCloseMic = value; RaisePropertyChanged("IsCloseMic"); } }

        public bool IsCloseSpeaker { get { return isCloseSpeaker; } set { isCloseSpeaker = value; RaisePropertyChanged("IsCloseSpeaker"); } }

        public bool IsCloseVideo { get { return isCloseVideo; } set { isCloseVideo = value; RaisePropertyChanged("IsCloseVideo"); } }

        /// <summary>
        /// 会控中显示更多操作
        /// </summary>
        public bool ShowMore { get { return showMore; } set { showMore = value; RaisePropertyChanged("ShowMore"); } }

        /// <summary>
        /// 共享方式，无线投屏为"WirelessShare"
        /// </summary>
        public string ShareType { get { return shareType; } set { shareType = value; RaisePropertyChanged("ShareType"); } }

        /// <summary>
        /// 音量大小，用于显示说话的音量
        /// </summary>
        public double AudioEnergy { get { return audioEnergy; } set { audioEnergy = value; RaisePropertyChanged("AudioEnergy"); } }

        /// <summary>
        /// 视频画面
        /// </summary>
        public ImageSource ImageFrame { get { return imageFrame; } set { imageFrame = value; RaisePropertyChanged("ImageFrame"); } }

        /// <summary>
        /// 共享画面中的鼠标图像
        /// </summary>
        public ImageSource MouseImageFrame { get { return mouseImageFrame; } set { mouseImageFrame = value; RaisePropertyChanged("MouseImageFrame"); } }

        public Rect MouseImageRect { get { return mouseImageRect; } set { mouseImageRect = value; RaisePropertyChanged("MouseImageRect"); } }

        public bool MouseImageVisibility { get { return mouseImageVisibility; } set { mouseImageVisibility = value; RaisePropertyChanged("MouseImageVisibility"); } }

        /// <summary>
        /// 成员发布的视频流（尺寸与类型），用来选择请求的分辨率
        /// </summary>
        public vStreamProperty[] vstreamProperty { get; set; }

        /// <summary>
        /// 开始接收本成员号码的视频帧
        /// </summary>
        public void SubscribeEvent()
        {
            VideoPreviewProcessor.Subscribe(this);
        }

        /// <summary>
        /// 停止接收视频帧；可重复调用
        /// </summary>
        public void Unsubscribe()
        {
            VideoPreviewProcessor.Unsubscribe(this);
        }

        /// <summary>
        /// Draws one frame on the UI thread. A new frame size makes a new bitmap, which becomes
        /// ImageFrame.
        /// </summary>
        internal void DrawFrame(VideoPreviewARGBEventArg frame)
        {
            Services.VideoDrawService.DrawFrame(frame.Data_argb, frame.Width, frame.Height, frame.Size_argb, frameModel, false,
                () => ImageFrame = frameModel._videoFrame, null);
        }

        /// <summary>
        /// Forgets the frame size, so the next frame starts a new bitmap.
        /// </summary>
        internal void ResetFrame()
        {
            frameModel._lastSize = Size.Empty;
        }
    }
}
