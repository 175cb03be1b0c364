using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CallService.Enum;
using CallService.EventArgs;
using Controls.WhiteBoard;
using FlutterSharp.Framework;
using FlutterSharp.Framework.Services;
using Microsoft.DwayneNeed.Interop;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using NorriNor.Controls.Base;
using NorriNor.Enums;
using NorriNor.EventCenter;
using NorriNor.EventHandlers;
using NorriNor.Extensions;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;
using NorriNor.Services.Interfaces;
using NorriNor.ViewModels.Services;
using NorriNor.ViewModels.WhiteBoard;
using NorriNor.Views;
using XmppService.Model;
using static NorriNor.Helpers.WindowOprHelper;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// Several methods reach this object through ViewModelLocator.GetInstance().VideoVM instead of
    /// this, so they act on this instance only when the locator holds this same object.
    /// </summary>
    public class VideoViewModel : BaseViewModel, ICloseConfirmationVM
    {
        /// <summary>
        /// Shows the three kinds of close dialog in ConfirmCloseAsync; it is supplied once by the
        /// constructor and never replaced.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Whiteboard engine created by OpenWhiteBoard. It is null while no whiteboard is open, and
        /// CloseWhiteBoard and WinClosed both dispose it and set it back to null, which is why the
        /// Push path of WhiteBoardHandle and CloseWhiteBoard test for null before using it.
        /// </summary>
        private IFlutterSharp _flutterSharp;
        /// <summary>
        /// Created in the Loaded command and cancelled, disposed and set to null in WinClosed, in
        /// both places under _ctsLock. The whiteboard callbacks in OpenWhiteBoard treat a null or
        /// cancelled token as a closed window and return without doing anything.
        /// </summary>
        public CancellationTokenSource _windowCts;
        /// <summary>
        /// Thread-pool timer that runs CheckExpiredTips every 1.5 seconds; StartTimer and StopTimer
        /// switch it on and off through Change without recreating it.
        /// </summary>
        private System.Threading.Timer _tipTimer;
        private Visibility watchPcShareVisibility;
        //收到会议挂断 或者 通话结束需 发送挂断的ip到主页面  并且需要获取mutexes锁
        private bool isSelfCloseRoom;
        private Visibility showSmallWindowVisibility;
        public bool IsShareAppOther;
        public IntPtr MainHwnd;
        private string shareScreenStateText;
        private Visibility shareScreenStateVisibility;
        private string shareScreenTip;
        private string shareScreenPauseTip;
        /// <summary>
        /// Backing field for ConfMemberCount, which OrderMemberList sets to the number of members
        /// whose Number does not start with "109".
        /// </summary>
        private int confMemberCount;
        private bool isEmojiChecked;
        private bool isEmojiChecked2;
        /// <summary>
        /// Starts as an empty RoomInfoModel rather than null, so member access on RoomInfo, such as
        /// ShowMaxCount in the layout code or IsHostAccess in OrderMemberList, does not meet a null
        /// before a room is assigned.
        /// </summary>
        private RoomInfoModel roomInfo = new RoomInfoModel();
        private double renderScaleValue;
        bool isShowAdaptiveList;//是否打开缩放视图
        bool isShareDesktop;
        string roomTheme;
        VideoView win;
        int rotateAngle;//旋转视频展示的角度

        #region 视频声音状态
        /// <summary>
        /// 视频设备打开状态
        /// </summary>
        private bool isOpenVideoDevice;
        /// <summary>
        /// 视频设备集合
        /// </summary>
        private ObservableCollection<string> videoDeviceCollection;
        /// <summary>
        /// 视频设备选中索引
        /// </summary>
        private int videoDeviceIndex;
        public int VideoDevicePrevIndex;
        /// <summary>
        /// 扬声器设备打开状态
        /// </summary>
        private bool isOpenAudioSpeaker;
        /// <summary>
        /// 扬声器设备集合
        /// </summary>
        private ObservableCollection<string> audioSpeakersCollection;
        /// <summary>
        /// 扬声器设备选中索引
        /// </summary>
        private int audioSpeakerIndex;
        /// <summary>
        /// 默认扬声器
        /// </summary>
        private string defaultSpeaker;
        /// <summary>
        /// 麦克风设备打开状态
        /// </summary>
        private bool isOpenAudioMicrophone;
        /// <summary>
        /// 输入对话文本启用状态
        /// </summary>
        private bool inputChatTextBoxIsEnabled;
        /// <summary>
        /// 输入表情启用状态
        /// </summary>
        private bool inputEmojiIsEnabled;
        /// <summary>
        /// 麦克风设备集合
        /// </summary>
        private ObservableCollection<string> audioMicrophonesCollection;
        /// <summary>
        /// 麦克风设备选中索引
        /// </summary>
        private int audioMicrophoneIndex;
        /// <summary>
        /// 默认麦克风
        /// </summary>
        private string defaultMicrophone;
        /// <summary>
        /// 接收音频状态
        /// </summary>
        private bool isStopReciveAudio;
        #endregion

        string conferenceOtherNames;//会议参加者除了主持人
        string chatFadeTipText;//淡出的提示文字
        string inputChatTextNormal;//输入聊天文本框提示文本
        string sharingText;//共享文本
        string roomName;//房间名称
        /// <summary>
        /// 会议视图角落状态提示文本
        /// </summary>
        string meetingStateTipText;
        /// <summary>
        /// 输入文本
        /// </summary>
        string inputText;
        /// <summary>
        /// 输入表情索引
        /// </summary>
        int inputEmojiIndex;
        /// <summary>
        /// 未读聊天消息数
        /// </summary>
        string unreadChatCount;
        Visibility videoVisibility;
        Visibility whiteBoardVisibility;
        /// <summary>
        /// 联席主持人展示时间文本
        /// </summary>
        string coHostTimeSpan;
        /// <summary>
        /// 点击次数
        /// </summary>
        int clickCount;
        private bool hideSmallIsChecked;
        private Visibility adaptiveBtnVisibility;
        /// <summary>
        /// 当前操作
        /// </summary>
        private MeetingOperation currentOperation;
        /// <summary>
        /// Holds the WhiteBoardHost while a whiteboard is open and null otherwise; the delayed
        /// layout step in OpenWhiteBoard compares the engine's Host with this value before it
        /// touches the element.
        /// </summary>
        private UIElement hostElement;
        private bool commentsIsChecked;
        private bool commentsIsEnable;
        private double captionHeight;
        string shareBtnContent;
        string isOpenVideoDeviceContent;
        /// <summary>
        /// 共享鼠标事件状态（第一次关闭共享回来使用）
        /// </summary>
        bool shareScreenChecked;
        /// <summary>
        /// 关闭按钮可见性
        /// </summary>
        Visibility closeBtnVisibility;
        /// <summary>
        /// 扬声器列表启用状态
        /// </summary>
        bool speakerListEnabled;
        /// <summary>
        /// 麦克风列表启用状态
        /// </summary>
        bool micarophoneListEnabled;
        /// <summary>
        /// 菜单选中状态
        /// </summary>
        bool videosIsChecked;
        /// <summary>
        /// 菜单选中状态1
        /// </summary>
        bool videosIsChecked1;
        /// <summary>
        /// 麦克风、扬声器菜单选中状态
        /// </summary>
        bool micAndSpeakersIsChecked;
        /// <summary>
        /// 麦克风、扬声器菜单选中状态1
        /// </summary>
        bool micAndSpeakersIsChecked1;
        /// <summary>
        /// 对方P2P呼叫头像
        /// </summary>
        ImageSource p2pOtherIcon;
        Uri audioPath;
        /// <summary>
        /// 房间密码
        /// </summary>
        string roomPwd;
        /// <summary>
        /// 房间密码可见性
        /// </summary>
        Visibility roomPwdVisibility;
        /// <summary>
        /// Together with speakerEnable and microPhoneEnable, these back properties whose setters
        /// raise no notification when the value is unchanged; PeerConnectionInfoHandle switches the
        /// camera and microphone values back on at the end of a reconnect.
        /// </summary>
        bool cameraEnable;
        bool speakerEnable;
        bool microPhoneEnable;
        /// <summary>
        /// Current layout. In this class the field is written only by the Mode setter, which keeps
        /// the two grid visibilities in step with it.
        /// </summary>
        VideoStyleEnum mode;
        /// <summary>
        /// Large and small tiles of the SizeChart layout. UpdataCurrentMode copies them into
        /// CurrentShowList in that order, and PullStreamNumberHandle hides the loading screen in a
        /// conference only for the member in the large tile.
        /// </summary>
        MemberInfoModel maxPreviewInfo;
        MemberInfoModel miniPreviewInfo;
        /// <summary>
        /// 当前页
        /// </summary>
        private int currentPage;
        /// <summary>
        /// 是否显示上一页
        /// </summary>
        private bool showPrevious;
        /// <summary>
        /// 是否显示下一页
        /// </summary>
        private bool showNext;

        /// <summary>
        /// Position of the checked entry in ScaleAdaptiveList, written by AdaptiveListChanged; it
        /// becomes -1 when no entry matched the scale level that was picked.
        /// </summary>
        public int AdaptiveLevelIndex { get; set; } = 0;
        public bool IsJoinByOther { get; set; } = false;
        /// <summary>
        /// While true, PeerConnectionInfoHandle treats the next active connection on the user's own
        /// number as the end of a reconnect, clears this flag and turns camera and microphone back
        /// on.
        /// </summary>
        public bool IsStopReconnect { get; set; } = false;

        /// <summary>
        /// _isDarkMode, _undoEnable, _redoEnable and _clearEnable cache state that the whiteboard
        /// reports through WhiteBoardHandle's Receive messages; with _isOwner they are handed to
        /// GetWhiteBoardBarViewModel each time the whiteboard bar window is created or given a new
        /// view model.
        /// </summary>
        private bool _isDarkMode = true;
        private bool _isOwner = false;

        private bool _undoEnable = false;
        private bool _redoEnable = false;
        private bool _clearEnable = false;

        //会议字段
        public string OwnerNumber { get; set; } = string.Empty;
        /// <summary>
        /// Reset to an empty string, like OwnerNumber, when WinClosed runs.
        /// </summary>
        public string Sid { get; set; } = string.Empty;

        /// <summary>
        /// Guards every read and write of _windowCts, so a whiteboard callback cannot test the
        /// token while WinClosed is cancelling, disposing and clearing it.
        /// </summary>
        private readonly object _ctsLock = new object();
        /// <summary>
        /// Tasks started during a window session, keyed by the session id that was current when
        /// they were added; RemoveEndTask drops one session's entry.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, List<Task>> _sessionTasks = new ConcurrentDictionary<Guid, List<Task>>();
        /// <summary>
        /// Replaced with a fresh Guid each time the window's Loaded command runs, so tasks added
        /// after that are grouped under the new session and not under an earlier one.
        /// </summary>
        public Guid currentSessionId = Guid.NewGuid();

        public DispatcherTimer CountTimer = new DispatcherTimer();//会议倒计时
        /// <summary>
        /// Cleared by StopTimer so that a CheckExpiredTips callback already queued on the thread
        /// pool returns without touching the tips.
        /// </summary>
        private bool _isTimerActive = true;
        /// <summary>
        /// Serialises CheckExpiredTips runs, since a System.Threading.Timer can start a new
        /// callback while the previous one is still waiting on the dispatcher.
        /// </summary>
        public object _tipLock = new object();

        /// <summary>
        /// 手动/程序关闭的状态，控制不显示退出确认
        /// </summary>
        private bool _requireCloseConfirmation = true;
        bool allowClickVideo = true;
        /// <summary>
        /// Three-second share cooldown: InitializedAttribute sets the interval,
        /// ExitShareEventArgHandle starts the timer, and OprShare_Tick sets Canshare back to true
        /// and stops it again.
        /// </summary>
        public DispatcherTimer Timer = new DispatcherTimer();

        private VideoPreviewInfoModel videoPreviewInfo = new VideoPreviewInfoModel();
        private SynchronizedObservableCollection<MemberInfoModel> memberShowInfo = new SynchronizedObservableCollection<MemberInfoModel>();
        List<BitmapImage> emojiList = new List<BitmapImage>();

        double viewOpacity = 0d;
        Visibility loadingVisibility = Visibility.Collapsed;//会议加载界面
        ObservableCollection<ChatMsgModel> chatRecordList = new ObservableCollection<ChatMsgModel>();

        ObservableCollection<ScaleLevelModel> scaleAdaptiveList = new ObservableCollection<ScaleLevelModel>();

        bool isConference = false;
        //绑定集合改变是否会触发一次改变索引，开关操作显示设备IndexChangedCommand执行两次，走了IndexChangedCommand两次（关闭和禁用/显示和启用）
        private bool _isVideoItemsSourceChanging = false;
        /// <summary>
        /// True only while the VideoDeviceIndex change notification is being raised;
        /// VideoDeviceChanged reads it to tell an index set by code from a device picked by the
        /// user.
        /// </summary>
        public bool _videoisChangingIndex = false;
        /// <summary>
        /// True only while the new AudioSpeakersCollection is being announced; AudioSpeakerChanged
        /// then runs the switch but does not store a chosen speaker.
        /// </summary>
        private bool _isSpeakerItemsSourceChanging = false;
        public bool _speakerisChangingIndex = false;
        /// <summary>
        /// Same rule for the microphone list: while set, AudioMicrophoneChanged skips storing
        /// SelectedMicroPhone.
        /// </summary>
        private bool _isMicrophoneItemsSourceChanging = false;
        public bool _micisChangingIndex = false;

        string callObjectName = "";//呼叫对象名称
        string softwareName = "";//软件名称
        string roomId = "";//房间ID
        int chatPermissionLevel = 0;//会场聊天权限值，如果是1，所有人都可以聊天
        int conferenceWinMode = 1;
        /// <summary>
        /// 会议持续时间
        /// </summary>
        string meetingTime = "";
        /// <summary>
        /// 工具栏显示状态
        /// </summary>
        Visibility toolBarVisibility = Visibility.Collapsed;
        /// <summary>
        /// 网络状态视图提示状态
        /// </summary>
        Visibility noNetvisibility = Visibility.Collapsed;
        /// <summary>
        /// 会议视图会议状态显示状态
        /// </summary>
        Visibility meetingStateVisibility = Visibility.Collapsed;
        /// <summary>
        /// 会议视图模式视图显示状态，绑定的会议监听
        /// </summary>
        Visibility mainModelVisibility = Visibility.Collapsed;
        /// <summary>
        /// 会议视图折叠对话视图状态
        /// </summary>
        Visibility collapsedChatVisibility = Visibility.Collapsed;
        /// <summary>
        /// 会议视图普通对话视图状态
        /// </summary>
        Visibility normoalChatVisibility = Visibility.Visible;
        /// <summary>
        /// 会议视图输入对话状态
        /// </summary>
        Visibility inputChatVisibility = Visibility.Collapsed;
        /// <summary>
        /// 联席主持人控制栏显示
        /// </summary>
        Visibility coHostVisibility = Visibility.Collapsed;
        /// <summary>
        /// 联席主持人到期控制栏显示
        /// </summary>
        Visibility expiredCoHostVisibility = Visibility.Collapsed;

        #region 录制
        private RecordingStateEnum recordingState = RecordingStateEnum.NotRecording;
        //录制方式
        private int recordingType = 0;
        private Visibility recordingToolbarVisibility = Visibility.Collapsed;
        #endregion

        private Visibility commentsVisibility = Visibility.Collapsed;
        /// <summary>
        /// Timed state tips; CheckExpiredTips removes each one whose ExpiryTime has passed, one
        /// dispatcher call per tip.
        /// </summary>
        private ObservableCollection<TipItem> _meetingStateTips = new ObservableCollection<TipItem>();
        private bool isOnlyShare = false;
        /// <summary>
        /// Set by DisplayModeChanged. While true, CloseOtherWin leaves ShareView open and WinClosed
        /// does not activate MainView.
        /// </summary>
        private bool isPreviousMode = false;
        bool quickFullScreenPopOpen = false;
        /// <summary>
        /// 视频、人员列表启用状态
        /// </summary>
        bool videoListBoxIsEnabled = true;
        /// <summary>
        /// 无聊天文本提示可见性
        /// </summary>
        Visibility noChatTipVisibility = Visibility.Collapsed;
        /// <summary>
        /// 全屏按钮可见性
        /// </summary>
        Visibility fullScreenVisibility = Visibility.Visible;
        /// <summary>
        /// 退出全屏按钮可见性
        /// </summary>
        Visibility quitFullScreenVisibility = Visibility.Collapsed;
        /// <summary>
        /// 最大化窗口按钮可见性
        /// </summary>
        Visibility maxSizeVisibility = Visibility.Visible;
        /// <summary>
        /// 还原窗口尺寸按钮可见性
        /// </summary>
        Visibility toNormalSizeVisibility = Visibility.Collapsed;
        /// <summary>
        /// 最小化窗口按钮可见性
        /// </summary>
        Visibility miniSizeVisibility = Visibility.Visible;
        /// <summary>
        /// 最大窗口可见性
        /// </summary>
        Visibility maxSizeGridVisibility = Visibility.Visible;
        /// <summary>
        /// 视频窗口关闭扬声器图标可见性
        /// </summary>
        Visibility videoFrameCloseSpeakerVisibility = Visibility.Collapsed;
        /// <summary>
        /// 视频窗口关闭麦克风图标可见性
        /// </summary>
        Visibility videoFrameCloseMicVisibility = Visibility.Collapsed;
        /// <summary>
        /// 视频窗口关闭摄像头图标可见性
        /// </summary>
        Visibility videoFrameCloseCameraVisibility = Visibility.Collapsed;
        /// <summary>
        /// 共享按钮可见性
        /// </summary>
        Visibility shareVisibility = Visibility.Visible;
        /// <summary>
        /// 会议视图列表可见性
        /// </summary>
        Visibility conferenceGridVisibility = Visibility.Collapsed;
        /// <summary>
        /// 个人视频列表可见性
        /// </summary>
        Visibility customGridVisibility = Visibility.Visible;
        /// <summary>
        /// 邀请按钮启用状态
        /// </summary>
        bool inviteIsEnabled = true;
        /// <summary>
        /// 共享按钮启用状态
        /// </summary>
        bool shareIsEnable = true;
        /// <summary>
        /// 窗口是否最大化
        /// </summary>
        bool isMaxScreen = false;
        /// <summary>
        /// 是否可以共享（防双击）
        /// </summary>
        bool canshare = true;
        /// <summary>
        /// 会议显示窗口按钮可见性
        /// </summary>
        Visibility cONFShowWinBtnVisible = Visibility.Collapsed;
        /// <summary>
        /// 会议隐藏窗口按钮可见性
        /// </summary>
        Visibility cONFHideWinBtnVisible = Visibility.Collapsed;
        /// <summary>
        /// 主持人专属权限
        /// </summary>
        bool isHaveHostAccess = false;
        bool isAccess = false;
        bool confIsHideWin = false;
        private ObservableCollection<MemberState> memberStates = new ObservableCollection<MemberState>();
        private Visibility copysucVisibility = Visibility.Collapsed;
        private Visibility chgNickNameSucVisibility = Visibility.Collapsed;
        //共享视图是否关闭
        public bool isShareViewClosed = false;
        /// <summary>
        /// Last speaker and microphone names picked by the user; AudioSpeakerChanged and
        /// AudioMicrophoneChanged never store the entry at index 0 here, so that choice keeps the
        /// earlier name.
        /// </summary>
        public string SelectedSpeaker = string.Empty;
        /// <summary>
        /// Also written to the current user model as SelectedMicrophoneName whenever a non-zero
        /// microphone index is picked by the user.
        /// </summary>
        public string SelectedMicroPhone = string.Empty;
        /// <summary>
        /// Fade timer for the chat overlay, created the first time ChatRecordListFadeAway needs it
        /// and reused after that.
        /// </summary>
        private DispatcherTimer timer = null;

        #region 大家风采变量
        /// <summary>
        /// What the video grid shows: a page of MemberShowInfo in Tiled mode, every member in
        /// Avatar mode, or the large tile followed by the optional small tile in SizeChart mode.
        /// </summary>
        private SynchronizedObservableCollection<MemberInfoModel> currentShowList = new SynchronizedObservableCollection<MemberInfoModel>();
        /// <summary>
        /// 行数
        /// </summary>
        private int rows = 1;
        /// <summary>
        /// 列数
        /// </summary>
        private int columns = 1;
        /// <summary>
        /// 窗口高度
        /// </summary>
        private float height = 540;
        /// <summary>
        /// 窗口宽度
        /// </summary>
        private float width = 960;
        /// <summary>
        /// 是否是srs服务
        /// </summary>
        public bool IsSrsServer = true;
        /// <summary>
        /// 预览界面模式保存
        /// </summary> 
        public VideoStyleEnum PreviewMode = VideoStyleEnum.Tiled;
        #endregion

        /// <summary>
        /// Ties each member tile's event subscriptions to its place in MemberShowInfo: members
        /// added to the list subscribe, and removed ones unsubscribe.
        /// </summary>
        public VideoViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            MemberShowInfo.ItemRemoved += MemberShowInfo_ItemRemoved;
            // Only Add and Remove actions are handled here; other actions, such as Move or Reset,
            // fall through this handler without any subscription change.
            MemberShowInfo.CollectionChanged += (sender, args) =>
            {
                if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
                {
                    // A removal can carry several items; each MemberInfoModel among them is logged
                    // and unsubscribed, and any other object is skipped.
                    foreach (var oldItem in args.OldItems)
                    {
                        if (oldItem is MemberInfoModel videoFrame)
                        {
                            LogHelper.LogInfo("移除: " + videoFrame.Number + "，取消订阅");
                            videoFrame.Unsubscribe();
                        }
                    }
                }
                else if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
                {
                    foreach (var newItem in args.NewItems)
                    {
                        // Each added MemberInfoModel starts its subscriptions as soon as it enters
                        // the list, before any layout code reads it.
                        if (newItem is MemberInfoModel videoFrame)
                        {
                            LogHelper.LogInfo("添加: " + videoFrame.Number + "，开始订阅");
                            videoFrame.SubscribeEvent();
                        }
                    }
                }
            };
        }

        private void MemberShowInfo_ItemRemoved(MemberInfoModel obj)
        {
            // Runs for the collection's ItemRemoved event, separately from the CollectionChanged
            // handler in the constructor, and unsubscribes the member it receives.
            LogHelper.LogInfo("清除: " + obj.Number + "，取消订阅");
            obj.Unsubscribe();
        }

        public double CurrentScreenScale { get; set; }
        /// <summary>
        /// 桌面共享区域显示区域的宽度
        /// </summary>
        public double ShareScreenWidth { get; set; }
        /// <summary>
        /// 桌面共享区域显示区域的高度
        /// </summary>
        public double ShareScreenHeight { get; set; }
        public bool IsFirstDrawing { get; set; }
        /// <summary>
        /// Set by ConfirmCloseAsync and read by WinClosed, where DissolveConference dissolves the
        /// conference and every other value leaves it.
        /// </summary>
        public NorriNor.Models.ExitAction ExitAction { get; set; }
        /// <summary>
        /// Passed with the cached whiteboard flags to GetWhiteBoardBarViewModel whenever the
        /// whiteboard bar view model is built.
        /// </summary>
        public bool IsWhiteBoard { get; set; }
        /// <summary>
        /// Updated by WhiteBoardHandle when the whiteboard reports a laserActive message whose
        /// payload is a bool.
        /// </summary>
        public bool LaserActive { get; set; }

        /// <summary>
        /// Files the task under whichever session is current, creating that session's list on first
        /// use. Tasks are only recorded here; nothing in this method awaits or cancels them.
        /// </summary>
        public void AddTask(Task task)
        {
            var sessionId = currentSessionId;
            if (!_sessionTasks.ContainsKey(sessionId)) _sessionTasks[sessionId] = new List<Task>();
            _sessionTasks[sessionId].Add(task);
        }

        /// <summary>
        /// Unlike AddTask this never creates an entry: if the session never had a task or
        /// RemoveEndTask has already removed it, the task is not recorded. Example: after
        /// RemoveEndTask(oldId), a call to AddTaskNoAddKey(oldId, t) returns at the first check and
        /// t is stored nowhere.
        /// </summary>
        public void AddTaskNoAddKey(Guid sessionId, Task task)
        {
            if (!_sessionTasks.ContainsKey(sessionId)) return;
            _sessionTasks[sessionId].Add(task);
        }

        /// <summary>
        /// Returns the session's live list, the same object later tasks are added to, or null when
        /// the session has no entry, so callers have to handle null.
        /// </summary>
        public List<Task> GetTaskList(Guid sessionId)
        {
            if (_sessionTasks.TryGetValue(sessionId, out var taskList))
            {
                return taskList;
            }
            return null;
        }

        /// <summary>
        /// Removes the session's entry and empties its list; the tasks themselves keep running,
        /// since nothing here cancels or waits for them.
        /// </summary>
        public void RemoveEndTask(Guid sessionid)
        {
            if (_sessionTasks.TryRemove(sessionid, out var taskList))
            {
                taskList.Clear();
            }
        }

        //接口需要公开
        public bool RequireCloseConfirmation
        {
            get => _requireCloseConfirmation;
            // Goes through SetProperty, so assigning the value it already holds raises no
            // PropertyChanged.
            set => SetProperty(ref _requireCloseConfirmation, value);
        }

        public Visibility WatchPcShareVisibility
        {
            get { return watchPcShareVisibility; }
            set { watchPcShareVisibility = value; RaisePropertyChanged("WatchPcShareVisibility"); }
        }

        public bool IsSelfCloseRoom
        {
            // Set to true by ConfirmCloseAsync whenever the user confirms a hang-up, leave or
            // dissolve, in all three of its dialog branches.
            get { return isSelfCloseRoom; }
            set { isSelfCloseRoom = value; RaisePropertyChanged("IsSelfCloseRoom"); }
        }

        /// <summary>
        /// Passed to VideoHungup in WinClosed for a P2P call; ConfirmCloseAsync sets it on a
        /// confirmed hang-up and DisplayModeChanged clears it before closing the window.
        /// </summary>
        public bool isHungUpBySelf { get; set; }

        public bool AllowClickVideo
        {
            get => allowClickVideo;
            set
            {
                allowClickVideo = value;
                RaisePropertyChanged("AllowClickVideo");
            }
        }

        public Visibility ShowSmallWindowVisibility
        {
            get { return showSmallWindowVisibility; }
            set { showSmallWindowVisibility = value; RaisePropertyChanged("ShowSmallWindowVisibility"); }
        }

        /// <summary>
        /// 自动设置工具栏显示状态定时器
        /// </summary>
        public System.Threading.Timer AutoSetToolBarVisibilityDt { get; set; }

        public string ShareScreenStateText { get { return shareScreenStateText; } set { shareScreenStateText = value; RaisePropertyChanged("ShareScreenStateText"); } }
        public Visibility ShareScreenStateVisibility { get { return shareScreenStateVisibility; } set { shareScreenStateVisibility = value; RaisePropertyChanged("ShareScreenStateVisibility"); } }
        public string ShareScreenTip { get { return shareScreenTip; } set { shareScreenTip = value; RaisePropertyChanged("ShareScreenTip"); } }
        public string ShareScreenPauseTip { get { return shareScreenPauseTip; } set { shareScreenPauseTip = value; RaisePropertyChanged("ShareScreenPauseTip"); } }

        public VideoPreviewInfoModel VideoPreviewInfo { get { return videoPreviewInfo; } set { videoPreviewInfo = value; RaisePropertyChanged("VideoPreviewInfo"); } }
        /// <summary>
        /// 会议成员集合
        /// </summary>
        public SynchronizedObservableCollection<MemberInfoModel> MemberShowInfo { get { return memberShowInfo; } set { memberShowInfo = value; RaisePropertyChanged("MemberShowInfo"); } }
        public int ConfMemberCount { get { return confMemberCount; } set { confMemberCount = value; RaisePropertyChanged("ConfMemberCount"); } }
        public List<BitmapImage> EmojiList { get { return emojiList; } set { emojiList = value; RaisePropertyChanged("EmojiList"); } }
        public bool IsEmojiChecked { get { return isEmojiChecked; } set { isEmojiChecked = value; RaisePropertyChanged("IsEmojiChecked"); } }
        public bool IsEmojiChecked2 { get { return isEmojiChecked2; } set { isEmojiChecked2 = value; RaisePropertyChanged("IsEmojiChecked2"); } }
        public RoomInfoModel RoomInfo { get { return roomInfo; } set { roomInfo = value; RaisePropertyChanged("RoomInfo"); } }
        public double ViewOpacity { get { return viewOpacity; } set { viewOpacity = value; RaisePropertyChanged("ViewOpacity"); } }
        public double RenderScaleValue { get { return renderScaleValue; } set { renderScaleValue = value; RaisePropertyChanged("RenderScaleValue"); } }
        public bool IsAutoFit { get; set; }
        /// <summary>
        /// 会议加载界面视图显示
        /// </summary>
        public Visibility LoadingVisibility { get { return loadingVisibility; } set { loadingVisibility = value; RaisePropertyChanged("LoadingVisibility"); } }

        /// <summary>
        /// Chat bubbles shown over the video; IfStartTimer marks each one as fading after four
        /// seconds and removes it after six.
        /// </summary>
        public ObservableCollection<ChatMsgModel> ChatRecordList { get { return chatRecordList; } set { chatRecordList = value; RaisePropertyChanged("ChatRecordList"); } }

        /// <summary>
        /// Scale levels offered by the zoom list; AdaptiveListChanged moves the single Checked mark
        /// to the entry the user picked.
        /// </summary>
        public ObservableCollection<ScaleLevelModel> ScaleAdaptiveList { get { return scaleAdaptiveList; } set { scaleAdaptiveList = value; RaisePropertyChanged("ScaleAdaptiveList"); } }
        /// <summary>
        /// 缩放视图是否显示
        /// </summary>
        public bool IsShowAdaptiveList { get { return isShowAdaptiveList; } set { isShowAdaptiveList = value; RaisePropertyChanged("IsShowAdaptiveList"); } }
        public bool IsShareDesktop { get { return isShareDesktop; } set { isShareDesktop = value; RaisePropertyChanged("IsShareDesktop"); } }
        public string RoomTheme { get { return roomTheme; } set { roomTheme = value; RaisePropertyChanged("RoomTheme"); } }

        /// <summary>
        /// ExitShareEventArgHandle restores and activates this window after sharing, and
        /// AutoCloseMenu_Tick looks up its CloseDownMenu storyboard here, so both need it set.
        /// </summary>
        public VideoView Win { get { return win; } set { win = value; RaisePropertyChanged("Win"); } }
        public int RotateAngle
        {
            get { return rotateAngle; }
            set { if (rotateAngle == value) return; rotateAngle = value; RaisePropertyChanged("RotateAngle"); }
        }
        /// <summary>
        /// Chooses between conference handling and P2P handling in PullStreamNumberHandle and
        /// ExitShareEventArgHandle.
        /// </summary>
        public bool IsConference { get { return isConference; } set { isConference = value; RaisePropertyChanged("IsConference"); } }

        /// <summary>
        /// 视频设备打开状态
        /// </summary>
        public bool IsOpenVideoDevice { get { return isOpenVideoDevice; } set { isOpenVideoDevice = value; RaisePropertyChanged("IsOpenVideoDevice"); } }
        /// <summary>
        /// 视频设备集合绑定
        /// </summary>
        public ObservableCollection<string> VideoDeviceCollection
        {
            get
            {
                return videoDeviceCollection;
            }
            set
            {
                if (videoDeviceCollection != value)
                {
                    videoDeviceCollection = value;
                    // The flag is true only for the synchronous length of RaisePropertyChanged, so
                    // a selection handler that the binding runs while the new list is applied sees
                    // it set, and VideoDeviceChanged returns early in that case. Assigning the
                    // same collection instance again does nothing at all.
                    _isVideoItemsSourceChanging = true;
                    RaisePropertyChanged("VideoDeviceCollection");
                    _isVideoItemsSourceChanging = false;
                }
            }
        }
        /// <summary>
        /// 视频设备选中索引
        /// </summary>
        public int VideoDeviceIndex
        {
            get { return videoDeviceIndex; }
            set
            {
                if (videoDeviceIndex != value)
                {
                    videoDeviceIndex = value;
                    // Marks the index as set by code: VideoDeviceChanged still switches the device
                    // but does not save it as the user's chosen camera.
                    _videoisChangingIndex = true;
                    RaisePropertyChanged("VideoDeviceIndex");
                    _videoisChangingIndex = false;
                }
            }
        }
        /// <summary>
        /// 扬声器设备打开状态
        /// </summary>
        public bool IsOpenAudioSpeaker { get { return isOpenAudioSpeaker; } set { isOpenAudioSpeaker = value; RaisePropertyChanged("IsOpenAudioSpeaker"); } }
        /// <summary>
        /// 扬声器设备集合
        /// </summary>
        public ObservableCollection<string> AudioSpeakersCollection
        {
            get
            {
                return audioSpeakersCollection;
            }
            set
            {
                if (audioSpeakersCollection != value)
                {
                    audioSpeakersCollection = value;
                    // Same pattern as VideoDeviceCollection, but AudioSpeakerChanged does not
                    // return on this flag; it only skips storing SelectedSpeaker and still
                    // switches the device.
                    _isSpeakerItemsSourceChanging = true;
                    RaisePropertyChanged("AudioSpeakersCollection");
                    _isSpeakerItemsSourceChanging = false;
                }
            }
        }
        /// <summary>
        /// 扬声器设备选中索引
        /// </summary>
        public int AudioSpeakerIndex
        {
            get { return audioSpeakerIndex; }
            set
            {
                if (audioSpeakerIndex != value)
                {
                    audioSpeakerIndex = value;
                    // While set, AudioSpeakerChanged neither stores the speaker name nor passes
                    // true as the last argument to VideoViewModelService.AudioSpeakerChanged.
                    _speakerisChangingIndex = true;
                    RaisePropertyChanged("AudioSpeakerIndex");
                    _speakerisChangingIndex = false;
                }
            }
        }

        /// <summary>
        /// No change notification is raised for this value, so bound views are not told when it
        /// changes.
        /// </summary>
        public string DefaultSpeaker { get { return defaultSpeaker; } set { defaultSpeaker = value; } }
        /// <summary>
        /// 麦克风设备打开状态
        /// </summary>
        public bool IsOpenAudioMicrophone { get { return isOpenAudioMicrophone; } set { isOpenAudioMicrophone = value; RaisePropertyChanged("IsOpenAudioMicrophone"); } }

        /// <summary>
        /// 输入对话文本启用状态
        /// </summary>
        public bool InputChatTextBoxIsEnabled { get { return inputChatTextBoxIsEnabled; } set { inputChatTextBoxIsEnabled = value; RaisePropertyChanged("InputChatTextBoxIsEnabled"); } }
        /// <summary>
        /// 输入表情启用状态
        /// </summary>
        public bool InputEmojiIsEnabled { get { return inputEmojiIsEnabled; } set { inputEmojiIsEnabled = value; RaisePropertyChanged("InputEmojiIsEnabled"); } }

        /// <summary>
        /// 麦克风设备集合
        /// </summary>
        public ObservableCollection<string> AudioMicrophonesCollection
        {
            get
            {
                return audioMicrophonesCollection;
            }
            set
            {
                if (audioMicrophonesCollection != value)
                {
                    audioMicrophonesCollection = value;
                    _isMicrophoneItemsSourceChanging = true;
                    // Same pattern as the speaker list: while set, AudioMicrophoneChanged switches
                    // the device but does not record the microphone as the user's pick.
                    RaisePropertyChanged("AudioMicrophonesCollection");
                    _isMicrophoneItemsSourceChanging = false;
                }
            }
        }
        /// <summary>
        /// 麦克风设备选中索引
        /// </summary>
        public int AudioMicrophoneIndex
        {
            get { return audioMicrophoneIndex; }
            set
            {
                if (audioMicrophoneIndex != value)
                {
                    audioMicrophoneIndex = value;
                    _micisChangingIndex = true;
                    // While set, the last argument to VideoViewModelService.AudioMicrophoneChanged
                    // is false, marking the change as made by code.
                    RaisePropertyChanged("AudioMicrophoneIndex");
                    _micisChangingIndex = false;
                }
            }
        }

        public string DefaultMicrphone { get { return defaultMicrophone; } set { defaultMicrophone = value; } }
        /// <summary>
        /// 接收音频状态
        /// </summary>
        public bool IsStopReciveAudio { get { return isStopReciveAudio; } set { isStopReciveAudio = value; RaisePropertyChanged("IsStopReciveAudio"); } }
        /// <summary>
        /// 呼叫对象名称
        /// </summary>
        public string CallObjectName { get { return callObjectName; } set { callObjectName = value; RaisePropertyChanged("CallObjectName"); } }
        /// <summary>
        /// 除主持人之外的其它参与会议的人
        /// </summary>
        public string ConferenceOtherNames { get { return conferenceOtherNames; } set { conferenceOtherNames = value; RaisePropertyChanged("ConferenceOtherNames"); } }
        /// <summary>
        /// 对方软件名称
        /// </summary>
        public string SoftwareName { get { return softwareName; } set { softwareName = value; RaisePropertyChanged("SoftwareName"); } }
        /// <summary>
        /// 聊天淡出提示文本
        /// </summary>
        public string ChatFadeTipText { get { return chatFadeTipText; } set { chatFadeTipText = value; RaisePropertyChanged("ChatFadeTipText"); } }
        /// <summary>
        /// 输入聊天文本框提示文本
        /// </summary>
        public string InputChatTextNormal { get { return inputChatTextNormal; } set { inputChatTextNormal = value; RaisePropertyChanged("InputChatTextNormal"); } }
        /// <summary>
        /// 房间ID
        /// </summary>
        public string RoomId { get { return roomId; } set { roomId = value; RaisePropertyChanged("RoomId"); } }
        /// <summary>
        /// 共享中文本提示
        /// </summary>
        public string SharingText
        {
            get { return sharingText; }
            set { sharingText = value; RaisePropertyChanged("SharingText"); }
        }
        /// <summary>
        /// 会场聊天权限级别
        /// </summary>
        public int ChatPermissionLevel
        {
            get { return chatPermissionLevel; }
            set { chatPermissionLevel = value; RaisePropertyChanged("ChatPermissionLevel"); }
        }
        /// <summary>
        /// 会场窗口显示模式，1卡片，2全屏，3默认
        /// </summary>
        public int ConferenceWinMode
        {
            get { return conferenceWinMode; }
            set { conferenceWinMode = value; RaisePropertyChanged("ConferenceWinMode"); }
        }

        /// <summary>
        /// 会议he呼叫房间名称
        /// </summary>
        public string RoomName { get { return roomName; } set { roomName = value; RaisePropertyChanged("RoomName"); } }
        /// <summary>
        /// 会议持续时间
        /// </summary>
        public string MeetingTime
        {
            get { return meetingTime; }
            set
            {
                if (meetingTime != value)
                {
                    meetingTime = value;
                    RaisePropertyChanged("MeetingTime");
                    // Published only when the text actually changes, with a null sender, so
                    // subscribers get each new duration once instead of on every assignment.
                    EventAggregator<MeetingTimeEventArg>.Instance.Publish(null, new MeetingTimeEventArg { Time = meetingTime });
                }

            }
        }
        /// <summary>
        /// 工具栏显示状态
        /// </summary>
        public Visibility ToolBarVisibility
        {
            get { return toolBarVisibility; }
            set
            {
                // Returning early on an unchanged value lets the auto-hide timer from
                // InitializedAttribute set Collapsed repeatedly without raising change
                // notifications each time.
                if (toolBarVisibility == value) return;
                toolBarVisibility = value;
                RaisePropertyChanged("ToolBarVisibility");
            }
        }
        /// <summary>
        /// 网络状态视图提示状态
        /// </summary>
        public Visibility NoNetvisibility { get { return noNetvisibility; } set { noNetvisibility = value; RaisePropertyChanged("NoNetvisibility"); } }
        /// <summary>
        /// 会议视图会议状态显示状态
        /// </summary>
        public Visibility MeetingStateVisibility
        {
            get
            {
                return meetingStateVisibility;
            }
            set
            {
                meetingStateVisibility = value;
                RaisePropertyChanged("MeetingStateVisibility");
            }
        }
        /// <summary>
        /// 会议状态提示文本
        /// </summary>
        public string MeetingStateTipText { get { return meetingStateTipText; } set { meetingStateTipText = value; RaisePropertyChanged("MeetingStateTipText"); } }
        /// <summary>
        /// 会议视图模式视图显示状态，绑定的会议监听
        /// </summary>
        public Visibility MainModelVisibility
        {
            get { return mainModelVisibility; }
            set
            {
                mainModelVisibility = value;
                RaisePropertyChanged("MainModelVisibility");
            }
        }
        /// <summary>
        /// 会议视图折叠对话视图状态
        /// </summary>
        public Visibility CollapsedChatVisibility
        {
            get { return collapsedChatVisibility; }
            set { collapsedChatVisibility = value; RaisePropertyChanged("CollapsedChatVisibility"); }
        }
        /// <summary>
        /// 会议视图普通对话视图状态
        /// </summary>
        public Visibility NormoalChatVisibility
        {
            get { return normoalChatVisibility; }
            set { normoalChatVisibility = value; RaisePropertyChanged("NormoalChatVisibility"); }
        }
        /// <summary>
        /// 会议视图输入对话状态
        /// </summary>
        public Visibility InputChatVisibility
        {
            get { return inputChatVisibility; }
            set { inputChatVisibility = value; RaisePropertyChanged("InputChatVisibility"); }
        }
        /// <summary>
        /// 输入文本
        /// </summary>
        public string InputChatText { get { return inputText; } set { inputText = value; RaisePropertyChanged("InputChatText"); } }
        /// <summary>
        /// 输入表情索引
        /// </summary>
        public int InputEmojiIndex { get { return inputEmojiIndex; } set { inputEmojiIndex = value; RaisePropertyChanged("InputEmojiIndex"); } }
        /// <summary>
        /// 未读聊天消息数
        /// </summary>
        public string UnreadChatCount { get { return unreadChatCount; } set { unreadChatCount = value; RaisePropertyChanged("UnreadChatCount"); } }

        /// <summary>
        /// 视频加载时显示的内容呢
        /// </summary>
        public Visibility VideoVisibility
        {
            get { return videoVisibility; }
            set { videoVisibility = value; RaisePropertyChanged("VideoVisibility"); }
        }
        public Visibility WhiteBoardVisibility
        {
            get { return whiteBoardVisibility; }
            set { whiteBoardVisibility = value; RaisePropertyChanged("WhiteBoardVisibility"); }
        }
        /// <summary>
        /// 联席主持人展示时间文本
        /// </summary>
        public string CoHostTimeSpan { get { return coHostTimeSpan; } set { coHostTimeSpan = value; RaisePropertyChanged("CoHostTimeSpan"); } }
        /// <summary>
        /// 联席主持人控制栏显示
        /// </summary>
        public Visibility CoHostVisibility { get { return coHostVisibility; } set { coHostVisibility = value; RaisePropertyChanged("CoHostVisibility"); } }
        /// <summary>
        /// 联席主持人到期控制栏显示
        /// </summary>
        public Visibility ExpiredCoHostVisibility { get { return expiredCoHostVisibility; } set { expiredCoHostVisibility = value; RaisePropertyChanged("ExpiredCoHostVisibility"); } }
        /// <summary>
        /// 点击次数
        /// </summary>
        public int ClickCount { get { return clickCount; } set { if (clickCount != value) { clickCount = value; RaisePropertyChanged("ClickCount"); } } }

        #region 录制
        /// <summary>
        /// 录制状态(录制、暂停、结束)
        /// </summary>
        public RecordingStateEnum RecordingState { get { return recordingState; } set { if (recordingState != value) { recordingState = value; RaisePropertyChanged("RecordingState"); } } }
        /// <summary>
        /// 录制方式
        /// </summary>
        public int RecordingType { get { return recordingType; } set { if (recordingType != value) { recordingType = value; RaisePropertyChanged("RecordingType"); } } }
        /// <summary>
        /// 录制工具栏显示状态
        /// </summary>
        public Visibility RecordingToolbarVisibility { get { return recordingToolbarVisibility; } set { if (recordingToolbarVisibility != value) { recordingToolbarVisibility = value; RaisePropertyChanged("RecordingToolbarVisibility"); } } }
        #endregion

        public bool HideSmallIsChecked { get { return hideSmallIsChecked; } set { if (hideSmallIsChecked != value) { hideSmallIsChecked = value; RaisePropertyChanged("HideSmallIsChecked"); } } }

        /// <summary>
        /// 白板工具栏按钮可见性
        /// </summary>
        public Visibility AdaptiveBtnVisibility { get { return adaptiveBtnVisibility; } set { if (adaptiveBtnVisibility != value) { adaptiveBtnVisibility = value; RaisePropertyChanged("AdaptiveBtnVisibility"); } } }

        public MeetingOperation CurrentOperation
        {
            get { return currentOperation; }
            set
            {
                if (currentOperation != value)
                {
                    currentOperation = value;
                    RaisePropertyChanged("CurrentOperation");
                }
            }
        }

        public UIElement HostElement { get { return hostElement; } set { hostElement = value; RaisePropertyChanged("HostElement"); } }

        /// <summary>
        /// 评论区可见性
        /// </summary>
        public Visibility CommentsVisibility { get { return commentsVisibility; } set { if (commentsVisibility != value) { commentsVisibility = value; RaisePropertyChanged("CommentsVisibility"); } } }
        /// <summary>
        /// 评论开关状态
        /// </summary>
        public bool CommentsIsChecked { get => commentsIsChecked; set { if (commentsIsChecked != value) { commentsIsChecked = value; RaisePropertyChanged("CommentsIsChecked"); } } }
        /// <summary>
        /// 评论使能状态
        /// </summary>
        public bool CommentsIsEnable { get => commentsIsEnable; set { if (commentsIsEnable != value) { commentsIsEnable = value; RaisePropertyChanged("CommentsIsEnable"); } } }

        public double CaptionHeight { get { return captionHeight; } set { if (captionHeight != value) { captionHeight = value; RaisePropertyChanged("CaptionHeight"); } } }

        public ObservableCollection<TipItem> MeetingStateTips
        {
            get => _meetingStateTips;
            set
            {
                if (_meetingStateTips != value)
                {
                    _meetingStateTips = value;
                    RaisePropertyChanged("MeetingStateTips");
                }
            }
        }

        public bool IsOnlyShare { get { return isOnlyShare; } set { if (isOnlyShare != value) { isOnlyShare = value; RaisePropertyChanged("IsOnlyShare"); } } }

        public bool IsPreviousMode { get { return isPreviousMode; } set { if (isPreviousMode != value) { isPreviousMode = value; RaisePropertyChanged("IsPreviousMode"); } } }

        public string ThisConfMySelfNickName { get; set; }

        /// <summary>
        /// InitializedCommand assigns the handlers for these commands; the view binds to the
        /// properties, so they must be set before bindings read them.
        /// </summary>
        public ICommand InputEmojiEnterKeyCommand { get; set; }
        public ICommand InputTextEnterKeyCommand { get; set; }
        public ICommand ChatToNormalCommand { get; set; }
        public ICommand ChatToInputCommand { get; set; }
        public ICommand NoChatClickCommand { get; set; }
        public ICommand ChatToCollapsedCommand { get; set; }
        public ICommand ChatViewCommand { get; set; }
        public ICommand TogScaleCommand { get; set; }
        public ICommand AdaptiveListChangedCommand { get; set; }
        public ICommand MouseMoveCommand { get; set; }
        public ICommand CopyLinkCommand { get; set; }
        public ICommand NetStateClickCommand { get; set; }
        public ICommand InteractModelClickCommand { get; set; }
        public ICommand MeetingModelClickCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand WinClosedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand ClosingCommand { get; set; }
        public ICommand MouseLeaveCommand { get; set; }
        public ICommand MouseEnterCommand { get; set; }
        public ICommand StateChangedCommand { get; set; }
        public ICommand WinMouseLeftButtonDownCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand DoubleClickTitleCommand { get; set; }
        public ICommand VideoDeviceEnableChangedCommand { get; set; }
        public ICommand VideoDeviceChangedCommand { get; set; }
        public ICommand AudioSpeakerEnableChangedCommand { get; set; }
        public ICommand AudioSpeakerChangedCommand { get; set; }
        public ICommand ListBoxClickCommand { get; set; }
        public ICommand AudioMicrophoneEnableChangedCommand { get; set; }
        public ICommand AudioMicrophoneChangedCommand { get; set; }
        public ICommand StopReceivingAudioCommand { get; set; }
        public ICommand AudioOptionsMouseDownCommand { get; set; }
        public ICommand InviteCommand { get; set; }
        public ICommand ConferenceManageCommand { get; set; }
        public ICommand ConferenceChangeWinModeCommand { get; set; }
        public ICommand FullScreenCommand { get; set; }
        public ICommand QuitFullScreenCommand { get; set; }
        public ICommand MiniSizeCommand { get; set; }
        public ICommand MaxSizeCommand { get; set; }
        public ICommand ToNormalSizeCommand { get; set; }
        public ICommand InputToNormalCommand { get; set; }
        public ICommand P2PHideSmallWinCommand { get; set; }

        public ICommand ShareScreenClickCommand { get; set; }
        public ICommand ShareScreenCommand { get; set; }
        public ICommand CONFHideWinBtnClickCommand { get; set; }
        public ICommand CONFHideShowBtnClickCommand { get; set; }
        public ICommand PageUpCommand { get; set; }
        public ICommand PageDownCommand { get; set; }
        public ICommand OpenMicCommand { get; set; }
        public ICommand OpenCamCommand { get; set; }
        public ICommand CancelOpenMicCommand { get; set; }
        public ICommand CancelOpenCamCommand { get; set; }
        public ICommand EscCommand { get; set; }
        public ICommand DoubleClickCommand { get; set; }
        public ICommand SizeChangedCommand { get; set; }
        public ICommand MaxPreviewMouseWheelCommand { get; set; }
        public ICommand MaxPreviewMouseDownCommand { get; set; }
        public ICommand MaxPreviewMouseMoveCommand { get; set; }
        public ICommand MaxPreviewMouseUpCommand { get; set; }
        public ICommand AdaptiveSizeChangedCommand { get; set; }
        public ICommand ZoomableCanvasLoadedCommand { get; set; }
        public ICommand ShareScreenMouseLeftButtonDownCommand { get; set; }
        public ICommand CloseCoHostCommand { get; set; }
        public ICommand CloseExpiredCoHostCommand { get; set; }
        public ICommand OpenEncoderSetWindowCommand { get; set; }
        public ICommand StartRecordingCommand { get; set; }
        public ICommand PausedRecordingCommand { get; set; }
        public ICommand ResumeRecordingCommand { get; set; }
        public ICommand EndRecordingCommand { get; set; }
        public ICommand FakeCommand { get; set; }
        public ICommand CommentsCommand { get; set; }
        public ICommand SetMaxWinCommand { get; set; }
        public ICommand CustomDoubleClickCommand { get; set; }
        public ICommand CloseOpenVideoCommand { get; set; }
        public ICommand CloseOpenAudioMicCommand { get; set; }
        public ICommand ComeOutCommand { get; set; }
        public ICommand SetAdminCommand { get; set; }

        /// <summary>
        /// 共享文本
        /// </summary>
        public string ShareBtnConent
        {
            get { return shareBtnContent; }
            set { shareBtnContent = value; RaisePropertyChanged("ShareBtnConent"); }
        }

        public string IsOpenVideoDeviceContent
        {
            get { return isOpenVideoDeviceContent; }
            set { isOpenVideoDeviceContent = value; RaisePropertyChanged("IsOpenVideoDeviceContent"); }
        }

        /// <summary>
        /// 最大窗口号名称
        /// </summary>
        public string MaxWinNum { get; set; }
        /// <summary>
        /// 全屏触发快捷优化定时器
        /// </summary>
        public System.Threading.Timer QTimer { get; set; }
        /// <summary>
        /// 共享视图关闭定时器
        /// </summary>
        public DispatcherTimer ClearMemorTimer { get; set; }
        /// <summary>
        /// 气泡消息定时器
        /// </summary>
        public DispatcherTimer MsgTimer { get; set; }
        /// <summary>
        /// 快速全屏点击图标的显示状态，控制快捷的退出全屏窗口是否显示
        /// </summary>
        public bool QuickFullScreenPopOpen { get { return quickFullScreenPopOpen; } set { quickFullScreenPopOpen = value; RaisePropertyChanged("QuickFullScreenPopOpen"); } }
        /// <summary>
        /// 共享鼠标事件状态（第一次关闭共享回来使用）
        /// </summary>
        public bool ShareScreenChecked { get { return shareScreenChecked; } set { shareScreenChecked = value; RaisePropertyChanged("ShareScreenChecked"); } }
        /// <summary>
        /// 视频、人员列表启用状态
        /// </summary>
        public bool VideoListBoxIsEnabled { get { return videoListBoxIsEnabled; } set { videoListBoxIsEnabled = value; RaisePropertyChanged("VideoListBoxIsEnabled"); } }
        /// <summary>
        /// 无聊天文本提示可见性
        /// </summary>
        public Visibility NoChatTipVisibility { get { return noChatTipVisibility; } set { noChatTipVisibility = value; RaisePropertyChanged("NoChatTipVisibility"); } }
        /// <summary>
        /// 全屏按钮可见性
        /// </summary>
        public Visibility FullScreenVisibility { get { return fullScreenVisibility; } set { fullScreenVisibility = value; RaisePropertyChanged("FullScreenVisibility"); } }
        /// <summary>
        /// 退出全屏按钮可见性
        /// </summary>
        public Visibility QuitFullScreenVisibility { get { return quitFullScreenVisibility; } set { quitFullScreenVisibility = value; RaisePropertyChanged("QuitFullScreenVisibility"); } }
        /// <summary>
        /// 最大化窗口按钮可见性
        /// </summary>
        public Visibility MaxSizeVisibility { get { return maxSizeVisibility; } set { maxSizeVisibility = value; RaisePropertyChanged("MaxSizeVisibility"); } }
        /// <summary>
        /// 还原窗口尺寸按钮可见性
        /// </summary>
        public Visibility ToNormalSizeVisibility { get { return toNormalSizeVisibility; } set { toNormalSizeVisibility = value; RaisePropertyChanged("ToNormalSizeVisibility"); } }
        /// <summary>
        /// 最小化窗口按钮可见性
        /// </summary>
        public Visibility MiniSizeVisibility { get { return miniSizeVisibility; } set { miniSizeVisibility = value; RaisePropertyChanged("MiniSizeVisibility"); } }
        /// <summary>
        /// 最大窗口可见性
        /// </summary>
        public Visibility MaxSizeGridVisibility { get { return maxSizeGridVisibility; } set { maxSizeGridVisibility = value; RaisePropertyChanged("MaxSizeGridVisibility"); } }
        /// <summary>
        /// 关闭按钮可见性
        /// </summary>
        public Visibility CloseBtnVisibility { get { return closeBtnVisibility; } set { closeBtnVisibility = value; RaisePropertyChanged("CloseBtnVisibility"); } }
        /// <summary>
        /// 视频窗口关闭扬声器图标可见性
        /// </summary>
        public Visibility VideoFrameCloseSpeakerVisibility { get { return videoFrameCloseSpeakerVisibility; } set { videoFrameCloseSpeakerVisibility = value; RaisePropertyChanged("VideoFrameCloseSpeakerVisibility"); } }
        /// <summary>
        /// 视频窗口关闭麦克风图标可见性
        /// </summary>
        public Visibility VideoFrameCloseMicVisibility { get { return videoFrameCloseMicVisibility; } set { videoFrameCloseMicVisibility = value; RaisePropertyChanged("VideoFrameCloseMicVisibility"); } }
        /// <summary>
        /// 视频窗口关闭摄像头图标可见性
        /// </summary>
        public Visibility VideoFrameCloseCameraVisibility { get { return videoFrameCloseCameraVisibility; } set { videoFrameCloseCameraVisibility = value; RaisePropertyChanged("VideoFrameCloseCameraVisibility"); } }
        /// <summary>
        /// 共享按钮可见性
        /// </summary>
        public Visibility ShareVisilility { get { return shareVisibility; } set { shareVisibility = value; RaisePropertyChanged("ShareVisilility"); } }
        /// <summary>
        /// 会议视图列表可见性
        /// </summary>
        public Visibility ConferenceGridVisibility
        {
            get
            {
                return conferenceGridVisibility;
            }
            set
            {
                conferenceGridVisibility = value;
                RaisePropertyChanged("ConferenceGridVisibility");
            }
        }
        /// <summary>
        /// 个人视频列表可见性
        /// </summary>
        public Visibility CustomGridVisibility { get { return customGridVisibility; } set { customGridVisibility = value; RaisePropertyChanged("CustomGridVisibility"); } }
        /// <summary>
        /// 邀请按钮启用状态
        /// </summary>
        public bool InviteIsEnabled { get { return inviteIsEnabled; } set { inviteIsEnabled = value; RaisePropertyChanged("InviteIsEnabled"); } }
        /// <summary>
        /// 共享按钮启用状态
        /// </summary>
        public bool ShareIsEnable { get { return shareIsEnable; } set { shareIsEnable = value; RaisePropertyChanged("ShareIsEnable"); } }
        /// <summary>
        /// 窗口是否最大化
        /// </summary>
        public bool IsMaxScreen { get { return isMaxScreen; } set { isMaxScreen = value; RaisePropertyChanged("IsMaxScreen"); } }
        /// <summary>
        /// 是否可以共享（防双击）
        /// </summary>
        public bool Canshare { get => canshare; set => canshare = value; }
        /// <summary>
        /// 扬声器列表启用状态
        /// </summary>
        public bool SpeakerListEnabled { get { return speakerListEnabled; } set { speakerListEnabled = value; RaisePropertyChanged("SpeakerListEnabled"); } }
        /// <summary>
        /// 麦克风列表启用状态
        /// </summary>
        public bool MicarophoneListEnabled { get { return micarophoneListEnabled; } set { micarophoneListEnabled = value; RaisePropertyChanged("MicarophoneListEnabled"); } }
        /// <summary>
        /// 菜单选中状态
        /// </summary>
        public bool VideosIsChecked { get { return videosIsChecked; } set { videosIsChecked = value; RaisePropertyChanged("VideosIsChecked"); } }
        /// <summary>
        /// 菜单选中状态1
        /// </summary>
        public bool VideosIsChecked1 { get { return videosIsChecked1; } set { videosIsChecked1 = value; RaisePropertyChanged("VideosIsChecked1"); } }
        /// <summary>
        /// 麦克风、扬声器菜单选中状态
        /// </summary>
        public bool MicAndSpeakersIsChecked { get { return micAndSpeakersIsChecked; } set { micAndSpeakersIsChecked = value; RaisePropertyChanged("MicAndSpeakersIsChecked"); } }
        /// <summary>
        /// 麦克风、扬声器菜单选中状态1
        /// </summary>
        public bool MicAndSpeakersIsChecked1 { get { return micAndSpeakersIsChecked1; } set { micAndSpeakersIsChecked1 = value; RaisePropertyChanged("MicAndSpeakersIsChecked1"); } }
        /// <summary>
        /// 对方P2P呼叫头像
        /// </summary>
        public ImageSource P2pOtherIcon { get { return p2pOtherIcon; } set { p2pOtherIcon = value; RaisePropertyChanged("P2pOtherIcon"); } }

        /// <summary>
        /// 会议显示窗口按钮可见性
        /// </summary>
        public Visibility CONFShowWinBtnVisible { get { return cONFShowWinBtnVisible; } set { cONFShowWinBtnVisible = value; RaisePropertyChanged("CONFShowWinBtnVisible"); } }
        /// <summary>
        /// 会议隐藏窗口按钮可见性
        /// </summary>
        public Visibility CONFHideWinBtnVisible { get { return cONFHideWinBtnVisible; } set { cONFHideWinBtnVisible = value; RaisePropertyChanged("CONFHideWinBtnVisible"); } }
        /// <summary>
        /// 主持人专属权限
        /// </summary>
        public bool IsHaveHostAccess { get { return isHaveHostAccess; } set { isHaveHostAccess = value; RaisePropertyChanged("IsHaveHostAccess"); } }
        /// <summary>
        /// 会议参与者权限
        /// </summary>
        public bool IsAccess { get { return isAccess; } set { isAccess = value; RaisePropertyChanged("IsAccess"); } }
        /// <summary>
        /// 是否隐藏了窗口
        /// </summary>
        public bool CONFIsHideWin { get { return confIsHideWin; } set { confIsHideWin = value; RaisePropertyChanged("CONFIsHideWin"); } }

        public Uri AudioPath { get { return audioPath; } set { audioPath = value; RaisePropertyChanged("AudioPath"); } }
        /// <summary>
        /// 房间密码
        /// </summary>
        public string RoomPwd { get { return roomPwd; } set { roomPwd = value; RaisePropertyChanged("RoomPwd"); } }
        /// <summary>
        /// 房间密码可见性
        /// </summary>
        public Visibility RoomPwdVisibility { get { return roomPwdVisibility; } set { roomPwdVisibility = value; RaisePropertyChanged("RoomPwdVisibility"); } }
        /// <summary>
        /// 摄像头设备是否禁用
        /// </summary>
        public bool CameraEnable
        {
            get { return cameraEnable; }
            set
            {
                if (cameraEnable == value) return;
                cameraEnable = value;
                RaisePropertyChanged("CameraEnable");
            }
        }
        /// <summary>
        /// 扬声器设备是否禁用
        /// </summary>
        public bool SpeakerEnable
        {
            get { return speakerEnable; }
            set
            {
                if (speakerEnable == value) return;
                speakerEnable = value;
                RaisePropertyChanged("SpeakerEnable");
            }
        }
        /// <summary>
        /// 麦克风设备是否禁用
        /// </summary>
        public bool MicroPhoneEnable
        {
            get { return microPhoneEnable; }
            set
            {
                if (microPhoneEnable == value) return;
                microPhoneEnable = value;
                RaisePropertyChanged("MicroPhoneEnable");
            }
        }

        public ObservableCollection<MemberState> MemberStates { get { return memberStates; } set { memberStates = value; RaisePropertyChanged("MemberStates"); } }
        public Visibility CopysucVisibility { get { return copysucVisibility; } set { copysucVisibility = value; RaisePropertyChanged("CopysucVisibility"); } }
        /// <summary>
        /// Set once in InitializedAttribute from the NullVideoFrame application resource.
        /// </summary>
        public ImageSource NullVideoFrameImage { get; set; }
        public Visibility ChgNickNameSucVisibility { get { return chgNickNameSucVisibility; } set { chgNickNameSucVisibility = value; RaisePropertyChanged("ChgNickNameSucVisibility"); } }

        /// <summary>
        /// Copies camera or microphone state onto the members whose Number matches, with no re-sort
        /// or relayout. Numbers not found in MemberShowInfo are skipped, and "speaker" and
        /// "shareState" change nothing here, unlike UpdateMemberDeviceStates, which also stores
        /// speaker state and rebuilds the grid.
        /// </summary>
        public void UpdateMemberListDeviceStates(string stateType, List<ConfMemberInfo> numbers, bool state)
        {
            foreach (var item in numbers)
            {
                var member = MemberShowInfo.FirstOrDefault(x => x.Number == item.Number);
                if (member == null)
                    continue;
                switch (stateType)
                {
                    case "cam":
                        member.IsCloseVideo = state;
                        break;
                    case "mic":
                        member.IsCloseMic = state;
                        break;
                    case "speaker":
                        break;
                    case "shareState":
                        break;
                }
            }
        }

        /// <summary>
        /// 大家风采排序
        /// </summary>
        /// <param name="flag"></param>
        public void OrderMemberList(int flag = 0)
        {
            // The sort runs on the UI dispatcher because it moves items of a bound collection;
            // flag 0 sorts, and any other flag only recounts the members.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (flag == 0)
                {
                    // Order, first difference wins: self first; then IdType in descending ordinal
                    // order; sharing (IsScreen) before not sharing; camera on before off;
                    // microphone on before off; IsScreenOnly before not. Example: with equal
                    // IdType, [A camera off, Self, B camera on] becomes [Self, B, A].
                    SortInPlace<MemberInfoModel>(MemberShowInfo, (a, b) =>
                    {
                        // Comparing b with a puts true before false for the self, screen and
                        // screen-only flags; the camera and microphone checks compare a with b
                        // instead, which puts false, a device that is on, first.
                        int comparison = b.IsSelf.CompareTo(a.IsSelf);
                        if (comparison != 0)
                            return comparison;
                        // Ordinal comparison uses raw character codes, so culture and casing rules
                        // do not change the order; with b compared first, higher codes come first
                        // and a null IdType sorts last.
                        comparison = String.Compare(b.IdType, a.IdType, StringComparison.Ordinal);
                        if (comparison != 0)
                            return comparison;
                        comparison = b.IsScreen.CompareTo(a.IsScreen);
                        if (comparison != 0)
                            return comparison;
                        comparison = a.IsCloseVideo.CompareTo(b.IsCloseVideo);
                        if (comparison != 0)
                            return comparison;
                        comparison = a.IsCloseMic.CompareTo(b.IsCloseMic);
                        if (comparison != 0)
                            return comparison;
                        return b.IsScreenOnly.CompareTo(a.IsScreenOnly);
                    });
                }

                // Members whose Number starts with "109" are left out of the count. Example:
                // Numbers "8001", "8002" and "109x" give a ConfMemberCount of 2.
                ConfMemberCount = MemberShowInfo.Where(x => !x.Number.StartsWith("109")).Count();
            });

            // Invoke above is synchronous, so the member and tool views are refreshed only after
            // the reorder and count have finished.
            if (WindowOprHelper.IsExist("ConferenceManageView") || WindowOprHelper.IsExist("ConferenceToolView"))
            {
                ConferenceManageViewModelService.SearchPersonChanged();
            }
            if (WindowOprHelper.IsExist("ConferenceChatView") || WindowOprHelper.IsExist("ConferenceToolView"))
            {
                // With host access, chat is reopened for everyone and the chat view model's
                // silence flags and permission text are reset; without it, the chat view model is
                // told that host access was lost.
                if (RoomInfo.IsHostAccess == true)
                {
                    //添加主持人权限下开启全员聊天
                    InputEmojiIsEnabled = true;//表情符号处理
                    InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_SaySomething");
                    ViewModelLocator.GetInstance().ConferenceChatVM.IsShowSearchBox = true;
                    ViewModelLocator.GetInstance().ConferenceChatVM.IsAllMembersSilent = false;
                    ViewModelLocator.GetInstance().ConferenceChatVM.ChatPermissionText = string.Empty;
                    ViewModelLocator.GetInstance().ConferenceChatVM.ChatPermissionToFree();
                }
                else
                    ViewModelLocator.GetInstance().ConferenceChatVM.LostHostAccess();
            }
        }

        /// <summary>
        /// Reorders the existing collection through Move calls instead of building a new one, so
        /// the same item instances stay in it. OrderBy is stable, so members that compare equal
        /// keep their present relative order.
        /// </summary>
        public void SortInPlace<T>(SynchronizedObservableCollection<T> collection, Comparison<T> comparison)
        {
            // 获取排序后的顺序列表
            var sortedList = collection.OrderBy(x => x, Comparer<T>.Create(comparison)).ToList();

            // 重新调整 ObservableCollection 中的项的顺序
            for (int i = 0; i < sortedList.Count; i++)
            {
                var item = sortedList[i];
                // With distinct items, once slots 0 to i-1 hold their sorted items, the item for
                // slot i can only be at index i or later, so each Move pulls it forward. Example:
                // [A, Self, B] sorted as [Self, B, A]: slot 0 moves Self from 1 to 0 giving [Self,
                // A, B]; slot 1 moves B from 2 to 1 giving [Self, B, A]; slot 2 already holds A.
                var currentIndex = collection.IndexOf(item);
                if (currentIndex != i)
                {
                    // 如果项的位置不正确，就移动该项到正确的位置
                    collection.Move(currentIndex, i);
                }
            }
        }

        /// <summary>
        /// 可否继续点击打开窗口（解决连点五次弹出内存页面）
        /// </summary>
        private bool CanOpenWindow(object obj) { ClickCount++; return ClickCount >= 5; }

        /// <summary>
        /// 打开编码器设置页面
        /// </summary>
        /// <param name="obj"></param>
        private void OpenWindow(object obj)
        {
            // Reached only after CanOpenWindow has returned true, which happens once its counter
            // reaches five; each can-execute query adds one, and ClickTimer_Tick sets the counter
            // back to zero.
            ConferenceEncoderSetViewModel viewModel = ViewModelLocator.GetInstance().ConferenceEncoderSetViewVM;
            WindowOprHelper.CreateOrShowWindowWithDataContext("ConferenceEncoderSetView", viewModel);
        }

        //开始录制
        private void StartRecording(object obj)
        {
            // A parameter that does not parse leaves rType at 0, the meeting-recording type below.
            // Only type 0 talks to RecordingService; any other type only changes the local
            // recording state and shows the toolbar.
            int.TryParse(obj.ToString(), out int rType);

            RecordingType = rType;
            RecordingState = RecordingStateEnum.Recording;
            RecordingToolbarVisibility = Visibility.Visible;

            #region 会议录制
            if (RecordingType == 0)
            {
                // SizeChart records as "speaker" and every other layout as "gallery";
                // UpdataCurrentMode uses the same mapping when it refreshes a running recording.
                string recordStyle = Mode == VideoStyleEnum.SizeChart ? "speaker" : "gallery";
                //录制的对象，布局模式
                var divideInfoArray = RoomMemberInfoChangedHelper.GetRecordingInfoArray(this);
                CallService.RecordingService.RecordTheOperation(RecordStyleEnum.StartRecord, recordStyle, divideInfoArray);
            }
            #endregion
        }

        //暂停录制
        private void PauseRecording(object obj)
        {
            // Pause, resume and stop send neither a layout nor member data; only the start and
            // update calls carry those.
            RecordingState = RecordingStateEnum.Paused;

            if (RecordingType == 0)
            {
                CallService.RecordingService.RecordTheOperation(RecordStyleEnum.SuspendRecord, "", null);
            }
        }

        //继续录制
        private void ResumeRecording(object obj)
        {
            RecordingState = RecordingStateEnum.Recording;

            if (RecordingType == 0)
            {
                CallService.RecordingService.RecordTheOperation(RecordStyleEnum.RecoveryRecord, "", null);
            }
        }

        //结束录制
        private void EndRecording(object obj)
        {
            // Stopping hides the recording toolbar again, which pausing does not do.
            RecordingState = RecordingStateEnum.NotRecording;
            RecordingToolbarVisibility = Visibility.Collapsed;

            if (RecordingType == 0)
            {
                CallService.RecordingService.RecordTheOperation(RecordStyleEnum.StopRecord, "", null);
            }
        }

        private void OnMicrophoneMuted(object arg1, MicrophoneMuted arg2)
        {
            // Runs off the UI thread. Index 0 of MemberShowInfo is taken as the local user, the
            // slot OrderMemberList's self-first sort puts them in, and the check means repeated
            // mute events disable the device only once.
            Task.Run(() =>
            {
                if (!MemberShowInfo[0].IsCloseMic)
                {
                    MemberShowInfo[0].IsCloseMic = true;
                    CallService.DeviceService.SetMicrophoneEnable(false);
                }
            });
        }

        private void PeerConnectionInfoHandle(object arg1, PeerConnectionInfoArg arg)
        {
            //自己网络波动重连判断
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only an active connection on the user's own number ends the reconnect state, and
                // only while IsStopReconnect is set; connections of other peers are ignored.
                if (arg.ConnectionInfo != null)
                {
                    var connectionInfo = arg.ConnectionInfo;
                    if (connectionInfo.IsActive)
                    {
                        if (connectionInfo.PeerNumber == UserInfoDPLService.GetCurrentInfoModel().Number)
                        {
                            if (IsStopReconnect)
                            {
                                IsStopReconnect = false;
                                MicroPhoneEnable = true;
                                CameraEnable = true;
                            }
                        }
                    }
                }
            }));
        }

        public void OpenWhiteBoard(string ownerMzNumber, string sid, string nickName, string mzNumber, int roleType, bool allowOther, bool showNickName)
        {
            // The whole setup runs on the UI thread because it builds a WhiteBoardHost element and
            // sets bound properties.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var whiteBoardHost = new WhiteBoardHost();

                // ConnectIM is started and not awaited here, so its outcome and any failure are
                // not observed by this method.
                _ = whiteBoardHost.ConnectIM(ownerMzNumber, sid, nickName, mzNumber, roleType, allowOther, showNickName);
                // When the host reports a comment-area size change, the whiteboard bar window gets
                // a new view model built from the cached whiteboard flags; the lock and token test
                // stop this once WinClosed has cancelled or cleared _windowCts.
                whiteBoardHost.AddUpdateCommentSizeChanged(() =>
                {
                    lock (_ctsLock)
                    {
                        if (_windowCts == null || _windowCts.IsCancellationRequested)
                            return;

                        WhiteBoardBarViewModel vm = ViewModelLocator.GetInstance().GetWhiteBoardBarViewModel(_isDarkMode, _isOwner, _undoEnable, _redoEnable, _clearEnable, IsWhiteBoard);
                        var win = WindowOprHelper.GetWindow("WhiteBoardBarView");
                        if (win != null)
                        {
                            if (!_windowCts.IsCancellationRequested)
                            {
                                win.DataContext = vm;
                            }
                        }
                    }
                });

                // Forwards the image path as a ShowRestartBtn path-clip event, under the same lock
                // and token test, so nothing is published after the window has closed.
                whiteBoardHost.ShowRestartBtnAction += (string imagePath) =>
                {
                    lock (_ctsLock)
                    {
                        if (_windowCts == null || _windowCts.IsCancellationRequested)
                            return;

                        EventAggregator<PathClipChangedEventArg>.Instance.Publish(this, new PathClipChangedEventArg()
                        {
                            PathClipType = "ShowRestartBtn",
                            ImagePath = imagePath
                        });
                    }
                };

                HostElement = whiteBoardHost;
                CommentsVisibility = Visibility.Visible;
                // The window event hook added here is removed again in both CloseWhiteBoard and
                // WinClosed.
                VideoViewModelService.AddWinEventHook();
                _flutterSharp = new FlutterSharp.Framework.FlutterSharp(HostElement);
                // Task.Start throws on a task that is not in the Created state, so when
                // LaunchWithTools hands back a task that is already running or finished, a new
                // unstarted one from WindowHelper.CreateWhiteBoardTask is started instead.
                var task = _flutterSharp.LaunchWithTools(onStartUp: CreateToolsUnderFlutter);
                if (task.Status != TaskStatus.Created)
                {
                    task = WindowHelper.CreateWhiteBoardTask(_flutterSharp, CreateToolsUnderFlutter);
                }
                task.Start();

                // The delayed layout step holds the engine only weakly and checks that it still
                // hosts the current HostElement, so a whiteboard closed or replaced within the 300
                // ms delay is left alone. The task is filed under the current session through
                // AddTask.
                var flutterRef = new WeakReference<IFlutterSharp>(_flutterSharp);
                ViewModelLocator.GetInstance().VideoVM.AddTask(Task.Run(async () =>
                {
                    await Task.Delay(300);

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (flutterRef.TryGetTarget(out var flutter) &&
                            flutter?.Host == this.HostElement &&
                            flutter.Host is AirspaceDecorator decorator)
                        {
                            // 清除宽度和高度，让 Grid 自动拉伸填满空间
                            decorator.ClearValue(FrameworkElement.WidthProperty);
                            decorator.ClearValue(FrameworkElement.HeightProperty);
                        }
                    });
                }));
            });
        }

        /// <summary>
        /// Run by the engine once it has started: the drawing engine's calls come back as
        /// whiteboard messages.
        /// </summary>
        private void CreateToolsUnderFlutter()
        {
            WindowHelper.CreateToolsUnderFlutter(_flutterSharp);
        }

        public void CloseWhiteBoard()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // With no engine there is nothing to shut down, so a second call after the first
                // returns here.
                if (_flutterSharp == null)
                {
                    return;
                }
                VideoViewModelService.RemoveWinEventHook();
                //调用插件和flutter引擎断开连接
                FlutterPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin");
                (plugin as IxvovoPlugin)?.CallFlutter("LeaveWhiteBoard", string.Empty);
                // The plugin is told to leave before HostElement is cleared and the engine
                // disposed; setting _flutterSharp to null afterwards makes WhiteBoardHandle's Push
                // path stop forwarding messages.
                HostElement = null;
                _flutterSharp.Dispose();//退出会议端关闭白板
                _flutterSharp = null;
                CommentsVisibility = Visibility.Collapsed;
                WindowOprHelper.CloseWindow("WhiteBoardBarView");
            });
        }

        public void resetWhiteboardState()
        {
            // Clears the comments switches and the cached clear, undo and redo flags; _isDarkMode
            // and _isOwner keep their values.
            CommentsIsEnable = false;
            CommentsIsChecked = false;
            _clearEnable = false;
            _undoEnable = false;
            _redoEnable = false;
        }

        private void WhiteBoardHandle(object arg1, WhiteBoardArg arg)
        {
            // The sender is a string naming the direction: "Push" forwards arg.Type and
            // arg.Message to the whiteboard engine through the plugin, and "Receive" records state
            // the whiteboard reports back. Any other sender, including one that is not a string,
            // is ignored.
            if (arg1 is string type)
            {
                switch (type)
                {
                    case "Push":
                        // CloseCommentsBar is handled locally by unchecking the comments switch
                        // and never reaches the engine.
                        if (arg.Type == "CloseCommentsBar")
                        {
                            CommentsIsChecked = false;
                            return;
                        }
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            if (_flutterSharp == null)
                            {
                                return;
                            }
                            FlutterPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin");
                            (plugin as IxvovoPlugin)?.CallFlutter(arg.Type, arg.Message);
                        });
                        break;
                    case "Receive":
                        switch (arg.Type)
                        {
                            //会议一方点击白板Bar上的设置更换白板背景色 双方通过传递数据保持背景色状态一致
                            case "BgColorChange":
                                // Each Receive value is taken only when Message is a bool; any
                                // other payload leaves the cached flag as it was. The cached
                                // values are used the next time the whiteboard bar view model is
                                // built.
                                var isDarkMode = arg.Message;
                                if (isDarkMode is bool isDarkModeValue)
                                {
                                    _isDarkMode = isDarkModeValue;
                                }
                                break;
                            case "DealDataSuc":
                                // The only place in this class that enables the comments control;
                                // resetWhiteboardState and WinClosed disable it again.
                                CommentsIsEnable = true;
                                break;
                            case "ClearEnable":
                                if (arg.Message is bool isClearEnable)
                                {
                                    _clearEnable = isClearEnable;
                                }
                                break;
                            case "UndoEnable":
                                if (arg.Message is bool isUndoEnable)
                                {
                                    _undoEnable = isUndoEnable;
                                }
                                break;
                            case "RedoEnable":
                                if (arg.Message is bool isRedoEnable)
                                {
                                    _redoEnable = isRedoEnable;
                                }
                                break;
                            case "laserActive":
                                if (arg.Message is bool isLaserActive)
                                {
                                    LaserActive = isLaserActive;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void OpenCommentsBar(bool ischecked)
        {
            // A checked switch opens the whiteboard bar once, owned by VideoView; if the bar is
            // already open nothing is rebuilt. The tip window is opened only the first time, as
            // tracked by VideoViewModelService.IsShowWBTip.
            if (ischecked)
            {
                if (!WindowOprHelper.IsExist("WhiteBoardBarView"))
                {
                    WhiteBoardBarViewModel vm = ViewModelLocator.GetInstance().GetWhiteBoardBarViewModel(_isDarkMode, _isOwner, _undoEnable, _redoEnable, _clearEnable, IsWhiteBoard);
                    WindowOprHelper.CreateWindowWithOwner("WhiteBoardBarView", "VideoView", vm);
                    if (!VideoViewModelService.IsShowWBTip)
                    {
                        VideoViewModelService.IsShowWBTip = true;
                        WindowOprHelper.CreateWindowWithOwner("WhiteBoardTipView", "WhiteBoardBarView", null);
                    }
                }
            }
            else
            {
                if (WindowOprHelper.IsExist("WhiteBoardBarView")) WindowOprHelper.CloseWindow("WhiteBoardBarView");
            }
        }

        private void PullStreamNumberHandle(object arg1, PullStreamNumberArg arg)
        {
            // Only matters while the loading screen is shown; after it has been collapsed, later
            // stream events return at once.
            if (LoadingVisibility == Visibility.Collapsed) return;
            if (IsConference)
            {
                var memberInfo = MemberShowInfo.FirstOrDefault(x => x.Number == arg.Number);
                // In a conference only the stream of the member in the large tile counts. For a
                // number starting with "109", the member looked up instead is the one whose Number
                // is the rest after those three characters, and the loading screen is hidden only
                // if that member has IsScreen set. Example: "109abc" looks up "abc".
                if (memberInfo != null && memberInfo == MaxPreviewInfo)
                {
                    if (arg.Number.StartsWith("109"))
                    {
                        var number = arg.Number.Substring(3);
                        memberInfo = MemberShowInfo.FirstOrDefault(x => x.Number == number);
                    }
                    if (memberInfo != null && memberInfo.IsScreen)
                    {
                        LoadingVisibility = Visibility.Collapsed;
                        ShareScreenStateVisibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // In a P2P call the first pulled stream ends the loading screen.
                LoadingVisibility = Visibility.Collapsed;
                ShareScreenStateVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 退出共享事件处理
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg"></param>
        private void ExitShareEventArgHandle(object arg1, ExitShareEventArg arg)
        {
            // Fixed order: stop capturing with the current camera index, re-enable the member
            // list, start Timer so Canshare returns after three seconds, restore the window,
            // report camera state, then rebuild the layout.
            CallService.ShareScreenService.StopScreen(ViewModelLocator.GetInstance().VideoVM.VideoDeviceIndex);
            VideoListBoxIsEnabled = true;
            ShareScreenChecked = true;
            Timer.Start();
            if (Win != null)
            {
                // Index 0 is the local member; clearing its IsScreen here happens before
                // UpdataCurrentMember re-sorts and re-lays out the members below.
                MemberShowInfo[0].IsScreen = false;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Win.WindowState = WindowState.Normal;
                    Win.Activate();
                    Win.ShowInTaskbar = true;
                });
            }
            // With no camera listed the camera is turned off. A null collection gives null through
            // ?., which is not equal to 0, so that case skips this.
            if (VideoDeviceCollection?.Count() == 0)
            {
                CallService.DeviceService.SetCameraEnable(false);
            }

            // Only a P2P call reports camera state to the peer after sharing, following the local
            // member's IsCloseVideo.
            if (!IsConference)
            {
                if (MemberShowInfo[0].IsCloseVideo)
                {
                    CallService.ShareScreenService.SendCamareClose();
                }
                else
                {
                    CallService.ShareScreenService.SendCamareOpen();
                }
            }
            ShareScreenStateVisibility = Visibility.Collapsed;
            UpdataCurrentMember();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        protected override void InitializedAttribute()
        {
            MsgTimer = new DispatcherTimer();
            // The direct cast throws if the NullVideoFrame resource is missing or is not a
            // BitmapImage.
            BitmapImage NullVideoFrame = (BitmapImage)Application.Current.Resources["NullVideoFrame"];
            ImageBrush image = new ImageBrush(NullVideoFrame);
            NullVideoFrameImage = image.ImageSource;

            Timer.Interval = new TimeSpan(0, 0, 3);
            Timer.Tick += OprShare_Tick;
            // Due time and period of -1 create the timer stopped. It fires only after something
            // calls Change with a real due time, and the callback first stops it again, so each
            // Change gives one run.
            QTimer = new System.Threading.Timer((status) =>
            {
                QTimer.Change(-1, -1);
                QuickFullScreenPopOpen = false;
            }, null, -1, -1);
            // One-shot like QTimer: on a thread-pool thread it hides the toolbar and resizes the
            // tiles through ModeStretchSetSize, which does its own dispatcher calls.
            AutoSetToolBarVisibilityDt = new System.Threading.Timer((status) =>
            {
                AutoSetToolBarVisibilityDt.Change(-1, -1);
                ToolBarVisibility = Visibility.Collapsed;
                ViewModelLocator.GetInstance().VideoVM.ModeStretchSetSize();
            }, null, -1, -1);
            // Starts right away with a 1.5-second due time and period; StopTimer and StartTimer
            // pause and resume it.
            _tipTimer = new System.Threading.Timer(CheckExpiredTips, null, 1500, 1500);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        public void ClickTimer_Tick(object sender, EventArgs e)
        {
            // After the reset, CanOpenWindow needs five fresh queries again before the encoder
            // settings window can open.
            ClickCount = 0;
            RaisePropertyChanged("CanOpenWindow");
        }

        private void AutoCloseMenu_Tick(object sender, EventArgs e)
        {
            // Needs Win set and a Storyboard resource named CloseDownMenu reachable from it;
            // FindResource throws when the key is not found.
            Storyboard storyboard = (Storyboard)Win.FindResource("CloseDownMenu");
            storyboard.Begin();
        }

        private void OprShare_Tick(object sender, EventArgs e)
        {
            // One-shot: re-enables sharing and stops the timer, so it fires once per Start.
            Canshare = true;
            Timer.Stop();
        }

        public void StopTimer()
        {
            // Clearing the flag first means a callback already queued returns early even if it was
            // scheduled before Change stopped the timer.
            _isTimerActive = false;
            _tipTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void StartTimer()
        {
            // Sets the flag back before re-arming the timer, so the first callback after a restart
            // is not turned away.
            _isTimerActive = true;
            _tipTimer?.Change(1500, 1500);
        }

        private void CheckExpiredTips(object state)
        {
            if (!_isTimerActive) return;
            lock (_tipLock)
            {
                var now = DateTime.Now;
                // ToList takes a snapshot, so the removals below do not change the sequence being
                // enumerated. Example: tips expiring one and four seconds from now, checked two
                // seconds later, remove only the first.
                var expiredTips = MeetingStateTips.Where(t => t.ExpiryTime <= now).ToList();
                foreach (var tip in expiredTips)
                {
                    // Each removal is a separate synchronous dispatcher call made while _tipLock
                    // is held.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MeetingStateTips.Remove(tip);
                    });
                }
            }
        }

        private void ShareScreen(object obj)
        {
            // Reads the view model through the locator; a null result does nothing, and a share
            // attempt while Canshare is false only shows a try-again notice.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm == null)
            {
            }
            else if (!vm.Canshare)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    NoticeView noticeView = new NoticeView(ResourceHelper.LoadLanFromKey("VideoView_PleaseTryAgain"));
                    noticeView.ShowDialog();
                });
            }
            else
            {
                ViewModelLocator.GetInstance().SelectShareVm.VideoSmoothnessFristVisibility = Visibility.Visible;
                ViewModelLocator.GetInstance().SelectShareVm.ShowCollectPCSoundVisibility = Visibility.Visible;
                // RoomInfo starts non-null, so the empty sharing text is used only if RoomInfo was
                // later set to null.
                if (vm.RoomInfo != null)
                {
                    vm.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                }
                else
                {
                    vm.SharingText = "";
                }
                // SelectShareView is created with the current VideoView window as its owner.
                WindowOprHelper.CreateWindowWithOwner("SelectShareView", WindowOprHelper.GetWindow("VideoView"));
            }
        }

        protected override void InitializedCommand()
        {
            // Binds each command to a handler in this class or in VideoViewModelService; handlers
            // typed on EventCommandParameter receive the parameter the view passes with the event.
            AdaptiveListChangedCommand = new DelegateCommand<object>(AdaptiveListChanged);
            TogScaleCommand = new DelegateCommand<object>(TogScale);
            MouseMoveCommand = new DelegateCommand<object>(MouseMove);
            NetStateClickCommand = new DelegateCommand<object>(Open12358);
            EscCommand = new DelegateCommand<object>(EscDown);
            DoubleClickCommand = new DelegateCommand<object>(DoubleClick);
            LoadedCommand = new DelegateCommand<EventCommandParameter>((p) =>
            {
                // A fresh session id, token and tip timer start on each load, so a window opened
                // again after closing shares neither task lists nor a cancelled token with the
                // earlier one.
                currentSessionId = Guid.NewGuid();
                Console.WriteLine("当前sessionid：" + currentSessionId.ToString());
                lock (_ctsLock)
                {
                    _windowCts = new CancellationTokenSource();
                }
                StartTimer();
                VideoViewModelService.WinLoaded(p);
                WindowOprHelper.CreateWindowWithoutLocation("InterpretersView");
                // Each subscription here has a matching unsubscription in WinClosed; adding one
                // means removing it there too, or a reopened window would handle the event twice.
                XmppService.EventAggregator.EventAggregator<MicrophoneMuted>.Instance.Subscribe(OnMicrophoneMuted, null);
                XmppService.EventAggregator.EventAggregator<PeerConnectionInfoArg>.Instance.Subscribe(PeerConnectionInfoHandle, null);
                EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
                EventAggregator<PullStreamNumberArg>.Instance.Event += PullStreamNumberHandle;
                EventAggregator<ExitShareEventArg>.Instance.Event += ExitShareEventArgHandle;
                EventAggregator<DisplayModeChangedEventArgs>.Instance.Event += DisplayModeChanged;
                EventAggregator<VideoViewQuitEventArg>.Instance.Event += VideoViewQuit;
            });
            WinClosedCommand = new DelegateCommand<object>(WinClosed);
            ClosedCommand = new DelegateCommand<object>(Closed);
            StateChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.StateChanged);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            WinMouseLeftButtonDownCommand = new DelegateCommand<object>(MouseLeftButtonDown);
            DoubleClickTitleCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.DoubleClickFullScreen);
            InviteCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.Invite);
            MeetingModelClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MeetingModelClick);
            InteractModelClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.InteractModelClick);
            ConferenceManageCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ConferenceManage);
            MouseLeaveCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MouseLeave);
            MouseEnterCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MouseEnter);
            VideoDeviceEnableChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.VideoDeviceEnableChanged);
            VideoDeviceChangedCommand = new DelegateCommand<EventCommandParameter>(VideoDeviceChanged);
            AudioSpeakerEnableChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.AudioSpeakerEnableChanged);
            AudioSpeakerChangedCommand = new DelegateCommand<EventCommandParameter>(AudioSpeakerChanged);
            AudioMicrophoneEnableChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.AudioMicrophoneEnableChanged);
            AudioMicrophoneChangedCommand = new DelegateCommand<object>(AudioMicrophoneChanged);
            AudioOptionsMouseDownCommand = new DelegateCommand<EventCommandParameter>(AudioOptionsMouseDown);
            FullScreenCommand = new DelegateCommand<object>(VideoViewModelService.FullScreen);
            QuitFullScreenCommand = new DelegateCommand<object>(VideoViewModelService.QuitFullScreen);
            MiniSizeCommand = new DelegateCommand<object>(VideoViewModelService.MiniSize);
            MaxSizeCommand = new DelegateCommand<object>(VideoViewModelService.MaxSize);
            ToNormalSizeCommand = new DelegateCommand<object>(ToNormalSize);
            CustomDoubleClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.CustomDoubleClick);
            ShareScreenClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ShareScreenClick);
            ShareScreenCommand = new DelegateCommand<object>(ShareScreen);
            CONFHideWinBtnClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.CONFHideWinBtnClick);
            CONFHideShowBtnClickCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.CONFShowWinBtnClick);
            PageUpCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.PageUp);
            PageDownCommand = new DelegateCommand<object>(VideoViewModelService.PageDown);
            CopyLinkCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.CopyLink);
            SizeChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.SizeChangedAction);
            MaxPreviewMouseWheelCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MaxPreviewMouseWheelAction);
            MaxPreviewMouseDownCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MaxPreviewMouseDownAction);
            MaxPreviewMouseMoveCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MaxPreviewMouseMoveAction);
            MaxPreviewMouseUpCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.MaxPreviewMouseUpAction);
            AdaptiveSizeChangedCommand = new DelegateCommand<object>(VideoViewModelService.AdaptiveSizeChangedAction);
            ZoomableCanvasLoadedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ZoomableCanvasLoaded);
            ShareScreenMouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ShareScreenMouseAction);
            ChatToNormalCommand = new DelegateCommand<object>(VideoViewModelService.ChatToNormal);
            ChatToInputCommand = new DelegateCommand<object>(VideoViewModelService.ChatToInput);
            ChatToCollapsedCommand = new DelegateCommand<object>(VideoViewModelService.ChatToCollapsed);
            NoChatClickCommand = new DelegateCommand<object>(VideoViewModelService.NoChatClick);
            InputToNormalCommand = new DelegateCommand<object>(VideoViewModelService.InputToNormal);
            InputTextEnterKeyCommand = new DelegateCommand<object>(VideoViewModelService.InputTextEnterKey);
            InputEmojiEnterKeyCommand = new DelegateCommand<object>(VideoViewModelService.InputEmojiEnterKey);
            ChatViewCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ChatView);
            ListBoxClickCommand = new DelegateCommand<object>(ListBoxClick);
            StopReceivingAudioCommand = new DelegateCommand<object>(VideoViewModelService.StopReceivingAudio);
            CloseCoHostCommand = new DelegateCommand<object>(CloseCoHostControl);
            CloseExpiredCoHostCommand = new DelegateCommand<object>(CloseExpiredCoHostControl);
            // The one command here with a can-execute check; CanOpenWindow counts its own
            // evaluations.
            OpenEncoderSetWindowCommand = new DelegateCommand<object>(OpenWindow, CanOpenWindow);
            StartRecordingCommand = new DelegateCommand<object>(StartRecording);
            PausedRecordingCommand = new DelegateCommand<object>(PauseRecording);
            ResumeRecordingCommand = new DelegateCommand<object>(ResumeRecording);
            EndRecordingCommand = new DelegateCommand<object>(EndRecording);
            // The bool parameter is the new state of the comments switch: true opens the
            // whiteboard bar, false closes it.
            CommentsCommand = new DelegateCommand<bool>(OpenCommentsBar);
        }

        private void Closed(object obj)
        {
            // Passes true to the service's WinClosed; the view model's own WinClosed below is
            // bound to a separate command.
            VideoViewModelService.WinClosed(true);
        }

        private void WinClosed(object obj)
        {
            // Cancelling and clearing the token first, under the lock, stops the whiteboard
            // callbacks before the engine is torn down below.
            lock (_ctsLock)
            {
                _windowCts?.Cancel();
                _windowCts?.Dispose();
                _windowCts = null;
            }
            // Only an initialised engine that is still open is told to leave and disposed here; a
            // null or already closed engine is skipped.
            if (_flutterSharp != null && _flutterSharp.Initialized && _flutterSharp.Engine != null && !_flutterSharp.Engine.IsClosed)
            {
                FlutterPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin");
                (plugin as IxvovoPlugin)?.CallFlutter("LeaveWhiteBoard", string.Empty);
                HostElement = null;
                _flutterSharp.Dispose();
                _flutterSharp = null;
            }
            // P2P calls hang up, passing whether the user hung up themselves. Conferences first
            // cancel pending message waits, then dissolve when the confirmed exit action was
            // DissolveConference and leave otherwise.
            if (CallingInfoService.IsP2P())
            {
                CallService.VideoCallService.VideoHungup(isHungUpBySelf);
            }
            else
            {
                ConfMessageEvent.CancelAllWaits();
                if (ExitAction == ExitAction.DissolveConference)
                    CallService.ConferenceService.DissolveConference();
                else
                    CallService.ConferenceService.LeaveConference();
            }
            VideoViewModelService.RemoveWinEventHook();
            WindowOprHelper.CloseWindow("InterpretersView");
            WindowOprHelper.CloseWindow("WhiteBoardBarView");
            CommentsVisibility = Visibility.Collapsed;
            CommentsIsEnable = false;
            CommentsIsChecked = false;
            OwnerNumber = string.Empty;
            Sid = string.Empty;
            // StopTimer pauses the tip timer; the next Loaded command starts it again.
            StopTimer();
            XmppService.EventAggregator.EventAggregator<MicrophoneMuted>.Instance.Unsubscribe(OnMicrophoneMuted, null);
            XmppService.EventAggregator.EventAggregator<PeerConnectionInfoArg>.Instance.Unsubscribe(PeerConnectionInfoHandle, null);
            EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
            EventAggregator<PullStreamNumberArg>.Instance.Event -= PullStreamNumberHandle;
            EventAggregator<ExitShareEventArg>.Instance.Event -= ExitShareEventArgHandle;
            EventAggregator<DisplayModeChangedEventArgs>.Instance.Event -= DisplayModeChanged;
            EventAggregator<VideoViewQuitEventArg>.Instance.Event -= VideoViewQuit;
            CloseOtherWin();
            VideoViewModelService.ClearData(ViewModelLocator.GetInstance().VideoVM);
            VideoViewModelService.Sleep();
            WindowOprHelper.RemoveWindowInstance("VideoView");
            User32Helper.ClearMemory();
            // When DisplayModeChanged has set IsPreviousMode, the main window is not brought
            // forward.
            if (!IsPreviousMode) WindowOprHelper.ActivateWindow("MainView");
        }

        public event Action CloseConfirmed;
        public event Action CloseCanceled;

        /// <summary>
        /// async void: the caller learns the outcome only through CloseConfirmed or CloseCanceled,
        /// raised after the dialog has finished.
        /// </summary>
        public async void RequestCloseConfirmation()
        {
            // 执行原始的关闭确认逻辑
            ConferenceExitResult result = await ConfirmCloseAsync();

            if (result.ShouldCloseWindow)
                CloseConfirmed?.Invoke();
            else
                CloseCanceled?.Invoke();
        }

        /// <summary>
        /// Three cases: a P2P call asks to hang up, the host or a co-host gets the exit dialog that
        /// can also dissolve, and anyone else is asked to leave. Each case sets ExitAction, which
        /// WinClosed reads later.
        /// </summary>
        public async Task<ConferenceExitResult> ConfirmCloseAsync()
        {
            bool? result;

            if (CallingInfoService.IsP2P())
            {
                result = await _dialogService.ShowConfirmationAsync(
                ResourceHelper.LoadLanFromKey("VideoView_HangUpVideoCall"),
                ResourceHelper.LoadLanFromKey("VideoView_HangUpVideoCallTip"),
                ResourceHelper.LoadLanFromKey("Common_Comfirm"),
                ResourceHelper.LoadLanFromKey("Common_Cancel"),
                "VideoView");
                // A dismissed dialog gives null, which GetValueOrDefault turns into false and so
                // into Cancel.
                this.ExitAction = result.GetValueOrDefault() ? ExitAction.HangUp : ExitAction.Cancel;
                if (this.ExitAction == ExitAction.Cancel)
                {
                    RequireCloseConfirmation = false;
                }
                else
                {
                    // A confirmed hang-up marks the close as the user's own; isHungUpBySelf
                    // reaches VideoHungup in WinClosed.
                    IsSelfCloseRoom = true;
                    isHungUpBySelf = true;
                }

                return new ConferenceExitResult
                {
                    Action = this.ExitAction,
                    ShouldCloseWindow = result.GetValueOrDefault()
                };
            }
            else if (RoomInfo.Host == UserInfoDPLService.UserAccount.Number || RoomInfo.CoHost.Contains(UserInfoDPLService.UserAccount.Number))
            {
                // This dialog returns its ExitAction directly, with no await; any value except
                // Cancel closes the window.
                var action = _dialogService.ShowExitConfirmationAsync();
                this.ExitAction = action;
                if (ExitAction == ExitAction.Cancel)
                {
                    RequireCloseConfirmation = false;
                }
                else
                {
                    IsSelfCloseRoom = true;
                }

                return new ConferenceExitResult
                {
                    Action = action,
                    ShouldCloseWindow = (action != ExitAction.Cancel)
                };
            }
            else
            {
                result = await _dialogService.ShowConfirmationAsync(
                ResourceHelper.LoadLanFromKey("VideoView_LeaveConfTitle"),
                ResourceHelper.LoadLanFromKey("VideoView_LeaveConf"),
                ResourceHelper.LoadLanFromKey("Common_Comfirm"),
                ResourceHelper.LoadLanFromKey("Common_Cancel"),
                "VideoView");
                // Same mapping as the P2P case, with LeaveConference as the confirmed action and
                // null treated as Cancel.
                this.ExitAction = result.GetValueOrDefault() ? ExitAction.LeaveConference : ExitAction.Cancel;
                if (this.ExitAction == ExitAction.Cancel)
                {
                    RequireCloseConfirmation = false;
                }
                else
                {
                    IsSelfCloseRoom = true;
                }

                return new ConferenceExitResult
                {
                    Action = this.ExitAction,
                    ShouldCloseWindow = result.GetValueOrDefault()
                };
            }
        }

        public void CloseOtherWin()
        {
            // While switching display mode the share window stays open; the other helper windows
            // of the call are closed.
            if (!IsPreviousMode) WindowOprHelper.CloseWindow("ShareView");
            WindowOprHelper.CloseWindow("ConferenceInviteView");
            WindowOprHelper.CloseWindow("ConferenceManageView");
            WindowOprHelper.CloseWindow("ConferenceChatView");
            // The tool window is closed through its service only if it exists, but its chat and
            // member panel flags are reset either way.
            if (WindowOprHelper.IsExist("ConferenceToolView")) ConferenceToolViewModelService.Closed();

            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;
            vm.IsShowChat = false;
            vm.IsShowMember = false;
            vm.IsCloseChat = true;
            vm.IsCloseMember = true;

            WindowOprHelper.CloseWindow("ConferencExitView");
            WindowOprHelper.CloseWindow("CallStatusView");
            WindowOprHelper.CloseWindow("TipView");
            WindowOprHelper.CloseWindow("NTipView");
            WindowOprHelper.CloseWindow("SelectShareView");
            WindowOprHelper.CloseWindow("ConferenceEncoderSetView");
            // Windows tagged "OkCancelView" and windows titled "RightBottomTipBox" are closed as
            // well.
            WindowCollection windows = Application.Current.Windows;
            foreach (var window in windows)
            {
                Window win = window as Window;
                if (win.Tag != null && win.Tag.ToString() == "OkCancelView")
                {
                    win.Close();
                }
                if (win.Title == "RightBottomTipBox")
                {
                    win.Close();
                }
            }
        }

        /// <summary>
        /// 窗口显示方式点击切换不弹出会议结束通知
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="args"></param>
        private void DisplayModeChanged(object arg1, DisplayModeChangedEventArgs args)
        {
            // The flags are set before the window closes so WinClosed sees them: ShareView stays
            // open, MainView is not activated and a P2P hang-up is not marked as the user's own.
            IsPreviousMode = true;
            isHungUpBySelf = false;
            RequireCloseConfirmation = false;
            Application.Current.Dispatcher.Invoke(() =>
            {
                WindowOprHelper.CloseWindow("VideoView");
            });
        }

        /// <summary>
        /// Removed from the room (one's own row in the member list) or logged out: the window
        /// closes without the prompt, and WinClosed leaves the meeting.
        /// </summary>
        private void VideoViewQuit(object arg1, VideoViewQuitEventArg args)
        {
            RequireCloseConfirmation = false;
            Application.Current.Dispatcher.Invoke(() => WindowOprHelper.CloseWindow("VideoView"));
        }

        private void CloseCoHostControl(object obj)
        {
            CoHostVisibility = Visibility.Collapsed;
        }
        private void CloseExpiredCoHostControl(object obj)
        {
            ExpiredCoHostVisibility = Visibility.Collapsed;
        }

        private void ListBoxClick(object obj)
        {
            // Unchecks both pairs of camera and audio menu toggles, then asks
            // ShareViewModelService to start its drop-close check.
            VideosIsChecked = false;
            VideosIsChecked1 = false;
            MicAndSpeakersIsChecked = false;
            MicAndSpeakersIsChecked1 = false;
            ShareViewModelService.StartDropCloseCheck();
        }

        /// <summary>
        /// 视频设备视图改变命令
        /// </summary>
        public void VideoDeviceChanged(EventCommandParameter parameter)
        {
            // Guards: -1 means no selection, isShareViewClosed suppresses device switches, and a
            // change raised while the device list is being replaced is ignored entirely.
            if (VideoDeviceIndex == -1) return;
            if (isShareViewClosed) return;
            if (_isVideoItemsSourceChanging) return;
            // Only a pick made by the user is saved. Example: choosing index 2 of [CamA, CamB,
            // CamC] stores 2 and "CamC" on the current user model before the switch.
            if (!_videoisChangingIndex && !_isVideoItemsSourceChanging)
            {
                UserInfoDPLService.GetCurrentInfoModel().VideoDeviceIndex = this.VideoDeviceIndex;
                UserInfoDPLService.GetCurrentInfoModel().VideoDeviceName = this.VideoDeviceCollection[this.VideoDeviceIndex];
            }
            // The switch runs for index changes made by code too; VideoDeviceIndex must be a valid
            // index into VideoDeviceCollection at this point.
            VideoViewModelService.VideoDeviceChanged(VideoDeviceIndex, VideoDeviceCollection[VideoDeviceIndex]);
            VideoViewModelService.InputToNormal(new object());
        }
        /// <summary>
        /// 扬声器设备视图改变命令
        /// </summary>
        public void AudioSpeakerChanged(EventCommandParameter parameter)
        {
            // Unlike the camera handler, a list replacement does not stop this handler; it only
            // skips storing the choice.
            if (AudioSpeakerIndex == -1) return;
            if (isShareViewClosed) return;

            if (!_speakerisChangingIndex && !_isSpeakerItemsSourceChanging)
            {
                // Index 0 is never saved as SelectedSpeaker; the earlier pick stays stored.
                if (AudioSpeakerIndex != 0)
                {
                    SelectedSpeaker = AudioSpeakersCollection[AudioSpeakerIndex];
                    UserInfoDPLService.GetCurrentInfoModel().SelectedSpeakerName = SelectedSpeaker;
                }
            }
            // The last argument is false while code is setting AudioSpeakerIndex and true
            // otherwise.
            VideoViewModelService.AudioSpeakerChanged(AudioSpeakerIndex, AudioSpeakersCollection[AudioSpeakerIndex], !_speakerisChangingIndex);
            VideoViewModelService.InputToNormal(new object());
        }

        /// <summary>
        /// 麦克风设备视图改变命令
        /// </summary>
        public void AudioMicrophoneChanged(object j)
        {
            // Same rules as the speaker handler: -1 and a closed share view return, and index 0 is
            // never stored as the user's pick.
            if (AudioMicrophoneIndex == -1) return;
            if (isShareViewClosed) return;

            if (!_micisChangingIndex && !_isMicrophoneItemsSourceChanging)
            {
                if (AudioMicrophoneIndex != 0)
                {
                    SelectedMicroPhone = AudioMicrophonesCollection[AudioMicrophoneIndex];
                    UserInfoDPLService.GetCurrentInfoModel().SelectedMicrophoneName = SelectedMicroPhone;
                }
            }
            VideoViewModelService.AudioMicrophoneChanged(AudioMicrophoneIndex, AudioMicrophonesCollection[AudioMicrophoneIndex], !_micisChangingIndex);
            VideoViewModelService.InputToNormal(new object());
        }
        /// <summary>
        /// 扬声器，麦克风设置按钮按下命令
        /// </summary>
        public void AudioOptionsMouseDown(EventCommandParameter parameter)
        {
            // The settings window opens only when User32Helper.CloseOtherWindow returns true; it
            // is then brought to the foreground through its native window handle.
            if (User32Helper.CloseOtherWindow() == true)
            {
                MicAndSpeakersIsChecked = false;
                MicAndSpeakersIsChecked1 = false;
                ShareViewModelService.StartDropCloseCheck();
                WindowOprHelper.CreateWindow("SettingView");
                var settingView = WindowOprHelper.GetWindow("SettingView");
                IntPtr handlePtr = new WindowInteropHelper(settingView).Handle;

                User32Helper.SwitchToThisWindow(handlePtr, true);
            }
        }

        public void MsgTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: stops itself and hides the meeting state area.
            MsgTimer.Stop();
            MeetingStateVisibility = Visibility.Collapsed;
        }

        private void Open12358(object j)
        {
            VideoViewModelService.NetStateClick();
        }
        private void EscDown(object j)
        {
            // Esc, like a click on the window, closes the scale list before the service handles
            // the key.
            IsShowAdaptiveList = false;
            VideoViewModelService.Escdown();
        }
        private void ToNormalSize(object j)
        {
            VideoViewModelService.ToNormalSize();
        }
        private void DoubleClick(object j)
        {
            VideoViewModelService.MouseDoubleClick();
        }
        private void WinMove(object j)
        {
            VideoViewModelService.MouseLeftButtonDown();
        }
        private void MouseLeftButtonDown(object j)
        {
            IsShowAdaptiveList = false;
            VideoViewModelService.InputToNormal(j);
        }

        private void MouseMove(object j)
        {
            VideoViewModelService.MouseMove();
        }
        public void AdaptiveSize()
        {
            // Passes null as the event parameter when the service handler is called from code.
            VideoViewModelService.AdaptiveSizeChangedAction(null);
        }
        public void ZoomabelChangeSize()
        {
            VideoViewModelService.ZoomableCanvasLoaded(null);
        }

        private void TogScale(object j)
        {
            if (IsShowAdaptiveList)
                IsShowAdaptiveList = false;
            else
                IsShowAdaptiveList = true;
        }
        private void AdaptiveListChanged(object j)
        {
            // Ignores anything but an EventCommandParameter; the parameter's text is matched
            // against each entry's ScaleLevel.
            if (!(j is EventCommandParameter para))
                return;
            ScaleLevelModel prev = ScaleAdaptiveList.FirstOrDefault(x => x.Checked == true);
            ScaleLevelModel model = ScaleAdaptiveList.FirstOrDefault(x => x.ScaleLevel == para.Parameter.ToString());
            // The checked marks are swapped on the UI thread; if prev and model are the same entry
            // it ends up checked.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (prev != null)
                    prev.Checked = false;
                if (model != null)
                    model.Checked = true;
            });
            IsShowAdaptiveList = false;

            // IndexOf returns -1 when no level matched, and that -1 is stored in
            // AdaptiveLevelIndex.
            AdaptiveLevelIndex = ScaleAdaptiveList.IndexOf(model);
            ZoomabelChangeSize();
        }

        public void ChatRecordListFadeAway()
        {
            // Starts the one-second fade timer, creating it on first use, while any chat bubble
            // remains, and stops it when IfStartTimer finds none left.
            if (IfStartTimer() == true)
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    timer.Tick += FadeAwayTime_Tick;
                    timer.Interval = TimeSpan.FromSeconds(1);
                }

                timer.Start();
            }
            else
            {
                timer?.Stop();
            }
        }

        private void FadeAwayTime_Tick(object sender, EventArgs e)
        {
            // Each tick ages the bubbles again through IfStartTimer and stops the timer once none
            // remain.
            if (IfStartTimer() == true)
            {
                timer.Start();
            }
            else
            {
                timer.Stop();
            }
        }
        private bool IfStartTimer()
        {
            // A test with side effects: on the UI thread it deletes bubbles older than six seconds
            // and flags those between four and six as fading, returning true while any bubble
            // remains. Example: ages 2, 5 and 7 seconds remove the 7-second one, flag the 5-second
            // one, and return true; an empty list returns false.
            bool isContinue = false;
            Application.Current.Dispatcher.Invoke(() =>
            {
                List<ChatMsgModel> removeList = new List<ChatMsgModel>();
                foreach (ChatMsgModel model in ChatRecordList)
                {
                    TimeSpan ts = DateTime.Now - model.Time;
                    if (ts.TotalSeconds > 6)
                    {
                        removeList.Add(model);
                    }
                    else if (ts.TotalSeconds > 4)
                    {
                        model.IsFadeOut = true;
                        isContinue = true;
                    }
                    else
                    { isContinue = true; }
                }
                // Removal happens after the loop because an ObservableCollection may not change
                // while foreach enumerates it.
                foreach (ChatMsgModel model in removeList)
                {
                    ChatRecordList.Remove(model);
                }
            });
            return isContinue;
        }

        /// <summary>
        /// 会议视图视频栏位集合
        /// </summary>
        public SynchronizedObservableCollection<MemberInfoModel> CurrentShowList
        {
            get
            {
                return currentShowList;
            }
            set
            {
                // Replacing the whole collection raises one property change;
                // TiledModeUpdateCurrent swaps in each new page this way.
                currentShowList = value;
                RaisePropertyChanged("CurrentShowList");
            }
        }
        /// <summary>
        /// 视频模式
        /// </summary>
        public VideoStyleEnum Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                RaisePropertyChanged("Mode");
                // One member large (with the strip) in SizeChart, tiles in every other layout.
                ConferenceGridVisibility = value == VideoStyleEnum.SizeChart ? Visibility.Visible : Visibility.Collapsed;
                CustomGridVisibility = value == VideoStyleEnum.SizeChart ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        /// <summary>
        /// 视频大窗口成员信息
        /// </summary>
        public MemberInfoModel MaxPreviewInfo
        {
            get { return maxPreviewInfo; }
            set
            {
                maxPreviewInfo = value;
                RaisePropertyChanged("MaxPreviewInfo");
            }
        }
        /// <summary>
        /// 选中模式为自行预览模式
        /// </summary>
        public bool IsSelfLargeMode { get; set; }
        /// <summary>
        /// 视频小窗口成员信息
        /// </summary>
        public MemberInfoModel MiniPreviewInfo
        {
            get { return miniPreviewInfo; }
            set
            {
                miniPreviewInfo = value;
                RaisePropertyChanged("MiniPreviewInfo");
            }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPage { get { return currentPage; } set { currentPage = value; RaisePropertyChanged("CurrentPage"); } }
        /// <summary>
        /// 页码行数
        /// </summary>
        public int Rows { get { return rows; } set { rows = value; RaisePropertyChanged("Rows"); } }
        /// <summary>
        /// 页码列数
        /// </summary>
        public int Columns { get { return columns; } set { columns = value; RaisePropertyChanged("Columns"); } }
        /// <summary>
        /// 页面高度
        /// </summary>
        public float Height { get { return height; } set { height = value; RaisePropertyChanged("Height"); } }
        /// <summary>
        /// 页面宽度
        /// </summary>
        public float Width { get { return width; } set { width = value; RaisePropertyChanged("Width"); } }
        /// <summary>
        /// 是否显示上一页
        /// </summary>
        public bool ShowPrevious { get { return showPrevious; } set { showPrevious = value; RaisePropertyChanged("ShowPrevious"); } }
        /// <summary>
        /// 是否显示下一页
        /// </summary>
        public bool ShowNext { get { return showNext; } set { showNext = value; RaisePropertyChanged("ShowNext"); } }

        /// <summary>
        /// 设置行列数（平铺模式）
        /// </summary>
        public void SetRowsAndCols()
        {
            // The count is the size of the shown list, capped at RoomInfo.ShowMaxCount. The grid
            // grows 1×1, 2×1, 2×2 for 3 to 4, 3×2 for 5 to 6, 3×3 for 7 to 9, 4×3 for 10 to 12,
            // and 4×4 otherwise, including a count of 0.
            int count = CurrentShowList.Count;
            Application.Current.Dispatcher.Invoke(
                 () =>
                 {
                     if (count > ViewModelLocator.GetInstance().VideoVM.RoomInfo.ShowMaxCount)
                         count = ViewModelLocator.GetInstance().VideoVM.RoomInfo.ShowMaxCount;
                     if (count == 1)
                     {
                         Columns = 1;
                         Rows = 1;
                         // Heights keep every cell at 9/16 of its width: with Width 960, one
                         // member gives 540, and five members give 960 / 3 × 9 / 16 × 2 = 360.
                         Height = Width * 9 / 16;
                     }
                     else if (count == 2)
                     {
                         Columns = 2;
                         Rows = 1;
                         // Two side-by-side cells each Width / 2 wide: a Width of 960 gives a
                         // Height of 270.
                         Height = Width / 2 * 9 / 16;
                     }
                     else if (count >= 3 && count <= 4)
                     {
                         Columns = 2;
                         Rows = 2;
                         Height = Width * 9 / 16;
                     }
                     else if (count >= 5 && count <= 6)
                     {
                         Columns = 3;
                         Rows = 2;
                         Height = Width / 3 * 9 / 16 * 2;
                     }
                     else if (count > 6 && count <= 9)
                     {
                         Columns = 3;
                         Rows = 3;
                         Height = Width * 9 / 16;
                     }
                     else if (count > 9 && count <= 12)
                     {
                         Columns = 4;
                         Rows = 3;
                         Height = Width / 4 * 9 / 16 * 3;
                     }
                     else
                     {
                         Columns = 4;
                         Rows = 4;
                         Height = Width * 9 / 16;
                     }
                 });
        }
        /// <summary>
        /// 根据会议更新当前会议集合数据
        /// </summary>
        /// <param name="flag">1 将自己放第一个 -1 更新调用者页面</param>
        public void UpdataCurrentMember(int flag = 0)
        {
            // Sorts first so the layout step below pages and splits the members in their new
            // order.
            OrderMemberList(flag);

            UpdataCurrentMode();
        }
        /// <summary>
        /// 更新视视频模式
        /// </summary>
        public void UpdataCurrentMode()
        {
            #region 改变视频模式

            // Visible video means a member with the camera on who is playing or is the user.
            // Without one, Tiled or Main falls back to Avatar after saving the old mode in
            // PreviewMode.
            if (Mode == VideoStyleEnum.Tiled || Mode == VideoStyleEnum.Main)
            {
                if (MemberShowInfo.FirstOrDefault(t => !t.IsCloseVideo && (t.IsPlay || t.IsSelf)) == null)//如果只有关摄像头则变为头像模式
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        PreviewMode = Mode;
                        Mode = VideoStyleEnum.Avatar;
                        CurrentShowList.Clear();
                        foreach (MemberInfoModel item in MemberShowInfo)
                        {
                            CurrentShowList.Add(item);
                        }
                    });
                }
            }
            else if (Mode == VideoStyleEnum.SizeChart)
            {
                // SizeChart is left only when the large tile shows the user's own closed camera
                // and not a screen or presentation: to Avatar if no visible video remains,
                // otherwise to Tiled. PreviewMode is not updated on this path.
                if (MaxPreviewInfo != null && MaxPreviewInfo.IsSelf && !MaxPreviewInfo.IsScreen &&
                    !MaxPreviewInfo.IsPresent && MaxPreviewInfo.IsCloseVideo)
                {
                    if (MemberShowInfo.FirstOrDefault(t => !t.IsCloseVideo && (t.IsPlay || t.IsSelf)) == null)//如果只有关摄像头则变为头像模式
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mode = VideoStyleEnum.Avatar;
                            CurrentShowList.Clear();
                            foreach (MemberInfoModel item in MemberShowInfo)
                            {
                                CurrentShowList.Add(item);
                            }
                        });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mode = VideoStyleEnum.Tiled;
                        });
                    }
                }
            }
            else if (Mode == VideoStyleEnum.Avatar)//如果有大家打开摄像头，需要改变成默认的模式
            {
                // Avatar returns to PreviewMode as soon as any member has visible video;
                // PreviewMode starts as Tiled.
                if (MemberShowInfo.FirstOrDefault(t => t.IsCloseVideo == false && (t.IsPlay || t.IsSelf)) != null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Mode = PreviewMode;
                    });
                }

            }
            #endregion
            // Mode may have changed above, so this refreshes CurrentShowList for the current mode;
            // Main has no case here and leaves the list as it is.
            switch (Mode)//改变模式以后需要做的设置
            {
                case VideoStyleEnum.Tiled:
                    TiledModeUpdateCurrent();
                    SetRowsAndCols();
                    ModeStretchSetSize();
                    break;
                case VideoStyleEnum.SizeChart:
                    Application.Current.Dispatcher.Invoke(() =>
                     {
                         CurrentShowList.Clear();
                         // The large tile goes first, and the small one is added second only when
                         // it is set.
                         CurrentShowList.Add(MaxPreviewInfo);
                         if (MiniPreviewInfo != null)
                             CurrentShowList.Add(MiniPreviewInfo);
                     });
                    break;
                case VideoStyleEnum.Avatar:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CurrentShowList.Clear();
                        foreach (MemberInfoModel item in MemberShowInfo)
                        {
                            CurrentShowList.Add(item);
                        }
                    });
                    break;
            }
            #region 录制模块
            // A running or paused recording is given the new layout: "speaker" whenever ShareView
            // is open, otherwise the same mapping as StartRecording.
            if (RecordingState != RecordingStateEnum.NotRecording)
            {
                string recordStyle = string.Empty;
                if (WindowOprHelper.IsExist("ShareView"))
                    recordStyle = "speaker";
                else
                    recordStyle = Mode == VideoStyleEnum.SizeChart ? "speaker" : "gallery";
                //录制的对象，布局模式
                var divideInfoArray = RoomMemberInfoChangedHelper.GetRecordingInfoArray(this);
                CallService.RecordingService.RecordTheOperation(RecordStyleEnum.UpdateRecord, recordStyle, divideInfoArray);
            }
            #endregion
        }
        /// <summary>
        /// 更新平铺模式当前展示视频
        /// </summary>
        private void TiledModeUpdateCurrent()
        {
            // A page holds up to ShowMaxCount members starting at CurrentPage × maxShow; with a
            // maximum of 0 there are no pages and nothing changes.
            int maxShow = ViewModelLocator.GetInstance().VideoVM.RoomInfo.ShowMaxCount;
            if (ViewModelLocator.GetInstance().VideoVM.RoomInfo.ShowMaxCount == 0)
            {
                return;
            }

            // When everyone fits on one page the view goes back to page 0, for example after
            // members leave while page 1 is shown.
            if (MemberShowInfo.Count <= maxShow)
            {//如果全部的信息数目小于最大可以显示的值
                CurrentPage = 0;//当前页默认设置第一页
            }
            int tempCount = 0;
            short isChange = 0;
            SynchronizedObservableCollection<MemberInfoModel> tempList = new SynchronizedObservableCollection<MemberInfoModel>();
            List<int> isChangelist = new List<int>();
            // isChange=0 当前页数不变
            if (MemberShowInfo.Count - CurrentPage * maxShow < CurrentShowList.Count)
            {
                // Fewer members remain from this page on than are shown now. Reading
                // CurrentShowList[tempCount] stays in range because tempCount stays below the
                // remaining count, which is below the shown count.
                isChange = 1; isChangelist.Add(1);
                for (int i = CurrentPage * maxShow; i < MemberShowInfo.Count; i++)
                {
                    if (!(tempCount < maxShow))
                    {
                        break;
                    }
                    if (CurrentShowList[tempCount] == MemberShowInfo[i])
                    {
                        tempList.Add(MemberShowInfo[i]);
                    }
                    else
                    {
                        tempList.Add(MemberShowInfo[i]);
                    }

                    tempCount++;
                }
            }
            else if (MemberShowInfo.Count - CurrentPage * maxShow > CurrentShowList.Count && CurrentShowList.Count < maxShow)
            {
                // More members remain than are shown, and the shown page is not yet full.
                isChange = 2;//切换时会进入这个分支
                isChangelist.Add(2);
                for (int i = CurrentPage * maxShow; i < MemberShowInfo.Count; i++)
                {
                    if (!(tempCount < maxShow))
                    {
                        break;
                    }
                    // Positions past the end of the current list are added without comparison,
                    // which keeps the comparison below from reading beyond CurrentShowList.
                    if (CurrentShowList.Count == 0 || tempCount >= CurrentShowList.Count)//保证切换时第二个人立刻显示 而不是延迟
                    {
                        tempList.Add(MemberShowInfo[i]);
                        tempCount++;
                    }
                    else
                    {
                        if (CurrentShowList[tempCount] == MemberShowInfo[i])
                        {
                            tempList.Add(MemberShowInfo[i]);
                        }
                        else
                        {
                            tempList.Add(MemberShowInfo[i]);
                        }

                        tempCount++;
                    }
                }

            }
            else
            {
                // Here the remaining count equals the shown count or the page is already full, so
                // tempCount < maxShow keeps the index within CurrentShowList. Example: 10 members,
                // 4 per page, page 2 takes indices 8 and 9.
                for (int i = CurrentPage * maxShow; i < MemberShowInfo.Count; i++)
                {
                    if (!(tempCount < maxShow))
                    {
                        break;
                    }
                    tempList.Add(MemberShowInfo[i]);
                    if (CurrentShowList[tempCount] == MemberShowInfo[i])
                    {
                        tempCount++;
                    }
                    else
                    {
                        tempCount++;
                        if (isChange != 3)
                        {
                            // isChange becomes 3 once any position now holds a different member
                            // than before.
                            isChange = 3; isChangelist.Add(3);
                        }
                    }
                }
            }
            // Whichever branch ran, tempList replaces CurrentShowList as a new collection, and the
            // paging arrows are then updated for this page.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (isChange == 1)
                {
                    CurrentShowList = tempList;
                }
                else if (isChange == 2)
                {
                    CurrentShowList = tempList;
                }
                else if (isChange == 3)
                {
                    CurrentShowList = tempList;
                }
                else
                {
                    CurrentShowList = tempList;
                }
                SetShowPage(maxShow);
            });
        }
        /// <summary>
        /// 设置视频显示页数
        /// </summary>
        /// <param name="maxShow"></param>
        private void SetShowPage(int maxShow)
        {
            // Example with 10 members and 4 per page: page 0 shows only Next, page 1 (10 − 8 = 2
            // left after it) shows both, page 2 (10 − 12 ≤ 0) shows only Previous.
            if (CurrentPage == 0)
            {
                ShowPrevious = false;
                ShowNext = MemberShowInfo.Count > maxShow;
            }
            else if (MemberShowInfo.Count - (CurrentPage + 1) * maxShow <= 0)
            {
                ShowNext = false;
                ShowPrevious = true;
            }
            else
            {
                ShowPrevious = true;
                ShowNext = true;
            }
        }

        /// <summary>
        /// 下一页
        /// </summary>
        public void Next()
        {
            // There is no range check here; the flags from SetShowPage are what tell whether
            // another page exists. Outside Tiled mode only the page number changes.
            CurrentPage++;
            if (Mode == VideoStyleEnum.Tiled)
            {
                TiledModeUpdateCurrent();
                SetRowsAndCols();
                ModeStretchSetSize();
            }
        }
        /// <summary>
        /// 上一页
        /// </summary>
        public void Previous()
        {
            // Same as Next in the other direction; nothing here stops the page number going below
            // 0.
            CurrentPage--;
            if (Mode == VideoStyleEnum.Tiled)
            {
                TiledModeUpdateCurrent();
                SetRowsAndCols();
                ModeStretchSetSize();
            }
        }

        /// <summary>
        /// 清除会议视图前一个呼叫信息保留了自己的数据
        /// </summary>
        public void ClearData()
        {
            // Keeps the members but drops their frames, the shown list and both preview tiles,
            // stops all preview processing, and resets to Tiled on page 0; setting Mode also
            // restores the tiled grid visibility.
            MaxPreviewInfo = null;
            MiniPreviewInfo = null;
            foreach (MemberInfoModel item in MemberShowInfo)
            {
                item.ImageFrame = null;
                item.MouseImageFrame = null;
            }
            CurrentShowList.Clear();
            VideoPreviewProcessor.StopAllProcessing();
            Mode = VideoStyleEnum.Tiled;
            CurrentPage = 0;
        }
        /// <summary>
        /// 拉伸设置大小
        /// </summary>
        public void ModeStretchSetSize()
        {
            // Fits the tile block into videoGrid of the open VideoView and does nothing when that
            // window does not exist; the width is reduced by 2 before fitting.
            if (!IsExist("VideoView")) return;
            VideoView win = GetWindow("VideoView") as VideoView;
            // Each size read is its own synchronous dispatcher call, so the method can be called
            // from the toolbar timer's thread-pool thread.
            var VideoGridWidth = Application.Current.Dispatcher.Invoke(() => win.videoGrid.ActualWidth) - 2;
            var VideoGridHeight = Application.Current.Dispatcher.Invoke(() => win.videoGrid.ActualHeight);
            int count = CurrentShowList.Count;
            Application.Current.Dispatcher.Invoke(
                             () =>
                             {
                                 // Each branch compares the grid's aspect ratio with that of the
                                 // whole block of 16:9 cells: 16/9 for square grids, twice that
                                 // for 2×1, 3/2 of it for 3×2 and 4/3 of it for 4×3. A wider grid
                                 // is limited by height, a narrower one by width. Example: one
                                 // tile in a videoGrid 802 wide and 600 high gives 800 / 600 ≈
                                 // 1.33, so Width 800 and Height 450.
                                 if (count == 1)
                                 {
                                     if (VideoGridWidth / VideoGridHeight > 1.7777777910232544)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width * 9 / 16;
                                     }
                                 }
                                 else if (count == 2)
                                 {
                                     // Example: two tiles in a grid 1202 wide and 300 high give
                                     // 1200 / 300 = 4, above 3.5556, so Height 300 and Width 300 ×
                                     // 1.7778 × 2 ≈ 1066.7.
                                     if (VideoGridWidth / VideoGridHeight > 3.5555555820465088)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544 * 2;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width / 2 * 9 / 16;
                                     }
                                 }
                                 else if (count >= 3 && count <= 4)
                                 {
                                     if (VideoGridWidth / VideoGridHeight > 1.7777777910232544)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width * 9 / 16;
                                     }
                                 }
                                 else if (count >= 5 && count <= 6)
                                 {
                                     // Example: five tiles in a grid 962 wide and 300 high give
                                     // 960 / 300 = 3.2, above 2.6667, so Height 300 and Width 300
                                     // × 1.7778 × 3 / 2 = 800.
                                     if (VideoGridWidth / VideoGridHeight > 2.6666667461395264)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544 * 3 / 2;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width / 3 * 2 * 9 / 16;
                                     }
                                 }
                                 else if (count > 6 && count <= 9)
                                 {
                                     if (VideoGridWidth / VideoGridHeight > 1.7777777910232544)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width * 9 / 16;
                                     }
                                 }
                                 else if (count > 9 && count <= 12)
                                 {
                                     if (VideoGridWidth / VideoGridHeight > 2.370370388031006)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544 * 4 / 3;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width / 4 * 3 * 9 / 16;
                                     }
                                 }
                                 else
                                 {
                                     if (VideoGridWidth / VideoGridHeight > 1.7777777910232544)
                                     {
                                         Height = (float)VideoGridHeight;
                                         Width = Height * (float)1.7777777910232544;
                                     }
                                     else
                                     {
                                         Width = (float)VideoGridWidth;
                                         Height = Width * 9 / 16;
                                     }
                                 }
                             });

        }

        /// <summary>
        /// Applies one state change to every listed member, then re-sorts, re-lays out and calls
        /// RequistVideoContact once for the whole batch. Unknown numbers are skipped and
        /// "shareState" changes nothing.
        /// </summary>
        public void UpdateMemberDeviceStates(string stateType, List<ConfMemberInfo> numbers, bool state)
        {
            foreach (var item in numbers)
            {
                var member = MemberShowInfo.FirstOrDefault(x => x.Number == item.Number);
                if (member == null)
                    continue;
                switch (stateType)
                {
                    case "cam":
                        member.IsCloseVideo = state;
                        // A closed camera also drops the member's last frame, so the tile no
                        // longer shows the old image.
                        if (member.IsCloseVideo)
                        {
                            member.ImageFrame = null;
                        }
                        break;
                    case "mic":
                        member.IsCloseMic = state;
                        break;
                    case "speaker":
                        member.IsCloseSpeaker = state;
                        break;
                    case "shareState":
                        break;

                }
            }
            UpdataCurrentMember();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        public void UpdateMemberNickName(string number, string nickName)
        {
            // An unknown number changes nothing; otherwise the rename is followed by a full
            // re-sort and layout update.
            var member = MemberShowInfo.FirstOrDefault(x => x.Number == number);
            if (member == null) return;
            member.NickName = nickName;
            UpdataCurrentMember();
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Returns false and raises nothing when the new value equals the current one under
            // EqualityComparer<T>.Default; the calling member's name becomes the property name.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
