using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IxbeTor;
using IxbeTor.EventArg;
using Xunit;

namespace NorriNor.Tests.IxbeTor
{
    public class IxbeTorEntryTests
    {
        [Fact]
        public async Task GetUserSettingTurnsTheServersJsonIntoTheSetting()
        {
            string headers = null;
            using var server = new LocalHttpServer(request =>
            {
                headers = request.Headers["jid"] + " " + request.Headers["vwt"];
                return (200,
                "{\"code\":\"200\",\"data\":{\"info\":{\"avatarID\":\"face.png\",\"nickName\":\"Ann\"}," +
                "\"room\":{\"roomName\":\"Ann's room\",\"roomId\":\"8001\",\"joinPsw\":\"12\",\"hostPsw\":\"34\",\"syncHistoryConference\":true}}}");
            });

            var setting = await new IxbeTorEntry().GetUserSetting(server.Address + "/restapi/myinf", "ann@host", "token");

            Assert.Equal("ann@host token", headers);
            Assert.Equal("face.png", setting.avatar);
            Assert.Equal("Ann", setting.nickName);
            Assert.Equal("8001", setting.roomId);
            Assert.Equal("12", setting.joinPsw);
            Assert.Equal("34", setting.hostPsw);
            Assert.True(setting.syncHistoryConference);
        }

        [Fact]
        public async Task GetUserSettingGivesNullOnAFailingStatusOrAnErrorCode()
        {
            using var failing = new LocalHttpServer(request => (500, "down"));
            using var refusing = new LocalHttpServer(request => (200, "{\"code\":\"401\",\"msg\":\"vwt\"}"));
            var entry = new IxbeTorEntry();

            Assert.Null(await entry.GetUserSetting(failing.Address + "/restapi/myinf", "ann@host", "token"));
            Assert.Equal(3, failing.Requests.Count);
            Assert.Null(await entry.GetUserSetting(refusing.Address + "/restapi/myinf", "ann@host", "token"));
        }

        [Fact]
        public void LinesFromTheDataServerRaiseTheirEvents_AfterTheConnectionWasIdle()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var entry = new IxbeTorEntry();
            var edited = new TaskCompletionSource<EditUserSettingEventArgs>();
            var booked = new TaskCompletionSource<BookMeettingEventArgs>();
            entry.EditUserSettingComplate += (s, e) => edited.TrySetResult(e);
            entry.BookMeettingComplate += (s, e) => booked.TrySetResult(e);
            try
            {
                Assert.True(entry.Init((IPEndPoint)listener.LocalEndpoint));
                using var peer = listener.AcceptSocket();
                // An open connection with nothing to read must keep the receive thread running.
                Thread.Sleep(300);
                peer.Send(Encoding.UTF8.GetBytes(
                    "{\"msgType\":\"data_myInfo\",\"return_code\":\"true\",\"content\":{\"avatarID\":\"new.png\"}}\n" +
                    "{\"msgType\":\"data_roombook\",\"return_code\":\"true\",\"content\":{\"roomId\":\"8001\"}}\n"));

                Assert.True(Task.WaitAll(new Task[] { edited.Task, booked.Task }, 5000));
                Assert.True(edited.Task.Result.Result);
                Assert.Equal("new.png", edited.Task.Result.Icon);
                Assert.True(booked.Task.Result.Result);
                Assert.Equal("8001", booked.Task.Result.roomId);
            }
            finally
            {
                entry.UnInit();
                listener.Stop();
            }
        }
    }
}
