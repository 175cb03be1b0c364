using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CallService;
using MToolkit.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NorriNor.Controls.Base;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using XmppService.EventArgs;
using XmppService.Model;
using XmppService.Model.Conference;
using JoinRoomResultModel = XmppService.Model.JoinRoomResultModel;
using XmppService.XmppEnum;

namespace NorriNor.EventCenter
{
    /// <summary>
    /// The meeting messages of the server (ConferenceMessageEventArg) turned into the screens:
    /// the join result opens the meeting screen with its room and members, the room's changes
    /// (members joining and leaving, devices, hosts, presenter, shares, chat, whiteboard) update
    /// it, an invitation rings, and the end of the room closes it.
    /// </summary>
    public class ConfMessageEvent
    {
        /// <summary>
        /// How long a join waits for the meeting screen to open.
        /// </summary>
        private static readonly TimeSpan OpenTimeout = TimeSpan.FromSeconds(15);

        private static readonly List<TaskCompletionSource<bool>> waits = new List<TaskCompletionSource<bool>>();

        /// <summary>
        /// The messages that need the meeting screen first: the join result opens it, and the
        /// room's replayed state is sent only once it has loaded (true). A join the user gave up,
        /// or a screen that did not open, gives false.
        /// </summary>
        public static async Task<bool> RecvConfMessageAsync(object sender, ConferenceMessageEventArg arg)
        {
            if (arg.MessageType != ConferenceMessageEnum.JoinroomResult)
                return true;
            var result = JsonConvert.DeserializeObject<JoinRoomResultModel>(arg.Content?.ToString() ?? "");
            // A join that shares the screen to a room device opens the share bar, not the meeting.
            if (result == null || !result.Result || CallingInfoService.IsShare())
                return true;
            if (ViewModelLocator.GetInstance().JoiningRoomVm.IsCancel)
            {
                // The leave queued at the cancel went nowhere (no room yet); the room is known now.
                ConferenceService.LeaveConference();
                return false;
            }

            var opened = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (waits)
            {
                waits.Add(opened);
            }
            try
            {
                Application.Current.Dispatcher.Invoke(() => OpenMeeting(result, opened));
                var done = await Task.WhenAny(opened.Task, Task.Delay(OpenTimeout));
                return done == opened.Task && opened.Task.Result;
            }
            finally
            {
                lock (waits)
                {
                    waits.Remove(opened);
                }
            }
        }

        /// <summary>
        /// Meeting screen closed: joins still waiting for it give up.
        /// </summary>
        public static void CancelAllWaits()
        {
            lock (waits)
            {
                foreach (var wait in waits)
                    wait.TrySetResult(false);
                waits.Clear();
            }
        }

        public static void RecvConfMessage(object sender, ConferenceMessageEventArg arg)
        {
            try
            {
                string content = arg.Content?.ToString() ?? "";
                switch (arg.MessageType)
                {
                    case ConferenceMessageEnum.JoinroomResult:
                        var joined = JsonConvert.DeserializeObject<JoinRoomResultModel>(content);
                        JoinRoomFailed(joined);
                        // CallService keeps the room before this: the members' streams are asked for in it.
                        if (joined?.Result == true) Refresh(ViewModelLocator.GetInstance().VideoVM);
                        break;
                    case ConferenceMessageEnum.ReconnectRoom:
                        Reconnected(JsonConvert.DeserializeObject<JoinRoomResultModel>(content));
                        break;
                    case ConferenceMessageEnum.RoomStateChange:
                        var change = JObject.Parse(content);
                        RoomStateChanged((RoomStateChangedEnum)change.Value<int>("ChangedType"), change.Value<string>("Content") ?? "");
                        break;
                    case ConferenceMessageEnum.ConfCallIncoming:
                        Incoming(JsonConvert.DeserializeObject<SendConfIncomingModel>(content));
                        break;
                    case ConferenceMessageEnum.VideoCallToConference:
                        CallToConference(JsonConvert.DeserializeObject<SendConfIncomingModel>(content));
                        break;
                    case ConferenceMessageEnum.IncomingAcceptByOther:
                        OnUI(() =>
                        {
                            if (!WindowOprHelper.IsExist("IncomingView")) return;
                            WindowOprHelper.CloseWindow("IncomingView");
                            var mainVM = ViewModelLocator.GetInstance().MainVM;
                            mainVM.FadeTipText = ResourceHelper.LoadLanFromKey(content == "accept" ? "CallIncoming_OtherDiveceAnswer" : "CallIncoming_OtherDiveceHangup");
                            mainVM.FadeTipVisibility = Visibility.Visible;
                        });
                        break;
                    case ConferenceMessageEnum.RoomClosed:
                        RoomClosed(content);
                        break;
                    case ConferenceMessageEnum.HostCommand:
                        var command = JObject.Parse(content);
                        HostCommand((HostCommandEnum)command.Value<int>("Command"));
                        break;
                    case ConferenceMessageEnum.InviteResult:
                        LogHelper.LogInfo("InviteResult:" + content);
                        break;
                    case ConferenceMessageEnum.msg_cohost_identity_inScheduleMeeting:
                        ViewModelLocator.GetInstance().VideoVM.CoHostVisibility = Visibility.Visible;
                        break;
                    case ConferenceMessageEnum.msg_cohost_identity_inScheduleMeeting_expire:
                        ViewModelLocator.GetInstance().VideoVM.CoHostVisibility = Visibility.Collapsed;
                        ViewModelLocator.GetInstance().VideoVM.ExpiredCoHostVisibility = Visibility.Visible;
                        break;
                    case ConferenceMessageEnum.SrsRestart:
                    case ConferenceMessageEnum.SrsUnavailable:
                        if (WindowOprHelper.IsExist("VideoView"))
                            VideoViewModelService.TipShow(ResourceHelper.LoadLanFromKey("VideoView_NetErrAndTryAgainTip"));
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        #region join

        /// <summary>
        /// Fills the meeting screen from the join result and opens it; opened is set once it has
        /// loaded.
        /// </summary>
        private static void OpenMeeting(JoinRoomResultModel result, TaskCompletionSource<bool> opened)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            bool reopen = WindowOprHelper.IsExist("VideoView");
            FillRoom(vm, result);
            CallRecordDPLService.SaveCallRecord("Conference", result.RoomName, result.RoomId, SoftwareInfoModel.Instance.GetSysConfigUrl);

            var joiningVM = ViewModelLocator.GetInstance().JoiningRoomVm;
            joiningVM.Joinroomtimer?.Stop();
            WindowOprHelper.CloseWindow("JoiningRoomView");
            WindowOprHelper.CloseWindow("JoinRoomView");
            WindowOprHelper.HideWindow("MainView");
            if (!reopen)
                WindowOprHelper.CreateWindow("VideoView");
            var win = WindowOprHelper.GetWindow("VideoView");
            if (win == null || win.IsLoaded)
                opened.TrySetResult(win != null);
            else
                win.Loaded += (s, e) => opened.TrySetResult(true);
            if (reopen)
                vm.UpdataCurrentMember();
        }

        /// <summary>
        /// The room of a join result, and its members with the user first.
        /// </summary>
        internal static void FillRoom(VideoViewModel vm, JoinRoomResultModel result)
        {
            string self = UserInfoDPLService.UserAccount.Number;
            var coHosts = (result.CoHost ?? new string[0]).ToList();
            vm.IsConference = true;
            vm.RoomInfo = new RoomInfoModel
            {
                RoomId = result.RoomId,
                RoomName = result.RoomName,
                PWD = result.RoomPassword,
                Host = result.HostNumber,
                CoHost = coHosts,
                IsHostAccess = result.HostNumber == self || coHosts.Contains(self),
                ShowMaxCount = result.RoomPublisherMaxCount > 0 ? Math.Min(result.RoomPublisherMaxCount, 16) : 16
            };
            vm.RoomId = result.RoomId;
            vm.RoomName = result.RoomName;
            vm.RoomTheme = result.RoomTheme;
            vm.RoomPwd = result.RoomPassword;
            vm.RoomPwdVisibility = string.IsNullOrEmpty(result.RoomPassword) ? Visibility.Collapsed : Visibility.Visible;
            vm.Sid = result.Sid ?? "";
            VideoViewModelService.sessionId = vm.Sid;
            vm.IsHaveHostAccess = vm.RoomInfo.IsHostAccess;
            vm.InviteIsEnabled = !result.JoinLock;
            ApplyChatPermission(vm, result.ChatPermission);
            vm.MemberStates = MemberNetStateManager.Instance.GetMemberStates();

            vm.MemberShowInfo.Clear();
            foreach (var info in result.MemberInfo ?? new List<ConfMemberInfo>())
            {
                var member = ToMember(info, self);
                if (member.IsSelf)
                {
                    // The devices the user chose to join with, not the server's echo of them.
                    member.IsCloseMic = !CallingInfoService.IsOpenMic() || CallingInfoService.IsScreenOnly;
                    member.IsCloseVideo = !CallingInfoService.IsOpenCamera() || CallingInfoService.IsScreenOnly;
                    vm.ThisConfMySelfNickName = member.NickName;
                }
                vm.MemberShowInfo.Add(member);
            }
            vm.IsOnlyShare = CallingInfoService.IsScreenOnly;
            vm.MaxPreviewInfo = null;
            vm.MiniPreviewInfo = null;
            vm.CurrentPage = 0;
            vm.Mode = VideoStyleEnum.Tiled;
            vm.ConfMemberCount = vm.MemberShowInfo.Count(m => !m.Number.StartsWith("109"));
        }

        private static MemberInfoModel ToMember(ConfMemberInfo info, string self)
        {
            return new MemberInfoModel
            {
                Number = info.Number,
                NickName = string.IsNullOrEmpty(info.NickName) ? info.Number : info.NickName,
                AvatarId = info.AvatarId,
                Mobile = info.Mobile,
                IdType = info.IdType ?? "",
                IsSelf = info.Number == self,
                IsDevice = info.Number != null && (info.Number.StartsWith("6") || info.Number.StartsWith("8")),
                IsCloseMic = info.IsCloseMic,
                IsCloseVideo = info.IsCloseVideo,
                IsCloseSpeaker = info.IsCloseSpeaker,
                IsPlay = info.IsPlay,
                IsScreenOnly = info.IsScreenOnly,
                vstreamProperty = info.vstreamProperty
            };
        }

        /// <summary>
        /// A refused join ends the joining window with the reason.
        /// </summary>
        private static void JoinRoomFailed(JoinRoomResultModel result)
        {
            if (result == null || result.Result) return;
            OnUI(() =>
            {
                var joiningVM = ViewModelLocator.GetInstance().JoiningRoomVm;
                joiningVM.Joinroomtimer?.Stop();
                if (joiningVM.IsCancel) return;
                WindowOprHelper.CloseWindow("JoiningRoomView");
                new NoticeView(JoinFailureText(result.JoinFailureReason, result.DiffVersion)).ShowDialog();
            });
        }

        /// <summary>
        /// The text of a join failure reason.
        /// </summary>
        internal static string JoinFailureText(string reason, string diffVersion)
        {
            switch (reason)
            {
                case "roomNotExists":
                    return ResourceHelper.LoadLanFromKey("JoinErr_RoomNoExist");
                case "roomExpired":
                    return ResourceHelper.LoadLanFromKey("JoinErr_RoomExpired");
                case "roomUserFull":
                    return ResourceHelper.LoadLanFromKey("JoinErr_RoomFullTip");
                case "acceptByOther":
                    return ResourceHelper.LoadLanFromKey("JoinErr_OtherDeviceListen");
                case "joinLock":
                    return ResourceHelper.LoadLanFromKey("ConfManage_LockConf");
                case "serverError":
                    return ResourceHelper.LoadLanFromKey("Common_ServerErr");
                case "version_mismatch" when diffVersion == "Up":
                    return ResourceHelper.LoadLanFromKey("JoinErr_JoinErr_RoomExpiredUp");
                case "version_mismatch" when diffVersion == "Down":
                    return ResourceHelper.LoadLanFromKey("JoinErr_JoinErr_RoomExpiredDown");
                default:
                    return ResourceHelper.LoadLanFromKey("VideoView_NetErrAndTryAgainTip");
            }
        }

        /// <summary>
        /// Back in the room after the network dropped; or, failing that, out of it.
        /// </summary>
        private static void Reconnected(JoinRoomResultModel result)
        {
            if (result == null) return;
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (result.Result)
            {
                string self = UserInfoDPLService.UserAccount.Number;
                var coHosts = (result.CoHost ?? new string[0]).ToList();
                vm.RoomInfo.Host = result.HostNumber;
                vm.RoomInfo.CoHost = coHosts;
                vm.RoomInfo.IsHostAccess = result.HostNumber == self || coHosts.Contains(self);
                vm.IsHaveHostAccess = vm.RoomInfo.IsHostAccess;
                vm.NoNetvisibility = Visibility.Collapsed;
                return;
            }
            OnUI(() =>
            {
                if (!WindowOprHelper.IsExist("VideoView")) return;
                vm.RequireCloseConfirmation = false;
                WindowOprHelper.CloseWindow("VideoView");
                new NoticeView(ResourceHelper.LoadLanFromKey("VideoView_DownThenLeaveRoom")).ShowDialog();
            });
        }

        #endregion

        #region room state

        private static void RoomStateChanged(RoomStateChangedEnum type, string content)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            string self = UserInfoDPLService.UserAccount.Number;
            switch (type)
            {
                case RoomStateChangedEnum.MemberJoin:
                case RoomStateChangedEnum.PhoneShareChanged:
                    var joins = JsonConvert.DeserializeObject<List<ConfMemberInfo>>(content) ?? new List<ConfMemberInfo>();
                    OnUI(() =>
                    {
                        foreach (var info in joins)
                        {
                            var member = vm.MemberShowInfo.FirstOrDefault(m => m.Number == info.Number);
                            if (member == null)
                            {
                                vm.MemberShowInfo.Add(ToMember(info, self));
                                continue;
                            }
                            member.NickName = string.IsNullOrEmpty(info.NickName) ? member.NickName : info.NickName;
                            member.IsCloseMic = info.IsCloseMic;
                            member.IsCloseVideo = info.IsCloseVideo;
                            member.IsPlay = info.IsPlay;
                            member.vstreamProperty = info.vstreamProperty;
                        }
                    });
                    Refresh(vm);
                    break;
                case RoomStateChangedEnum.MemberLeave:
                    var leaves = JsonConvert.DeserializeObject<List<string>>(content) ?? new List<string>();
                    OnUI(() =>
                    {
                        foreach (var member in vm.MemberShowInfo.Where(m => leaves.Contains(m.Number) && !m.IsSelf).ToList())
                        {
                            if (vm.MaxPreviewInfo == member) vm.MaxPreviewInfo = null;
                            if (vm.MiniPreviewInfo == member) vm.MiniPreviewInfo = null;
                            vm.MemberShowInfo.Remove(member);
                        }
                        if (vm.Mode == VideoStyleEnum.SizeChart && vm.MaxPreviewInfo == null)
                            vm.Mode = VideoStyleEnum.Tiled;
                    });
                    Refresh(vm);
                    break;
                case RoomStateChangedEnum.JoinLockChanged:
                    bool locked = ToBool(content);
                    vm.InviteIsEnabled = !locked;
                    ViewModelLocator.GetInstance().ConfManageVM.IsJoinLock = locked;
                    break;
                case RoomStateChangedEnum.MuteChanged:
                    // Everyone muted by the host; the host and co-hosts may keep talking.
                    if (ToBool(content) && !vm.RoomInfo.IsHostAccess)
                        CloseOwnMicrophone(vm);
                    break;
                case RoomStateChangedEnum.MemberMicChanged:
                case RoomStateChangedEnum.MemberCamChanged:
                case RoomStateChangedEnum.MemberSpeakerChanged:
                    var state = JsonConvert.DeserializeObject<MemberStateChangeModel>(content);
                    if (state?.Numbers == null) break;
                    string device = type == RoomStateChangedEnum.MemberMicChanged ? "mic" : type == RoomStateChangedEnum.MemberCamChanged ? "cam" : "speaker";
                    if (device == "cam")
                    {
                        foreach (var info in state.Numbers)
                        {
                            var member = vm.MemberShowInfo.FirstOrDefault(m => m.Number == info.Number);
                            if (member != null) member.IsPlay = info.IsPlay;
                        }
                    }
                    vm.UpdateMemberDeviceStates(device, state.Numbers, state.State);
                    break;
                case RoomStateChangedEnum.ShareStateChanged:
                    var shareState = JsonConvert.DeserializeObject<MemberStateChangeModel>(content);
                    var sharer = vm.MaxPreviewInfo;
                    if (shareState == null || sharer == null || !sharer.IsScreen) break;
                    vm.ShareScreenStateText = shareState.State
                        ? ResourceHelper.LoadLanFromKey("VideoView_WatchShare") + sharer.NickName + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare")
                        : sharer.NickName + ResourceHelper.LoadLanFromKey("VideoView_ScreenSharePause");
                    break;
                case RoomStateChangedEnum.CohostChanged:
                    var cohost = JObject.Parse(content);
                    string cohostNumber = cohost.Value<string>("Number");
                    bool isCohost = cohost.Value<bool>("States");
                    vm.RoomInfo.CoHost.Remove(cohostNumber);
                    if (isCohost) vm.RoomInfo.CoHost.Add(cohostNumber);
                    if (cohostNumber == self)
                    {
                        vm.RoomInfo.IsHostAccess = isCohost || vm.RoomInfo.Host == self;
                        vm.IsHaveHostAccess = vm.RoomInfo.IsHostAccess;
                    }
                    vm.OrderMemberList();
                    break;
                case RoomStateChangedEnum.PresenterChanged:
                    var presenter = JObject.Parse(content);
                    string presenterNumber = presenter.Value<string>("Number");
                    bool present = presenter.Value<bool>("States");
                    OnUI(() =>
                    {
                        var member = vm.MemberShowInfo.FirstOrDefault(m => m.Number == presenterNumber);
                        if (member == null) return;
                        member.IsPresent = present;
                        if (present)
                        {
                            vm.MaxPreviewInfo = member;
                            vm.MiniPreviewInfo = member.IsSelf ? null : vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
                            vm.Mode = VideoStyleEnum.SizeChart;
                        }
                        else if (vm.MaxPreviewInfo == member && !member.IsScreen)
                        {
                            vm.MaxPreviewInfo = null;
                            vm.MiniPreviewInfo = null;
                            vm.Mode = VideoStyleEnum.Tiled;
                        }
                    });
                    Refresh(vm);
                    break;
                case RoomStateChangedEnum.MemberShareChanged:
                    MemberShareChanged(vm, JsonConvert.DeserializeObject<SendMemberShareModel>(content));
                    break;
                case RoomStateChangedEnum.ChatPermissionChanged:
                    ApplyChatPermission(vm, content);
                    break;
                case RoomStateChangedEnum.MemberChat:
                    var chat = JsonConvert.DeserializeObject<RecvChatMsgModel>(content);
                    if (chat != null) ReceiveChat(vm, chat);
                    break;
                case RoomStateChangedEnum.SrsPlay:
                    var play = JsonConvert.DeserializeObject<RecvSRSPlayModel>(content);
                    var player = play == null ? null : vm.MemberShowInfo.FirstOrDefault(m => m.Number == play.number);
                    if (player == null) break;
                    player.IsPlay = play.isPlay;
                    player.IsCloseMic = play.isCloseMic;
                    player.IsCloseVideo = play.isCloseVideo;
                    player.vstreamProperty = play.vstreamProperty;
                    Refresh(vm);
                    break;
                case RoomStateChangedEnum.ChangeNickName:
                    var renamed = JsonConvert.DeserializeObject<ConfMemberInfo>(content);
                    if (renamed != null)
                        OnUI(() => vm.UpdateMemberNickName(renamed.Number, renamed.NickName));
                    break;
                case RoomStateChangedEnum.WhiteBoardShareChanged:
                    var board = JObject.Parse(content);
                    string owner = board.Value<string>("OwnerMzNumber");
                    if (board.Value<bool>("Result"))
                    {
                        vm.IsWhiteBoard = true;
                        vm.OwnerNumber = owner;
                        vm.OpenWhiteBoard(owner, vm.Sid, vm.ThisConfMySelfNickName, self, owner == self ? 0 : 1,
                            board.Value<bool>("AllowOther"), board.Value<bool>("ShowNickName"));
                    }
                    else if (vm.OwnerNumber == owner)
                    {
                        vm.IsWhiteBoard = false;
                        vm.OwnerNumber = string.Empty;
                        vm.CloseWhiteBoard();
                    }
                    break;
            }
        }

        /// <summary>
        /// A member started or stopped sharing a screen: the share is shown large while it lasts.
        /// A share stream of its own ("109" + number) leaves with the share.
        /// </summary>
        private static void MemberShareChanged(VideoViewModel vm, SendMemberShareModel share)
        {
            if (share == null) return;
            OnUI(() =>
            {
                var member = vm.MemberShowInfo.FirstOrDefault(m => m.Number == share.Number);
                if (member == null && share.Number != null && share.Number.StartsWith("109"))
                    member = vm.MemberShowInfo.FirstOrDefault(m => m.Number == share.Number.Substring(3));
                if (member == null) return;
                member.IsScreen = share.Result;
                member.ShareType = share.Result ? share.Platform : "";
                if (share.Result)
                {
                    // The user's own share is shown by the share bar, not in the meeting window.
                    if (member.IsSelf) return;
                    vm.MaxPreviewInfo = member;
                    vm.MiniPreviewInfo = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
                    vm.Mode = VideoStyleEnum.SizeChart;
                    vm.LoadingVisibility = Visibility.Visible;
                    vm.ShareScreenTip = member.NickName + ResourceHelper.LoadLanFromKey("VideoView_StartSharing");
                    vm.ShareScreenStateText = ResourceHelper.LoadLanFromKey("VideoView_WatchShare") + member.NickName + ResourceHelper.LoadLanFromKey("VideoView_ScreenShare");
                }
                else
                {
                    var stream = vm.MemberShowInfo.FirstOrDefault(m => m.Number == "109" + member.Number);
                    if (stream != null) vm.MemberShowInfo.Remove(stream);
                    if (vm.MaxPreviewInfo == member || vm.MaxPreviewInfo == stream)
                    {
                        vm.MaxPreviewInfo = null;
                        vm.MiniPreviewInfo = null;
                        vm.Mode = VideoStyleEnum.Tiled;
                    }
                    vm.LoadingVisibility = Visibility.Collapsed;
                    vm.ShareScreenStateVisibility = Visibility.Collapsed;
                    vm.ShareScreenTip = "";
                }
            });
            Refresh(vm);
        }

        /// <summary>
        /// A chat message floats over the video and goes into the chat list; it counts as unread
        /// while the chat is closed.
        /// </summary>
        private static void ReceiveChat(VideoViewModel vm, RecvChatMsgModel chat)
        {
            var chatVM = ViewModelLocator.GetInstance().ConferenceChatVM;
            OnUI(() =>
            {
                vm.ChatRecordList.Add(new ChatMsgModel { NickName = chat.NickName, Content = chat.Say, Type = chat.Type, IsPrivateChat = chat.IsPrivateChat, Time = DateTime.Now });
                bool showTime = chatVM.ConferenceChatList.FirstOrDefault(t => t.Time == DateTime.Now.ToString("HH:mm")) == null;
                chatVM.ConferenceChatList.Add(new ChatViewMsgModel { NickName = chat.NickName, Content = chat.Say, Type = chat.Type, IsPrivateChat = chat.IsPrivateChat, Time = DateTime.Now.ToString("HH:mm"), IsShowTimestamp = showTime });
                if (!WindowOprHelper.IsExist("ConferenceChatView") && !ViewModelLocator.GetInstance().ConferenceToolVM.IsShowChat)
                    vm.UnreadChatCount = ((int.TryParse(vm.UnreadChatCount, out int unread) ? unread : 0) + 1).ToString();
            });
            vm.ChatRecordListFadeAway();
        }

        private static void Refresh(VideoViewModel vm)
        {
            if (!WindowOprHelper.IsExist("VideoView")) return;
            vm.UpdataCurrentMember();
            RoomMemberInfoChangedHelper.RequistVideoContact();
            RoomMemberInfoChangedHelper.RequistAudioContact();
        }

        private static void CloseOwnMicrophone(VideoViewModel vm)
        {
            DeviceService.SetMicrophoneEnable(false);
            vm.IsOpenAudioMicrophone = false;
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            if (self != null) self.IsCloseMic = true;
        }

        /// <summary>
        /// The server's rule ("free", "public_only", "private_host_only", "no_chatting") sets the
        /// chat's level; without host access the chat takes its limits.
        /// </summary>
        private static void ApplyChatPermission(VideoViewModel vm, string rule)
        {
            ViewModelLocator.GetInstance().ConferenceChatVM.ChatPermissionListChanged(rule);
            if (!vm.RoomInfo.IsHostAccess)
                ViewModelLocator.GetInstance().ConferenceChatVM.LostHostAccess();
        }

        private static bool ToBool(string value)
        {
            return bool.TryParse(value, out bool result) ? result : value == "1";
        }

        #endregion

        #region calls

        /// <summary>
        /// An invitation into a room rings, unless a call is under way (then it is declined).
        /// </summary>
        private static void Incoming(SendConfIncomingModel incoming)
        {
            if (incoming == null) return;
            OnUI(() =>
            {
                if (WindowOprHelper.IsExist("VideoView") || WindowOprHelper.IsExist("CallingView") || WindowOprHelper.IsExist("IncomingView") || WindowOprHelper.IsExist("JoiningRoomView"))
                {
                    ConferenceService.RejectInvite();
                    return;
                }
                var inviter = ContactPoolModel.GetInstance().GetContactByNumber(incoming.Inviter, true);
                CallingInfoService.Members.Clear();
                CallingInfoService.WaitMember.Clear();
                CallingInfoService.Members.Add(inviter);
                var incomingVM = ViewModelLocator.GetInstance().IncomingVM;
                incomingVM.IsConference = true;
                incomingVM.IsAudioCalling = false;
                incomingVM.RoomID = incoming.RoomId;
                incomingVM.RoomName = incoming.RoomName ?? incoming.RoomId;
                incomingVM.CallNumber = incoming.Inviter;
                incomingVM.IncomingName = inviter.NameConferer;
                WindowOprHelper.CreateWindow("IncomingView");
            });
        }

        /// <summary>
        /// The call under way became a meeting: the room is joined with the devices as they are.
        /// </summary>
        private static void CallToConference(SendConfIncomingModel incoming)
        {
            if (incoming == null) return;
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            var user = UserInfoDPLService.GetCurrentInfoModel();
            CallingInfoService.JoinRoom(incoming.RoomId, "", vm.IsOpenAudioMicrophone, vm.IsOpenVideoDevice, false);
            ViewModelLocator.GetInstance().JoiningRoomVm.IsCancel = false;
            ConferenceService.JoinRoom(incoming.RoomId, "", user.NickName, user.IconPath, !vm.IsOpenAudioMicrophone, !vm.IsOpenVideoDevice, false, false, false, false);
        }

        /// <summary>
        /// The room was ended (by its host): the meeting screen closes and says so.
        /// </summary>
        private static void RoomClosed(string roomId)
        {
            OnUI(() =>
            {
                if (WindowOprHelper.IsExist("IncomingView") && ViewModelLocator.GetInstance().IncomingVM.IsConference)
                    IncomingViewModelService.CONF_RoomClosedEvent();
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
                if (!WindowOprHelper.IsExist("VideoView") || !vm.IsConference) return;
                bool bySelf = vm.IsSelfCloseRoom;
                vm.RequireCloseConfirmation = false;
                WindowOprHelper.CloseWindow("VideoView");
                if (bySelf) return;
                ViewModelLocator.GetInstance().ConferenceOverVm.MainTitle = ResourceHelper.LoadLanFromKey("CallIncoming_ConferenceDisban");
                ViewModelLocator.GetInstance().ConferenceOverVm.Tip = string.Empty;
                WindowOprHelper.CreateWindow("ConferenceOverView");
            });
        }

        /// <summary>
        /// What the host asks of this member: to leave, or to switch a device.
        /// </summary>
        private static void HostCommand(HostCommandEnum command)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            var self = vm.MemberShowInfo.FirstOrDefault(m => m.IsSelf);
            OnUI(() =>
            {
                switch (command)
                {
                    case HostCommandEnum.RequestLeaveRoom:
                        if (!WindowOprHelper.IsExist("VideoView")) return;
                        vm.RequireCloseConfirmation = false;
                        WindowOprHelper.CloseWindow("VideoView");
                        break;
                    case HostCommandEnum.RequestCloseCam:
                    case HostCommandEnum.RequestOpenCam:
                        bool openCam = command == HostCommandEnum.RequestOpenCam;
                        if (openCam && !vm.CameraEnable) return;
                        DeviceService.SetCameraEnable(openCam);
                        vm.IsOpenVideoDevice = openCam;
                        if (self != null) self.IsCloseVideo = !openCam;
                        vm.UpdataCurrentMember();
                        break;
                    case HostCommandEnum.RequestCloseMic:
                        CloseOwnMicrophone(vm);
                        break;
                    case HostCommandEnum.RequestOpenMic:
                        if (!vm.MicroPhoneEnable) return;
                        DeviceService.SetMicrophoneEnable(true);
                        vm.IsOpenAudioMicrophone = true;
                        if (self != null) self.IsCloseMic = false;
                        break;
                    case HostCommandEnum.RequestCloseSpeaker:
                    case HostCommandEnum.RequestOpenSpeaker:
                        bool openSpeaker = command == HostCommandEnum.RequestOpenSpeaker;
                        DeviceService.SetSpeakerEnable(openSpeaker);
                        vm.IsOpenAudioSpeaker = openSpeaker;
                        if (self != null) self.IsCloseSpeaker = !openSpeaker;
                        break;
                }
            });
        }

        #endregion

        private static void OnUI(Action action)
        {
            Application.Current.Dispatcher.Invoke(action);
        }
    }
}
