using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CallService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Models.JsonModel.BasicMessage;
using NorriNor.Models.JsonModel.Private;
using NorriNor.Services;
using NorriNor.Tests.CallService;
using NorriNor.Tests.IxbeTor;
using RendaLia.Helpers;
using XmppService.CallBackService;
using XmppService.EventArgs;
using XmppService.XmppEnum;
using Xunit;
using AppApi = NorriNor.Services.RendaLia;
using Bus = NorriNor.Tests.XmppService.XmppCallbackTests;
using XmppRoom = XmppService.DAL.ConferenceData;

namespace NorriNor.Tests.Screens
{
    /// <summary>
    /// The screens' jobs at the deepest point their own code reaches without WPF: the services
    /// build the web API address from SoftwareInfoModel's server setting, ask through HttpHelper
    /// and read the reply into the JSON model they switch on; here the server answers on
    /// 127.0.0.1. The services themselves start from ViewModelLocator.GetInstance()
    /// (Application.Current) and cannot run here.
    /// </summary>
    [Collection("XmppBus")]
    public class JobPathTests : IDisposable
    {
        private readonly string savedServer = SoftwareInfoModel.Instance.GetSysConfigUrl;

        public void Dispose()
        {
            SoftwareInfoModel.Instance.GetSysConfigUrl = savedServer;
        }

        private static string Body(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream);
            return reader.ReadToEnd();
        }

        private static string Api(string path)
        {
            return SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/" + path;
        }

        [Fact]
        public async Task TheLicenceCheckReadsAResultOf1AsBlocked()
        {
            using var server = new LocalHttpServer(r => (200, "{\"result\":1,\"info\":\"licence expired\"}"));
            // The server screen keeps an IP address without its scheme; HttpHelper adds it.
            SoftwareInfoModel.Instance.GetSysConfigUrl = server.Address.Substring("http://".Length);

            string reply = await HttpHelper.GetAsync(Api("lencenCheck"), null, null, 3, null, default, "licence");

            // AccountLogin/PhoneLogin stop the login when result == 1.
            Assert.Equal(1, JsonConvert.DeserializeObject<RecvCheckLencenModel>(reply).result);
            Assert.Equal(new[] { "/restapi/v1/user/lencenCheck" }, server.Requests);
        }

        [Fact]
        public async Task APhoneCodeReplyReadsAsTheCodeTheScreenSwitchesOn()
        {
            using var server = new LocalHttpServer(r => r.QueryString["type"] == "1" && r.QueryString["areaCode"] == "86"
                ? (200, "{\"result\":0,\"info\":\"sent\"}") : (400, ""));
            SoftwareInfoModel.Instance.GetSysConfigUrl = server.Address;

            string reply = await HttpHelper.GetAsync(Api("authcode?phone=13800000000&areaCode=86&type=1&language=zh_CN"), null, null, 1, null, default, "code");

            // A numeric code is read as the text "0" (sent), which starts the resend countdown.
            Assert.Equal("0", JsonConvert.DeserializeObject<ReSetPswRep>(reply).result);
        }

        [Fact]
        public async Task ARegistrationSendsTheAccountWithItsPasswordEncrypted_AndReadsTheNewNumber()
        {
            JObject sent = null;
            using var server = new LocalHttpServer(r =>
            {
                sent = JObject.Parse(Body(r));
                return (200, "{\"result\":\"0\",\"mznum\":1000001,\"username\":\"ann@example.com\"}");
            });
            SoftwareInfoModel.Instance.GetSysConfigUrl = server.Address;
            var info = new RegisterInfo { Phone = "ann@example.com", Password = DesEncryptHelper.Encrypt("secret1"), NickName = "Ann", AreaCode = "86", Token = "t-1" };

            string reply = await HttpHelper.PostAsync(Api("reg_v2"), JsonConvert.SerializeObject(info), null, null, 3, null, default, "register", "application/json");

            var registered = JsonConvert.DeserializeObject<RecvRegSucModel>(reply);
            Assert.Equal("0", registered.result);
            Assert.Equal("ann@example.com", registered.username);
            Assert.Equal("t-1", (string)sent["Token"]);
            Assert.NotEqual("secret1", (string)sent["Password"]);
            Assert.Equal("secret1", DesEncryptHelper.UnEncrypt((string)sent["Password"]));
        }

        [Fact]
        public async Task APasswordResetCarriesTheTokenOfTheCodeCheck()
        {
            using var server = new LocalHttpServer(r =>
            {
                if (r.Url.AbsolutePath.EndsWith("authcodeCheck"))
                    return (200, r.QueryString["type"] == "2" && r.QueryString["authCode"] == "1234" ? "{\"result\":\"True\",\"token\":\"tok-9\"}" : "{\"result\":\"False\"}");
                var body = JObject.Parse(Body(r));
                return (200, (string)body["token"] == "tok-9" && DesEncryptHelper.UnEncrypt((string)body["psw"]) == "newpass1" ? "{\"result\":\"0\"}" : "{\"result\":\"1\"}");
            });
            SoftwareInfoModel.Instance.GetSysConfigUrl = server.Address;

            var check = JsonConvert.DeserializeObject<ReSetPswRep>(
                await HttpHelper.GetAsync(Api("authcodeCheck?phone=13800000000&type=2&authCode=1234"), null, null, 1, null, default, "check"));
            Assert.Equal("True", check.result);
            var reset = new ModifyPassModel { phone = "13800000000", psw = DesEncryptHelper.Encrypt("newpass1"), token = check.token };
            string reply = await HttpHelper.PostAsync(Api("setpsw_v2"), JsonConvert.SerializeObject(reset), null, null, 3, null, default, "reset", "application/json");

            Assert.Equal("0", JsonConvert.DeserializeObject<ReSetPswRep>(reply).result);
        }

        [Fact]
        public async Task TheServersContactAddAndDeleteRepliesReadAsTheAppsContactChange()
        {
            var added = await Bus.Next<OptionalMessageEventArg>(e => e.MessageType == OptionalMessageEnum.ContactAdd,
                () => OnXmppRecvUserInfoCallback.userInfo("contact-add", "{\"return_code\":true,\"ver\":\"8\",\"num\":\"2000\"}"));
            var deleted = await Bus.Next<OptionalMessageEventArg>(e => e.MessageType == OptionalMessageEnum.ContactDelete,
                () => OnXmppRecvUserInfoCallback.userInfo("contact-delete", "{\"return_code\":true,\"ver\":\"9\",\"num\":\"2000\"}"));

            // What OptionalMessageEvent reads before it changes the contact list.
            var add = JsonConvert.DeserializeObject<RecvContactChangeModel>(added.Content.ToString());
            var delete = JsonConvert.DeserializeObject<RecvContactChangeModel>(deleted.Content.ToString());
            Assert.True(add.Result && delete.Result);
            Assert.Equal(new[] { "2000", "8", "2000", "9" }, new[] { add.Number, add.Version, delete.Number, delete.Version });
        }

        [Fact]
        public async Task ABookingGoesToTheConfiguredAddressWithTheRoomNumberJoined()
        {
            JObject sent = null;
            string vwt = null;
            using var server = new LocalHttpServer(r =>
            {
                sent = JObject.Parse(Body(r));
                vwt = r.Headers["vwt"];
                return (200, "{\"code\":\"200\",\"status\":\"true\",\"data\":{\"bookId\":\"B-1\"}}");
            });
            string savedAddress = CommonKey.RoombookSet;
            CommonKey.RoombookSet = server.Address + "/restapi/roombook/set";
            AppApi.Vwt = "vwt-1";
            try
            {
                bool booked = await AppApi.UploadBookMeetingAsync("0", "Ann's room", "Weekly", "202405010930", "202405011030", "123 456 7890", "", "", null,
                    "ann@host", CommonKey.RoombookSet, "(GMT+08:00) Shanghai", "Asia/Shanghai");

                Assert.True(booked);
                Assert.Equal("1234567890", (string)sent["roomId"]);
                Assert.Equal("Asia/Shanghai", (string)sent["timeZoneId"]);
                Assert.Null(sent["bookId"]);
                Assert.Equal("vwt-1", vwt);
            }
            finally
            {
                CommonKey.RoombookSet = savedAddress;
                AppApi.Vwt = null;
            }
        }

        [Fact]
        public void PastMeetingsAreKeptPerUserAndServer_AndADeletedOneIsGone()
        {
            string user = "7" + Guid.NewGuid().ToString("N").Substring(0, 9);
            SoftwareInfoModel.Instance.GetSysConfigUrl = "http://127.0.0.1";
            UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
            UserInfoDPLService.SetCurrentInfoModel(user);
            // The folder SQLiteHelper builds for this user and server.
            string folder = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\" + user + "\\127.0.0.1";
            try
            {
                using (var db = new SQLiteHelper("DataBase.db"))
                {
                    db.Insert("PastMeetings", new Dictionary<string, object> { { "sessionId", "s1" }, { "roomId", "8001" }, { "joinTime", 1714520000000 }, { "subject", "Weekly" }, { "initiator", "Ann" }, { "cloudTime", null } });
                    db.Insert("PastMeetings", new Dictionary<string, object> { { "sessionId", "s2" }, { "roomId", "8002" }, { "joinTime", 1714530000000 }, { "subject", "Review" }, { "initiator", "Bob" }, { "cloudTime", 1714530000000 } });
                    db.DeletePastMeetingsBySessionIds(new List<string> { "s2" });
                }

                // The window opens the database again and reads every row.
                using (var db = new SQLiteHelper("DataBase.db"))
                {
                    DataRow row = Assert.Single(db.ExecuteQuery("SELECT * FROM PastMeetings").Rows.Cast<DataRow>());
                    Assert.Equal(new[] { "s1", "8001", "Weekly", "Ann" }, new[] { "sessionId", "roomId", "subject", "initiator" }.Select(c => row[c].ToString()));
                    Assert.Equal(1714520000000, long.Parse(row["joinTime"].ToString()));
                    // No cloudTime: a meeting not yet synced to the cloud.
                    Assert.True(row["cloudTime"] is DBNull);
                }
            }
            finally
            {
                File.Delete(folder + "\\DataBase.db");
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>The server's answer to a join of room (room_status as given).</summary>
        private static string JoinReply(string room, string status)
        {
            return "{\"return_code\":true,\"roomId\":\"" + room + "\",\"roomInfo\":{\"room_status\":{\"roomId\":\"" + room + "\"" + status
                + "},\"participants_exist\":[]},\"myself_info\":{\"number\":\"1001\",\"nickName\":\"Ann\"}}";
        }

        [Fact]
        public void TheSignedInUserSavedTwiceKeepsAPasswordTheReconnectCanUse()
        {
            string user = "7" + Guid.NewGuid().ToString("N").Substring(0, 9);
            UserInfoDPLService.CurrentService = "http://127.0.0.1";
            UserInfoDPLService.SetCurrentInfoModel(user);
            UserInfoDPLService.GetCurrentInfoModel().Password = "secret1";
            string folder = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\" + user + "\\127.0.0.1\\";
            try
            {
                UserInfoDPLService.Save(user, "http://127.0.0.1");
                UserInfoDPLService.Save(user, "http://127.0.0.1");

                Assert.Equal("secret1", UserInfoDPLService.GetCurrentInfoModel().Password);
                Assert.Equal("secret1", Md5Helper.Md5Decrypt(XmlHelper.Read<UserInfoModel>(folder + "UserInfo.data").Password));
            }
            finally
            {
                File.Delete(folder + "UserInfo.data");
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheDataServerIsReachedOnAPortAbove32767()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            if (port <= short.MaxValue)
            {
                listener.Stop();
                listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 45678);
                listener.Start();
                port = 45678;
            }
            try
            {
                Assert.True(AppApi.InitTCP("127.0.0.1:" + port));
                Assert.True(listener.Server.Poll(2000000, System.Net.Sockets.SelectMode.SelectRead));
            }
            finally
            {
                AppApi.UninitSocket();
                listener.Stop();
            }
        }

        [Fact]
        public async Task TheHostsChatRulesReachTheMeetingScreenAsTheRulesTheChatSwitchesOn()
        {
            var joined = await Bus.Next<ConferenceMessageEventArg>(e => e.MessageType == ConferenceMessageEnum.JoinroomResult,
                () => OnXmppRecvConInfoCallback.confInfo("answer_join_srs_room", "8007", JoinReply("8007", ",\"chatPermission\":\"free\"")));
            Assert.Equal("free", (string)JObject.Parse((string)joined.Content)["ChatPermission"]);

            foreach (var rule in new[] { "no_chatting", "public_only" })
            {
                var e = await Bus.Next<ConferenceMessageEventArg>(x => x.MessageType == ConferenceMessageEnum.RoomStateChange && ((string)x.Content).Contains(rule),
                    () => OnXmppRecvConInfoCallback.confInfo("msg_room_srs_status", "8007",
                        "{\"chg_reason\":\"room_chg_chat_srs_permission\",\"room_status\":{\"roomId\":\"8007\",\"chatPermission\":\"" + rule + "\"}}"));
                // What ConfMessageEvent reads and hands to ConferenceChatViewModel.ChatPermissionListChanged,
                // which sets the chat's level (3, then 1) on the dispatcher (WPF).
                var change = JObject.Parse((string)e.Content);
                Assert.Equal(RoomStateChangedEnum.ChatPermissionChanged, (RoomStateChangedEnum)(int)change["ChangedType"]);
                Assert.Equal(rule, (string)change["Content"]);
            }
        }

        [Fact]
        public void AJoinGivenUpIsLeftWhenItsReplyArrives()
        {
            // The send queue's lock is held while each step runs, so nothing queued reaches the native library.
            string roomAtCancel = null, roomAtReply = null;
            CallServiceTests.Queued(() =>
            {
                ConferenceService.SetSrsServer(true);
                ConferenceService.JoinRoom("8009", "", "Ann", "face.png", true, true, false, false, false, false);
                // What the sender does as it sends the join.
                XmppRoom.Instance.SRSRoominfo = null;
            });
            var leaves = CallServiceTests.Queued(() =>
            {
                // JoiningRoomViewModelService.Close: the sender drops a leave while no room is known.
                ConferenceService.LeaveConference();
                roomAtCancel = XmppRoom.Instance.SRSRoominfo?.roomInfo.room_status.roomId;
                // The reply arrives; ConfMessageEvent.RecvConfMessageAsync finds the join given up and leaves.
                OnXmppRecvConInfoCallback.confInfo("answer_join_srs_room", "8009", JoinReply("8009", ""));
                ConferenceService.LeaveConference();
                roomAtReply = XmppRoom.Instance.SRSRoominfo?.roomInfo.room_status.roomId;
            });

            Assert.Equal(2, leaves.Count);
            Assert.All(leaves, l => Assert.Equal(new[] { "act_leave_srs_room", "NormalLeave" }, l.Take(2)));
            // The room the sender takes a leave to.
            Assert.Null(roomAtCancel);
            Assert.Equal("8009", roomAtReply);
        }
    }
}
