/*
 * Client for a conferencing backend that combines one persistent TCP connection with a set of
 * stand-alone HTTP calls. Init connects the socket and starts a background thread running
 * ReceiveMsg, which splits incoming text on newlines and turns recognised lines into events or
 * into the isReg flag. Send12358Info and Reg write newline-terminated JSON frames on the same
 * socket, and Send12358Info rebuilds the connection through UnInit and Init after repeated
 * failures, reusing the endpoint Init remembered. The HTTP methods serialize a model, send it
 * through HttpHelper or HttpWebRequest, deserialize the reply, and turn any exception into null,
 * false or an empty value after logging it.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.IO;
using System.Net.Sockets;
using IxbeTor.Models;
using IxbeTor.Models.WeChat;
using IxbeTor.EventArg;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using IxbeTor.Helper;

namespace IxbeTor
{
    /// <summary>
    /// clientSocket is only created in Init, so the TCP members need a successful Init first; the
    /// HTTP members do not depend on it.
    /// </summary>
    public class IxbeTorEntry
    {
        /// <summary>
        /// 编辑个人信息成功是回调
        /// </summary>
        public event EventHandler<EditUserSettingEventArgs> EditUserSettingComplate;

        /// <summary>
        /// 预约完成时回调
        /// </summary>
        public event EventHandler<BookMeettingEventArgs> BookMeettingComplate;

        /// <summary>
        /// 初始化TCP连接
        /// </summary>
        /// <param name="ipEnd"></param>
        /// <returns></returns>
        IPEndPoint endPoint;
        /// <summary>
        /// Replaced by Init on each connect or reconnect; read by ReceiveMsg on its own thread and
        /// by the send methods on the caller's thread.
        /// </summary>
        System.Net.Sockets.Socket clientSocket;
        /// <summary>
        /// Runs ReceiveMsg; UnInit closes the socket before stopping this thread.
        /// </summary>
        System.Threading.Thread receiveThread;
        /// <summary>
        /// Set true only by ReceiveMsg when a line containing conn_reg arrives, and cleared by
        /// ReStoreReg; while it is false, Send12358Info sends a Reg frame before each report.
        /// </summary>
        bool isReg = false;
        /// <summary>
        /// Counts consecutive Send12358Info failures and is reset to 0 only after a completed send.
        /// After four failures the value is 4, so the fifth call sees 4 &gt; 3 and rebuilds the
        /// connection first.
        /// </summary>
        int failCount = 0;//发送信息失败的次数
        /// <summary>
        /// Connects synchronously, then starts the receive thread; endPoint is stored only after
        /// both steps succeed, so a failed Init keeps the previous endpoint for later reconnects.
        /// Returns false after logging when any step throws.
        /// </summary>
        public bool Init(IPEndPoint ipEnd)
        {
            try
            {
                clientSocket = null;
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                clientSocket.Connect(ipEnd);
                // The thread starts only after Connect returns, so the first IsConnected check in
                // ReceiveMsg sees a connected socket rather than ending the loop at once.
                receiveThread = new Thread(ReceiveMsg);
                receiveThread.Start();
                endPoint = ipEnd;
                MToolkit.Log.LogHelper.LogInfo("InitTcpConnection");
                return true;
            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("InitTcpConnection:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 检测连接是否正常
        /// </summary>
        /// <returns></returns>
        public bool TcpIsConnect()
        {
            try
            {
                byte[] buffer = new byte[1];
                // Sends zero bytes, so nothing reaches the peer, but the call throws once the
                // socket is closed or was never created, and the catch turns that into false.
                clientSocket.Send(buffer, 0, SocketFlags.None);
                return true;
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("SendInfoErr--" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 获取连接状态
        /// </summary>
        public bool GetTcpState()
        {
            // Connected only reflects the outcome of the socket's most recent operation, so it can
            // stay true after the peer has gone; IsConnected polls instead. Needs Init to have
            // created the socket.
            return clientSocket.Connected;
        }

        /// <summary>
        /// 断开TCP链接
        /// </summary>
        public void UnInit()
        {
            // Closing the socket first makes a Receive blocked in ReceiveMsg throw, after which
            // its loop sees IsConnected false and exits; Abort then runs only if the thread is
            // still alive. Errors are logged, not rethrown.
            try
            {
                if (clientSocket != null)
                {
                    clientSocket.Close();
                    if (receiveThread != null)
                    {
                        if (receiveThread.IsAlive)
                        {
                            receiveThread.Abort();
                        }
                    }
                }

            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("UnInitTcpConnection:" + e.Message);
            }

        }

        /// <summary>
        /// 重置注册状态
        /// </summary>
        public void ReStoreReg()
        {
            // Makes the next Send12358Info send Reg again, and keeps doing so until the server's
            // conn_reg reply is seen.
            isReg = false;
        }

        /// <summary>
        /// 上报信息到服务端
        /// </summary>
        /// <param name="number">当前账号</param>
        /// <param name="roomId">当前房间</param>
        /// <param name="info">JSON格式的需要上报信息的数据</param>
        /// <param name="sid">给厂家做唯一区分的标识(拍照时的SessionID) </param>
        /// <returns></returns>
        public bool Send12358Info(string number, string roomId, string info, string sid)
        {
            try
            {
                // With failCount at 4 or more, the connection is rebuilt using the endpoint from
                // the last successful Init. failCount is not reset here, so if Init fails the next
                // call tries to reconnect again.
                if (failCount > 3)
                {
                    UnInit();
                    bool bo = Init(endPoint);
                    if (bo == false)
                        return false;
                }
                // A dead socket adds to failCount without throwing, moving the next call toward
                // the reconnect threshold.
                if (!IsConnected(clientSocket))
                {
                    failCount++;
                    MToolkit.Log.LogHelper.LogError("Socket Disconnect");
                    return false;
                }
                // Reg is written ahead of the report on the same socket, so the registration frame
                // goes out first; Reg succeeding does not itself set isReg.
                if (!isReg)
                    Reg(number);
                // createTime is Unix seconds narrowed to int. content is the caller's JSON text
                // carried as a string field, so it is escaped inside the frame rather than merged
                // into it.
                var body = new Body<Connectinfo>
                {
                    t = new Connectinfo
                    {
                        content = info, sessionid = sid, createTime = (int)DateTimeOffset.Now.ToUnixTimeSeconds(), roomId = roomId,
                    },
                    head = new BaseInfo
                    {

                        dataType = "data_12358",
                        number = number,
                        source = "pc",
                        reqId = "",
                        ver = "3"
                    }
                };
                // Ignoring nulls drops unset head fields such as business_key from the frame;
                // reqId is an empty string, not null, so it is still written.
                var setting = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                // Formatting.None keeps the JSON on one line, so the appended newline is the
                // frame's only line break and can mark where it ends.
                var str1 = JsonConvert.SerializeObject(body, Formatting.None, setting);
                var data = str1 + Environment.NewLine;

                byte[] json = Encoding.UTF8.GetBytes(data);
                clientSocket.Send(json);
                // Only a completed Send resets the count; exceptions from serialization or Send
                // add to it in the catch.
                failCount = 0;
            }
            catch (Exception error)
            {
                failCount++;
                MToolkit.Log.LogHelper.LogError("Report12358Err:" + error.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called by Send12358Info before each report and by ReceiveMsg on every loop pass, so it
        /// runs on two threads against the same socket.
        /// </summary>
        bool IsConnected(Socket socket)
        {
            // Poll waits up to 1000 microseconds, that is 1 ms. A null socket leaves both values
            // null, so connected == true fails and false is returned; an exception from a disposed
            // socket also gives false.
            try
            {
                // Poll with SelectRead returns true when data is waiting or the peer has closed;
                // readable with nothing available means closed. An idle open connection counts as
                // connected.
                var availablePoll = socket?.Poll(1000, SelectMode.SelectRead);
                var connected = socket?.Connected;
                return connected == true && !(availablePoll == true && socket.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 向服务端发送预约会议
        /// </summary>
        /// <param name="bookMeeting"></param>
        /// <returns></returns>
        public async Task<bool> UploadBookMeeting(BookMeeting bookMeeting, string address, string jid, string vwt)
        {
            try
            {       
                // reqId never appears in the body because of its JsonIgnore attribute, and null
                // fields are omitted.
                var setting = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                var data = JsonConvert.SerializeObject(bookMeeting, Formatting.None, setting);
                string response = await HttpHelper.PostRequestAsync(
                        address, data, jid, vwt, 3, null, default, "预定会议", "application/json");
                
                // The same settings are used for reading the reply, where NullValueHandling.Ignore
                // leaves a property unset when its JSON value is null.
                var book = JsonConvert.DeserializeObject<BookMeetingResult>(response, setting);
                // Convert.ToBoolean accepts "true" or "false" in any case and maps a null Status
                // to false; other text throws FormatException, which the catch turns into false
                // without raising the event. Success also needs Code exactly "200".
                if (Convert.ToBoolean(book.Status) && book.Code == "200")
                {
                    // RoomId holds the reply's bookId through its JsonProperty. ReceiveMsg also
                    // raises this event for data_roombook lines, so handlers can be called from
                    // either path, always with a null sender.
                    BookMeettingComplate?.Invoke(null, new BookMeettingEventArgs { Result = true, roomId = book.Data.RoomId });
                    return true;
                }
                else
                {
                    BookMeettingComplate?.Invoke(null, new BookMeettingEventArgs { Result = false, roomId = "" });
                    MToolkit.Log.LogHelper.LogInfo("AppointMeetingFail:" + book.Msg);
                    return false;
                }
            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("LoadBookMeetingErr:" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// 手机号码注册
        /// </summary>
        /// <param name="number">更新为服务器最新的userId</param>
        /// <returns></returns>
        public bool Reg(string number)
        {
            try
            {
                // The body is left null and default serializer settings keep nulls, so the frame
                // carries body, ver and business_key as JSON null.
                var body = new Body<object>
                {
                    head = new BaseInfo
                    {
                        dataType = "conn_reg",
                        number = number,
                        source = "pc",
                        reqId = "conn_reg_app"
                    }
                };
                var str1 = JsonConvert.SerializeObject(body);
                var data = str1 + Environment.NewLine;
                byte[] json = Encoding.UTF8.GetBytes(data);
                // A true result means only that the bytes were handed to the socket; isReg becomes
                // true later, when ReceiveMsg sees a line containing conn_reg.
                clientSocket.Send(json);
            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("conn_reg:" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取分享码
        /// </summary>
        /// <param name="address">会控地址</param>
        /// <param name="shareRoom">分享的会议信息</param>
        /// <returns>分享码</returns>
        public string GetShareCode(string address, ShareRoomInfo shareRoom)
        {
            try
            {
                var json = JsonConvert.SerializeObject(shareRoom);
                // A blocking HttpWebRequest POST, so the calling thread waits for the whole round
                // trip.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(address);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                byte[] btBodys = Encoding.UTF8.GetBytes(json);
                webRequest.ContentLength = btBodys.Length;
                Stream stream = webRequest.GetRequestStream();
                stream.Write(btBodys, 0, btBodys.Length);
                stream.Close();
                // GetResponse throws WebException for error HTTP statuses; the catch then returns
                // an empty string.
                WebResponse response = webRequest.GetResponse();
                Stream resstream = response.GetResponseStream();
                StreamReader sm = new StreamReader(resstream, System.Text.Encoding.GetEncoding("utf-8"));
                var rt = sm.ReadToEnd();
                response.Close();
                var shareCode = JsonConvert.DeserializeObject<GetRespone<ShareCode>>(rt);
                // A reply without t throws NullReferenceException here, handled like any other
                // failure, so callers get an empty string both for a missing code and for an
                // error.
                if (string.IsNullOrEmpty(shareCode.t.share_code))
                {
                    MToolkit.Log.LogHelper.LogInfo("GetShareCodeFail");
                    return string.Empty;
                }
                return shareCode.t.share_code;
            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("GetShareCodeErr:" + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="address"></param>
        /// <param name="avatarId"></param>
        /// <returns></returns>
        public async Task<byte[]> GetIconAsync(string address, string avatarId)
        {
            try
            {
                var temp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Keeps the text after the last '/', then GetFileName also drops anything up to a
                // backslash: "img/u/a.png" gives "a.png", and an ID with no '/' is used whole
                // because LastIndexOf returns -1.
                var picname = Path.GetFileName(avatarId.Substring(avatarId.LastIndexOf("/") + 1));
                var directoryPath = Path.Combine(temp, "ixvoVoPic");
                var filePath = Path.Combine(directoryPath, picname);
                // The download still happens when the name is unsafe; only the local copy is
                // skipped. For example, an ID ending in '/' yields an empty name, so filePath
                // equals the folder and IsInDirectory returns false.
                var canCache = IsInDirectory(directoryPath, filePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                using (var client = new HttpClient())
                {
                    // The request URL uses the full avatarId, not the trimmed file name.
                    var response = await client.GetAsync(address + "/" + avatarId);
                    if (response.IsSuccessStatusCode)
                    {
                        var fileBytes = await response.Content.ReadAsByteArrayAsync();
                        if (canCache)
                        {
                            // FileMode.Create overwrites any earlier copy; this method writes the
                            // cached file but never reads it back.
                            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                            {
                                await fs.WriteAsync(fileBytes, 0, fileBytes.Length);
                            }
                        }
                        else
                        {
                            MToolkit.Log.LogHelper.LogInfo("DownloadIconInvalidName:" + avatarId);
                        }
                        return fileBytes;
                    }
                    else
                    {
                        // A non-success status gives null, the same as an exception, so callers
                        // cannot tell the two apart.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("DownloadIconErr:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// True only when filePath resolves strictly inside directoryPath. The trailing separator
        /// stops a sibling such as "ixvoVoPicX" from matching, and the length check rejects the
        /// folder itself. For example, baseDir "C:\d\" with file "C:\d\a.png" gives true, while
        /// "C:\d" gives false.
        /// </summary>
        private static bool IsInDirectory(string directoryPath, string filePath)
        {
            var baseDir = Path.GetFullPath(directoryPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(filePath);
            return fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// 获取账号设置
        /// </summary>
        /// <param name="address"></param>
        /// <param name="jid"></param>
        /// <param name="vwt"></param>
        /// <returns></returns>
        public async Task<UserSetting> GetUserSetting(string address, string jid, string vwt)
        {
            var user = new UserSetting();
            try
            {
                // An empty address returns null before any request is made.
                if (string.IsNullOrEmpty(address))
                    return null;
                var response = await HttpHelper.GetRequestAsync(address, jid, vwt, 3, null, default, "获取个人设置信息");
                var userSetting = JsonConvert.DeserializeObject<GetPersonalInfo>(response);
                // Only Code "200" counts as success. A reply that deserializes to null throws here
                // and the catch returns null, so the later ?. checks only guard Data and its
                // parts.
                if(userSetting.Code != "200")
				{
                    MToolkit.Log.LogHelper.LogInfo("GetUserSettingFail:" + userSetting.Msg);
                    return null;
                }

                // room and info are copied independently, so a reply missing one still yields a
                // UserSetting with that part's fields left at their defaults.
                if (userSetting?.Data?.room != null)
                {
                    user.roomId = userSetting.Data.room.roomId;
                    user.roomName = userSetting.Data.room.roomName;
                    user.hostPsw = userSetting.Data.room.hostPsw;
                    user.joinPsw = userSetting.Data.room.joinPsw;
                    user.syncHistoryConference = userSetting.Data.room.syncHistoryConference;
                }
                if (userSetting?.Data?.info != null)
                {
                    user.nickName = userSetting.Data.info.nickName;
                    user.avatar = userSetting.Data.info.avatarID;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
                return null;
            }
            return user;
        }

        /// <summary>
        /// 获取通讯录其他方设备信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="numbers">数组</param>
        /// <returns></returns>
        public async Task<string> GetOtherInfoBatch(string address, string jid, string vwt, string[] numbers)
        {
            try
            {
                // numbers becomes a bare JSON array such as ["1001","1002"]; the reply string is
                // returned unparsed, or null after an error.
                var data = JsonConvert.SerializeObject(numbers);
                var response = await HttpHelper.PostRequestAsync(address, data, jid, vwt, 3, null, default, "批量获取其他方信息", "application/json");
                return response;
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取预约列表, 分页
        /// </summary>
        /// <param name="address"></param>
        /// <param name="number"></param>
        /// <param name="pageIndex">分页</param>
        /// <returns></returns>
        public async Task<List<BookMeeting>> GetBookMeeting(string address, string number, int pageIndex, string jid, string vwt)
        {
            try
            {
                List<BookMeeting> bookMeetings = new List<BookMeeting>();
                // An empty address gives an empty list while an exception gives null, so callers
                // have to handle both.
                if (string.IsNullOrEmpty(address))
                    return bookMeetings;
                // Page size is fixed at 50; for number "1001" and pageIndex 2 the query is
                // ?number=1001&pageSize=50&pageIndex=2.
                var httpAddress = address + "?number=" + number + "&pageSize=50" + "&pageIndex=" + pageIndex;
                var response = await HttpHelper.GetRequestAsync(httpAddress, jid, vwt, 3, null, default, "获取预约信息");
                // The reply nests twice: the outer t is the page, and the page's t is the list of
                // bookings.
                var userSetting = JsonConvert.DeserializeObject<GetRespone<GetResponePage<List<BookMeeting>>>>(response);

                if(userSetting.t != null && userSetting.t.t != null)
                {
                    foreach(var temp in userSetting.t.t)
                    {
                        bookMeetings.Add(temp);
                    }
                }
                return bookMeetings;
            }
            catch(Exception ex)
			{
                MToolkit.Log.LogHelper.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取某个终端已有预约的会议信息
        /// </summary>
        /// <param name="address">http://IP:8444/vii-source-secret/room/odtb/</param>
        /// <param name="number">设备账号</param>
        /// <returns></returns>
        public async Task<List<RecvBookRoomInfo.Child>> GetRoomBookInfo(string address, string number, string jid, string vwt)
        {
            try
            {
                List<BookMeeting> bookMeetings = new List<BookMeeting>();
                // The device number is appended as a path segment: address/number.
                var httpAddress = address + "/" + number;
                var response = await HttpHelper.GetRequestAsync(httpAddress, jid, vwt, 3, null, default, "获取当前已预定的会议时间信息");
                var infos = JsonConvert.DeserializeObject<RecvBookRoomInfo>(response);
                // Only the first device group's children are returned. A null data or deviceGroups
                // ends the chain with null, and an empty deviceGroups array throws, which the
                // catch also turns into null.
                return infos?.data?.deviceGroups?[0].children;
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// 取消预约
        /// </summary>
        /// <param name="address"></param>
        /// <param name="bookId">会议室预约唯一ID</param>
        /// <param name="number">设备账号</param>
        /// <returns></returns>
        public async Task<bool> ExitBookmeeting(string address, string bookId, string number, string jid, string vwt)
        {
            try
            {
                // Both IDs travel in the query string, and the POST body is empty.
                var httpAddress = address + "?bookId=" + bookId + "&number=" + number;
                var response = await HttpHelper.PostRequestAsync(httpAddress, "", jid, vwt, 3, null, default, "退出已加入的会议预约", "application/json");
                var res = JsonConvert.DeserializeObject<CommonResponse>(response);
                // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                // whitespace; null or any other text throws and the catch returns false.
                if (bool.Parse(res.status))
                {
                    return true;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("ExitBookmeetingFail:" + res.msg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("Exit Bookmeeting Err:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 删除预约
        /// </summary>
        /// <param name="bookId">会议室预约唯一ID</param>
        /// <returns></returns>
        public async Task<bool> DeleteBookmeeting(string address, string bookId, string jid, string vwt)
		{
            try
            {
                // Deletion is a GET to address/bookId, and its reply is read the same way as in
                // ExitBookmeeting.
                var httpAddress = address + "/" + bookId;
                var response = await HttpHelper.GetRequestAsync(httpAddress, jid, vwt, 3, null, default, "删除预约会议");
                var res = JsonConvert.DeserializeObject<CommonResponse>(response);
                if (bool.Parse(res.status))
                {
                    return true;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("DeleteBookmeetingFail:" + res.msg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("Delete Bookmeeting Err:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 修改个人信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="personal"></param>
        /// <param name="jid"></param>
        /// <param name="vwt"></param>
        /// <returns></returns>
        public async Task<bool> SetPersonalInfo(string address, string jid, string vwt, PersonalInfo personal)
        {
            try
            {
                var jsonsetting = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                // Nulls are dropped, so only the fields set on personal are sent.
                var data = JsonConvert.SerializeObject(personal, Formatting.None, jsonsetting);
                var res = await HttpHelper.PostRequestAsync(address, data, jid, vwt, 3, null, default, "修改个人信息", "application/json");
                var setres = JsonConvert.DeserializeObject<SetPersonalInfoResult>(res);

                // Only Code is checked. Success here does not raise EditUserSettingComplate; that
                // event comes from ReceiveMsg when the server pushes a data_myInfo line.
                if (setres.Code == "200")
                {
                    return true;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("SerPersonalInfoFail:" + setres.Msg + "==Code:" + setres.Code);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// 移动端同步扫码注册
        /// </summary>
        /// <param name="content">GetScanQRLoginPCResult.LoginData 转换成的Json</param>
        /// <returns></returns>
        public async Task<GetScanQRLoginPCResult.LoginData> GetScanQRLoginPCAsync(string address, string content)
        {
            try
            {
                // jid and vwt are passed as null here, unlike the account calls above.
                var response = await HttpHelper.PostRequestAsync(address, content, null, null, 1, null, default, "PC端查询移动端扫码结果", "application/json");
                var res = JsonConvert.DeserializeObject<GetScanQRLoginPCResult>(response);
                // Both Status true and Code "200" are required; anything else returns null, the
                // same as an error.
                if (res.Status == true && res.Code == "200")
                {
                    return res.Data;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("GetScanQRLoginPC Fail:" + res.Msg);
                    return null;
                }

            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("GetScanQRLoginPC Err:" + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// 后台开启接收TCP消息的线程
        /// </summary>
        void ReceiveMsg()
        {
            try
            {
                MToolkit.Log.LogHelper.LogInfo("RecTCpMsg");
                // One 1 MiB buffer is reused for every Receive. Each chunk is decoded on its own,
                // split on '\n', and each non-empty line is handled separately.
                byte[] buffer = new byte[1048576];
                while (true)
                {
                    try
                    {
                        // The loop ends once the socket is closed on either side.
                        if (!IsConnected(clientSocket))
                        {
                            break;
                        }
                        // Receive returns 0 once the peer closes. That gives an empty string, and
                        // the check above then ends the loop.
                        int num = clientSocket.Receive(buffer);
                        string str = Encoding.UTF8.GetString(buffer, 0, num);
                        var arr = str.Split(new string[] { "\n" }, StringSplitOptions.None);
                        foreach (var item in arr)
                        {
                            if (string.IsNullOrEmpty(item))
                            {
                                continue;
                            }
                            // Lines are routed by substring in this order, so the first name found
                            // wins: a line containing both data_myInfo and conn_reg is handled
                            // only as data_myInfo.
                            if (item.Contains("data_myInfo"))
                            {
                                var response = JsonConvert.DeserializeObject<Respone<ResponeUserIcon>>(item);
                                // The line is parsed even with no subscriber, but the event args
                                // are built only when a handler is attached.
                                if (EditUserSettingComplate != null)
                                {
                                    MToolkit.Log.LogHelper.LogInfo("receive data_myinfo");
                                    EditUserSettingEventArgs eventArgs = new EditUserSettingEventArgs
                                    {
                                        Result = Convert.ToBoolean(response.return_code)
                                    };
                                    // Icon stays null when the pushed line has no content.
                                    if (response.content != null)
                                        eventArgs.Icon = response.content.avatarID;
                                    EditUserSettingComplate?.Invoke(null, eventArgs);
                                }
                            }
                            else if (item.Contains("data_roombook"))
                            {
                                MToolkit.Log.LogHelper.LogInfo("receive data_roombook");
                                var response = JsonConvert.DeserializeObject<Respone<ResponeRoomBook>>(item);
                                // Raised on this background thread, so handlers that touch UI must
                                // switch threads themselves; a null content throws and is handled
                                // by the inner catch.
                                BookMeettingComplate?.Invoke(null, new BookMeettingEventArgs { Result = Convert.ToBoolean(response.return_code), roomId = response.content.roomId });
                            }
                            else if (item.Contains("conn_init"))
                            {
                                MToolkit.Log.LogHelper.LogInfo("conn_init");
                            }
                            else if (item.Contains("conn_reg"))
                            {
                                MToolkit.Log.LogHelper.LogInfo("conn_reg");
                                // The only place isReg becomes true; Send12358Info reads it on
                                // another thread to decide whether to send Reg.
                                isReg = true;
                            }
                            else if (item.Contains("notice_config_info"))
                            {

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // An exception in any line abandons the rest of the current chunk but
                        // keeps the loop running; the next IsConnected check ends the loop if the
                        // socket is gone.
                        MToolkit.Log.LogHelper.LogError("RecTCpMsg:" + ex.Message.ToString());
                    }
                }

            }
            catch (Exception e)
            {
                MToolkit.Log.LogHelper.LogError("RecTCpMsg Thread Error：" + e.Message);
            }

        }

        /// <summary>
        /// 微信登录获取二维码
        /// </summary>
        /// <param name="address">http://IP:Port/</param>
        /// <returns></returns>
        public WeChatLoginModel GetCode(string address)
        {
            try
            {
                // A blocking GET; GetCodeAsync makes the same request through HttpHelper.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + "/viinotify/wx/getCode");
                request.Method = "Get";
                HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
                Stream s = resp.GetResponseStream();
                StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);
                var result = sr.ReadToEnd();
                resp.Close();
                var response = JsonConvert.DeserializeObject<WeChatLoginModel>(result);
                // Success means code equals the integer 200; for any other code msg is logged and
                // null is returned.
                if (response.code.Equals(200))
                {
                    return response;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("WeChatGetCodeError:" + response.msg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including WebException for error statuses, are logged at info level
                // and give null.
                MToolkit.Log.LogHelper.LogInfo("WeChatGetCode Error:" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 微信登录获取二维码
        /// </summary>
        public async Task<WeChatLoginModel> GetCodeAsync(string address,
            CancellationToken ctk = default)
        {
            try
            {
                var httpAddress = address + "/viinotify/wx/getCode";
                // ctk is passed on to HttpHelper; if the request ends with an exception, including
                // one caused by cancellation, the catch returns null.
                var result = await HttpHelper.GetRequestAsync(httpAddress, null, null, 3, null, ctk, "获取微信登录二维码");
                var response = JsonConvert.DeserializeObject<WeChatLoginModel>(result);
                if (response.code.Equals(200))
                {
                    return response;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("WeChatGetCodeError:" + response.msg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogInfo("WeChatGetCode Error:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 微信登录获取用户信息
        /// </summary>
        /// <param name="address">http://IP:Port/</param>
        /// <param name="sessionKey">微信会话标志</param>
        /// <returns></returns>
        public WeChatUserModel GetUserInfo(string address, string sessionKey)
        {
            try
            {
                // sessionKey is appended to the query string as it is.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + "/viinotify/wx/getUserIfs?sessionkey=" + sessionKey);
                request.Method = "Get";
                HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
                Stream s = resp.GetResponseStream();
                StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);
                var result = sr.ReadToEnd();
                resp.Close();
                var response = JsonConvert.DeserializeObject<WeChatUserModel>(result);
                if (response.code.Equals(200))
                {
                    return response;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("WeChatGetUserInfoError:" + response.msg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogInfo("WeChatGetUserInfo Error:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 微信登录检查是否已经注册手机之类的
        /// </summary>
        /// <param name="address">http://IP:Port/</param>
        /// <param name="openid">唯一ID</param>
        /// <param name="token">唯一token</param>
        /// <returns></returns>
        public WeChatAccountModel PostCheckUserInfo(string address, string openid, string token)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + "/restapi/account/bindcheck");
                request.Method = "Post";
                request.ContentType = "application/json";
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");
                // The body is a two-key JSON object, for example {"openid":"o1","token":"t1"}.
                Dictionary<string, string> kvDic = new Dictionary<string, string>();
                kvDic.Add("openid", openid);
                kvDic.Add("token", token);
                string dataBody = JsonConvert.SerializeObject(kvDic);
                byte[] data = Encoding.UTF8.GetBytes(dataBody);
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
                dataStream.Close();
                HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
                Stream s = resp.GetResponseStream();
                StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);
                var result = sr.ReadToEnd();
                resp.Close();
                var response = JsonConvert.DeserializeObject<WeChatAccountModel>(result);
                if (response.code.Equals(200))
                {
                    return response;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("WeChatPostBindCheckError:" + response.msg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogInfo("WeChatPostBindCheck Error:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 微信注册接口
        /// </summary>
        /// <param name="address">http://IP:Port/</param>
        /// <param name="model">需要注册的模型</param>
        /// <returns></returns>
        public WeChatAccountModel PostWeChatRegister(string address, WeChatRegisterInfoModel model)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + "/restapi/account/bindphone");
                request.Method = "Post";
                request.ContentType = "application/json";
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");
                // Default settings keep null properties, so any unset model fields are sent as
                // JSON null.
                string dataBody = JsonConvert.SerializeObject(model);
                byte[] data = Encoding.UTF8.GetBytes(dataBody);
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
                dataStream.Close();
                HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
                Stream s = resp.GetResponseStream();
                StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);
                var result = sr.ReadToEnd();
                resp.Close();
                var response = JsonConvert.DeserializeObject<WeChatAccountModel>(result);
                if (response.code.Equals(200))
                {
                    return response;
                }
                else
                {
                    MToolkit.Log.LogHelper.LogInfo("WeChatPostWeChatRegisterError:" + response.msg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogInfo("WeChatPostWeChatRegister Error:" + ex.Message);
                return null;
            }
        }
    }
}
