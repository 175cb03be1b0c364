using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CallService;
using CallService.DAL;
using CallService.EventArgs;
using CallService.Model;
using CallService.ServiceHelper;
using NorriNor.Tests.XmppService;
using XmppService.CallBackService;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.XmppEnum;
using Xunit;

namespace NorriNor.Tests.CallService
{
    /// <summary>
    /// CallService's handlers listen on XmppService's bus; messages are handed to XmppService's
    /// incoming handlers as the native side hands them.
    /// </summary>
    [Collection("XmppBus")]
    public class CallServiceTests
    {
        public CallServiceTests()
        {
            // The first use of CallService subscribes its handlers to the bus.
            Assert.NotNull(P2PData.Instance);
        }

        [Fact]
        public async Task IncomingCallReachesTheCallHandlerAndKeepsTheOffer()
        {
            P2PData.Instance.IsCall = true;
            await XmppCallbackTests.Next<VideoCallMessageEventArgs>(x => x.MessageType == VideoCallMessageEnum.Incoming,
                () => OnXmppRecvCallInfoCallback.callInfo("session-initiate", "1002@host/pc", "sid-7", "3",
                    "{\"nickName\":\"Bob\",\"mzNumber\":\"1002\",\"turn\":\"turn:t,u,p\",\"stun\":\"stun:s\",\"connectType\":\"0\",\"sdpType\":\"offer\",\"sdp\":\"v=0\"}"));

            Assert.False(P2PData.Instance.IsCall);
            Assert.Equal("1002", P2PData.Instance.P2PAnswerObject.mzNumber);
            Assert.Equal("v=0", P2PData.Instance.P2PAnswerObject.sdp);
        }

        [Fact]
        public async Task JoinReplyBecomesTheCurrentRoom()
        {
            await XmppCallbackTests.Next<ConferenceMessageEventArg>(x => x.MessageType == ConferenceMessageEnum.JoinroomResult,
                () => OnXmppRecvConInfoCallback.confInfo("answer_join_srs_room", "8001",
                    "{\"return_code\":true,\"roomId\":\"8001\",\"roomInfo\":{\"room_status\":{\"roomId\":\"8001\",\"roomName\":\"Team\",\"host\":\"1001\"},\"participants_exist\":[]},\"myself_info\":{\"number\":\"1001\",\"nickName\":\"Ann\"}}"));

            Assert.True(ConferenceData.Instance.Roominfo.Result);
            Assert.Equal("8001", ConferenceData.Instance.Roominfo.RoomId);
            Assert.Equal("Team", ConferenceData.Instance.Roominfo.RoomName);
            Assert.Equal("1001", ConferenceData.Instance.Roominfo.HostNumber);
        }

        [Fact]
        public async Task RefusedWirelessShareAnswerPublishesTheResultAndTheVersionGap()
        {
            var e = await XmppCallbackTests.Next<WirelessShareEventArg>(x => true,
                () => OnXmppRecvConInfoCallback.confInfo("answer_share_screen_srs_join", "8002",
                    "{\"return_code\":false,\"result_code\":\"roomLocked\",\"roomVersion\":\"2.1\",\"clientVersion\":\"2.0\"}"));

            Assert.False(e.Result);
            Assert.False(e.IsP2P);
            Assert.Equal("roomLocked", e.Reason);
            Assert.Equal("Up", e.DiffVersion);
        }

        /// <summary>
        /// What an action queues for XmppService's sender. The send queue's lock is held, so the
        /// sender thread cannot take the message to the native library while it is checked and
        /// taken back out.
        /// </summary>
        internal static List<List<string>> Queued(Action action)
        {
            var lockObject = typeof(XmppSendInfoHelper).GetField("obj", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var queue = (Queue<List<string>>)typeof(XmppSendInfoHelper).GetField("needToSendinfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(XmppSendInfoHelper.Instance);
            Monitor.Enter(lockObject);
            try
            {
                action();
                var sent = queue.ToList();
                queue.Clear();
                return sent;
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
        }

        [Fact]
        public void JoinRoomQueuesTheSrsJoinWithTheItemsTheSenderReads()
        {
            var sent = Queued(() =>
            {
                ConferenceService.SetSrsServer(true);
                ConferenceService.JoinRoom("8003", "pw", "Ann", "face.png", true, false, false, false, true, false);
            });

            var join = Assert.Single(sent);
            Assert.Equal(10, join.Count);
            Assert.Equal(new[] { "act_join_srs_room", "8003", "pw", "Ann" }, join.Take(4));
            // isCloseMic 4, isCloseVideo 5, isPlay 7, isScreenOnly 8, isWirelessScreenJoin 9
            Assert.True(Convert.ToBoolean(join[4]));
            Assert.False(Convert.ToBoolean(join[5]));
            Assert.False(Convert.ToBoolean(join[7]));
            Assert.True(Convert.ToBoolean(join[8]));
            Assert.False(Convert.ToBoolean(join[9]));
            Assert.True(XmppSendInfoHelper.Instance.IsConference);
            Assert.True(CommonData.Instance.IsConference);
        }

        // The media library's callbacks, called as it calls them for a peer connection.
        [Fact]
        public void OutgoingCallOfferAndCandidateQueueSessionInitiateAndTransportAdd()
        {
            CommonData.Instance.IsConference = false;
            ShareData.Instance.IsVideoCallShare = false;
            var sent = Queued(() =>
            {
                MediaCallBackHelper.localSdp(7, "offer", "v=0 call");
                MediaCallBackHelper.iceCandidate(7, "candidate:1 1 udp 1 10.0.0.1 5000 typ host", 0, "audio");
            });

            Assert.Equal(2, sent.Count);
            // The sender keeps list[3] as the session id that candidates and hang-up go out with.
            Assert.Equal(new[] { "session-initiate", "offer", "v=0 call" }, sent[0].Take(3));
            Assert.Equal(4, sent[0].Count);
            Assert.False(string.IsNullOrEmpty(sent[0][3]));
            Assert.Equal(new[] { "transport-add", "candidate:1 1 udp 1 10.0.0.1 5000 typ host", "0", "audio" }, sent[1]);
        }

        [Fact]
        public void MeetingOfferQueuesTheConferenceSessionInitiateWithTheRoom()
        {
            CommonData.Instance.IsConference = true;
            ConferenceData.Instance.Roominfo = new RoomInfoModel { Result = true, RoomId = "8004" };
            var peer = new ConferenceData.PeerconnectionInfo { PeerConnectionId = 41, PeerNumber = "1001" };
            ConferenceData.Instance.PeerConnectionInfoList.Add(peer);
            try
            {
                var sent = Queued(() => MediaCallBackHelper.localSdp(41, "offer", "v=0 room"));

                // [action, sdp type, sdp, -, peer, number, room]
                Assert.Equal(new[] { "session-initiate", "offer", "v=0 room", "", "1001", "1001", "8004" }, Assert.Single(sent));
            }
            finally
            {
                ConferenceData.Instance.PeerConnectionInfoList.Remove(peer);
            }
        }

        [Fact]
        public async Task ArgbFramePublishesACopyWithItsNumberAndSize()
        {
            var pixels = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            IntPtr native = Marshal.AllocHGlobal(pixels.Length);
            Marshal.Copy(pixels, 0, native, pixels.Length);
            try
            {
                var e = await XmppCallbackTests.Next<VideoPreviewARGBEventArg>(x => x.Number == "1002",
                    () => MediaCallBackHelper.argbFrame(7, "1002", native, 8, 2, 1, 90));

                Assert.Equal((8, 2, 1), (e.Size_argb, e.Width, e.Height));
                // The subscriber owns the copy and frees it.
                var copied = new byte[8];
                Marshal.Copy(e.Data_argb, copied, 0, 8);
                Marshal.FreeHGlobal(e.Data_argb);
                Assert.NotEqual(native, e.Data_argb);
                Assert.Equal(pixels, copied);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        [Fact]
        public async Task MeetingShareAsksTheRoomAndItsAnswerStartsTheShare()
        {
            Queued(() => ConferenceService.JoinRoom("8004", "", "Ann", "", true, false, false, false, false, false));
            // The room's answer carries no coturn, so no connection reaches the native library.
            await XmppCallbackTests.Next<ConferenceMessageEventArg>(x => x.MessageType == ConferenceMessageEnum.JoinroomResult,
                () => OnXmppRecvConInfoCallback.confInfo("answer_join_srs_room", "8004",
                    "{\"return_code\":true,\"roomId\":\"8004\",\"roomInfo\":{\"room_status\":{\"roomId\":\"8004\"},\"participants_exist\":[]},\"myself_info\":{\"number\":\"1001\"}}"));

            var sent = Queued(() => ShareScreenService.NewShare(IntPtr.Zero, true, true, "DISPLAY2"));

            // The share joins the meeting's room (the room the sender reads) as its own member.
            Assert.Equal(new[] { "act_winst_srs_join", "false" }, Assert.Single(sent));
            Assert.Equal("8004", global::XmppService.DAL.ConferenceData.Instance.SRSRoominfo.roomId);
            var start = await XmppCallbackTests.Next<VideoCallMessageEventArgs>(x => x.MessageType == VideoCallMessageEnum.SelfShareStart,
                () => OnXmppRecvConInfoCallback.confInfo("answer_winst_srs_join", "8004", "{\"return_code\":true,\"number\":\"1091001\"}"));
            Assert.Contains("\"Result\":true", start.Content.ToString());
        }

        [Fact]
        public void ASecondShareInACallOnlyMovesTheRunningShare()
        {
            ConferenceData.Instance.ClearConfData();
            CommonData.Instance.IsConference = false;
            ShareData.Instance.ClearShareData();
            int starts = 0;
            Action<object, VideoCallMessageEventArgs> count = (s, e) => { if (e.MessageType == VideoCallMessageEnum.SelfShareStart) starts++; };
            EventAggregator<VideoCallMessageEventArgs>.Instance.Subscribe(count);
            try
            {
                var first = Queued(() => ShareScreenService.NewShare((IntPtr)0x1111, true, true, ""));
                // The slideshow follower's switch.
                var second = Queued(() => ShareScreenService.NewShare((IntPtr)0x2222, true, true, ""));

                Assert.Equal(new[] { "screen_start" }, Assert.Single(first));
                Assert.Empty(second);
                Assert.Equal(1, starts);
                Assert.Equal((IntPtr)0x2222, ShareData.Instance.ShareHwnd);
            }
            finally
            {
                EventAggregator<VideoCallMessageEventArgs>.Instance.Unsubscribe(count);
                ShareData.Instance.ClearShareData();
            }
        }

        [Fact]
        public void AThreadSafeListsItemsCanBeWalkedWhileTheListChanges()
        {
            var list = new ThreadSafeList<int>(1, 2);
            foreach (int item in list.Items)
                list.Add(item + 10);

            Assert.Equal(new[] { 1, 2, 11, 12 }, list.Snapshot());
        }

        [Fact]
        public async Task AWirelessShareToAnOfflineTargetFailsWithItsPresence()
        {
            ShareData.Instance.ClearShareData();
            ShareData.Instance.IsWirelessShare = true;
            P2PData.Instance.IsCall = false;

            // The target allows a direct share but is offline.
            var e = await XmppCallbackTests.Next<WirelessShareEventArg>(x => true,
                () => OnXmppRecvUserInfoCallback.userInfo("query_user", "{\"userinfo\":[{\"mzNum\":\"2002\",\"jid\":\"2002@host/pc\",\"state\":\"1\",\"pst\":\"offline\"," +
                    "\"moreInfo\":{\"shareScreen\":\"1\",\"canP2P\":\"1\",\"roomID\":\"\"}}]}"));

            Assert.False(e.Result);
            Assert.Equal("offline", e.Reason);
            Assert.False(ShareData.Instance.IsWirelessShare);
            Assert.False(P2PData.Instance.IsCall);
        }

        [Fact]
        public async Task CallAfterAnEndedWirelessShareGoesDownTheCallPath()
        {
            // A share into a room device's room.
            ConferenceData.Instance.ClearConfData();
            ConferenceData.Instance.IsConfSelfWirelessShare = true;
            ConferenceData.Instance.Roominfo = new global::CallService.Model.RoomInfoModel { RoomId = "8005" };
            CommonData.Instance.IsConference = true;
            ShareData.Instance.IsWirelessShare = true;

            var sent = Queued(ShareScreenService.StopWirelessShare);

            Assert.Equal(new[] { "act_leave_srs_room", "NormalLeave", "8005" }, Assert.Single(sent));
            var hungup = await XmppCallbackTests.Next<VideoCallMessageEventArgs>(x => x.MessageType == VideoCallMessageEnum.Hungup,
                () => OnXmppRecvUserInfoCallback.userInfo("query_user", "{\"userinfo\":[{\"mzNum\":\"1003\",\"state\":\"0\",\"pst\":\"offline\"}]}"));
            Assert.Equal("offline", hungup.Content);
        }
    }
}
