/*
 * Bindable view model for one room member, built on ObservableObject. Most setters store the value
 * and then raise PropertyChanged with the property name as a string literal, so renaming a
 * property means changing that string too. It holds the member's number and id type, join state,
 * mute flags, speaking state and audio energy, plus an image frame with its size and offsets. The
 * full constructor sets everything through the setters and turns a joined flag into a
 * JoinStateEnum through Boolean2IDTypeEnum.
 */
using System;
using System.Windows.Media;
using MToolKit.MVVM.Framework;

namespace RendaLia.Models
{
    public class RoomMemberInfoModel : ObservableObject
    {
        /// <summary>
        /// JOINNING (0) is the starting value held in joinState; JOINED (1) comes from a true
        /// joined flag.
        /// </summary>
        public enum JoinStateEnum
        {
            /// <summary>
            /// 正在加入
            /// </summary>
            JOINNING = 0,

            /// <summary>
            /// 加入
            /// </summary>
            JOINED = 1,
        }

        private bool isScreen;
        /// <summary>
        /// Returns early on an equal value but raises no PropertyChanged, so a view bound to
        /// IsScreen is not told when it changes.
        /// </summary>
        public bool IsScreen
        {
            get { return isScreen; }
            set
            {
                if (isScreen == value)
                    return;

                isScreen = value;
            }
        }

        #region    Member

        public RoomMemberInfoModel()
        { 
            
        }

        /// <summary>
        /// Throws ArgumentNullException on a null number before any other property is set. Each
        /// later assignment goes through its setter, so most of them raise PropertyChanged during
        /// construction.
        /// </summary>
        public RoomMemberInfoModel(string number, bool isCloseVideo, bool isCloseMic, bool isCloseSpeaker, bool isJoined, IDTypeEnum type, bool ispresent, string mobile)
        {
            Number = number ?? throw new ArgumentNullException(nameof(number));
            IsCloseVideo = isCloseVideo;
            IsCloseMic = isCloseMic;
            IsCloseSpeaker = isCloseSpeaker;
            JoinState = Boolean2IDTypeEnum(isJoined);
            IDType = type;
            IsPresent = ispresent;
            Mobile = mobile;
        }

        private bool isOpenMore;
        public bool IsOpenMore
        {
            get { return isOpenMore; }
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged, as most
                // setters here do; only IsSelf compares first and raises on real changes.
                isOpenMore = value;
                RaisePropertyChanged("IsOpenMore");
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a member made with the parameterless
        /// constructor still has a usable Number.
        /// </summary>
        private string number = "";
        public string Number
        {
            get { return number; }
            set
            {
                number = value;
                RaisePropertyChanged("Number");
            }
        }

        private string mobile;
        public string Mobile
        {
            get { return mobile; }
            // Plain store with no PropertyChanged, unlike Number; AvatarId below works the same
            // way.
            set { mobile = value; }
        }

        private IDTypeEnum idType;
        public IDTypeEnum IDType
        {
            get { return idType; }
            set
            {
                idType = value;
                RaisePropertyChanged("IDType");
            }
        }

        /// <summary>
        /// Defaults to 0; nothing in this class changes it except its own setter.
        /// </summary>
        private int joinIdx = 0;
        public int JoinIdx
        {
            get
            {
                return joinIdx;
            }
            set
            {
                joinIdx = value;
                RaisePropertyChanged("JoinIdx");
            }
        }

        /// <summary>
        /// Backing field for IsCloseVideo. Its spelling differs from the property's, so search for
        /// isClsoeVideo when changing it.
        /// </summary>
        private bool isClsoeVideo = false;
        public bool IsCloseVideo
        {
            get { return isClsoeVideo; }
            set
            {
                isClsoeVideo = value;
                RaisePropertyChanged("IsCloseVideo");
            }
        }

        private bool isCloseMic = false;
        public bool IsCloseMic
        {
            get { return isCloseMic; }
            set
            {
                isCloseMic = value;
                RaisePropertyChanged("IsCloseMic");
            }
        }

        private bool isCloseSpeaker = false;
        public bool IsCloseSpeaker
        {
            get { return isCloseSpeaker; }
            set
            {
                isCloseSpeaker = value;
                RaisePropertyChanged("IsCloseSpeaker");
            }
        }

        private JoinStateEnum joinState = JoinStateEnum.JOINNING;
        public JoinStateEnum JoinState
        {
            get { return joinState; }
            set
            {
                joinState = value;
                RaisePropertyChanged("JoinState");
            }
        }

        private bool isSelf = false;
        public bool IsSelf
        {
            get { return isSelf; }
            set {
                // Returns early on an equal value, so PropertyChanged fires only when IsSelf
                // actually flips.
                if (isSelf == value)
                    return;

                isSelf = value;
                RaisePropertyChanged("IsSelf"); 
            }
        }

        private bool isSpeak = false;
        public bool IsSpeak
        {
            get { return isSpeak; }
            set
            {
                isSpeak = value;
                RaisePropertyChanged("IsSpeak");
            }
        }

        /// <summary>
        /// Stored exactly as given, with no clamping or range check, and announced on every set,
        /// even for a repeated value.
        /// </summary>
        private double audioEnergy;
        public double AudioEnergy
        {
            get
            {
                return this.audioEnergy;
            }
            set
            {
                this.audioEnergy = value;
                RaisePropertyChanged("AudioEnergy");
            }
        }

        private bool isPresent;
        public bool IsPresent 
        {
            get
            {
                return this.isPresent;
            }
            set
            {
                this.isPresent = value;
                RaisePropertyChanged("IsPresent");
            }
        }

        private string srcScreenNumber;
        public string SrcScreenNumber
        {
            get
            {
                return this.srcScreenNumber;
            }
            set
            {
                this.srcScreenNumber = value;
                RaisePropertyChanged("SrcScreenNumber");
            }
        }

        private string nickName;
        public string NickName
        {
            get
            {
                return this.nickName;
            }
            set
            {
                this.nickName = value;
                RaisePropertyChanged("NickName");
            }
        }


        private string avatarId;
        public string AvatarId
        {
            get
            {
                return this.avatarId;
            }
            set
            {
                this.avatarId = value;
            }
        }

        private int imgWidth;
        public int ImgWidth
        {
            get
            {
                return imgWidth;
            }
            set
            {
                this.imgWidth = value;
                RaisePropertyChanged("ImgWidth");
            }
        }
        private int imgHeight;
        public int ImgHeight
        {
            get
            {
                return imgHeight;
            }
            set
            {
                this.imgHeight = value;
                RaisePropertyChanged("ImgHeight");
            }
        }
        private double offsetX;
        /// <summary>
        /// The property is spelled OffSetX while its partner is OffsetY. Each RaisePropertyChanged
        /// string matches its own property's casing, and a binding must use that exact casing.
        /// </summary>
        public double OffSetX
        {
            get
            {
                return offsetX;
            }
            set
            {
                this.offsetX = value;
                RaisePropertyChanged("OffSetX");
            }
        }
        private double offsetY;
        public double OffsetY
        {
            get
            {
                return offsetY;
            }
            set
            {
                this.offsetY = value;
                RaisePropertyChanged("OffsetY");
            }
        }
        private ImageSource imageFrame;
        /// <summary>
        /// Replacing the ImageSource announces ImageFrame, which lets a bound image control pick up
        /// each new frame.
        /// </summary>
        public ImageSource ImageFrame
        {
            get
            {
                return imageFrame;
            }
            set
            {
                this.imageFrame = value;
                RaisePropertyChanged("ImageFrame");
            }
        }

        #endregion

        #region  AR辅助方法
        /// <summary>
        /// Maps true to JOINED and false to JOINNING, so false gives the same value as the field
        /// default. The result is a JoinStateEnum.
        /// </summary>
        public static JoinStateEnum Boolean2IDTypeEnum(bool isJoined)
        {
            JoinStateEnum result = JoinStateEnum.JOINNING;
            if(isJoined)
            {
                result = JoinStateEnum.JOINED; 
            }
            return result;
        }
        #endregion
    }
}
