using System;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using XmppService.CallBackService;
using XmppService.DAL;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.Model;
using XmppService.XmppEnum;
using Xunit;

namespace NorriNor.Tests.XmppService
{
    /// <summary>
    /// The XmppService bus and DAL are process-wide, so every test that uses them runs in this
    /// collection, one at a time.
    /// </summary>
    [CollectionDefinition("XmppBus", DisableParallelization = true)]
    public class XmppBusCollection { }

    [Collection("XmppBus")]
    public class XmppCallbackTests
    {
        /// <summary>Subscribes to one event type until the first event that matches arrives.</summary>
        internal static async Task<T> Next<T>(Func<T, bool> match, Action trigger) where T : System.EventArgs
        {
            var seen = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action<object, T> handler = (s, e) => { if (match(e)) seen.TrySetResult(e); };
            EventAggregator<T>.Instance.Subscribe(handler);
            try
            {
                trigger();
                Assert.Same(seen.Task, await Task.WhenAny(seen.Task, Task.Delay(5000)));
                return seen.Task.Result;
            }
            finally
            {
                EventAggregator<T>.Instance.Unsubscribe(handler);
            }
        }

        [Fact]
        public async Task LoginCallbackPublishesTheLoginState()
        {
            var e = await Next<LoginStateChangedEventArg>(x => x.Reason == "socket lost",
                () => OnXmppLoginCallback.xmppLogin(LoginStateEnum.Closed, LoginErrorEnum.Socket, "socket lost"));

            Assert.Equal(LoginStateEnum.Closed, e.State);
            Assert.Equal(LoginErrorEnum.Socket, e.Error);
        }

        [Fact]
        public async Task QueryUserReplyPublishesSelfInfoAndKeepsIt_OrSaysTheUserDoesNotExist()
        {
            var self = await Next<BasicMessageEventArgs>(x => x.MessageType == BasicMessageEnum.SelfInfo,
                () => OnXmppRecvUserInfoCallback.userInfo("query_user",
                    "{\"userinfo\":[{\"mzNum\":\"1001\",\"nickName\":\"Ann\",\"jid\":\"1001@host\",\"myself\":\"1\",\"state\":\"1\",\"turn\":\"turn:t\",\"ver\":\"3\"}]}"));

            var content = JObject.Parse(self.Content);
            Assert.Equal("1001", (string)content["Number"]);
            Assert.Equal("Ann", (string)content["NickName"]);
            Assert.True((bool)content["IsSelf"]);
            Assert.Equal("1001", SelfData.Instance.SelfInfo.mzNum);

            var missing = await Next<BasicMessageEventArgs>(x => x.MessageType == BasicMessageEnum.OtherInfo,
                () => OnXmppRecvUserInfoCallback.userInfo("query_user", "{\"userinfo\":[{\"mzNum\":\"4040\",\"state\":\"-1\"}]}"));
            Assert.Equal("notExits", missing.Content);
        }

        [Fact]
        public async Task HangupWhoseReasonCannotBeReadStillEndsTheCall()
        {
            XmppSendInfoHelper.Instance.IsP2Ping = true;
            var e = await Next<VideoCallMessageEventArgs>(x => x.MessageType == VideoCallMessageEnum.Hungup,
                () => OnXmppRecvCallInfoCallback.callInfo("session-terminate", "1002@host", "s1", "3", ""));

            Assert.Equal("", e.Content);
            Assert.False(XmppSendInfoHelper.Instance.IsP2Ping);
        }

        [Fact]
        public async Task ContactChangeNoticePublishesAnOptionalMessage()
        {
            string notice = "{\"ver\":\"7\"}";
            var e = await Next<OptionalMessageEventArg>(x => x.MessageType == OptionalMessageEnum.GetNoticeRBook,
                () => OnXmppRecvServerInfoCallback.serverInfo("notice_addrbook_chg", notice));

            Assert.Equal(notice, e.Content);
        }

        [Fact]
        public async Task ConferenceStatusMessagePublishesThePresenterChange()
        {
            var e = await Next<ConferenceMessageEventArg>(x => x.MessageType == ConferenceMessageEnum.RoomStateChange,
                () => OnXmppRecvConInfoCallback.confInfo("msg_room_status", "8001",
                    "{\"chg_reason\":\"act_presenter_set\",\"room_status\":{\"roomId\":\"8001\",\"obj\":\"1002\"}}"));

            var change = JObject.Parse((string)e.Content);
            Assert.Equal((int)RoomStateChangedEnum.PresenterChanged, (int)change["ChangedType"]);
            var who = JObject.Parse((string)change["Content"]);
            Assert.Equal("1002", (string)who["Number"]);
            Assert.True((bool)who["States"]);
        }

        [Fact]
        public void SrsJoinRequestWritesANegativeTimeZoneWithOneSign()
        {
            var saved = Environment.GetEnvironmentVariable("TZ");
            try
            {
                Environment.SetEnvironmentVariable("TZ", "Pacific/Marquesas");
                TimeZoneInfo.ClearCachedData();
                var build = typeof(XmppSendInfoHelper).GetMethod("ConstructJoinSRSRoomJsonModel", BindingFlags.NonPublic | BindingFlags.Static);

                var join = (JoinSRSRoomJsonModel)build.Invoke(null, new object[] { "8001", "", "Ann", true, false, false, false, false });

                Assert.Equal("(GMT-09:30)", join.timeZone);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", saved);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
