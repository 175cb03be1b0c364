/*
 * Drives the floating control bar shown during a wireless screen share. On load it picks which
 * controls are visible from the share kind (P2P call, IsSpeedShare, or a MultiToSingle display
 * mode) and starts a two-second auto-collapse. It also subscribes to whiteboard, control-bar,
 * display-mode, restore and preprocess events, plus speed-share messages; WinClose reverses all of
 * that. The bar's Expanded or Collapsed state drives TopVisibility and BottomVisibility, and
 * IsHovered holds off a pending collapse. Whiteboard toolbar flags arrive as events, are cached in
 * fields, and are handed to a new WhiteBoardBarViewModel when the pen is opened outside P2P.
 */
using CallService;
using CallService.EventArgs;
using CallService.Model;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using EventType = NorriNor.Helpers.EventType;

namespace NorriNor.ViewModels
{
    public class WirelessShareViewModel : BaseViewModel
    {
        // 私有字段
        private bool _isHovered;
        /// <summary>
        /// Holds the cancellation for the pending auto-collapse. Each restart cancels and replaces
        /// it, so only the latest delay can collapse the bar.
        /// </summary>
        private System.Threading.CancellationTokenSource _autoCollapseCts;

        // 窗口状态枚举
        public enum WindowState { Expanded, Collapsed }

        public ICommand ExpandCommand { get; set; }
        public ICommand IsHoveredCommand { get; set; }
        public ICommand CollapseCommand { get; set; }

        public Action UpdatePosition { get; set; }
        private void StartAutoCollapseTimer()
        {
            _autoCollapseCts?.Cancel(); // 取消之前的计时器
            _autoCollapseCts = new System.Threading.CancellationTokenSource();

            // The continuation runs on the thread pool for every outcome, hence the IsCanceled
            // check and the Dispatcher hop. Example: started at 0 s and again at 1.5 s, the first
            // delay is canceled and the bar collapses at 3.5 s, provided IsHovered is still false
            // then.
            Task.Delay(TimeSpan.FromSeconds(2), _autoCollapseCts.Token)
                .ContinueWith(t =>
                {
                    if (!t.IsCanceled && !IsHovered)
                    {
                        // 在UI线程执行
                        Application.Current.Dispatcher.Invoke(() => State = WindowState.Collapsed);
                    }
                }, TaskScheduler.Default);
        }

        // 当前状态属性（带变更通知）
        public WindowState State
        {
            get => _windowState;
            set
            {
                // Only a real change notifies and recomputes visibility, so assigning the current
                // state does nothing.
                if (_windowState != value)
                {
                    _windowState = value;
                    RaisePropertyChanged(nameof(State));
                    UpdateVisibility();
                }
            }
        }

        // 可见性属性（带变更通知）
        public Visibility TopVisibility
        {
            get => _topVisibility;
            set
            {
                if (_topVisibility != value)
                {
                    _topVisibility = value;
                    RaisePropertyChanged(nameof(TopVisibility));
                }
            }
        }

        public Visibility BottomVisibility
        {
            get => _bottomVisibility;
            set
            {
                if (_bottomVisibility != value)
                {
                    _bottomVisibility = value;
                    RaisePropertyChanged(nameof(BottomVisibility));
                }
            }
        }

        // 悬停状态属性（带变更通知）
        public bool IsHovered
        {
            get => _isHovered;
            set
            {
                if (_isHovered != value)
                {
                    _isHovered = value;
                    RaisePropertyChanged(nameof(IsHovered));
                }
            }
        }

        // 根据状态更新可见性
        private void UpdateVisibility()
        {
            switch (_windowState)
            {
                case WindowState.Expanded:
                    TopVisibility = Visibility.Visible;
                    BottomVisibility = Visibility.Collapsed;
                    break;

                case WindowState.Collapsed:
                    TopVisibility = Visibility.Collapsed;
                    BottomVisibility = Visibility.Visible;
                    IsHovered = false; // 收起时自动取消悬停
                    break;
            }
        }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<WirelessShareViewModel>(vm =>
            {
                // Any of these three cases hides the paint button and enables comments. In the
                // plain case paint is shown, but comments stay disabled until a whiteboard
                // DealDataSuc message arrives.
                if (CallingInfoService.IsP2P() || ShareDataService.Instance.IsSpeedShare || ShareDataService.Instance.CurrentDisplayMode == DisplayMode.MultiToSingle)
                {
                    PaintVisibility = Visibility.Collapsed;
                    CommentsIsEnable = true;
                }
                else
                {
                    PaintVisibility = Visibility.Visible;
                    CommentsIsEnable= false;
                }
                 // Both branches assign, so VideoFristVisibility and PocVisibility reflect this
                 // load rather than any earlier value.
                 if (ShareDataService.Instance.IsSpeedShare) VideoFristVisibility = Visibility.Collapsed; else VideoFristVisibility = Visibility.Visible;
                if (ShareDataService.Instance.CurrentDisplayMode == DisplayMode.MultiToSingle) PocVisibility = Visibility.Collapsed; else PocVisibility = Visibility.Visible;
                StartAutoCollapseTimer();
                WirelessShareViewModelService.Loaded(vm);
                // Handlers are attached with += each time Loaded runs and removed as a set in
                // WinClose. A second Loaded without a close in between would therefore deliver
                // each event twice.
                EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
                EventAggregator<ShowMoreControlBarsEventArg>.Instance.Event += ShowMoreControlBar;
                EventAggregator<DisplayModeChangedEventArgs>.Instance.Event += DisplayModeChanged;
                XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(ShareRestoreHandle, "ShareRestore");
                XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(MultipleToOnePreprocessHandle, "MultipleToOnePreprocess");
                // Attached only for a speed share; the matching detach in WinClose tests the same
                // flag.
                if (ShareDataService.Instance.IsSpeedShare) VShareService.Instance.OnVShareMessage += HandleVShareMessage;
            });
            ClosedCommand = new DelegateCommand<object>(WinClose);
            PanitCommand = new DelegateCommand<object>(Panit);
            NewShareCommand = new DelegateCommand<WirelessShareViewModel>(WirelessShareViewModelService.NewShare);
            PauseShareCommand = new DelegateCommand<WirelessShareViewModel>(WirelessShareViewModelService.PauseShare);
            ContinueShareCommand = new DelegateCommand<WirelessShareViewModel>(WirelessShareViewModelService.ContinueShare);
            ExitShareCommand =  new DelegateCommand<WirelessShareViewModel>(ExitShare);
            VideoFluentCommand =  new DelegateCommand<bool>(e =>
            {
                // Clears ShareSetIsChecked and applies the choice. StartDropCloseCheck then clears
                // hover and restarts the two-second collapse; the PC-sound command below follows
                // the same order.
                ShareSetIsChecked = false;
                CallService.ShareScreenService.SetVideoFluent(e);
                StartDropCloseCheck();
            });
            CollectPcSoundCommand =  new DelegateCommand<bool>(e =>
            {
                ShareSetIsChecked = false;
                DeviceService.WirelessScreenSetMicrophoneEnable(e);
                StartDropCloseCheck();
            });
            // Expanding here starts no collapse timer, while ShowMoreControlBar both expands and
            // starts it. IsHoveredCommand only sets the flag that blocks a pending collapse.
            ExpandCommand = new DelegateCommand<object>(_ => State = WindowState.Expanded);
            IsHoveredCommand = new DelegateCommand<object>(_ => IsHovered = true);
            CollapseCommand = new DelegateCommand<object>(_ => State = WindowState.Collapsed);
        }

        private void ExitShare(WirelessShareViewModel model) 
        {
            // Only closes the window by name; the share teardown itself is in WinClose.
            WindowOprHelper.CloseWindow("WirelessShareView");
        }

        private void HandleVShareMessage(EventType eventType, object data)
        {
            switch (eventType)
            {
                case EventType.None:
                    break;

                // Receive and Exception share one branch. It acts only when data is an
                // ErrorMessage while SharingState is Sharing; otherwise the message is just
                // written to the console.
                case EventType.Receive:
                case EventType.Exception:
                    //高速投屏过程中掉线
                    Console.WriteLine($"收到消息: {eventType}, 数据: {data}");
                    if (data is ErrorMessage msg1)
                    {

                        if (VShareService.Instance.SharingState == SharingState.Sharing)
                        {
                            LogHelper.LogInfo($"高速投屏途中链接断开，错误详情: {msg1}");
                            // Window work is marshalled to the UI thread with Invoke, which blocks
                            // this handler until the bar is closed and the topmost notice is
                            // shown.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                WindowOprHelper.CloseWindow("WirelessShareView");
                                Controls.Base.NoticeView noticView = new Controls.Base.NoticeView(ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForShareScreen"), 8);
                                noticView.Topmost = true;
                                noticView.Show();
                            });
                        }
                    }
                    break;
                case EventType.Disconnect:
                    //大屏正常掉线
                    if (VShareService.Instance.SharingState == SharingState.Sharing)
                    {
                        LogHelper.LogInfo($"高速投屏途中大屏主动断开");
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            WindowOprHelper.CloseWindow("WirelessShareView");
                        });
                    }
                    break;
            }
        }

        protected override void RegisterLanguageHandle()
        {
            
        }

        public ICommand NewShareCommand { get; set; }

        public ICommand PauseShareCommand { get; set; }
        public ICommand ContinueShareCommand { get; set; }
        public ICommand PanitCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand ExitShareCommand { get; set; }

        public ICommand VideoFluentCommand { get; set; }

        public ICommand CollectPcSoundCommand {  get; set; }

        private bool isPause;

        public bool IsPause
        {
            get => isPause;
            set { isPause = value; RaisePropertyChanged(nameof(IsPause)); }
        }

        private bool shareSetIsChecked = false;

        public bool ShareSetIsChecked
        {
            get { return shareSetIsChecked; }
            set { shareSetIsChecked = value;RaisePropertyChanged(nameof(ShareSetIsChecked)); }
        }

        private bool isCollectPcSound = false;

        public bool IsCollectPcSound
        {
            get { return isCollectPcSound; }
            set { isCollectPcSound = value; RaisePropertyChanged(nameof(IsCollectPcSound)); }
        }

        private bool isVideoFrist = true;

        public bool IsVideoFrist
        {
            get { return isVideoFrist; }
            set { isVideoFrist = value; RaisePropertyChanged(nameof(IsVideoFrist)); }
        }

        private Visibility videoFristVisibility = Visibility.Visible;

        public Visibility VideoFristVisibility
        {
            get { return videoFristVisibility; }
            set { if (videoFristVisibility != value) { videoFristVisibility = value; RaisePropertyChanged(nameof(VideoFristVisibility)); } }
        }

        private bool commentsIsEnable = false;

        public bool CommentsIsEnable
        {
            get { return commentsIsEnable; }
            set { if (commentsIsEnable != value) { commentsIsEnable = value; RaisePropertyChanged(nameof(CommentsIsEnable)); } }
        }

        private Visibility paintVisibility = Visibility.Collapsed;

        public Visibility PaintVisibility
        {
            get { return paintVisibility; }
            set { if (paintVisibility != value) { paintVisibility = value; RaisePropertyChanged(nameof(PaintVisibility)); } }
        }

        private bool _shouldResetTimer;
        public bool ShouldResetTimer
        {
            get => _shouldResetTimer;
            set
            {
                _shouldResetTimer = value;
                RaisePropertyChanged(nameof(ShouldResetTimer));
            }
        }

        private Visibility _pocVisibility = Visibility.Visible;
        public Visibility PocVisibility
        {
            get => _pocVisibility;
            set
            {
                _pocVisibility = value;
                RaisePropertyChanged(nameof(PocVisibility));
            }
        }


        private void ShowMoreControlBar(object arg1, ShowMoreControlBarsEventArg arg)
        {
            State = WindowState.Expanded;
            StartDropCloseCheck();
        }
        /// <summary>
        /// This undoes everything Loaded did: it ends the share (its P2P call or its room), resets
        /// the shared state, closes related windows and the pen, and detaches every handler. The
        /// share data is cleared last because the unsubscribe just before it reads IsSpeedShare.
        /// </summary>
        private void WinClose(object obj)
        {
            // Clearing IsShowWBTip lets the whiteboard tip show again the first time the pen is
            // opened in the next share.
            VideoViewModelService.IsShowWBTip = false;
            VideoViewModelService.sessionId = string.Empty;
            CallingInfoService.SetIsDesktop(false);
            NorriNor.Services.ShareScreenService.Stop();
            CallService.ShareScreenService.StopWirelessShare();
            // After this reset, a late speed-share message no longer passes the Sharing checks in
            // HandleVShareMessage.
            VShareService.Instance.SharingState = SharingState.None;
            IsPause = false;
            PocVisibility = Visibility.Visible;
            ViewModelLocator.GetInstance().TaskbarIconVM.TaskBarJoinRoomVisibility = Visibility.Visible;
            CloseOtherWin();
            WindowOprHelper.RemoveWindowInstance("WirelessShareView");
            WirelessShareViewModelService.CloseOtherWin();
            EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
            EventAggregator<ShowMoreControlBarsEventArg>.Instance.Event -= ShowMoreControlBar;
            EventAggregator<DisplayModeChangedEventArgs>.Instance.Event -= DisplayModeChanged;
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Unsubscribe(ShareRestoreHandle, "ShareRestore");
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Unsubscribe(MultipleToOnePreprocessHandle, "MultipleToOnePreprocess");
            if (ShareDataService.Instance.IsSpeedShare)  VShareService.Instance.OnVShareMessage -= HandleVShareMessage;
            ShareDataService.Instance.ClearShareData();
        }

        private void DisplayModeChanged(object arg1, DisplayModeChangedEventArgs args)
        {
            NorriNor.Services.ShareScreenService.Stop();
            // Stops the local share and calls WirelessShareNoSearchUser with the stored
            // ShareNumber.
            CallService.ShareScreenService.WirelessShareNoSearchUser(ShareDataService.Instance.ShareNumber);
        }

        public static void CloseOtherWin()
        {
            // Static and run through the dispatcher, so it can be called from any thread. Invoke
            // returns only after the windows are closed.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                WindowOprHelper.CloseWindow("TipView");
                WindowOprHelper.CloseWindow("NTipView");
                WindowOprHelper.CloseWindow("SelectShareView");
                WindowOprHelper.CloseWindow("WhiteBoardBarView");
                WindowOprHelper.CloseWindow("WhiteBoardView");
                WindowOprHelper.CloseWindow("CallStatusView");
                // This nested Invoke already runs on the dispatcher thread, so it executes inline,
                // in order with the closes above.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    System.Windows.WindowCollection collection = Application.Current.Windows;
                    foreach (var window in collection)
                    {
                        Window currentWindow = window as Window;
                        // Windows not closed by name above are matched here, by Tag for
                        // OkCancelView and by Title for RightBottomTipBox. A window matching
                        // neither stays open.
                        if (currentWindow.Tag != null && currentWindow.Tag.ToString() == "OkCancelView")
                        {
                            currentWindow.Close();
                        }
                        if (currentWindow.Title == "RightBottomTipBox")
                        {
                            currentWindow.Close();
                        }
                    }
                });
                // Activated last so MainView comes forward after the share windows have closed.
                WindowOprHelper.ActivateWindow("MainView");
            }));
        }

        public void StartDropCloseCheck() 
        {
            // Clearing hover first matters, because the timer's continuation skips the collapse
            // while IsHovered is true.
            IsHovered = false;
            StartAutoCollapseTimer();
        }

        private void Panit(object obj)
        {
            // A P2P share uses an external drawing program; other shares toggle the in-app
            // whiteboard bar.
            if (CallingInfoService.IsP2P())
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                try
                {
                    System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("InkCanvasPaint");
                    // If any process named InkCanvasPaint is already running, nothing is launched,
                    // so repeated clicks do not start a second copy while one runs.
                    if (processes.Count() > 0) return;
                    process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "InkCanvasPaint.exe";
                    process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                    process.Start();
                    // Close releases this Process object's resources; the started program keeps
                    // running. A failure to start is swallowed after the same cleanup.
                    process.Close();
                }
                catch (Exception)
                {
                    process.Close();
                }
            }
            else
            {
                // The pen button toggles, so a second press closes a bar that is already open.
                if (WindowOprHelper.IsExist("WhiteBoardBarView"))
                    WindowOprHelper.CloseWindow("WhiteBoardBarView");
                else
                {
                    // The bar is built from the flags last cached by WhiteBoardHandle, so it opens
                    // with the current dark mode and undo, redo and clear states.
                    var vwbvm = ViewModelLocator.GetInstance().GetWhiteBoardBarViewModel(_isDarkMode, _isOwner, _undoEnable, _redoEnable, _clearEnable, false);
                    WindowOprHelper.CreateWindowWithDataContext("WhiteBoardBarView", vwbvm);
                    // The tip window is owned by the bar. It is shown once per share, until
                    // WinClose resets IsShowWBTip.
                    if (!VideoViewModelService.IsShowWBTip)
                    {
                        VideoViewModelService.IsShowWBTip = true;
                        WindowOprHelper.CreateWindowWithOwner("WhiteBoardTipView", "WhiteBoardBarView", null);
                    }
                }
            }
        }

        public void resetWhiteboardState()
        {
            // Returns comments and the undo, redo and clear flags to their defaults; _isDarkMode
            // and _isOwner keep their values.
            CommentsIsEnable = false;
            _clearEnable = false;
            _undoEnable = false;
            _redoEnable = false;
        }

        private void WhiteBoardHandle(object arg1, WhiteBoardArg arg)
        { 
            // The sender object is matched against string constants, so a non-string sender falls
            // to default. Push messages change nothing here, including CloseCommentsBar.
            switch (arg1)
            {
                case "Push":
                    if (arg.Type == "CloseCommentsBar")
                    {
                        break;
                    }
                    break;
                case "Receive":
                    // Each flag type updates its field only when Message is a bool; any other
                    // payload is ignored and the old value kept. Example: UndoEnable carrying true
                    // sets _undoEnable, so the next bar opens with undo enabled.
                    if (arg.Type == "BgColorChange" && arg.Message is bool isDarkMode)
                    {
                        _isDarkMode = isDarkMode;
                    }
                    else if (arg.Type == "DealDataSuc")
                    {
                        CommentsIsEnable = true;
                    }
                    else if (arg.Type == "ClearEnable" && arg.Message is bool clearEnable)
                    {
                        _clearEnable = clearEnable;
                    }
                    else if (arg.Type == "UndoEnable" && arg.Message is bool undoEnable)
                    {
                        _undoEnable = undoEnable;
                    }
                    else if (arg.Type == "RedoEnable" && arg.Message is bool redoEnable)
                    {
                        _redoEnable = redoEnable;
                    }
                    break;
                default:
                    break;
            }

        }

        private void ShareRestoreHandle(object arg1, BoolEventArg arg) 
        {
            IsPause = false;
        }
        private void MultipleToOnePreprocessHandle(object arg1, BoolEventArg arg)
        {
            IsPause = false;
            // Besides resuming, this hides the Poc control, as a MultiToSingle display mode does
            // at load.
            PocVisibility = Visibility.Collapsed;
        }

        private Visibility _topVisibility = Visibility.Visible;
        private Visibility _bottomVisibility = Visibility.Collapsed;
        /// <summary>
        /// Defaults to Expanded, the first enum member, which matches the Top Visible and Bottom
        /// Collapsed initializers. The first switch to Collapsed is therefore a real change.
        /// </summary>
        private WindowState _windowState;

        // 控制栏状态字段
        private bool _isDarkMode = true;
        /// <summary>
        /// Never changed in this class, so the whiteboard bar is always built as owner.
        /// </summary>
        private bool _isOwner = true;
        private bool _undoEnable = false;
        private bool _redoEnable = false;
        private bool _clearEnable = false;


        /// <summary>
        /// Pulses ShouldResetTimer true, then false after about 10 ms, so a binding sees a change
        /// even though the value ends at false. FromCurrentSynchronizationContext needs a current
        /// context such as the UI thread's and throws without one, so this must be called there.
        /// </summary>
        private void ResetTimer()
        {
            // 先重置后开始
            ShouldResetTimer = true;
            Task.Delay(10).ContinueWith(_ => ShouldResetTimer = false,
                TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
