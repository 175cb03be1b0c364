/*
 * Drives the tray icon. It holds the localized menu captions and a visibility flag for the join
 * entry, and maps each tray command to a window action. Join and create first close an
 * outgoing-call window and reject an incoming call if either exists. Join then proceeds only when
 * User32Helper.CloseOtherWindow returns true. Creating a meeting runs room creation on a new
 * thread and switches back to the UI dispatcher to join the room and open the joining dialog. Left
 * click and the Open menu entry share one handler, which brings forward a window chosen in the
 * order video, wireless share, main.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using MToolkit.Log;
using System.Threading;
using NorriNor.Helpers.IxvoVo;
using System;


namespace NorriNor.ViewModels
{
    public class TaskbarIconViewModel : BaseViewModel
    {
        #region 属性
        /// <summary>
        /// 加入会议
        /// </summary>
        private string taskbarJoinMeeting;
        /// <summary>
        /// 创建会议
        /// </summary>
        private string taskbarCreateMeeting;
        /// <summary>
        /// 预约会议
        /// </summary>
        private string taskbarAppointMeeting;
        /// <summary>
        /// 开启
        /// </summary>
        private string taskbarOpen;
        /// <summary>
        /// 退出
        /// </summary>
        private string taskbarExit;
        public DelegateCommand<object> TaskbarLoadedCommand { get; set; }

        /// <summary>
        /// 任务栏托盘图标左击事件
        /// </summary>
        public DelegateCommand<object> TaskbarLeftClickCommand { get; set; }
        /// <summary>
        /// 任务栏托盘图标右键加入会议
        /// </summary>
        public DelegateCommand<object> TaskbarJoinMeetingCommand { get; set; }
        /// <summary>
        /// 任务栏托盘图标右键创建会议
        /// </summary>
        public DelegateCommand<object> TaskbarCreateMeetingCommand { get; set; }
        /// <summary>
        /// 任务栏托盘图标右键预约会议
        /// </summary>
        public DelegateCommand<object> TaskbarAppointMeetingCommand { get; set; }
        /// <summary>
        /// 任务栏托盘图标右键开启
        /// </summary>
        public DelegateCommand<object> TaskbarOpenCommand { get; set; }
        /// <summary>
        /// 任务栏托盘图标右键退出
        /// </summary>
        public DelegateCommand<object> TaskbarExitCommand { get; set; }


        /// <summary>
        /// 加入会议
        /// </summary>
        public string TaskbarJoinMeeting
        {
            get { return taskbarJoinMeeting; }
            set { taskbarJoinMeeting = value; RaisePropertyChanged("TaskbarJoinMeeting"); }
        }
        /// <summary>
        /// 创建会议
        /// </summary>
        public string TaskbarCreateMeeting
        {
            get { return taskbarCreateMeeting; }
            set { taskbarCreateMeeting = value; RaisePropertyChanged("TaskbarCreateMeeting"); }
        }
        /// <summary>
        /// 预约会议
        /// </summary>
        public string TaskbarAppointMeeting
        {
            get { return taskbarAppointMeeting; }
            set { taskbarAppointMeeting = value; RaisePropertyChanged("TaskbarAppointMeeting"); }
        }
        /// <summary>
        /// 开启
        /// </summary>
        public string TaskbarOpen
        {
            get { return taskbarOpen; }
            set { taskbarOpen = value; RaisePropertyChanged("TaskbarOpen"); }
        }
        /// <summary>
        /// 退出
        /// </summary>
        public string TaskbarExit
        {
            get { return taskbarExit; }
            set { taskbarExit = value; RaisePropertyChanged("TaskbarExit"); }
        }

        private Visibility taskBarJoinRoomVisibility = Visibility.Visible;
        /// <summary>
        /// 加入会议的按钮是否可见，主要用于处理会议前端替换端的情况：会议前端不显示加入会议按钮
        /// </summary>
        public Visibility TaskBarJoinRoomVisibility
        {
            get
            { return taskBarJoinRoomVisibility; }
            set
            {
                taskBarJoinRoomVisibility = value;
                RaisePropertyChanged("TaskBarJoinRoomVisibility");
            }
        }



        #endregion

        private void TaskbarLoaded(object obj)
        {
        }
        /// <summary>
        /// 任务栏托盘图标左击
        /// </summary>
        /// <param name="obj"></param>
        private void LeftClickAction(object obj)
        {
            // Tray left click and the Open menu entry both end here; the choice of window is made
            // in ActiveWindow.
            ActiveWindow();
        }
        /// <summary>
        /// 任务栏托盘图标右键加入会议
        /// </summary>
        /// <param name="obj"></param>
        private void JoinMeetingAction(object obj)
        {
            // Order matters here. The calling window and any incoming call are dealt with first,
            // then CloseOtherWindow runs, and the join window opens only when that call returns
            // true.
            if (WindowOprHelper.IsExist("CallingView"))
            {
                CallingViewModelService.WinClosed();
            }
            if (WindowOprHelper.IsExist("IncomingView"))
            {
                IncomingViewModelService.RejectCall();
            }
            if (User32Helper.CloseOtherWindow())
            {
                WindowOprHelper.CreateWindow("JoinRoomView");
            }
        }

        /// <summary>
        /// 任务栏托盘图标右键创建会议
        /// </summary>
        /// <param name="obj"></param>
        private void CreateMeetingAction(object obj)
        {
            // The same two cleanups as in JoinMeetingAction run on the UI thread before any room
            // work starts.
            LogHelper.LogInfo("Click Quickly Conference");
            if (WindowOprHelper.IsExist("CallingView"))
            {
                CallingViewModelService.WinClosed();
            }
            if (WindowOprHelper.IsExist("IncomingView"))
            {
                IncomingViewModelService.RejectCall();
            }

            var vm = ViewModelLocator.GetInstance().MainVM;
            try
            {
                // Room creation runs off the UI thread. Anything that touches windows is
                // marshalled back through the dispatcher below.
                Thread thread = new Thread(() =>
                {
                    // A value of 1 in MainViewModelService.ContectIsClose marks the network as not
                    // connected. The thread then exits without creating a room or showing
                    // anything.
                    if (MainViewModelService.ContectIsClose == 1)//当网络未连接的情况下。
                        return;
                    CallingInfoService.CreateRoom(vm.IsUsePersonalNum);

                    // With the personal-number option on, the room id is the user's own number;
                    // otherwise the literal "0" is passed. For example, IsUsePersonalNum false
                    // gives roomId "0".
                    string roomId = vm.IsUsePersonalNum ? UserInfoDPLService.GetCurrentInfoModel().Number : "0";
                    // Invoke blocks this worker thread until the UI work finishes. Creating the
                    // joining dialog has to happen on the UI thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (User32Helper.CloseOtherWindow())
                        {
                            LogHelper.LogInfo("RandomNum Meeting");
                            // Joins with the account nickname and icon. The sixth argument is the
                            // inverse of IsStartVideo, so a user who starts with video passes
                            // false there.
                            CallService.ConferenceService.JoinRoom(roomId, "",
                                    UserInfoDPLService.GetCurrentInfoModel().NickName,
                                    UserInfoDPLService.GetCurrentInfoModel().IconPath,
                                    false,
                                    !UserInfoDPLService.GetCurrentInfoModel().IsStartVideo,
                                    false, false, false, false);
                            // The tip text is set before the dialog is created, so the dialog has
                            // it when it opens.
                            ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Starting");
                            WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "MainView");
                        }
                    });
                });
                // The catch below only sees failures from creating or starting the thread.
                // Exceptions thrown inside the thread body are not caught by it.
                thread.Start();
            }
            catch (Exception ee)
            {
                LogHelper.LogError(ee);
            }
        }

        /// <summary>
        /// 任务栏托盘图标右键预约会议
        /// </summary>
        /// <param name="obj"></param>
        private void AppointMeetingAction(object obj)
        {
            // Like join, the appointment flow continues only when CloseOtherWindow returns true.
            if (User32Helper.CloseOtherWindow())
            {
                // Resets the shared appointment view model's current meeting to null before the
                // type-selection window opens, owned by MainView.
                ViewModelLocator.GetInstance().AppointMeetingVM.CurrentMeetingInfo = null;
                WindowOprHelper.CreateWindowWithOwner("SelectAppointTypeView", WindowOprHelper.GetWindow("MainView"));
            }
        }

        /// <summary>
        /// 任务栏托盘图标右键退出
        /// </summary>
        /// <param name="obj"></param>
        private void ExitAction(object obj)
        {
            try
            {
                // Failures during shutdown are logged rather than rethrown, so an exit click does
                // not throw out of the command.
                MainViewModelService.CloseApp();
            }
            catch (Exception ee)
            {
                LogHelper.LogError(ee);
            }
        }

        /// <summary>
        /// 激活程序窗口
        /// </summary>
        public void ActiveWindow()
        {
            try
            {

                // Windows are checked by priority: an open VideoView wins, then WirelessShareView,
                // then MainView. When none of them exists, nothing happens.
                if (WindowOprHelper.IsExist("VideoView"))
                {
                    // While ShareView is open alongside the video window, the video window is not
                    // raised. Instead, a ShowMoreControlBarsEventArg is published to the
                    // aggregator's subscribers.
                    if (WindowOprHelper.IsExist("ShareView"))
                    {
                        LogHelper.LogInfo("Takbar to Active ShareView");
                        EventAggregator<ShowMoreControlBarsEventArg>.Instance.Publish(null, new ShowMoreControlBarsEventArg());
                    }
                    else
                    {
                        LogHelper.LogInfo("Takbar to Active VideoView");
                        Visibility visibility = ViewModelLocator.GetInstance().VideoVM.ShareScreenStateVisibility;
                        // Shows the window through the helper, then passes its native handle to
                        // User32Helper.ShowWindow and SwitchToThisWindow to bring it to the
                        // foreground.
                        WindowOprHelper.ShowWindow("VideoView");
                        var v = new System.Windows.Interop.WindowInteropHelper(WindowOprHelper.GetWindow("VideoView")).Handle;
                        User32Helper.ShowWindow(v, 8);
                        User32Helper.SwitchToThisWindow(v, true);
                    }


                }
                else if (WindowOprHelper.IsExist("WirelessShareView"))
                {
                    // Wireless sharing is handled the same way as ShareView: an event is published
                    // and no window is raised directly.
                    EventAggregator<ShowMoreControlBarsEventArg>.Instance.Publish(null, new ShowMoreControlBarsEventArg());
                }
                else if (WindowOprHelper.IsExist("MainView"))
                {
                    LogHelper.LogInfo("Takbar to Active MainView");
                    WindowOprHelper.ShowWindow("MainView");
                    var v = new System.Windows.Interop.WindowInteropHelper(WindowOprHelper.GetWindow("MainView")).Handle;
                    User32Helper.ShowWindow(v, 8);
                    User32Helper.SwitchToThisWindow(v, true);
                }
            }
            catch (Exception ee)
            {
                LogHelper.LogError(ee);
            }
        }

        /// <summary>
        /// Public, so the captions can be refreshed from outside. RegisterLanguageHandle below is
        /// empty, and until this method runs the captions stay null.
        /// </summary>
        public void LanguageChanged()
        {
            TaskbarJoinMeeting = ResourceHelper.LoadLanFromKey("MainView_JoinMeeting");
            TaskbarCreateMeeting = ResourceHelper.LoadLanFromKey("MainView_CreateMeeting");
            TaskbarAppointMeeting = ResourceHelper.LoadLanFromKey("MainView_AppointMeeting");
            TaskbarOpen = ResourceHelper.LoadLanFromKey("Common_Open");
            TaskbarExit = ResourceHelper.LoadLanFromKey("Common_Exit");
        }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            TaskbarLoadedCommand = new DelegateCommand<object>(TaskbarLoaded);
            TaskbarLeftClickCommand = new DelegateCommand<object>(LeftClickAction);
            TaskbarJoinMeetingCommand = new DelegateCommand<object>(JoinMeetingAction);
            TaskbarCreateMeetingCommand = new DelegateCommand<object>(CreateMeetingAction);
            TaskbarAppointMeetingCommand = new DelegateCommand<object>(AppointMeetingAction);
            // Open reuses the left-click handler, so both activate the same window.
            TaskbarOpenCommand = new DelegateCommand<object>(LeftClickAction);
            TaskbarExitCommand = new DelegateCommand<object>(ExitAction);
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
