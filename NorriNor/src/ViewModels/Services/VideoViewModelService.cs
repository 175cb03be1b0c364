using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using CallService;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using NorriNor.Consts;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// The meeting screen's (VideoView) jobs: the window, the layout of the members (tiles, one
    /// large, avatars, pages), the devices, the chat bar, invitations, the member list, the
    /// meeting's link and clock, and the zoom of a shared screen. VideoViewModel keeps the state,
    /// this class changes it and calls the call layer.
    /// </summary>
    public static class VideoViewModelService
    {
        /// <summary>
        /// The session of the call or meeting (its whiteboard joins it).
        /// </summary>
        public static string sessionId = string.Empty;

        /// <summary>
        /// The whiteboard's tip was shown in this share.
        /// </summary>
        public static bool IsShowWBTip = false;

        /// <summary>
        /// How long a notice stays on the meeting screen.
        /// </summary>
        private const int TipSeconds = 3;

        private static DispatcherTimer meetingClock;
        private static DateTime meetingStart;
        private static Point dragStart;
        private static bool isDragging;
        private static WindowState stateBeforeFullScreen = WindowState.Normal;

        #region window

        /// <summary>
        /// The meeting window has loaded: it gets the devices of this machine with the user's
        /// choices, the zoom levels, the meeting clock, and the layout of the members.
        /// </summary>
        public static void WinLoaded(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.Win = param?.Sender as Views.VideoView ?? WindowOprHelper.GetWindow("VideoView") as Views.VideoView;
            var user = UserInfoDPLService.GetCurrentInfoModel();
            vm.SoftwareName = SoftwareInfoModel.Instance.SoftwareName;
            // A meeting shows its side strip with the button that hides it (the grid itself follows Mode).
            vm.CONFHideWinBtnVisible = vm.IsConference && !vm.CONFIsHideWin ? Visibility.Visible : Visibility.Collapsed;
            vm.CONFShowWinBtnVisible = vm.IsConference && vm.CONFIsHideWin ? Visibility.Visible : Visibility.Collapsed;
            vm.InviteIsEnabled = true;

            vm.VideoDeviceCollection = new ObservableCollection<string>(DeviceService.GetCamera() ?? new string[0]);
            vm.AudioSpeakersCollection = new ObservableCollection<string>(DeviceService.GetSpeaker() ?? new string[0]);
            vm.AudioMicrophonesCollection = new ObservableCollection<string>(DeviceService.GetMicrophone() ?? new string[0]);
            vm.DefaultSpeaker = DeviceService.GetDefaultSpeaker();
            vm.DefaultMicrphone = DeviceService.GetDefaultMicrophone();
            vm.VideoDeviceIndex = IndexOf(vm.VideoDeviceCollection, user?.VideoDeviceName, user?.VideoDeviceIndex ?? 0);
            vm.AudioSpeakerIndex = IndexOf(vm.AudioSpeakersCollection, user?.SelectedSpeakerName, 0);
            vm.AudioMicrophoneIndex = IndexOf(vm.AudioMicrophonesCollection, user?.SelectedMicrophoneName, 0);
            vm.CameraEnable = vm.VideoDeviceCollection.Count > 0;
            vm.SpeakerEnable = vm.AudioSpeakersCollection.Count > 0;
            vm.MicroPhoneEnable = vm.AudioMicrophonesCollection.Count > 0;
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            vm.IsOpenVideoDevice = self != null ? !self.IsCloseVideo : CallingInfoService.IsOpenCamera();
            vm.IsOpenAudioMicrophone = self != null ? !self.IsCloseMic : CallingInfoService.IsOpenMic();
            vm.IsOpenAudioSpeaker = true;

            if (vm.ScaleAdaptiveList.Count == 0)
            {
                foreach (var level in new[] { "50%", "75%", "100%", "150%", "200%" })
                    vm.ScaleAdaptiveList.Add(new ScaleLevelModel { ScaleLevel = level, Checked = level == "100%" });
                vm.AdaptiveLevelIndex = 2;
            }
            vm.RenderScaleValue = 1;

            meetingStart = DateTime.Now;
            vm.MeetingTime = "00:00:00";
            if (meetingClock == null)
            {
                meetingClock = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
                meetingClock.Tick += (s, e) =>
                {
                    var elapsed = DateTime.Now - meetingStart;
                    ViewModelLocator.GetInstance().VideoVM.MeetingTime = string.Format("{0:00}:{1:00}:{2:00}", (int)elapsed.TotalHours, elapsed.Minutes, elapsed.Seconds);
                };
            }
            meetingClock.Start();

            vm.ViewOpacity = 1;
            vm.UpdataCurrentMember();
        }

        private static int IndexOf(ObservableCollection<string> items, string name, int fallback)
        {
            int index = string.IsNullOrEmpty(name) ? -1 : items.IndexOf(name);
            if (index >= 0) return index;
            return fallback >= 0 && fallback < items.Count ? fallback : (items.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Closes the meeting window; with isConfirm the user is asked first (leave, end or hang
        /// up), also after an earlier prompt was cancelled. False when the user kept the meeting.
        /// </summary>
        public static async Task<bool> WinClosed(bool isConfirm)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.RequireCloseConfirmation = isConfirm;
            return await WindowOprHelper.CloseWindowAsync("VideoView");
        }

        /// <summary>
        /// Forgets the last call: its members, chat, room and layout.
        /// </summary>
        public static void ClearData(VideoViewModel vm)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.ClearData();
                vm.MemberShowInfo.Clear();
                vm.ChatRecordList.Clear();
                lock (vm._tipLock)
                {
                    vm.MeetingStateTips.Clear();
                }
            });
            vm.RoomInfo = new RoomInfoModel();
            vm.IsConference = false;
            vm.RoomId = "";
            vm.RoomName = "";
            vm.RoomTheme = "";
            vm.RoomPwd = "";
            vm.ConfMemberCount = 0;
            vm.UnreadChatCount = "0";
            vm.RecordingState = RecordingStateEnum.NotRecording;
            vm.LoadingVisibility = Visibility.Collapsed;
            vm.ShareScreenStateVisibility = Visibility.Collapsed;
            vm.IsSelfCloseRoom = false;
            vm.IsPreviousMode = false;
            vm.RequireCloseConfirmation = true;
            vm.ExitAction = ExitAction.Cancel;
        }

        /// <summary>
        /// The meeting window is gone: its clock stops.
        /// </summary>
        public static void Sleep()
        {
            meetingClock?.Stop();
            sessionId = string.Empty;
            IsShowWBTip = false;
        }

        /// <summary>
        /// Shows text on the meeting screen for a few seconds.
        /// </summary>
        public static void TipShow(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            Application.Current.Dispatcher.Invoke(() =>
            {
                lock (vm._tipLock)
                {
                    vm.MeetingStateTips.Add(new TipItem { Text = text, ExpiryTime = DateTime.Now.AddSeconds(TipSeconds) });
                }
            });
        }

        public static void StateChanged(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            bool max = vm.Win.WindowState == WindowState.Maximized;
            vm.IsMaxScreen = max;
            vm.MaxSizeVisibility = max ? Visibility.Collapsed : Visibility.Visible;
            vm.ToNormalSizeVisibility = max ? Visibility.Visible : Visibility.Collapsed;
            if (vm.Win.WindowState != WindowState.Minimized)
                vm.ModeStretchSetSize();
        }

        public static void SizeChangedAction(EventCommandParameter param)
        {
            ViewModelLocator.GetInstance().VideoVM.ModeStretchSetSize();
        }

        public static void MiniSize(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win != null) vm.Win.WindowState = WindowState.Minimized;
        }

        public static void MaxSize(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            vm.Win.WindowState = WindowState.Maximized;
            StateChanged(null);
        }

        public static void ToNormalSize()
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            if (vm.QuitFullScreenVisibility == Visibility.Visible)
                QuitFullScreen(null);
            vm.Win.WindowState = WindowState.Normal;
            StateChanged(null);
        }

        /// <summary>
        /// Double click on the title: maximised or back to normal.
        /// </summary>
        public static void MouseDoubleClick()
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            if (vm.Win.WindowState == WindowState.Maximized) ToNormalSize(); else MaxSize(null);
        }

        public static void MouseLeftButtonDown()
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win != null && Mouse.LeftButton == MouseButtonState.Pressed)
                vm.Win.DragMove();
        }

        public static void FullScreen(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            stateBeforeFullScreen = vm.Win.WindowState == WindowState.Maximized ? WindowState.Maximized : WindowState.Normal;
            vm.Win.WindowState = WindowState.Normal;
            vm.Win.WindowStyle = WindowStyle.None;
            vm.Win.WindowState = WindowState.Maximized;
            vm.FullScreenVisibility = Visibility.Collapsed;
            vm.QuitFullScreenVisibility = Visibility.Visible;
            vm.MaxSizeGridVisibility = Visibility.Collapsed;
            vm.QuickFullScreenPopOpen = true;
            vm.QTimer.Change(3000, -1);
            vm.ModeStretchSetSize();
        }

        public static void QuitFullScreen(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.Win == null) return;
            vm.Win.WindowState = stateBeforeFullScreen;
            vm.FullScreenVisibility = Visibility.Visible;
            vm.QuitFullScreenVisibility = Visibility.Collapsed;
            vm.MaxSizeGridVisibility = Visibility.Visible;
            vm.QuickFullScreenPopOpen = false;
            vm.ModeStretchSetSize();
        }

        public static void DoubleClickFullScreen(EventCommandParameter param)
        {
            if (ViewModelLocator.GetInstance().VideoVM.QuitFullScreenVisibility == Visibility.Visible)
                QuitFullScreen(null);
            else
                FullScreen(null);
        }

        /// <summary>
        /// Esc leaves full screen.
        /// </summary>
        public static void Escdown()
        {
            if (ViewModelLocator.GetInstance().VideoVM.QuitFullScreenVisibility == Visibility.Visible)
                QuitFullScreen(null);
        }

        /// <summary>
        /// The tool bar shows while the mouse is on the window and hides 3 seconds after it left
        /// or stopped.
        /// </summary>
        public static void MouseEnter(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.ToolBarVisibility = Visibility.Visible;
            vm.AutoSetToolBarVisibilityDt.Change(-1, -1);
        }

        public static void MouseLeave(EventCommandParameter param)
        {
            ViewModelLocator.GetInstance().VideoVM.AutoSetToolBarVisibilityDt.Change(3000, -1);
        }

        public static void MouseMove()
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.ToolBarVisibility != Visibility.Visible)
            {
                vm.ToolBarVisibility = Visibility.Visible;
                vm.ModeStretchSetSize();
            }
            vm.AutoSetToolBarVisibilityDt.Change(3000, -1);
        }

        #endregion

        #region layout

        /// <summary>
        /// The meeting layout: one member large (the presenter, or a screen being shared, or the
        /// first other member) and the local user small.
        /// </summary>
        public static void MeetingModelClick(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            var large = vm.MemberShowInfo.FirstOrDefault(m => m.IsScreen)
                ?? vm.MemberShowInfo.FirstOrDefault(m => m.IsPresent)
                ?? vm.MemberShowInfo.FirstOrDefault(m => !m.IsSelf)
                ?? vm.MemberShowInfo.FirstOrDefault();
            if (large == null) return;
            ShowLarge(vm, large);
        }

        /// <summary>
        /// The interactive layout: every member in tiles.
        /// </summary>
        public static void InteractModelClick(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.MaxPreviewInfo = null;
                vm.MiniPreviewInfo = null;
                vm.CurrentPage = 0;
                vm.Mode = VideoStyleEnum.Tiled;
            });
            CallService.ConferenceService.ChangeSmallOrTiled();
            vm.UpdataCurrentMode();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        /// <summary>
        /// Double click on a tile shows its member large; on the large member, back to tiles.
        /// </summary>
        public static void CustomDoubleClick(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            var member = param?.Parameter as MemberInfoModel ?? (param?.Sender as FrameworkElement)?.DataContext as MemberInfoModel;
            if (member == null) return;
            if (vm.Mode == VideoStyleEnum.SizeChart && vm.MaxPreviewInfo == member)
                InteractModelClick(param);
            else
                ShowLarge(vm, member);
        }

        private static void ShowLarge(VideoViewModel vm, MemberInfoModel large)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.MaxPreviewInfo = large;
                vm.MiniPreviewInfo = large.IsSelf ? null : vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
                vm.Mode = VideoStyleEnum.SizeChart;
            });
            CallService.ConferenceService.ChangeLargeOrMain();
            vm.UpdataCurrentMode();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        public static void PageUp(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (!vm.ShowPrevious) return;
            vm.Previous();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        public static void PageDown(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (!vm.ShowNext) return;
            vm.Next();
            RoomMemberInfoChangedHelper.RequistVideoContact();
        }

        /// <summary>
        /// Hides the small windows of the meeting (only the large one stays).
        /// </summary>
        public static void CONFHideWinBtnClick(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.CONFIsHideWin = true;
            vm.HideSmallIsChecked = true;
            vm.CONFHideWinBtnVisible = Visibility.Collapsed;
            vm.CONFShowWinBtnVisible = Visibility.Visible;
            vm.ShowSmallWindowVisibility = Visibility.Collapsed;
        }

        public static void CONFShowWinBtnClick(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.CONFIsHideWin = false;
            vm.HideSmallIsChecked = false;
            vm.CONFHideWinBtnVisible = Visibility.Visible;
            vm.CONFShowWinBtnVisible = Visibility.Collapsed;
            vm.ShowSmallWindowVisibility = Visibility.Visible;
        }

        #endregion

        #region shared screen zoom

        /// <summary>
        /// The shared screen is drawn at the zoom level chosen (100% when none is).
        /// </summary>
        public static void ZoomableCanvasLoaded(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.IsAutoFit = false;
            var level = vm.AdaptiveLevelIndex >= 0 && vm.AdaptiveLevelIndex < vm.ScaleAdaptiveList.Count ? vm.ScaleAdaptiveList[vm.AdaptiveLevelIndex].ScaleLevel : "100%";
            vm.RenderScaleValue = double.Parse(level.TrimEnd('%')) / 100;
            vm.CurrentScreenScale = vm.RenderScaleValue;
        }

        /// <summary>
        /// Fits the shared screen into the space it has.
        /// </summary>
        public static void AdaptiveSizeChangedAction(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.IsAutoFit = true;
            var grid = vm.Win?.videoGrid;
            if (grid == null || vm.ShareScreenWidth <= 0 || vm.ShareScreenHeight <= 0) return;
            vm.RenderScaleValue = Math.Min(grid.ActualWidth / vm.ShareScreenWidth, grid.ActualHeight / vm.ShareScreenHeight);
            vm.CurrentScreenScale = vm.RenderScaleValue;
        }

        /// <summary>
        /// The wheel zooms the shared screen by 10% steps, from 50% to 300%.
        /// </summary>
        public static void MaxPreviewMouseWheelAction(EventCommandParameter param)
        {
            if (!(param?.EventArgs is MouseWheelEventArgs e)) return;
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.IsAutoFit = false;
            vm.RenderScaleValue = Math.Max(0.5, Math.Min(3, vm.RenderScaleValue + (e.Delta > 0 ? 0.1 : -0.1)));
            vm.CurrentScreenScale = vm.RenderScaleValue;
        }

        /// <summary>
        /// Dragging a zoomed shared screen moves it in its scroller.
        /// </summary>
        public static void MaxPreviewMouseDownAction(EventCommandParameter param)
        {
            if (!(param?.Sender is IInputElement element)) return;
            dragStart = Mouse.GetPosition(element);
            isDragging = true;
            element.CaptureMouse();
        }

        public static void MaxPreviewMouseMoveAction(EventCommandParameter param)
        {
            if (!isDragging || !(param?.Sender is FrameworkElement element)) return;
            var scroller = FindScroller(element);
            if (scroller == null) return;
            Point now = Mouse.GetPosition(element);
            scroller.ScrollToHorizontalOffset(scroller.HorizontalOffset - (now.X - dragStart.X));
            scroller.ScrollToVerticalOffset(scroller.VerticalOffset - (now.Y - dragStart.Y));
            dragStart = now;
        }

        public static void MaxPreviewMouseUpAction(EventCommandParameter param)
        {
            isDragging = false;
            (param?.Sender as IInputElement)?.ReleaseMouseCapture();
        }

        private static System.Windows.Controls.ScrollViewer FindScroller(DependencyObject element)
        {
            while (element != null && !(element is System.Windows.Controls.ScrollViewer))
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            return element as System.Windows.Controls.ScrollViewer;
        }

        /// <summary>
        /// A click on the shared screen closes the chat input and the zoom list.
        /// </summary>
        public static void ShareScreenClick(EventCommandParameter param)
        {
            ViewModelLocator.GetInstance().VideoVM.IsShowAdaptiveList = false;
            InputToNormal(param);
        }

        public static void ShareScreenMouseAction(EventCommandParameter param)
        {
            MouseMove();
        }

        #endregion

        #region devices

        /// <summary>
        /// The camera is switched on or off as IsOpenVideoDevice says.
        /// </summary>
        public static void VideoDeviceEnableChanged(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.IsOpenVideoDevice && (vm.VideoDeviceCollection == null || vm.VideoDeviceCollection.Count == 0))
            {
                vm.IsOpenVideoDevice = false;
                TipShow(ResourceHelper.LoadLanFromKey("VideoView_NoCamDevice"));
                return;
            }
            if (!DeviceService.SetCameraEnable(vm.IsOpenVideoDevice) && vm.IsOpenVideoDevice)
            {
                vm.IsOpenVideoDevice = false;
                TipShow(ResourceHelper.LoadLanFromKey("VideoView_OpenCamFailed"));
                return;
            }
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            if (self != null)
            {
                self.IsCloseVideo = !vm.IsOpenVideoDevice;
                if (self.IsCloseVideo) self.ImageFrame = null;
            }
            if (!vm.IsConference)
            {
                if (vm.IsOpenVideoDevice) CallService.ShareScreenService.SendCamareOpen(); else CallService.ShareScreenService.SendCamareClose();
            }
            vm.UpdataCurrentMember();
        }

        public static void VideoDeviceChanged(int index, string name)
        {
            if (!DeviceService.SwitchVideo(index))
                TipShow(ResourceHelper.LoadLanFromKey("VideoView_OpenCamFailed"));
        }

        public static void AudioSpeakerEnableChanged(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            DeviceService.SetSpeakerEnable(vm.IsOpenAudioSpeaker);
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            if (self != null) self.IsCloseSpeaker = !vm.IsOpenAudioSpeaker;
        }

        /// <summary>
        /// byUser: the user picked it, so it is remembered (VideoViewModel stores the name).
        /// </summary>
        public static void AudioSpeakerChanged(int index, string name, bool byUser)
        {
            DeviceService.SwitchSpeaker(index);
        }

        /// <summary>
        /// The microphone is switched on or off as IsOpenAudioMicrophone says.
        /// </summary>
        public static void AudioMicrophoneEnableChanged(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.IsOpenAudioMicrophone && (vm.AudioMicrophonesCollection == null || vm.AudioMicrophonesCollection.Count == 0))
            {
                vm.IsOpenAudioMicrophone = false;
                TipShow(ResourceHelper.LoadLanFromKey("VideoView_NoMicDevice"));
                return;
            }
            DeviceService.SetMicrophoneEnable(vm.IsOpenAudioMicrophone);
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            if (self != null) self.IsCloseMic = !vm.IsOpenAudioMicrophone;
        }

        public static void AudioMicrophoneChanged(int index, string name, bool byUser)
        {
            DeviceService.SwitchMicrophone(index);
        }

        /// <summary>
        /// Stops (or starts again) hearing the meeting.
        /// </summary>
        public static void StopReceivingAudio(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.IsStopReciveAudio = !vm.IsStopReciveAudio;
            DeviceService.SetSpeakerEnable(!vm.IsStopReciveAudio);
        }

        #endregion

        #region chat bar

        public static void ChatToCollapsed(object param)
        {
            SetChatBar(Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed);
        }

        public static void ChatToNormal(object param)
        {
            SetChatBar(Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed);
        }

        /// <summary>
        /// Opens the chat input, unless the host allows no chat.
        /// </summary>
        public static void ChatToInput(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.ChatPermissionLevel > 2 && vm.RoomInfo != null && !vm.RoomInfo.IsHostAccess)
            {
                vm.NoChatTipVisibility = Visibility.Visible;
                vm.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_ChatBarrageNoChat");
                return;
            }
            SetChatBar(Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible);
        }

        /// <summary>
        /// Closes the chat input and the emoji lists.
        /// </summary>
        public static void InputToNormal(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.IsEmojiChecked = false;
            vm.IsEmojiChecked2 = false;
            if (vm.InputChatVisibility == Visibility.Visible)
                SetChatBar(Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed);
        }

        private static void SetChatBar(Visibility collapsed, Visibility normal, Visibility input)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.CollapsedChatVisibility = collapsed;
            vm.NormoalChatVisibility = normal;
            vm.InputChatVisibility = input;
        }

        public static void NoChatClick(object param)
        {
            ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sends the text typed on the meeting screen to everyone.
        /// </summary>
        public static void InputTextEnterKey(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (string.IsNullOrWhiteSpace(vm.InputChatText))
            {
                vm.NoChatTipVisibility = Visibility.Visible;
                vm.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendBlank");
                vm.InputChatText = string.Empty;
                return;
            }
            SendChat(vm, vm.InputChatText, "text");
            vm.InputChatText = string.Empty;
        }

        /// <summary>
        /// Sends the emoji picked (by its index) to everyone.
        /// </summary>
        public static void InputEmojiEnterKey(object param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (vm.InputEmojiIndex < 0) return;
            SendChat(vm, vm.InputEmojiIndex.ToString(), "emoji");
            vm.IsEmojiChecked = false;
            vm.IsEmojiChecked2 = false;
        }

        private static void SendChat(VideoViewModel vm, string say, string type)
        {
            ConferenceService.SendChat(JsonConvert.SerializeObject(new SendChatModel { Say = say, ToNumber = "", Type = type }));
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.ChatRecordList.Add(new ChatMsgModel { NickName = vm.ThisConfMySelfNickName, IsPrivateChat = false, Content = say, Type = type, Time = DateTime.Now });
                var chatVM = ViewModelLocator.GetInstance().ConferenceChatVM;
                bool showTime = chatVM.ConferenceChatList.FirstOrDefault(t => t.Time == DateTime.Now.ToString("HH:mm")) == null;
                chatVM.ConferenceChatList.Add(new ChatViewMsgModel { NickName = vm.ThisConfMySelfNickName, IsPrivateChat = false, Content = say, Type = type, Time = DateTime.Now.ToString("HH:mm"), IsMySendPrivateChat = true, IsShowTimestamp = showTime, Number = UserInfoDPLService.UserAccount.Number });
            });
            vm.ChatRecordListFadeAway();
        }

        /// <summary>
        /// Opens the chat in the meeting's side panel.
        /// </summary>
        public static void ChatView(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            vm.UnreadChatCount = "0";
            if (WindowOprHelper.IsExist("ConferenceChatView"))
            {
                WindowOprHelper.ActivateWindow("ConferenceChatView");
                return;
            }
            var toolVM = ViewModelLocator.GetInstance().ConferenceToolVM;
            toolVM.IsShowChat = true;
            toolVM.IsCloseChat = false;
            ConferenceChatViewModelService.Loaded();
            OpenToolView(2);
        }

        #endregion

        #region meeting

        /// <summary>
        /// Opens the member list in the meeting's side panel.
        /// </summary>
        public static void ConferenceManage(EventCommandParameter param)
        {
            if (WindowOprHelper.IsExist("ConferenceManageView"))
            {
                WindowOprHelper.ActivateWindow("ConferenceManageView");
                return;
            }
            var toolVM = ViewModelLocator.GetInstance().ConferenceToolVM;
            toolVM.IsShowMember = true;
            toolVM.IsCloseMember = false;
            OpenToolView(1);
        }

        private static void OpenToolView(int tab)
        {
            if (WindowOprHelper.IsExist("ConferenceToolView"))
            {
                WindowOprHelper.GetWindow("ConferenceToolView").Activate();
                ConferenceToolViewModelService.InitTab(tab);
            }
            else
            {
                ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = true;
                WindowOprHelper.CreateWindow("ConferenceToolView");
            }
        }

        /// <summary>
        /// The invite window; the numbers added there are invited when it is confirmed.
        /// </summary>
        public static void Invite(EventCommandParameter param)
        {
            if (WindowOprHelper.IsExist("ConferenceInviteView")) return;
            var inviteVM = ViewModelLocator.GetInstance().ConfInviteVM;
            inviteVM.IsOK = false;
            WindowOprHelper.CreateDialogWindowWithOwner("ConferenceInviteView", "VideoView");
            if (!inviteVM.IsOK || inviteVM.RoomInviteNumbers == null) return;
            List<string> numbers = inviteVM.RoomInviteNumbers.Where(r => !r.IsOrignal).Select(r => r.Number.Replace(" ", "")).Distinct().ToList();
            if (numbers.Count == 0) return;
            ConferenceService.InviteMembers(numbers);
            foreach (var number in numbers)
                CallRecordDPLService.SaveCallRecord("VideoCall", inviteVM.RoomInviteNumbers.First(r => r.Number.Replace(" ", "") == number).Name, number, SoftwareInfoModel.Instance.GetSysConfigUrl);
        }

        /// <summary>
        /// Puts the meeting's invitation link on the clipboard.
        /// </summary>
        public static void CopyLink(EventCommandParameter param)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            string theme = string.IsNullOrEmpty(vm.RoomTheme) ? vm.RoomInfo?.RoomName : vm.RoomTheme;
            string link = NorriNor.Services.RendaLia.GetShareLink(CommonKey.ShareCodeApply, theme, vm.RoomInfo?.RoomId, vm.RoomInfo?.PWD, "", "",
                UserInfoDPLService.GetCurrentInfoModel().NickName + ResourceHelper.LoadLanFromKey("Conference_InviteText"), NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id);
            if (string.IsNullOrEmpty(link))
            {
                TipShow(ResourceHelper.LoadLanFromKey("Conference_GetShareCodeFailTip"));
                return;
            }
            try
            {
                Clipboard.SetText(link);
                TipShow(ResourceHelper.LoadLanFromKey("Conference_CopySuc"));
            }
            catch (COMException)
            {
                TipShow(ResourceHelper.LoadLanFromKey("Conference_CopyFailed"));
            }
        }

        /// <summary>
        /// Shows the network state of the call.
        /// </summary>
        public static void NetStateClick()
        {
            if (WindowOprHelper.IsExist("CallStatusView"))
                WindowOprHelper.ActivateWindow("CallStatusView");
            else
                WindowOprHelper.CreateWindowWithOwner("CallStatusView", "VideoView", null);
        }

        #endregion

        #region whiteboard

        private delegate void WinEventDelegate(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

        [DllImport("user32.dll")]
        private static extern bool UnhookWinEvent(IntPtr hWinEventHook);

        private const uint EVENT_OBJECT_LOCATIONCHANGE = 0x800B;
        private const uint WINEVENT_OUTOFCONTEXT = 0;

        private static IntPtr winEventHook = IntPtr.Zero;
        private static WinEventDelegate winEventProc;
        private static Point lastMeetingWindowPosition;

        /// <summary>
        /// While the whiteboard is open, its tool bar moves along with the meeting window.
        /// </summary>
        public static void AddWinEventHook()
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (winEventHook != IntPtr.Zero || vm.Win == null) return;
            IntPtr meetingHwnd = new WindowInteropHelper(vm.Win).Handle;
            lastMeetingWindowPosition = new Point(vm.Win.Left, vm.Win.Top);
            winEventProc = (hook, eventType, hwnd, idObject, idChild, thread, time) =>
            {
                if (hwnd != meetingHwnd || idObject != 0) return;
                var win = vm.Win;
                var bar = WindowOprHelper.GetWindow("WhiteBoardBarView");
                if (win == null) return;
                if (bar != null)
                {
                    bar.Left += win.Left - lastMeetingWindowPosition.X;
                    bar.Top += win.Top - lastMeetingWindowPosition.Y;
                }
                lastMeetingWindowPosition = new Point(win.Left, win.Top);
            };
            winEventHook = SetWinEventHook(EVENT_OBJECT_LOCATIONCHANGE, EVENT_OBJECT_LOCATIONCHANGE, IntPtr.Zero, winEventProc, (uint)Environment.ProcessId, 0, WINEVENT_OUTOFCONTEXT);
        }

        public static void RemoveWinEventHook()
        {
            if (winEventHook == IntPtr.Zero) return;
            UnhookWinEvent(winEventHook);
            winEventHook = IntPtr.Zero;
            winEventProc = null;
        }

        #endregion
    }
}
