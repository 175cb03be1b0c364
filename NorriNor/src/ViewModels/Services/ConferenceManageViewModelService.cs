/*
 * Drives the conference management window through static methods that read and write shared view
 * models from ViewModelLocator, mainly ConfManageVM and VideoVM. Loaded seeds the window state,
 * binds the member list and starts a one-second timer. SpearkInfoInstance_Event collects the
 * numbers of speaking members into a shared bag, and each timer tick turns that bag into the
 * Speakers text and then empties it. Actions on other members or the room send requests through
 * ConferenceManageService, while the local user's own camera and microphone are switched through
 * DeviceService. Closed stops the timer, so Loaded must run again before speakers are shown again.
 */
using CallService;
using CallService.Enum;
using MToolKit.MVVM.Framework;
using NorriNor.Controls.Base;
using NorriNor.EventHandlers;
using NorriNor.Extensions;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.Views;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace NorriNor.ViewModels.Services
{
    internal class ConferenceManageViewModelService
    {
        #region public methods
        /// <summary>
        /// Shared by Loaded, the tick handler and Closed. It is null while the window is closed,
        /// and that null is how Loaded knows to create a new timer.
        /// </summary>
        private static DispatcherTimer updateSpeakerTimer;

        public static void Loaded()
        {

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            // The join lock is the inverse of VideoVM.InviteIsEnabled: when invites are enabled,
            // the room counts as not locked.
            vm.IsJoinLock = !ViewModelLocator.GetInstance().VideoVM.InviteIsEnabled;
            vm.IsLockShareScreen = ViewModelLocator.GetInstance().VideoVM.ShareIsEnable;

            vm.Speakers = "";

            vm.IsSearchPerson = false;

            InitChatPersonList();

            // The null check stops a second Loaded from attaching a second Tick handler and
            // running two timers at once.
            if (updateSpeakerTimer == null)
            {
                updateSpeakerTimer = new DispatcherTimer();
                updateSpeakerTimer.Interval = TimeSpan.FromSeconds(1);
                updateSpeakerTimer.Tick += UpdateSpeakerTimer_Tick;
                updateSpeakerTimer.Start();
            }


            InitEvent();
        }

        /// <summary>
        /// Runs once a second on the UI dispatcher. It rebuilds Speakers from the numbers that
        /// arrived since the previous tick, then swaps in an empty bag, so a member stays listed
        /// only while speaking events keep arriving.
        /// </summary>
        private static void UpdateSpeakerTimer_Tick(object sender, EventArgs e)
        {
            var removeItemS = speakers.Where(x => x.SpeakerTime == 5).ToList();

            foreach (var item in removeItemS)
            {
                SpeakerInfoModel outItem;
                speakers.TryTake(out outItem);
            }

            // Cleared first so that the loop below can append names one at a time.
            ViewModelLocator.GetInstance().ConfManageVM.Speakers = "";
            int number = 0;

            Application.Current.Dispatcher.Invoke(() =>
            {
                ViewModelLocator.GetInstance().ConfManageVM.IsJoinLock
                                 = !ViewModelLocator.GetInstance().VideoVM.InviteIsEnabled;

                bool temp = ViewModelLocator.GetInstance().VideoVM.InviteIsEnabled;

                //同步发言人
                foreach (var item in speakers)
                {
                    number++;

                    // A number with no matching entry in MemberShowInfo is skipped and adds
                    // nothing to the text.
                    var showMember = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo
                                                     .Where(x => x.Number == item.Number)
                                                     .FirstOrDefault();

                    if (showMember != null)
                    {

                        // The screen-share suffix loaded from resources is removed from the
                        // member's NickName itself, so the shortened name also shows wherever that
                        // member object is bound.
                        if (showMember.NickName.Contains(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1")))
                            showMember.NickName = showMember.NickName.Replace(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1"), "");        //屏幕分享的后缀

                        // number counts the bag entries visited, so the last one gets no
                        // separator: when every number matches, speakers A, B and C give "A; B;
                        // C".
                        if (speakers.Count == number)
                            ViewModelLocator.GetInstance().ConfManageVM.Speakers += showMember.NickName;
                        else
                            ViewModelLocator.GetInstance().ConfManageVM.Speakers += showMember.NickName + "; ";

                    }
                }

            });

            // Replacing the bag starts the next one-second window empty.
            speakers = new ConcurrentBag<SpeakerInfoModel>();
        }

        /// <summary>
        /// Bound to the window's size change, and j must be a Window. If either dimension exceeds
        /// the desktop work area, the window is restored and resized to fill the work area from its
        /// top-left corner. For example, a 1080-high window on a 1920 by 1040 work area becomes
        /// 1920 by 1040 at (0, 0).
        /// </summary>
        public static void WindowSizeChanged(object j)
        {
            Window view = j as Window;

            if (view.ActualHeight > System.Windows.SystemParameters.WorkArea.Height || view.ActualWidth > System.Windows.SystemParameters.WorkArea.Width)
            {
                view.WindowState = WindowState.Normal;
                view.Top = 0;
                view.Left = 0;
                view.Height = System.Windows.SystemParameters.WorkArea.Height;
                view.Width = System.Windows.SystemParameters.WorkArea.Width;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Lock object for SpearkInfoInstance_Event, so that speaking events arriving together
        /// update the bag one at a time.
        /// </summary>
        private static object obj = new object();
        /// <summary>
        /// Numbers heard speaking since the last tick. SpearkInfoInstance_Event fills it, and
        /// UpdateSpeakerTimer_Tick reads it and then replaces it.
        /// </summary>
        private static ConcurrentBag<SpeakerInfoModel> speakers = new ConcurrentBag<SpeakerInfoModel>();

        /// <summary>
        /// 初始化事件
        /// </summary>                                                                                               
        private static void InitEvent()
        {

        }

        /// <summary>
        /// 发言者
        /// </summary>
        public static void SpearkInfoInstance_Event(int value, string number)
        {
            // Records one speaking event; value is not read. A number already in the bag only gets
            // ResetTime, so a repeat event adds no second entry.
            lock (obj)
            {
                // A 12-character number is cut to its first 9 characters, so "ABCDEFGHIJKL"
                // becomes "ABCDEFGHI". Numbers of any other length pass unchanged.
                if (number.Length == 12)
                    number = number.Substring(0, 9);

                var item = speakers.FirstOrDefault(x => x.Number == number);

                if (item == null)
                {
                    // Count <= 3 lets the bag grow to four entries. After that, one entry is taken
                    // out before each new number is added, so the bag stays at four.
                    if (speakers.Count <= 3)
                    {
                        speakers.Add(new SpeakerInfoModel() { Number = number });
                    }
                    else
                    {
                        var removeItem = speakers.OrderByDescending(x => x.SpeakerTime).FirstOrDefault();

                        if (removeItem != null)
                        {
                            SpeakerInfoModel outItem;
                            speakers.TryTake(out outItem);
                        }

                        speakers.Add(new SpeakerInfoModel() { Number = number });
                    }
                }
                else
                {
                    item.ResetTime();
                }
            }
        }

        /// <summary>
        /// Must follow Loaded, since it stops the timer Loaded created. It then nulls the timer so
        /// the next Loaded builds a fresh one.
        /// </summary>
        public static void Closed()
        {
            updateSpeakerTimer.Stop();
            updateSpeakerTimer = null;

            WindowOprHelper.CloseWindow("ConferenceManageView");
        }

        /// <summary>
        /// Toggles the room's join lock. Locking first asks for confirmation in a dialog owned by
        /// the management window, and cancelling leaves both the room and the flag unchanged.
        /// Unlocking needs no confirmation.
        /// </summary>
        public static void JoinLock()
        {
            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            if (!vm.IsJoinLock)
            {
                OkCancelView ok = new OkCancelView(ResourceHelper.LoadLanFromKey("ConfManage_LockConfText"),
                                                   ResourceHelper.LoadLanFromKey("ConfManage_LockConf"),
                                                   ResourceHelper.LoadLanFromKey("Common_Comfirm"), ResourceHelper.LoadLanFromKey("Common_Cancel"));
                ok.Owner = WindowOprHelper.GetWindow("ConferenceManageView");

                if ((bool)!ok.ShowDialog())
                    return;
            }

            // The local flag is flipped right after the request is sent, without waiting for any
            // reply.
            if (!vm.IsJoinLock)
            {
                ConferenceManageService.RoomControl(RoomControlEnum.EnableJoinLock, "");
                vm.IsJoinLock = !vm.IsJoinLock;
            }
            else
            {
                ConferenceManageService.RoomControl(RoomControlEnum.DisEnableJoinLock, "");
                vm.IsJoinLock = !vm.IsJoinLock;
            }
        }

        /// <summary>
        /// Turns a member's video on or off from the member menu, hiding that menu first. For other
        /// members it sends an open or close request, and opening also shows a tip that the request
        /// was sent. For the local user it switches the camera directly.
        /// </summary>
        public static void CloseOpenVideo(MemberInfoModel member)
        {
            member.ShowMore = false;

            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;
            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            if (UserInfoDPLService.GetCurrentInfoModel().Number != member.Number)
            {
                if (member.IsCloseVideo)
                {
                    ConferenceManageService.MemberControl(MemberControlEnum.OpenVideo, member.Number);

                    vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SendMsg");
                    vm.TipVisibility = Visibility.Visible;
                }
                else
                {
                    ConferenceManageService.MemberControl(MemberControlEnum.CloseVideo, member.Number);
                }
            }
            else
            {
                if (member.IsCloseVideo)
                {
                    // With no camera in VideoDeviceCollection, nothing is enabled and only a tip
                    // is shown.
                    if (ViewModelLocator.GetInstance().VideoVM.VideoDeviceCollection.Count == 0)
                    {
                        vm.TipMessage = ResourceHelper.LoadLanFromKey("VideoView_NoCamDevice");
                        vm.TipVisibility = Visibility.Visible;
                        return;
                    }

                    //打开摄像头
                    DeviceService.SetCameraEnable(true);

                    // Entry 0 of MemberShowInfo is updated as the local user's tile, followed by
                    // UpdataCurrentMode on VideoVM.
                    videoVM.MemberShowInfo[0].IsCloseVideo = false;

                    videoVM.UpdataCurrentMode();
                }
                else
                {
                    //关闭摄像头
                    DeviceService.SetCameraEnable(false);

                    videoVM.MemberShowInfo[0].IsCloseVideo = true;
                    videoVM.UpdataCurrentMode();
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as CloseOpenVideo but for the microphone, and is reached
        /// through OperationMic. Unlike the video path, it leaves ShowMore alone and does not call
        /// UpdataCurrentMode.
        /// </summary>
        private static void CloseOpenAudioMic(MemberInfoModel roomMember)
        {

            if (roomMember.Number != UserInfoDPLService.UserAccount.Number)
            {
                if (roomMember.IsCloseMic)
                {
                    ConferenceManageService.MemberControl(MemberControlEnum.OpenMicrophone, roomMember.Number);

                    ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;
                    vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SendMsg");
                    vm.TipVisibility = Visibility.Visible;
                }
                else
                {
                    ConferenceManageService.MemberControl(MemberControlEnum.CloseMicrophone, roomMember.Number);
                }

            }
            else
            {
                VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;

                if (roomMember.IsCloseMic)
                {
                    // With no microphone in AudioMicrophonesCollection, only a tip is shown and
                    // the microphone stays off.
                    if (videoVM.AudioMicrophonesCollection.Count == 0)
                    {
                        ConferenceManageViewModel vmc = ViewModelLocator.GetInstance().ConfManageVM;

                        vmc.TipVisibility = Visibility.Visible;
                        vmc.TipMessage = ResourceHelper.LoadLanFromKey("VideoView_NoMicDevice");
                        return;
                    }


                    DeviceService.SetMicrophoneEnable(true);

                    videoVM.MemberShowInfo[0].IsCloseMic = false;
                }
                else
                {
                    DeviceService.SetMicrophoneEnable(false);

                    videoVM.MemberShowInfo[0].IsCloseMic = true;

                }

            }


        }

        /// <summary>
        /// Moves the window by dragging, then checks whether it still has exactly the work-area
        /// size with Top above zero. That is the state after WindowSizeChanged filled the screen
        /// and the window was dragged down.
        /// </summary>
        public static void DragMove()
        {
            WindowOprHelper.MoveWindow("ConferenceManageView");

            Window windowview = WindowOprHelper.GetWindow("ConferenceManageView");

            if (windowview.Width == SystemParameters.WorkArea.Width && windowview.Height == SystemParameters.WorkArea.Height

                && (windowview.Top > 0)
                )
            {
                // The window shrinks to 300 by 520 and is placed relative to VideoView: with
                // VideoView at Left 100, Top 50, it lands at Left 755, Top 92.
                windowview.Width = 300;
                windowview.Height = 520;
                var parentPosition = WindowOprHelper.GetWindowPosition("VideoView");
                windowview.Left = parentPosition.Left + 655;
                windowview.Top = parentPosition.Top + 42;
            }
        }

        /// <summary>
        /// Closes the standalone management window and shows the member list inside
        /// ConferenceToolView instead. An open tool window is activated and switched to tab 1;
        /// otherwise IsAdsorptionVideo is set before the window is created.
        /// </summary>
        public static void MoveSidebar()
        {
            WindowOprHelper.CloseWindow("ConferenceManageView");

            ViewModelLocator.GetInstance().ConferenceToolVM.IsShowMember = true;

            if (WindowOprHelper.IsExist("ConferenceToolView"))
            {
                Window wind = WindowOprHelper.GetWindow("ConferenceToolView");
                wind.Activate();

                ConferenceToolViewModelService.InitTab(1);
            }
            else
            {
                ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = true;

                WindowOprHelper.CreateWindow("ConferenceToolView");
            }
        }

        public static void SetRoomCloseMic()
        {
            ConferenceManageService.RoomControl(RoomControlEnum.MuteAll, "");
        }

        /// <summary>
        /// Unmuting all only sends a request, so a tip that the message was sent is shown.
        /// SetRoomCloseMic mutes without any tip.
        /// </summary>
        public static void UnLockRoomCloseMic()
        {
            ConferenceManageService.RoomControl(RoomControlEnum.UnmuteAll, "");

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;
            vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SendMsg");
            vm.TipVisibility = Visibility.Visible;
        }

        public static void OperationMic(MemberInfoModel member)
        {
            CloseOpenAudioMic(member);
        }

        /// <summary>
        /// A null or empty number does nothing. The local account's own number publishes a
        /// VideoViewQuitEventArg event instead of sending a request. Any other number is sent a
        /// LeaveRoom request.
        /// </summary>
        public static void CloseOrOutRoom(string number)
        {
            if (!string.IsNullOrEmpty(number))
            {
                VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;

                if (number == UserInfoDPLService.UserAccount.Number)
                {
                    EventAggregator<VideoViewQuitEventArg>.Instance.Publish(null, null);
                }
                else
                {
                    ConferenceManageService.MemberControl(MemberControlEnum.LeaveRoom, number);

                }
            }
        }

        /// <summary>
        /// Opens the "more" menu of the member in MemberShowInfo whose Number equals number. A null
        /// or empty number returns early.
        /// </summary>
        internal static void More(string number)
        {
            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            if (string.IsNullOrEmpty(number))
                return;

            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;

            var member = videoVM.MemberShowInfo.FirstOrDefault(x => x.Number == number);

            member.ShowMore = true;
        }

        /// <summary>
        /// Sends the co-host request, shows a success tip at once without waiting for a reply, and
        /// closes the member's menu. CancelCoHost and CancelPresent follow the same steps.
        /// </summary>
        internal static void SetAdmin(MemberInfoModel obj)
        {
            ConferenceManageService.RoomControl(RoomControlEnum.SetCoHost, obj.Number);

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SetSuc");
            vm.TipVisibility = Visibility.Visible;

            obj.ShowMore = false;
        }

        internal static void CancelCoHost(MemberInfoModel obj)
        {
            ConferenceManageService.RoomControl(RoomControlEnum.CancelCoHost, obj.Number);

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SetSuc");
            vm.TipVisibility = Visibility.Visible;

            obj.ShowMore = false;
        }

        internal static void SetMaxWin(MemberInfoModel obj)
        {
            // Only the first entry whose Number starts with "109" is treated as the current
            // presenter. If its number is not "109" followed by the chosen member's number, that
            // entry is sent LeaveRoom before SetPresenter. For example, choosing member "2001"
            // keeps an entry "1092001" but removes "1093005".
            var presenter = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number.StartsWith("109"));

            if (presenter != null)
            {
                if ("109" + obj.Number != presenter.Number)
                    ConferenceManageService.MemberControl(MemberControlEnum.LeaveRoom, presenter.Number);
            }

            ConferenceManageService.RoomControl(RoomControlEnum.SetPresenter, obj.Number);

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;

            vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SetSuc");
            vm.TipVisibility = Visibility.Visible;
            obj.ShowMore = false;
        }

        internal static void CancelPresent(MemberInfoModel obj)
        {
            ConferenceManageService.RoomControl(RoomControlEnum.CancelPresenter, obj.Number);

            ConferenceManageViewModel vm = ViewModelLocator.GetInstance().ConfManageVM;
            vm.TipMessage = ResourceHelper.LoadLanFromKey("ConfManage_SetSuc");
            vm.TipVisibility = Visibility.Visible;

            obj.ShowMore = false;
        }

        /// <summary>
        /// search person 
        /// </summary>
        public static void SearchPersonChanged()
        {
            // The list is first reset to the live member collection, so clearing the search text
            // shows everyone again.
            InitChatPersonList();

            var vm = ViewModelLocator.GetInstance().ConfManageVM;

            if (string.IsNullOrEmpty(vm.SearchPersonText))
            {
                vm.IsSearchPerson = false;
            }
            else
            {
                // The trimmed text matches anywhere in a NickName, ignoring case, or anywhere in a
                // Number, with case kept. For example, "ab" matches the NickName "xABy", and "200"
                // matches the number "12001".
                var searchList = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.Where(t => t.NickName.IndexOf(vm.SearchPersonText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0
                                                                                           || t.Number.Contains(vm.SearchPersonText.Trim())).ToList();
                vm.IsSearchPerson = true;
                // Results go into a new collection, so SearchPersonList stops pointing at
                // MemberShowInfo until InitChatPersonList runs again.
                vm.SearchPersonList = new SynchronizedObservableCollection<MemberInfoModel>(searchList);
            }
        }

        /// <summary>
        /// init Chat person list
        /// </summary>
        public static void InitChatPersonList()
        {
            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;
            // Assigns the same MemberShowInfo instance, so the list follows members as they join
            // and leave.
            ViewModelLocator.GetInstance().ConfManageVM.SearchPersonList = videoVM.MemberShowInfo;
        }

        /// <summary>
        /// 私聊
        /// </summary>
        /// <param name="number"></param>
        public static void PrivateChat(string number)
        {
            VideoViewModel videoVM = ViewModelLocator.GetInstance().VideoVM;
            MemberInfoModel selectMember = videoVM.MemberShowInfo.FirstOrDefault(t => t.Number == number);

            // Level above 2 blocks any non-host. Level 2 blocks a non-host only when the chosen
            // member's IdType is empty. A blocked attempt shows the no-chat tip and unchecks both
            // emoji toggles.
            if (videoVM.ChatPermissionLevel > 2 && !videoVM.RoomInfo.IsHostAccess)
            {
                videoVM.NoChatTipVisibility = Visibility.Visible;
                videoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_ChatBarrageNoChat");

                videoVM.IsEmojiChecked = false;
                videoVM.IsEmojiChecked2 = false;
            }
            else if (videoVM.ChatPermissionLevel == 2 && !videoVM.RoomInfo.IsHostAccess && selectMember.IdType == "")
            {
                videoVM.NoChatTipVisibility = Visibility.Visible;
                videoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_ChatBarrageNoChat");

                videoVM.IsEmojiChecked = false;
                videoVM.IsEmojiChecked2 = false;
            }
            else
            {

                // While a ShareView window exists, the tool window is not attached to the video.
                // Otherwise, if no tool window exists yet, SetAdsorptionVideoAndMoveRight(true,
                // true) is called.
                if (WindowOprHelper.IsExist("ShareView"))
                    ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = false;
                else if (!WindowOprHelper.IsExist("ConferenceToolView"))
                    ConferenceToolViewModelService.SetAdsorptionVideoAndMoveRight(true, true);

                videoVM.MemberShowInfo.FirstOrDefault(t => t.Number == number).ShowMore = false;
                ViewModelLocator.GetInstance().VideoVM.UnreadChatCount = "0";

                // The chat is opened only when neither a separate chat window nor the chat tab is
                // showing. The tool window is reused on tab 2 if it exists, or created.
                if (!WindowOprHelper.IsExist("ConferenceChatView")
                    && !ViewModelLocator.GetInstance().ConferenceToolVM.IsShowChat)
                {
                    ViewModelLocator.GetInstance().ConferenceToolVM.IsShowChat = true;
                    ConferenceChatViewModelService.Loaded();

                    if (WindowOprHelper.IsExist("ConferenceToolView"))
                    {
                        Window wind = WindowOprHelper.GetWindow("ConferenceToolView");
                        wind.Activate();

                        ConferenceToolViewModelService.InitTab(2);
                    }
                    else
                        WindowOprHelper.CreateWindow("ConferenceToolView");
                }


                // The chat target is set last, after the chat view has been loaded.
                ViewModelLocator.GetInstance().ConferenceChatVM.ChatToPersonChanged(number);
            }
        }
        #endregion
    }
}
