/*
 * Backs a floating screen-share control bar: it expands and collapses, pauses and resumes the
 * share, toggles a whiteboard bar and shows the meeting time. The State property drives the
 * TopVisibility/BottomVisibility pair, and StartAutoCollapseTimer collapses the bar two seconds
 * later unless IsHovered is set by then. Winload saves the chat sidebar visibility, hides the
 * sidebars and subscribes to the aggregator events, and WinClose undoes each of these and stops
 * the share. Pause and continue dim the pause control for one second through a one-shot
 * DispatcherTimer. Whiteboard events cache the undo/redo/clear flags used when the bar is opened,
 * and a display-mode change swaps the meeting clock over to a local SafeTimerState.
 */
using CallService;
using CallService.EventArgs;
using MControls;
using MToolKit.MVVM.Framework;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using NorriNor.ViewModels.WhiteBoard;

namespace NorriNor.ViewModels
{
    public class ShareViewModel : BaseViewModel
    {
        /// <summary>
        /// Expanded shows the top panel and Collapsed shows the bottom one (see UpdateVisibility).
        /// Expanded is the enum's default value, so a new instance starts expanded.
        /// </summary>
        public enum WindowState { Expanded, Collapsed }
        private bool _isHovered;
        /// <summary>
        /// Each new auto-collapse request cancels the previous source, so only the most recent
        /// two-second delay can collapse the bar.
        /// </summary>
        private CancellationTokenSource _autoCollapseCts;
        private WindowState _windowState;
        /// <summary>
        /// Created by DisplayModeChanged and disposed there or in WinClose; null until the first
        /// display-mode change and again after close.
        /// </summary>
        private SafeTimerState _timerState;

        /// <summary>
        /// Initial values match the default Expanded state: top visible, bottom collapsed.
        /// </summary>
        private Visibility _topVisibility = Visibility.Visible;
        private Visibility _bottomVisibility = Visibility.Collapsed;

        public ICommand ExpandCommand { get; set; }
        public ICommand IsHoveredCommand { get; set; }
        public ICommand CollapseCommand { get; set; }
        public Action UpdatePosition { get; set; }
        /// <summary>
        /// The continuation runs on a thread-pool thread (TaskScheduler.Default), so the State
        /// change is marshalled to the UI dispatcher. A cancelled delay completes as canceled and
        /// is skipped. IsHovered is read only when the delay ends, so hovering at any point within
        /// the two seconds keeps the bar expanded.
        /// </summary>
        void StartAutoCollapseTimer()
        {
            _autoCollapseCts?.Cancel();
            _autoCollapseCts = new CancellationTokenSource();

            Task.Delay(TimeSpan.FromSeconds(2), _autoCollapseCts.Token)
                .ContinueWith(t => {
                    if (!t.IsCanceled && !IsHovered)
                    {
                        Application.Current.Dispatcher.Invoke(() => State = WindowState.Collapsed);
                    }
                }, TaskScheduler.Default);
        }
        public WindowState State
        {
            get => _windowState;
            // Only an actual change raises notification and recomputes the panels; assigning the
            // current state does nothing.
            set
            {
                if (_windowState != value)
                {
                    _windowState = value;
                    RaisePropertyChanged("State");
                    UpdateVisibility();
                }
            }
        }

        public Visibility TopVisibility
        {
            get => _topVisibility;
            set
            {
                if (_topVisibility != value)
                {
                    _topVisibility = value;
                    RaisePropertyChanged("TopVisibility");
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
                    RaisePropertyChanged("BottomVisibility");
                }
            }
        }
        /// <summary>
        /// Set true by IsHoveredCommand, and cleared by StartDropCloseCheck and on collapse; it is
        /// read only when the auto-collapse delay expires.
        /// </summary>
        public bool IsHovered
        {
            get => _isHovered;
            set
            {
                if (_isHovered != value)
                {
                    _isHovered = value;
                    RaisePropertyChanged("IsHovered");
                }
            }
        }

        /// <summary>
        /// Collapsing also clears IsHovered, so a stale hover cannot block the next auto-collapse
        /// after the bar is expanded again.
        /// </summary>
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
                    IsHovered = false;
                    break;
            }
        }

        bool isPause;
        public bool IsPause
        {
            get { return isPause; }
            set
            {
                isPause = value;
                RaisePropertyChanged("IsPause");
            }
        }

        bool shareSetIsChecked;
        public bool ShareSetIsChecked
        {
            get
            {
                return shareSetIsChecked;
            }
            set
            {
                shareSetIsChecked = value;
                RaisePropertyChanged("ShareSetIsChecked");
            }
        }

        bool isCollectPcSound;
        public bool IsCollectPcSound
        {
            get
            {
                return isCollectPcSound;
            }
            set
            {
                isCollectPcSound = value;
                RaisePropertyChanged("IsCollectPcSound");
            }
        }

        bool isVideoFrist;
        public bool IsVideoFrist
        {
            get
            {
                return isVideoFrist;
            }
            set
            {
                isVideoFrist = value;
                RaisePropertyChanged("IsVideoFrist");
            }
        }

        /// <summary>
        /// 1 is full opacity; PauseShare and ContinueShare drop it to 0.5 until TimerTick restores
        /// it.
        /// </summary>
        double pauseOpacity = 1;
        public double PauseOpacity {
            get
            {
                return pauseOpacity;
            }
            set
            {
                pauseOpacity = value;
                RaisePropertyChanged("PauseOpacity");
            }
        }

        /// <summary>
        /// True when no pause/continue cooldown is running; false for the one second after either
        /// command.
        /// </summary>
        bool pauseTimeStop = true;
        public bool PauseTimeStop
        {
            get
            {
                return pauseTimeStop;
            }
            set
            {
                pauseTimeStop = value;
                RaisePropertyChanged("PauseTimeStop");
            }
        }

        bool commentsIsEnable;
        /// <summary>
        /// 可批注属性--绑定批注按钮是否可用
        /// </summary>
        public bool CommentsIsEnable
        {
            get
            {
                return commentsIsEnable;
            }
            set
            {
                if (commentsIsEnable != value)
                {
                    commentsIsEnable = value;
                    RaisePropertyChanged("CommentsIsEnable");
                }
            }
        }

        /// <summary>
        /// Starts false, so the exit command stays unavailable until StartCountdown turns it on.
        /// </summary>
        private bool _isButtonEnabled;
        /// <summary>
        /// 记录结束共享按钮是否能使用
        /// </summary>
        public bool IsButtonEnabled
        {
            get => _isButtonEnabled;
            // The setter calls ExitShareCommand.RaiseCanExecuteChanged, so ExitShareCommand must
            // already exist when the value changes; InitializedCommand creates it.
            set
            {
                if (_isButtonEnabled != value)
                {
                    _isButtonEnabled = value;
                    RaisePropertyChanged("IsButtonEnabled");
                    ExitShareCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Filled either from MeetingTimeEventArg or, after a display-mode change, from the local
        /// SafeTimerState.
        /// </summary>
        string meetingTime="";
        /// <summary>
        /// 会议时间
        /// </summary>
        public string MeetingTime
        {
            get
            {
                return meetingTime;
            }
            set
            {
                if (meetingTime != value)
                {
                    meetingTime = value;
                    RaisePropertyChanged("MeetingTime");
                }
            }
        }

        private Visibility _pocVisibility;

        /// <summary>
        /// Collapsed by MultipleToOnePreprocessHandle and made visible again in WinClose.
        /// </summary>
        public Visibility PocVisibility
        {
            get => _pocVisibility;
            set
            {
                _pocVisibility = value;
                RaisePropertyChanged("PocVisibility");
            }
        }

        /// <summary>
        /// Set only by MultipleToOnePreprocessHandle and reset in Winload. In WinClose it selects
        /// StopScreen(0) plus reactivating MainView instead of publishing ExitShareEventArg.
        /// </summary>
        public bool IsPreviousMode { get; set; }
        public ICommand PauseShareCommand { get; set; }
        public ICommand ContinueShareCommand { get; set; }

        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public DelegateCommand<object> ExitShareCommand { get; set; }
        public ICommand PanitCommand { get; set; }
        public ICommand NewShareCommand { get; set; }
        public ICommand CollectPcSoundCommand { get; set; }
        public ICommand VideoFluentCommand { get; set; }

        /// <summary>
        /// One-second, one-shot cooldown used after pause or continue.
        /// </summary>
        DispatcherTimer _timer;

        /// <summary>
        /// Hover is cleared before the delay starts, so the bar collapses two seconds later unless
        /// the pointer re-enters.
        /// </summary>
        public void StartDropCloseCheck()
        {
            IsHovered = false;
            StartAutoCollapseTimer();
        }

        /// <summary>
        /// The timer is configured but not started; the pause and continue commands start it and
        /// TimerTick stops it on the first tick.
        /// </summary>
        protected override void InitializedAttribute()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromSeconds(1);
            _timer.Tick += TimerTick;
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(Winload);
            ClosedCommand = new DelegateCommand<object>(WinClose);
            ExitShareCommand = new DelegateCommand<object>(Exitshare, CanExecuteMethod);
            NewShareCommand= new DelegateCommand<object>(Newshare);
            PauseShareCommand = new DelegateCommand<object>(PauseShare);
            ContinueShareCommand = new DelegateCommand<object>(ContinueShare);
            PanitCommand = new DelegateCommand<object>(Paint);
            // Takes a bool. It closes the settings dropdown, applies the choice, then schedules a
            // collapse; VideoFluentCommand below follows the same order.
            CollectPcSoundCommand = new DelegateCommand<bool>(e =>
            {
                ShareSetIsChecked = false;
                DeviceService.ScreenSetMicrophoneEnable(e);
                StartDropCloseCheck();
            });
            VideoFluentCommand = new DelegateCommand<bool>(e =>
            {
                ShareSetIsChecked = false;
                CallService.ShareScreenService.SetVideoFluent(e);
                StartDropCloseCheck();
            });

            ExpandCommand = new DelegateCommand<object>(_ => State = WindowState.Expanded);
            IsHoveredCommand = new DelegateCommand<object>(_ => IsHovered = true);
            CollapseCommand = new DelegateCommand<object>(_ => State = WindowState.Collapsed);
        }

        /// <summary>
        /// Raised through the aggregator: it shows the full bar and then schedules it to collapse
        /// again.
        /// </summary>
        private void ShowMoreControlBar(object arg1, EventHandlers.ShowMoreControlBarsEventArg arg)
        {
            State = WindowState.Expanded;
            StartDropCloseCheck();
        }

        protected override void RegisterLanguageHandle()
        {
            
        }

        /// <summary>
        /// Stops on the first tick, so each start gives one tick; that tick restores the pause
        /// control.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            _timer.Stop();
            PauseOpacity = 1;
            PauseTimeStop = true;
        }

        /// <summary>
        /// For example, a click at t=0 sets the opacity to 0.5 and PauseTimeStop to false, and
        /// about one second later TimerTick sets them back to 1 and true.
        /// </summary>
        private void PauseShare(object j)
        {
            PauseOpacity = 0.5;
            PauseTimeStop = false;
            ShareViewModelService.PauseShare();
            IsPause = true;
            _timer.Start();
        }
        /// <summary>
        /// Same cooldown as PauseShare; only the service call and the resulting IsPause value
        /// differ.
        /// </summary>
        private void ContinueShare(object j)
        {
            PauseOpacity = 0.5;
            PauseTimeStop = false;
            ShareViewModelService.ContinueShare();
            IsPause = false;
            _timer.Start();
        }
        private void Exitshare(object j)
        {
            WindowOprHelper.CloseWindow("ShareView");
        }

        /// <summary>
        /// Reads IsButtonEnabled, which holds exit back for 1.5 seconds after load.
        /// </summary>
        private bool CanExecuteMethod(object parameter)
        {
            return IsButtonEnabled;
        }

        /// <summary>
        /// async void with no error handling; after the 1.5-second delay the setter raises
        /// CanExecuteChanged for the exit command.
        /// </summary>
        private async void StartCountdown()
        {
            await Task.Delay(1500); // 延迟1.5秒 
            IsButtonEnabled = true; // 恢复按钮可用
        }

        /// <summary>
        /// Runs on load. The auto-collapse starts at once and exit is locked until the countdown
        /// ends.
        /// </summary>
        private void Winload(object j)
        {
            StartAutoCollapseTimer();
            IsButtonEnabled = false;
            StartCountdown();
            CommentsIsEnable = false;
            IsPause = false;
            IsPreviousMode = false;
            // The chat VM's current sidebar visibility is saved before both sidebars are hidden;
            // WinClose restores this saved value to both view models.
            MoveToSidebarVisibility = ViewModelLocator.GetInstance().ConferenceChatVM.MoveToSidebarVisibility;
            ViewModelLocator.GetInstance().ConferenceChatVM.MoveToSidebarVisibility = Visibility.Collapsed;
            ViewModelLocator.GetInstance().ConfManageVM.MoveToSidebarVisibility = Visibility.Collapsed;

            ShareViewModelService.Loaded();

            // Each subscription here has a matching removal in WinClose, so handlers stay attached
            // only while the window is open.
            EventAggregator<EventHandlers.ShowMoreControlBarsEventArg>.Instance.Event += ShowMoreControlBar;
            EventAggregator<EventHandlers.WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
            EventAggregator<EventHandlers.DisplayModeChangedEventArgs>.Instance.Event += DisplayModeChanged;
            EventAggregator<EventHandlers.MeetingTimeEventArg>.Instance.Event += MeetingTime_Event;

            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(ShareRestoreHandle, "ShareRestore");
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(MultipleToOnePreprocessHandle, "MultipleToOnePreprocess");
        }

        /// <summary>
        /// 会议时间刷新
        /// </summary>
        private void MeetingTime_Event(object arg1, EventHandlers.MeetingTimeEventArg arg2)
        {
            MeetingTime = arg2.Time;
        }

        /// <summary>
        /// Runs on close. Side windows and the share stop first, the stop path depends on
        /// IsPreviousMode, then timers, sidebars and subscriptions are restored or removed.
        /// </summary>
        private void WinClose(object obj)
        {
            CloseOtherWin();
            NorriNor.Services.ShareScreenService.Stop();
            CallingInfoService.SetIsDesktop(false);
            WindowOprHelper.RemoveWindowInstance("ShareView");
            // In previous mode the screen stream is stopped directly; otherwise other listeners
            // are told through ExitShareEventArg.
            if (IsPreviousMode)
                CallService.ShareScreenService.StopScreen(0);
            else
                EventAggregator<EventHandlers.ExitShareEventArg>.Instance.Publish(null, new EventHandlers.ExitShareEventArg());
            // The handler is detached before disposal and the field is nulled, so a later close or
            // display-mode change does not touch a disposed timer.
            if (_timerState != null)
            {
                _timerState.TimeUpdated -= TimerHandle;
                _timerState.Dispose();
                _timerState = null;
            }
            // Member network state is cleared only for screen-only calls.
            if(CallingInfoService.IsScreenOnly)Models.MemberNetStateManager.Instance.Clear();
            IsPause = false;
            PocVisibility = Visibility.Visible;
            ViewModelLocator.GetInstance().ConferenceChatVM.MoveToSidebarVisibility = MoveToSidebarVisibility;
            ViewModelLocator.GetInstance().ConfManageVM.MoveToSidebarVisibility = MoveToSidebarVisibility;
            EventAggregator<EventHandlers.ShowMoreControlBarsEventArg>.Instance.Event -= ShowMoreControlBar;
            EventAggregator<EventHandlers.WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
            EventAggregator<EventHandlers.DisplayModeChangedEventArgs>.Instance.Event -= DisplayModeChanged;
            EventAggregator<EventHandlers.MeetingTimeEventArg>.Instance.Event -= MeetingTime_Event;

            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Unsubscribe(ShareRestoreHandle, "ShareRestore");
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Unsubscribe(MultipleToOnePreprocessHandle, "MultipleToOnePreprocess");
            // Also depends on IsPreviousMode: only that mode brings MainView back to the front.
            if (IsPreviousMode)
                WindowOprHelper.ActivateWindow("MainView");
        }

        /// <summary>
        /// Dispatcher.Invoke runs synchronously on the UI thread, so the side windows are gone
        /// before the caller continues. ConferenceToolView is closed through its service, and only
        /// if it exists.
        /// </summary>
        public void CloseOtherWin()
        {
            Application.Current.Dispatcher.Invoke(() => {
                WindowOprHelper.CloseWindow("TipView");
                WindowOprHelper.CloseWindow("NTipView");
                WindowOprHelper.CloseWindow("SelectShareView");
                WindowOprHelper.CloseWindow("WhiteBoardBarView");
                WindowOprHelper.CloseWindow("WhiteBoardView");
                if (WindowOprHelper.IsExist("ConferenceToolView"))
                {
                    ConferenceToolViewModelService.Closed();
                }
            });
        }


        private void Newshare(object j)
        {
            ShareViewModelService.NewShare();
        }

        /// <summary>
        /// Toggles the whiteboard bar. When opening, it passes the cached dark-mode, owner, undo,
        /// redo and clear flags. The tip window is shown only while
        /// VideoViewModelService.IsShowWBTip is false and that flag is then set, so it appears
        /// once.
        /// </summary>
        private void Paint(object j)
        {
            if (WindowOprHelper.IsExist("WhiteBoardBarView"))
                WindowOprHelper.CloseWindow("WhiteBoardBarView");
            else
            {
                WhiteBoardBarViewModel whiteBoardBarViewModel = ViewModelLocator.GetInstance().GetWhiteBoardBarViewModel(_isDarkMode, _isOwner, _undoEnable, _redoEnable, _clearEnable, false);
                WindowOprHelper.CreateWindowWithDataContext("WhiteBoardBarView", whiteBoardBarViewModel);
                if (!VideoViewModelService.IsShowWBTip)
                {
                    VideoViewModelService.IsShowWBTip = true;
                    WindowOprHelper.CreateWindowWithOwner("WhiteBoardTipView", "WhiteBoardBarView", null);
                }
            }
        }

        /// <summary>
        /// Disables the comments button and the undo/redo/clear flags so the next bar opens with
        /// them off; dark mode is kept.
        /// </summary>
        public void resetWhiteboardState()
        {
            CommentsIsEnable = false;
            _clearEnable = false;
            _undoEnable = false;
            _redoEnable = false;
        }

        /// <summary>
        /// These flags are filled by WhiteBoardHandle and read by Paint; _isOwner is always true.
        /// </summary>
        private bool _isDarkMode = true;
        private readonly bool _isOwner = true;
        private bool _undoEnable = false;
        private bool _redoEnable = false;
        private bool _clearEnable = false;
        /// <summary>
        /// Holds the chat sidebar visibility captured in Winload until WinClose restores it.
        /// </summary>
        private Visibility MoveToSidebarVisibility;

        /// <summary>
        /// arg1 names the direction. "Push"/"CloseCommentsBar" has no effect, and any other type or
        /// direction is ignored.
        /// </summary>
        private void WhiteBoardHandle(object arg1, EventHandlers.WhiteBoardArg arg)
        {
            switch (arg1 as string)
            {
                case "Push":
                    {
                        switch (arg.Type)
                        {
                            case "CloseCommentsBar":
                                {
                                }
                                break;
                        }
                    }
                    break;
                case "Receive":
                    {
                        switch (arg.Type)
                        {
                            // Flag updates apply only when Message is a bool; other payloads leave
                            // the cached value unchanged.
                            case "BgColorChange":
                                {
                                    if (arg.Message is bool value)
                                    {
                                        _isDarkMode = value;
                                    }
                                }
                                break;
                            // The comments button is enabled only after the whiteboard reports
                            // data handled; resetWhiteboardState disables it again.
                            case "DealDataSuc":
                                {
                                    CommentsIsEnable = true;
                                }
                                break;
                            case "ClearEnable":
                                {
                                    if (arg.Message is bool value)
                                    {
                                        _clearEnable = value;
                                    }
                                }
                                break;
                            case "UndoEnable":
                                {
                                    if (arg.Message is bool value)
                                    {
                                        _undoEnable = value;
                                    }
                                }
                                break;
                            case "RedoEnable":
                                {
                                    if (arg.Message is bool value)
                                    {
                                        _redoEnable = value;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理还原共享
        /// </summary>
        private void ShareRestoreHandle(object arg1, BoolEventArg arg)
        {
            IsPause = false;
        }
        /// <summary>
        /// 处理开启业务时立刻退出共享的情况
        /// </summary>
        private void MultipleToOnePreprocessHandle(object arg1, BoolEventArg arg)
        {
            IsPause = false;
            IsPreviousMode = true;
            PocVisibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 显示模式改变（采集屏幕不能使用辅流服务）
        /// </summary>
        private void DisplayModeChanged(object arg1, EventHandlers.DisplayModeChangedEventArgs args)
        {
            NorriNor.Services.ShareScreenService.Stop();
            CallService.ShareScreenService.WirelessShareNoSearchUser(ShareDataService.Instance.ShareNumber);
            EventAggregator<EventHandlers.MeetingTimeEventArg>.Instance.Event -= MeetingTime_Event;
            // The previous timer is detached and disposed before a new one is created, so only one
            // timer ever updates MeetingTime.
            if (_timerState!=null)
            {
                _timerState.TimeUpdated -= TimerHandle;
                _timerState.Dispose();
            }
            _timerState = new SafeTimerState();
            _timerState.TimeUpdated += TimerHandle;
            _timerState.Start();
        }
        /// <summary>
        /// Receives the formatted time from SafeTimerState and passes it through to the bound
        /// MeetingTime.
        /// </summary>
        private void TimerHandle(string time)
        {
            MeetingTime = time;
        }
    }
}
