/*
 * Static facade over two back ends for calls, conferences, devices and account data. A shared
 * IxbeTorEntry handles the HTTP-style requests and a TCP link, while IxvoVoSDKHelper covers SDK
 * start-up, login, calls, rooms and devices, with room commands sent through CONF_C2S_Service.
 * Call, room and device state lives in static RendaLiaDAL fields that these methods write and
 * read. Results that come back are republished through EventAggregator. Base_Init registers the
 * SDK callbacks and starts the SDK, and Base_UnInit shuts down both the SDK and the shared entry.
 */
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Helpers;
using RendaLia.Services;
using IxbeTor;
using IxbeTor.Models;
using IxbeTor.Models.WeChat;
using IxbeTor.EventArg;

namespace RendaLia
{
    /// <summary>
    /// Holds no instance state: every member is static, so all callers share one connection object,
    /// one token and one set of RendaLiaDAL call data.
    /// </summary>
    public class RendaLia
    {
        /// <summary>
        /// The single IxbeTorEntry behind InitTCP, the REST-style wrappers, the share link and the
        /// account calls. It is created with the class and never replaced, so UnInit and a later
        /// Init act on the same object.
        /// </summary>
        private static readonly IxbeTorEntry libary = new IxbeTorEntry();

        /// <summary>
        /// Token passed to every token-bearing request below. It is read at the moment of each
        /// call, so a retry after GetWebToken uses whatever value the field holds by then.
        /// </summary>
        public static string Vwt;
        public static string CurrentGetNumber = string.Empty;

        //uc接口初始化

        #region uc接口
        /// <summary>
        /// 初始化Tcp连接
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <returns></returns>
        public static bool InitTCP(string IpAddress)
        {
            try
            {
                MToolkit.Log.LogHelper.LogInfo("Start Init Tcp");
                // The address is expected as "host:port". Index 0 of the split is the host and
                // index 1 is the port.
                string fomat_Ip = "";
                IPAddress Ip;
                // An IP literal is parsed directly. Any other host goes through DNS.
                if (!IPAddress.TryParse(IpAddress.Split(':')[0], out Ip))//是域名查找IP
                {
                    var hostIPEntry = Dns.GetHostEntry(IpAddress.Split(':')[0]);
                    // Each pass overwrites fomat_Ip, so the last address in the DNS list is the
                    // one used. With an empty list, fomat_Ip stays "", Parse throws, and the catch
                    // returns false.
                    foreach (IPAddress ip in hostIPEntry.AddressList)
                    {
                        fomat_Ip = ip.ToString();
                    }
                    Ip = IPAddress.Parse(fomat_Ip);
                }
                int port = int.Parse(IpAddress.Split(':')[1]);
                libary.Init(new IPEndPoint(Ip, port));
                // Each handler is removed before it is added, so calling InitTCP again does not
                // subscribe it twice and each completion event is republished only once.
                libary.EditUserSettingComplate -= Libary_EditUserSettingComplate;
                libary.EditUserSettingComplate += Libary_EditUserSettingComplate;
                libary.BookMeettingComplate -= Libary_BookMeettingComplate;
                libary.BookMeettingComplate += Libary_BookMeettingComplate;
                return true;
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("InitTcpErr:--" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 判断UC是否连接
        /// </summary>
        /// <returns></returns>
        public static bool TcpIsConnect()
        {
            return libary.TcpIsConnect();
        }
        /// <summary>
        /// Copies the raw bytes of a BitmapImage's source stream. It returns null when the stream
        /// is missing, empty or fails to read.
        /// </summary>
        private static byte[] BitMapToBytearr(BitmapImage bmp)
        {
            Byte[] imagearr = null;
            try
            {
                // This is the stream the image was created from, not the decoded pixels. The
                // stream must still be open here, which is why EditUserSetting calls this inside
                // its using block.
                System.IO.Stream stream = bmp.StreamSource;
                if (stream != null && stream.Length > 0)
                {
                    // Rewinds the stream, because decoding may have left its position at the end,
                    // which would make ReadBytes return nothing.
                    stream.Position = 0;
                    // Disposing the BinaryReader also closes the underlying stream, so the source
                    // cannot be read again after this.
                    using (System.IO.BinaryReader Br = new System.IO.BinaryReader(stream))
                    {
                        imagearr = Br.ReadBytes((Int32)stream.Length);
                    }

                }
            }
            catch { return null; }
            return imagearr;
        }

        /// <summary>
        /// 上传个人资料
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <param name="iconPath"></param>
        /// <param name="nickName"></param>
        /// <param name="joinPsw"></param>
        /// <param name="hostPsw"></param>
        /// <param name="jid"></param>
        /// <returns></returns>
        public static async Task<bool> EditUserSetting(string IpAddress, string iconPath, string nickName, string joinPsw, string hostPsw, string jid)
        {
            // Builds a PersonalInfo from the nickname, the room passwords and an optional avatar,
            // then sends it with the current Vwt.
            MToolkit.Log.LogHelper.LogInfo("EditUserSetting");
            string base64 = null;
            // With no file at iconPath, base64 stays null and the avatar field is sent as null.
            if (File.Exists(iconPath))
            {
                //转换流
                System.Drawing.Image image = new Bitmap(iconPath);
                System.Drawing.Image cutAvatar = image;
                byte[] bytes = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    // The image is re-encoded as PNG into memory, whatever format the file had, so
                    // the data-URI prefix below always says image/png.
                    cutAvatar.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.None;
                    bitmap.StreamSource = ms;
                    bitmap.DecodePixelHeight = 70;
                    bitmap.EndInit();
                    // Must run before the using block ends, because BitMapToBytearr reads from ms,
                    // and ms is disposed when the block closes.
                    bytes = BitMapToBytearr(bitmap);
                    cutAvatar.Dispose();
                }
                // Yields a data URI: the PNG bytes as base64 after the "data:image/png;base64,"
                // prefix.
                base64 = "data:image/png;base64," + Convert.ToBase64String(bytes);
            }
            var personalInfo = new PersonalInfo()
            {
                info = new UserInfo()
                {
                    nickName = nickName,
                    avatar = base64
                },
                room = new RoomInfo()
                {
                    joinPsw = joinPsw,
                    hostPsw = hostPsw
                }
            };
            // Any failure leads to exactly one second attempt. Only the expired-token message
            // triggers a token request first. An exception from the second attempt propagates to
            // the caller.
            try
            {
                return await libary.SetPersonalInfo(IpAddress, jid, Vwt, personalInfo);
            }
            catch (Exception ex) {
                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    // Thread.Sleep blocks the calling thread for 500 ms after the token request,
                    // before Vwt is read again for the retry.
                    Thread.Sleep(500);  
                }
                return await libary.SetPersonalInfo(IpAddress, jid, Vwt, personalInfo);
            }
        }

        /// <summary>
        /// 获取预约会议
        /// </summary>
        /// <returns></returns>
        public static async Task<List<BookMeeting>> GetBookMeetings(string address, string number, string jid)
        {
            // Same one-retry pattern as EditUserSetting. The constant 1 is passed through to
            // GetBookMeeting unchanged.
            try
            {
                return await libary.GetBookMeeting(address, number, 1, jid, Vwt);
              
            }
            catch (Exception ex) {
                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    Thread.Sleep(500);
                }
                return await libary.GetBookMeeting(address, number, 1, jid, Vwt);
            }
        }

        /// <summary>
        /// 获取头像
        /// </summary>
        /// <returns></returns>
        public static async Task<System.Windows.Media.ImageSource> GetIcon(string address, string avatarId)
        {
            // A null or zero-length download is logged and turns into a null image, not an
            // exception.
            byte[] icon = await libary.GetIconAsync(address, avatarId);
            if (icon == null || icon.Length == 0)
            {
                MToolkit.Log.LogHelper.LogInfo("LoadIcon Err");
                return null;
            }
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad makes EndInit read the whole MemoryStream at once, so the image no longer
            // depends on the stream afterwards.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = new MemoryStream(icon);
            bitmapImage.EndInit();
            // A frozen image can be handed to the UI thread even though this method may resume on
            // another thread after the await.
            bitmapImage.Freeze();
            return bitmapImage;
        }
        
        /// <summary>
        /// 上传会议
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> UploadBookMeeting(string roomName, string roomSubject, string startT, string endT, string roomId, string joinPsw, string hostPsw, string bookId, string jid, string address)
        {
            // Packs the meeting fields as given. Time strings and IDs are not checked or converted
            // here.
            BookMeeting model = new BookMeeting()
            {
                roomName = roomName,
                roomSubject = roomSubject,
                startT = startT,
                endT = endT,
                roomId = roomId,
                joinPsw = joinPsw,
                hostPsw = hostPsw,
                bookId = bookId
            };
            // Unlike the other wrappers, a second attempt happens only after the expired-token
            // message. Any other exception makes the method return false.
            try
            {
                return await libary.UploadBookMeeting(model, address, jid, Vwt);
            }
            catch (Exception ex)
            {
                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    Thread.Sleep(500);
                    return await libary.UploadBookMeeting(model, address, jid, Vwt);
                }
                return false;
            }
        }

        /// <summary>
        /// 获取个人资料接口
        /// </summary>
        /// <returns></returns>
        public static async Task<IxbeTor.Models.UserSetting> GetUserSetting(string address, string jid)
        {
            // First attempt uses the current Vwt. On failure the catch may refresh the token, then
            // calls once more and lets any new exception through.
            try
            {
                return await libary.GetUserSetting(address, jid, Vwt);
            }
            catch (Exception ex)
            {
                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    Thread.Sleep(500);
                }
                return await libary.GetUserSetting(address, jid, Vwt);
            }
        }
        /// <summary>
        /// 获取其他用户的信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="jid"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static async Task<string> GetOtherInfoBatch(string address, string jid, string[] numbers)
        {
            // Requests profile data for several numbers in one call. The result is passed back as
            // the library's raw string.
            try
            {
                return await libary.GetOtherInfoBatch(address, jid, Vwt, numbers);
            }
            catch (Exception ex)
            {

                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    Thread.Sleep(500);
                }
                return await libary.GetOtherInfoBatch(address, jid, Vwt, numbers);
            }
        }

        /// <summary>
        /// 删除预约会议
        /// </summary>
        /// <param name="address"></param>
        /// <param name="bookId"></param>
        /// <param name="jid"></param>
        /// <returns></returns>
        public static async Task<bool> DeleteBookmeeting(string address, string bookId, string jid)
        {
            // Same single-retry shape. A token refresh happens only for the expired-token message,
            // but the retry runs after any exception.
            try
            {
                return await libary.DeleteBookmeeting(address, bookId, jid, Vwt);
            }
            catch (Exception ex)
            {
                if (ex.Message == "VWT已过期或失效")
                {
                    GetWebToken();
                    Thread.Sleep(500);
                }
                return await libary.DeleteBookmeeting(address, bookId, jid, Vwt);
            }
        }

        /// <summary>
        /// 创建会议分享
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetShareLink(string address, string roomSubject, string roomid, string roompwd, string startTime, string endTime, string inviteSlogan)
        {
            // Bundles the room details into the request. The times and slogan are sent as the
            // caller formatted them.
            ShareRoomInfo shareroom = new ShareRoomInfo()
            {
                roomSubject = roomSubject,
                roomId = roomid,
                roomPwd = roompwd,
                startTime = startTime,
                endTime = endTime,
                inviteSlogan = inviteSlogan
            };
            string result = libary.GetShareCode(address, shareroom);
            // A null result from GetShareCode is normalised to string.Empty, so callers only need
            // to check for empty.
            if (string.IsNullOrEmpty(result))
            {
                return string.Empty;
            }
            return result;
        }
        /// <summary>
        /// 打开TCP连接
        /// </summary>
        public static void RestorySocket()
        {
            // Reconnects through the shared entry without touching the endpoint or the handlers
            // set by InitTCP.
            libary.ReStoreReg();
        }
        /// <summary>
        /// 注销socket
        /// </summary>
        public static void UninitSocket()
        {
            // Shuts down only the shared IxbeTorEntry. The SDK is left running, unlike
            // Base_UnInit, which stops both.
            if (libary != null)
            {
                libary.UnInit();
            }
        }//注销TCP
        #endregion
        #region 12358上报
        public static void Report12358(string number, string info, string sid)
        {
        }
        #endregion

        #region UCWechat
        /// <summary>
        /// These account helpers pass straight through to the shared entry: no token, no retry and
        /// no exception handling.
        /// </summary>
        public static WeChatLoginModel GetCode(string address)
        {
            return libary.GetCode(address);
        }
        /// <summary>
        /// 获取微信用户信息
        /// </summary>
        /// <returns></returns>
        public static WeChatUserModel GetUserInfo(string address, string sessionKey)
        {
            return libary.GetUserInfo(address, sessionKey);
        }
        /// <summary>
        /// 检查微信用户信息
        /// </summary>
        /// <returns></returns>
        public static WeChatAccountModel PostCheckUserInfo(string address, string openid, string token)
        {
            return libary.PostCheckUserInfo(address, openid, token);
        }
        /// <summary>
        /// 注册微信用户
        /// </summary>
        /// <returns></returns>
        public static WeChatAccountModel PostWeChatRegisterUserInfo(string address, WeChatRegisterInfoModel model)
        {
            return libary.PostWeChatRegister(address, model);
        }
        #endregion

        #region 接口初始化

        /// <summary>
        /// 初始化接口
        /// </summary>
        /// <returns></returns>
        public static bool Base_Init()
        {
            // Returns true only when both SDK start-up and the optional callback registration
            // succeed. Any exception is logged and becomes false.
            try
            {
                MToolkit.Log.LogHelper.LogError("Start----Base_Init");

                // Clears the device, user and call data first, so nothing from an earlier session
                // is seen by the callbacks registered next.
                RendaLiaDAL.ClearDevData();
                RendaLiaDAL.ClearUserData();
                RendaLiaDAL.ClearCallData();

                MToolkit.Log.LogHelper.LogError("Regist---ixvovoCallBack");
                // Maps each SDK event to its static handler. onI420Frame is null, so only the ARGB
                // frame handler receives video.
                IxvovoCallBack ixvovoCallBack = new IxvovoCallBack
                {
                    onLogin = OnLogin_CallBack._fun_ONLOGIN_CALLBACK,
                    onArgbFrame = OnARGBFrame_CallBack._fun_ONARGBFRAME_CALLBACK,
                    onI420Frame = null,
                    onCall = global::RendaLia.Services.IxvoVo.IxvoVo_OnCall_CallBack._fun_ONCALL_CALLBACK,
                    onCallPeer = OnCallPeer_CallBack.onCallPeer,
                    onCallIncoming = OnCallIncoming_CallBack.CallIncoming,
                    onHangup = OnHangup_CallBack.Hangup,
                    onJoinRoom = OnJoinRoom_CallBack.JoinRoom,
                    onRoomIncoming = OnRoomIncoming_CallBack.RoomIncoming,
                    onUserAdd = OnUserAdd_CallBack.UserAdd,
                    onUserRemove = OnUserRemove_CallBack.UserRemove,
                    onInviteeAdd = OnInviteeAdd_CallBack.InviteeAdd,
                    onInviteeRemove = OnInviteeRemove_CallBack.InviteeRemove,
                    onInvite = OnInvite_CallBack.Invite,
                    onRoomClosed = OnRoomClosed_CallBack.RoomClosed,
                    onHostChanged = OnHostChanged_CallBack.HostChanged,
                    onMaxWinChanged = OnMaxWinChanged_CallBack.MaxWinChanged,
                    onWinModeChanged = OnWinModeChanged_CallBack.WinModeChanged,
                    onHostAccessLockChanged = OnHostAccessLockChanged_CallBack.HostAccessLockChanged,
                    onJoinLockChanged = OnJoinLockChanged_CallBack.JoinLockChanged,
                    onAllMuteChanged = OnAllMuteChanged_CallBack.AllMuteChanged,
                    onInOutSoundChanged = OnInOutSoundChanged_CallBack.InOutSoundChanged,
                    onScreenLockChanged = OnScreenLockChanged_CallBack.ScreenLockChanged,
                    onCmdLeaveRoom = OnCmdLeaveRoom_CallBack.CmdLeaveRoom,
                    onCmdOpenDevice = OnCmdOpenDevice_CallBack.CmdOpenDevice,
                    onUserAudioEnergy = OnUserAudioEnergy_CallBack.UserAudioEnergy,
                    onEnableScreenRoom = OnEnableScreenRoom_CallBack.EnableScreenRoom,
                    onCohostChanged = OnCohostChanged_CallBack.CohostChanged,
                    onPresenterChanged = OnPresenterChanged_CallBack.PresenterChanged,
                    onUserTurnScreen = OnUserTurnScreen_CallBack.TurnScreen,
                    onCameraList = OnCameraList_CallBack.CameraList,
                    onMicphoneList = OnMicphoneList_CallBack.MicphoneList,
                    onSpeakerList = OnSpeakerList_CallBack.OnSpeakerList,
                    onDeviceChanged = OnDeviceChanged_CallBack.DeviceChanged,
                    onNoCameraData = OnNoCameraData_CallBack.NoCameraData,
                    onIceConnectionChanged = OnIceConnectionChanged_CallBack.IceConnectionChanged,
                    onAcceptByOther = OnAcceptByOther_CallBack.AcceptByOther,
                    onRefuseByOther = OnRefuseByOther_CallBack.RefuseByOther,
                    onGetStats = OnGetStats_CallBack.OnGetStats

                };
                // These callbacks are registered separately, and only after the SDK has started.
                IxvovoOptionalCallBack ixvovoOptionalCallBack = new IxvovoOptionalCallBack
                {
                    onUserSetting = OnUserSetting_CallBack.UserSetting,
                    onMemberInfo = OnMemberInfo_CallBack.MemberInfo,
                    onRecharge = OnRecharge_CallBack.Recharge,
                    onExpiration = OnExpiration_CallBack.Expiration,
                    onUpdateContactByOther = OnUpdateContactByOther_CallBack.UpdateContactByOther,
                    onEnterpriseContactChanged = OnEnterpriseContactChanged_CallBack.EnterpriseContactChanged,
                    onUsbChanged = OnUsbChanged_CallBack.UsbChanged,
                    onDeviceNodesChanged = OnDeviceNodesChanged_CallBack.DeviceNodesChanged,
                    onDisableScreen = OnDisableScreen_CallBack.DisableScreen
                };

                //初始化SDK
                MToolkit.Log.LogHelper.LogInfo("Call---InitIxvoVoSDK");
                // The signaling protocol is fixed to XMPP here.
                IXVOVOError rt = IxvoVoSDKHelper.InitIxvoVoSDK(ixvovoCallBack, SIGNALING_PROTOCOL.PROTOCOL_XMPP);
                  MToolkit.Log.LogHelper.LogInfo("initSdk+++" + rt);
                // AddOptionalCallBack is attempted only when initialisation succeeded, so a failed
                // init skips it and returns false.
                if (rt == IXVOVOError.IXVOVOError_SUCCESS)
                {
                    IXVOVOError rt2 = IxvoVoSDKHelper.AddOptionalCallBack(ixvovoOptionalCallBack);
                     MToolkit.Log.LogHelper.LogInfo("AddOptionalCallBack+++" + rt2);
                    if (rt2 == IXVOVOError.IXVOVOError_SUCCESS)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 开启SDK日志
        /// </summary>
        /// <param name="open"></param>
        public static void OpenSdkLog(bool open = false)
        {
            // The flag is passed straight to the SDK configuration. Calling with no argument sends
            // false.
            IxvoVoSDKHelper.ConfigurationSetting(open);
        }


        /// <summary>
        /// 反初始化接口
        /// </summary>
        /// <returns></returns>
        public static bool Base_UnInit()
        {
            // The SDK is shut down first, then the shared entry. Only the SDK result decides the
            // return value; UnInit on the entry is called either way.
            IXVOVOError rt = IxvoVoSDKHelper.UninitIxvoVoSDK();
            libary.UnInit();
            if (rt == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 登录，登出接口
        /// <summary>
        /// 登录接口
        /// </summary>
        /// <returns></returns>
        public static bool Base_Login(string userName, string port, string password, string serverName)
        {
            MToolkit.Log.LogHelper.LogInfo("Base_Login....Begin");
            // A non-empty ConfServerAddress setting always replaces the serverName argument. The
            // built-in default applies only when both are empty.
            string sip = System.Configuration.ConfigurationSettings.AppSettings["ConfServerAddress"];
            if (string.IsNullOrEmpty(sip))
            {
                if (string.IsNullOrEmpty(serverName))
                    serverName = "conference.example";
            }
            else
            {
                serverName = sip;
            }

            // Only an exact empty string is caught here. An empty LoginStateChangedEventArg is
            // published so listeners learn the login ended, and the SDK is never called.
            if (userName == "")
            {
                MToolkit.Log.LogHelper.LogInfo("Base_Login....end, username is null");
                EventAggregator<LoginStateChangedEventArg>.Instance.Publish(null, new LoginStateChangedEventArg());
                return false;
            }
            if (password == "")
            {
                MToolkit.Log.LogHelper.LogInfo("Base_Login....end, password is null");
                EventAggregator<LoginStateChangedEventArg>.Instance.Publish(null, new LoginStateChangedEventArg());
                return false;
            }

            //通过替换@获取号码
            userName = userName.Replace("@", "\\40");

            //获取版本号返回一个数字的形式
            string[] temp = new string[3];
            // Reads version.ini from the application folder. A missing file throws here, and
            // Base_Login does not catch it.
            using (FileStream fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "version.ini"), FileMode.Open))
            {
                int b = (int)fs.Length;
                byte[] bt = new byte[b];
                int g = fs.Read(bt, 0, bt.Length);
                string text = System.Text.Encoding.UTF8.GetString(bt);
                // Takes the text between the first '=' and the first '('. For "version=1.2.3(x)",
                // '=' is at 7 and '(' at 13, so the length is 13-7-1=5 and the result is "1.2.3".
                // A file with no '(' gives a negative length, and Substring throws.
                int index = text.IndexOf("(") - text.IndexOf("=");
                string json = text.Substring(text.IndexOf("=") + 1, index - 1);
                // Expects exactly three dot-separated parts. Each part must fit in a short for the
                // Parse calls below to succeed.
                temp = json.Split('.');
            }

            ClientVersion clientVersion = new ClientVersion()
            {
                major = short.Parse(temp[0]),
                minor = short.Parse(temp[1]),
                reversion = short.Parse(temp[2])
            };

            IntPtr mClientVersion = Marshal.AllocHGlobal(Marshal.SizeOf(clientVersion));
            Marshal.StructureToPtr(clientVersion, mClientVersion, false);

            MToolkit.Log.LogHelper.LogInfo("Base_Login....IxvoVoSDKHelper Login");
            // The port string goes through Int64 and is cast to int. The version struct itself is
            // passed to Login.
            IXVOVOError errCode = IxvoVoSDKHelper.Login(serverName, (int)Convert.ToInt64(port), userName, password, clientVersion);
            MToolkit.Log.LogHelper.LogInfo("errCode: " + errCode + "     serverName:" + serverName + "   userName" + userName);
            MToolkit.Log.LogHelper.LogInfo("Base_Login....end");
            // Success only means the SDK accepted the request. The login outcome can still arrive
            // later through the onLogin callback registered in Base_Init.
            if (errCode == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///  Unicode简体中文转为Unicode字符
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StringToUnicode(string s)
        {
            char[] charbuffers = s.ToCharArray();
            byte[] buffer;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < charbuffers.Length; i++)
            {
                buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
                sb.Append(String.Format("\\u{0:X2}{1:X2}", buffer[1], buffer[0]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 登出接口
        /// </summary>
        /// <returns></returns>
        public static bool Base_Logout()
        {
            // Local user and call data are cleared before the SDK logout, so they are gone even if
            // the logout fails.
            RendaLiaDAL.ClearUserData();
            RendaLiaDAL.ClearCallData();
            IXVOVOError rt = IxvoVoSDKHelper.Logout();
            if (rt == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 用户接口

        /// <summary>
        /// 主动获取个人信息
        /// </summary>
        /// <returns></returns>
        public static bool Base_GetUserInfo()
        {
            // Republishes the cached member info instead of asking the server. It returns false
            // when nothing has been cached yet.
            if (RendaLiaDAL.MemberInfo != null)
            {
                EventAggregator<Base_UserInfoEventArg>.Instance.Publish("", RendaLiaDAL.MemberInfo.CreateMemberInfoEventArg());
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 获取联系人列表
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool Base_GetContactList(string version)
        {
            // The SDK return value is ignored. true only means the request was issued with the
            // given contact version.
            IxvoVoSDKHelper.GetContact(version);
            return true;
        }

        #endregion

        #region 呼叫接口

        /// <summary>
        /// 获取通话信息
        /// </summary>
        /// <returns></returns>
        public static bool Base_GetCallInfo()
        {   

            // In a conference the room ID is reported as the name. Otherwise the peer number from
            // P2P_Call is used.
            string name = "";
            if (RendaLiaDAL.m_is_confere)
            {
                name = RendaLiaDAL.m_roomId;
                //名称
            }
            else
            {
                name = RendaLiaDAL.m_p2pNum;
                //名称
            }
            EventAggregator<Base_CallInfoEventArg>.Instance.Publish(null, new Base_CallInfoEventArg()
            {
                Name = name,
                IsCONF = RendaLiaDAL.m_is_confere,
                IsAudio = RendaLiaDAL.m_is_audio
            });
            return true;
        }
        /// <summary>
        /// 呼叫
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool P2P_Call(string number, MediaTypeEnum type)
        {
            // VIDEO and STREAM both map to the stream type, as does any other enum value, since
            // the default is stream. Only AUDIO selects audio and sets isAudio.
            IXVOVO_MEDIA_TYPE v_type = IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_STREAM;
            bool isAudio = false;
            switch (type)
            {
                case MediaTypeEnum.VIDEO: 
                    v_type = IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_STREAM;
                    break;
                case MediaTypeEnum.AUDIO:
                    v_type = IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_AUDIO;
                    isAudio = true;
                    break;
                case MediaTypeEnum.STREAM:
                    v_type = IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_STREAM;
                    break;
            }
            IXVOVOError rt = IxvoVoSDKHelper.Call(number, v_type);
            // Call state is recorded only when the SDK accepts the call. A failed call leaves
            // RendaLiaDAL untouched.
            if (rt == IXVOVOError.IXVOVOError_SUCCESS)
            {
                // Clearing must come first. The peer number and flags set next would otherwise be
                // wiped by ClearCallData.
                RendaLiaDAL.ClearCallData();
                RendaLiaDAL.m_p2pNum = number;
                RendaLiaDAL.m_is_confere = false;
                LogHelper.LogInfo("P2PCall---m_is_confere");
                
                RendaLiaDAL.m_is_confere_host = false;
                RendaLiaDAL.m_is_audio = isAudio;

                // Passes every current field, including m_number, m_p2pJid and m_roomId as they
                // stand after the clear, so the stored call record matches the fields just set.
                RendaLiaDAL.SetCallData(RendaLiaDAL.m_number, RendaLiaDAL.m_p2pNum, RendaLiaDAL.m_p2pJid, RendaLiaDAL.m_roomId, RendaLiaDAL.m_is_audio, RendaLiaDAL.m_is_confere, RendaLiaDAL.m_is_confere_host);

                // Marks the call as outgoing after the record is stored.
                RendaLiaDAL.m_is_incoming = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 视频转语音
        /// </summary>
        /// <returns></returns>
        public static bool P2P_CallVideoToAudio()
        {
            IXVOVOError rt = IxvoVoSDKHelper.MTalk_SwitchToAudio();
            if (rt == IXVOVOError.IXVOVOError_SUCCESS)
            {
                RendaLiaDAL.m_is_audio = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 接听
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool P2P_AnwserCall(MediaTypeEnum type)
        {
            // Answering runs on a new thread, so the method returns true at once whatever
            // AnswerCall later returns.
            Thread t = new Thread(() =>
            {     
                // Any media type other than AUDIO answers with the stream type.
                MTALK_MEADIATYPE m_type = MTALK_MEADIATYPE.MTALK_MEDIA_STREAM;
                if (type == MediaTypeEnum.AUDIO)
                {
                    m_type = MTALK_MEADIATYPE.MTALK_MEDIA_AUDIO;
                }

                IXVOVOError rt = IxvoVoSDKHelper.AnswerCall(m_type);
                // The call-time timer starts after AnswerCall returns, whether or not it
                // succeeded.
                CallTimeUpdateTimerService.StartTimer();
            });
            t.Start();
            return true;
        }
        /// <summary>
        /// 停止显示中间时间
        /// </summary>
        public static void StopTimer()
        {
            CallTimeUpdateTimerService.StopTimer();
        }

        /// <summary>
        /// 拒绝
        /// </summary>
        /// <returns></returns>
        public static void P2P_RefuseCall()
        {
            // The failed-call record is sent while the call data is still populated, and only then
            // cleared.
            IxvoVoSDKHelper.RejectIncoming();
            RendaLiaDAL.SendFailCallRecord();
            LogHelper.LogInfo("RejectCALL---ClearDATA");
            RendaLiaDAL.ClearCallData();
        }


        /// <summary>
        /// 挂断
        /// </summary>
        /// <returns></returns>
        public static bool P2P_HangUp()
        {
            // The whole hang-up runs on a background thread, and the method returns true before it
            // finishes.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {       //结束统计
                // Both timers stop before HangUp, so the duration read below is fixed at its final
                // value.
                NorriNor.Services.IxvoVo.CallWebSpeedTimerService.StopStatistsTimer();
                CallTimeUpdateTimerService.StopTimer();
                IXVOVOError r = IxvoVoSDKHelper.HangUp(HANG_UP_TYPE.HANG_UP_END);
                LogHelper.LogInfo("HangUp---" + r);
                // Formats the elapsed time from CallTime_Start's hour, minute and second. A call
                // of 1 minute 5 seconds gives "00:01:05" and counts as successful. A call that
                // never started timing gives "00:00:00" and is recorded as failed.
                string  time = string.Format("{0:00}:{1:00}:{2:00}", CallTimeUpdateTimerService.CallTime_Start.Hour, CallTimeUpdateTimerService.CallTime_Start.Minute, CallTimeUpdateTimerService.CallTime_Start.Second);
                if (!time.Equals("00:00:00"))
                {
                    RendaLiaDAL.SendSuccessCallRecord();
                }
                else
                {
                    RendaLiaDAL.SendFailCallRecord();
                }
                LogHelper.LogInfo("P2P_HangUp---ClearData");
                // Call data is cleared only after the success or failure record has been sent from
                // it.
                RendaLiaDAL.ClearCallData();
            });
            t.Start();
            return true;
        }
        #endregion

        #region 会议接口
        /// <summary>
        /// 创建会议
        /// </summary>
        /// <returns></returns>
        public static bool CONF_CreateRoom(MediaTypeEnum type, string pwd = "", bool isCloseMic = false, bool isCloseInOutSound = false, bool isHostAccessLock = true, bool isP2P = false)
        {
            // Resets the per-call flags and stores the room options in RendaLiaDAL before the
            // apply request, which reads them back from there.
            RendaLiaDAL.m_is_incoming = false;
            RendaLiaDAL.m_is_audio = false;
            RendaLiaDAL.m_is_screen = false;
            RendaLiaDAL.m_confere_pwd = pwd;
            RendaLiaDAL.m_is_confere_closeMic = isCloseMic;
            RendaLiaDAL.m_is_confere_closeInOutSound = isCloseInOutSound;
            RendaLiaDAL.m_is_confere_hostAccess = isHostAccessLock;
            RendaLiaDAL.m_is_p2p = isP2P;


            // AUDIO sets only the audio flag and DESKTOP only the screen flag. VIDEO and STREAM
            // leave both false.
            switch (type)
            {
                case MediaTypeEnum.AUDIO:
                    RendaLiaDAL.m_is_audio = true;
                    break;
                case MediaTypeEnum.DESKTOP:
                    RendaLiaDAL.m_is_screen = true;
                    break;
            }

            // Sends the room request with the stored options and payment content. The method
            // always returns true, because the request's outcome is not checked here.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_apply_room(RendaLiaDAL.m_number, RendaLiaDAL.m_payContent, RendaLiaDAL.m_is_confere_closeMic, RendaLiaDAL.m_is_confere_closeInOutSound, RendaLiaDAL.m_is_confere_hostAccess, RendaLiaDAL.m_confere_pwd, RendaLiaDAL.m_is_audio, isP2P);

            return true;
        }

        /// <summary>
        /// 加入会议
        /// </summary>
        /// <param name="roomID"></param>
        /// <param name="ismute"></param>
        /// <param name="isnoCam"></param>
        /// <param name="nickName"></param>
        /// <param name="picurl"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool CONF_JoinRoom(string roomID, bool ismute, bool isnoCam, string nickName, string picurl, string pwd = "")
        {
            //加入房间
            RendaLiaDAL.m_is_confere = true;
            // An existing room ID is kept. roomID is used only when none is stored, though the
            // join request below always uses roomID.
            if (RendaLiaDAL.m_roomId == "")
            {
                RendaLiaDAL.m_roomId = roomID;
            }
                // The host password is always empty here. Mute and camera-off choices go into the
                // join settings.
                JoinRoomSetting JoinRoomSetting = new JoinRoomSetting()
                {
                    hostPwd = "",
                    roomPwd = pwd,
                    roomId = roomID,
                    isCloseMic = ismute,
                    isCloseVideo = isnoCam,
                    nickName = nickName,
                    imageUrl = picurl
                };


                // The struct is copied into unmanaged memory so JoinRoom can take a pointer to it.
                IntPtr mJoinRoomSetting = Marshal.AllocHGlobal(Marshal.SizeOf(JoinRoomSetting));
                Marshal.StructureToPtr(JoinRoomSetting, mJoinRoomSetting, false);

                IxvoVoSDKHelper.JoinRoom(IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_STREAM, mJoinRoomSetting);

                // Freed right after JoinRoom returns, so the pointer is only valid for the
                // duration of that call.
                Marshal.FreeHGlobal(mJoinRoomSetting);

            return true;
        }
        /// <summary>
        /// 拒绝邀请加入会议
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public static bool CONF_RefuseInvite(string roomID)
        {
            // The failed-call record is sent and the call data cleared before the refusal goes
            // out. The refusal's result is what the method returns.
            RendaLiaDAL.SendFailCallRecord();
            RendaLiaDAL.ClearCallData();
            return NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_invite_refuse(roomID, RendaLiaDAL.m_number);
        }
        /// <summary>
        /// 邀请入会
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool CONF_Invite(List<string> list)
        {   
            // Distinct drops repeated numbers, so ["a","b","a"] sends ["a","b"]. A null list
            // throws before anything is sent.
            return NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_invite_room(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, list.Distinct().ToList());
        }

        /// <summary>
        /// 离开会议
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CONF_LeaveRoom(HANG_UP_TYPE type, bool isSelfExit = true)
        {   //结束统计
            // The timers are stopped on the calling thread. The SDK hang-up runs on a background
            // thread, and the method returns without waiting.
            NorriNor.Services.IxvoVo.CallWebSpeedTimerService.StopStatistsTimer();
            Services.CallTimeUpdateTimerService.StopTimer();
            Thread t = new Thread(() =>
            {
                IxvoVoSDKHelper.HangUp(type);
            });
            t.Start();
            // A leave that was not the user's own choice is announced with the local number so
            // listeners can react.
            if (!isSelfExit)
            {
                EventAggregator<CONF_LeaveRoomNoticeEventArg>.Instance.Publish(null, new CONF_LeaveRoomNoticeEventArg()
                {
                    Number = RendaLiaDAL.m_number
                });
            }
            return true;
        }

        /// <summary>
        /// 获取会议信息
        /// </summary>
        /// <returns></returns>
        public static bool CONF_GetRoomInfo() //主动获取会议详细信息
        {
            // Publishes an empty CONF_RoomInfoEventArg. Subscribers fetch the details themselves.
            EventAggregator<CONF_RoomInfoEventArg>.Instance.Publish(null, new CONF_RoomInfoEventArg());
            return true;
        }

        /// <summary>
        /// 申请发言
        /// </summary>
        /// <returns></returns>
        public static bool CONF_Sub_RequestPublish()
        {
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_apply(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number);
            return true;
        }

        /// <summary>
        /// 解散会议
        /// </summary>
        /// <returns></returns>
        public static bool CONF_Admin_CloseRoom(string roomID)
        {
            // Stops the timers and ends the call with HANG_UP_END on a background thread. The
            // method returns true at once.
            Thread t = new Thread(() =>
            {
                //结束统计
                NorriNor.Services.IxvoVo.CallWebSpeedTimerService.StopStatistsTimer();
                Services.CallTimeUpdateTimerService.StopTimer();
                IXVOVOError errCode = IxvoVoSDKHelper.HangUp(HANG_UP_TYPE.HANG_UP_END);
                LogHelper.LogInfo("IxvoVoSDKHelper.HangUp(HANG_UP_TYPE.HANG_UP_END)---" + errCode);
            });
            t.Start();
            return true;
        }

        /// <summary>
        /// 设置会议窗口模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetRoomWinMode(RoomWinModeEnum mode)
        {
            // Mode value 0 is sent as 0. Every other mode value is sent as 1.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_win_mode(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, (int)mode == 0 ? 0 : 1);
            return true;
        }

        public static void Drawing(bool stopdrawing)
        {
            // The flag is stored in OnARGBFrame_CallBack, the same handler registered for
            // onArgbFrame in Base_Init.
            OnARGBFrame_CallBack.StopDrawing = stopdrawing;
        }

        /// <summary>
        /// 设置会议小窗口显示与隐藏
        /// </summary>
        /// <param name="isHide"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetRoomSubWinVisibility(bool isHide)
        {   
            // Sends the hide or show command with the current room and local number. Like the
            // other admin calls, it returns true without checking the send.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_win_hide_show(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isHide);
            return true;
        }

        /// <summary>
        /// 设置会议主窗口要放大的成员
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetRoomMainWinNumber(string number)
        {
            // The room and sender come from RendaLiaDAL. Only the target number is supplied by the
            // caller.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_win_maxChg(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number);
            return true;
        }

        /// <summary>
        /// 设置会议主持
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetRoomAdminNumber(string number)
        {
            // Passes the new host number together with the room ID and the local number.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_preside_reset(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number);
            return true;
        }

        /// <summary>
        /// 通知成员开关音视频设备
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public static bool CONF_Admin_AdviseEnableMediaDev(string number, DeviceTypeEnum type, bool isEnable)
        {
            // The enum is sent as its integer value, and the flag is inverted: isEnable=true goes
            // out as false in the close/open argument.
            int typeInt = Convert.ToInt32(type);
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_cmd_close_open_video_mic_speaker(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number, typeInt, !isEnable);
            return true;
        }

        /// <summary>
        /// 通知成员退出会议
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool CONF_Admin_AdviseLeaveRoom(string number)
        {   
            // Targets one member by number. The room and sender come from the stored call data.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_cmd_leave_room(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number);
            return true;
        }

        /// <summary>
        /// 设置会议成员类型
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetMemberType(string number, RoomMemberTypeEnum type)
        {
            // The member type is sent as its underlying integer.
            int typeInt = Convert.ToInt32(type);
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_cmd_chg_idType(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number, typeInt);
            return true;
        }

        /// <summary>
        /// 主持人回复申请发言
        /// </summary>
        /// <param name="number"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool CONF_Admin_AnwserPublishRequest(string number, bool result)
        {
            // result is sent unchanged as the host's answer to the speaking request.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_cmd_apply(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, number, result);
            return true;
        }

        /// <summary>
        /// 设置会议全体静音
        /// </summary>
        /// <param name="isClose"></param>
        /// <returns></returns>
        public static bool CONF_Admin_CloseMic(bool isClose)
        {
            // Sends the room-wide mute command with isClose passed straight through.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_enable_disenable_mic(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isClose);
            return true;
        }

        /// <summary>
        /// 设置会议入会锁
        /// </summary>
        /// <param name="isLock"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetJoinLock(bool isLock)
        {
            // isLock is forwarded unchanged with the stored room ID and local number.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_enable_disenable_joinLock(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isLock);
            return true;
        }

        /// <summary>
        /// 设置会议密码锁
        /// </summary>
        /// <param name="isLock"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetPsLock(bool isLock)
        {   
            // Same shape as the other lock commands: room ID, local number and the flag.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_enable_disable_psLock(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isLock);
            return true;
        }

        /// <summary>
        /// 设置入会退会提示音
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetInOutSoundEnable(bool isEnable)
        {
            // isEnable is passed directly as the join and leave sound setting.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_enable_disenable_inOutSound(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isEnable);
            return true;
        }

        /// <summary>
        /// 设置会议退会锁
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public static bool CONF_Admin_SetHostAccessEnable(bool isEnable)
        {
            // Sends the hostAccessLock setting with isEnable unchanged.
            NorriNor.Services.IxvoVo.CONF_C2S_Service.C2S_act_enable_disenable_hostAccessLock(RendaLiaDAL.m_roomId, RendaLiaDAL.m_number, isEnable);
            return true;
        }

        public static void MTALK_GetCpuAndMemoryInfo()
        {
            // Each buffer is 1024 bytes of unmanaged memory, filled with zeros first because
            // AllocHGlobal does not clear memory. A buffer the SDK leaves untouched then reads
            // back as an empty string.
            int cpuBufferSize = 1024;
            byte[] cpu_bytes = Enumerable.Repeat((byte)0, cpuBufferSize).ToArray();
            IntPtr cpu_buff = Marshal.AllocHGlobal(cpuBufferSize);
            Marshal.Copy(cpu_bytes, 0, cpu_buff, cpu_bytes.Length);

            int cpuFbufferSize = 1024;
            byte[] cpuF_bytes = Enumerable.Repeat((byte)0, cpuFbufferSize).ToArray();
            IntPtr cpuF_buff = Marshal.AllocHGlobal(cpuFbufferSize);
            Marshal.Copy(cpuF_bytes, 0, cpuF_buff, cpuF_bytes.Length);

            int cpu_count = 0;
            int mem_total = 0;
            // The SDK writes the CPU model and frequency into the two buffers, and the count and
            // total memory into the ref ints.
            IxvoVoSDKHelper.MTALK_GetCpuAndMemoryInfo(cpu_buff, cpuBufferSize, cpuF_buff, cpuFbufferSize, ref cpu_count, ref mem_total);

            // Read as null-terminated UTF-16 strings, which assumes the SDK writes wide characters
            // into the buffers.
            string cpu_type = Marshal.PtrToStringUni(cpu_buff);
            string cpu_frep = Marshal.PtrToStringUni(cpuF_buff);

            RendaLiaDAL.m_cpuType = cpu_type;
            RendaLiaDAL.m_cpuFrep = cpu_frep;
            RendaLiaDAL.m_cpuNumber = cpu_count;
            RendaLiaDAL.m_memoryNumber = mem_total;
            // Builds a JSON fragment that starts with a key and ends with an extra closing brace,
            // to be placed at the end of a larger object. For example, 8 CPUs and 16 memory give
            // "cpu_num":8 and "mem":"16G".
            RendaLiaDAL.m_comptureInfo = "\"cliInfs\":{\"cpu_model\" :\"" + RendaLiaDAL.m_cpuType + "\",\"cpu_num\":" + RendaLiaDAL.m_cpuNumber.ToString() + ",\"cpu_freq\":\"" + RendaLiaDAL.m_cpuFrep + "\",\"mem\":\"" + RendaLiaDAL.m_memoryNumber.ToString() + "G\"}}";
            // Both buffers are freed only after the strings have been copied out.
            Marshal.FreeHGlobal(cpu_buff);
            Marshal.FreeHGlobal(cpuF_buff);

        }


        public static void GetVideoPreviewByNumber(string number)
        {
            // Asks the SDK to update the video request for this number.
            IxvoVoSDKHelper.RoomSwitchPage(number, RoomReqVideoTypeEnum.ROOM_REQ_VIDEO_UPDATE);
        }

        public static void ClearAllPreviewMember(string number)
        {   MToolkit.Log.LogHelper.LogError("Clear reqiustNumber");
            // Sends the delete request for the given number's video.
            IxvoVoSDKHelper.RoomSwitchPage(number, RoomReqVideoTypeEnum.ROOM_REQ_VIDEO_DELETE);
        }
        /// <summary>
        /// 获取本地设备信息
        /// </summary>
        /// <returns></returns>
        public static bool Dev_GetDeviceInfo()
        {   

            // Starts the three enumerations and returns true at once. The list getters further
            // down read RendaLiaDAL, not the SDK.
            IxvoVoSDKHelper.GetSpeakerDevices();
            IxvoVoSDKHelper.GetMicrophoneDevices();
            IxvoVoSDKHelper.GetCameraDevices();
            return true;
        }
        /// <summary>
        /// 设置本地设备开关
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public static bool Dev_SetDeviceEnable(DeviceTypeEnum type, bool isEnable)
        {
            // Types other than CAMERA, SPEAKER and MICROPHONE are ignored. The helper results are
            // discarded, so this always returns true.
            switch(type)
            {
                case DeviceTypeEnum.CAMERA:
                    SetVideoEnable(isEnable);
                    break;
                     case DeviceTypeEnum.SPEAKER:
                    SetAudioSpeakerEnable(isEnable);
                    break;
                case DeviceTypeEnum.MICROPHONE:
                    SetAudioMicrophoneEnable(isEnable);
                    break;
            }
            return true;
        }
        /// <summary>
        /// 设置本地设备序号
        /// </summary>
        /// <param name="type"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Dev_SetDeviceIndex(DeviceTypeEnum type, int index)
        {
            // Each branch starts a background switch and returns at once. Unmatched types do
            // nothing.
            switch (type)
            {
                case DeviceTypeEnum.CAMERA:
                    SetCurVideoDevice(index);
                    break;
                case DeviceTypeEnum.SPEAKER:
                    SetCurAudioSpeaker(index);
                    break;
                case DeviceTypeEnum.MICROPHONE:
                    SetCurAudioMicrophone(index);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 共享本地桌面
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="collectPcSound"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Dev_ShareDesktop(IntPtr handle, bool collectPcSound, int index = 0)//摄像头会自主关闭
        {   
            // A camera index of 256 makes the call return true without starting a share or
            // changing any state.
            if(RendaLiaDAL.m_camera_index == 256) return true;
            RendaLiaDAL.m_is_screen = true;
            // Saves the camera in use before sharing, since the screen capture shuts the camera
            // off.
            RendaLiaDAL.m_beforeshare_index = RendaLiaDAL.m_camera_index;
            Thread t = new Thread(() =>
            {   IxvoVoSDKHelper.EnableScreen(true, handle, collectPcSound, true);    //会关闭摄像头 需要重新打开
                IxvoVoSDKHelper.SetScreenIndex(index);
            });
            t.Start();
            return true;
        }

        public static void PauseScreen(bool pause)
        {   MToolkit.Log.LogHelper.LogInfo("PauseScreen===" + pause);
            Console.WriteLine("PauseScreen===" + pause);
            IxvoVoSDKHelper.PauseScreen(pause);
        }

        public static void SendScreen(bool state)
        {
            // Logs the flag to both outputs, then hands it to the SDK.
            MToolkit.Log.LogHelper.LogInfo("SendScreen===" + state);
            Console.WriteLine("SendScreen===" + state);
            IxvoVoSDKHelper.SendScreen(state);
        }

        /// <summary>
        /// 关掉本地桌面
        /// </summary>
        /// <returns></returns>
        public static bool Dev_ExitDesktop()  //捕捉桌面数据时会切断摄像头，关掉本地桌面需要重新开启
        {
            // The flag is cleared at once, before the background EnableScreen(false) call has run.
            RendaLiaDAL.m_is_screen = false;
            Thread t = new Thread(() =>
            {
                // A zero handle is passed because no window is needed to stop capture.
                IxvoVoSDKHelper.EnableScreen(false, new IntPtr(), false, true);
            });
            t.Start();
            return true;
        }
        #endregion

        #region 通知
        /// <summary>
        /// 预约会议接口
        /// </summary>
        /// <param name="e"></param>
        private static void Libary_BookMeettingComplate(object sender, BookMeettingEventArgs e)
        {
            // Every completion is logged. Only successful ones are republished, as a new args
            // object that copies Result and roomId.
            MToolkit.Log.LogHelper.LogInfo("Libary_BookMeettingComplate:" + e.Result);
            if (e.Result)
            {
                EventAggregator<BookMeettingEventArgs>.Instance.Publish(null, new BookMeettingEventArgs()
                {
                    Result = e.Result,
                    roomId = e.roomId
                });
            }
        }

        /// <summary>
        /// 编辑个人资料通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Libary_EditUserSettingComplate(object sender, EditUserSettingEventArgs e)
        {
            // Failures are dropped silently. Successes are republished with the result and the new
            // icon.
            if (e.Result)
            {
                EventAggregator<EditUserSettingEventArgs>.Instance.Publish(null, new EditUserSettingEventArgs()
                {
                    Result = e.Result,
                    Icon = e.Icon
                });
            }
        }
        #endregion
        #region 音视频流设置
        /// <summary>
        /// 设置本地视频开关
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        private static bool SetVideoEnable(bool isEnable)
        {
            // The flag is stored before the result is checked, so m_camera_enable follows the
            // request even when the SDK reports an error.
            IXVOVOError errCode = IxvoVoSDKHelper.EnableVideo(isEnable);
            RendaLiaDAL.m_camera_enable = isEnable;
            if (errCode == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 设置当前视频设备
        /// </summary>
        /// <param name="index"></param>
        private static void SetCurVideoDevice(int index)
        {
            // The index is written only after SwitchCamera returns on the worker thread, so
            // GetCurCameraIndex reports the old index until then.
            Thread t = new Thread(() =>
            {
                IxvoVoSDKHelper.SwitchCamera(index, new IntPtr());
                RendaLiaDAL.m_camera_index = index;
            });
            t.Start();
        }
        /// <summary>
        /// 设置本地语音开关
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        private static bool SetAudioSpeakerEnable(bool isEnable)
        {
            // m_speaker_enable takes the requested value regardless of errCode. Only the return
            // value reflects success.
            IXVOVOError errCode = IxvoVoSDKHelper.EnableSpeaker(isEnable);
            RendaLiaDAL.m_speaker_enable = isEnable;
            if (errCode == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 设置当前语音输出设备
        /// </summary>
        /// <param name="index"></param>
        private static void SetCurAudioSpeaker(int index)
        {
            // The switch runs in the background. m_speaker_index changes only after SwitchSpeaker
            // returns.
            Thread t = new Thread(() =>
            {
                IxvoVoSDKHelper.SwitchSpeaker(index);
                RendaLiaDAL.m_speaker_index = index;
            });
            t.Start();
        }
        /// <summary>
        /// 设置本地语音输入设备开关
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        private static bool SetAudioMicrophoneEnable(bool isEnable)
        {
            // The enable flag is stored whatever the SDK returns.
            IXVOVOError errCode = IxvoVoSDKHelper.EnableMicrophone(isEnable);
            RendaLiaDAL.m_micphone_enabel = isEnable;
            if (errCode == IXVOVOError.IXVOVOError_SUCCESS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 设置当前语音输入设备
        /// </summary>
        /// <param name="index"></param>
        private static void SetCurAudioMicrophone(int index)
        {
            // Same pattern as the other switches: the stored index updates only once the SDK call
            // on the worker thread returns.
            Thread t = new Thread(() =>
            {
                IxvoVoSDKHelper.SwitchMicrophone(index);
                RendaLiaDAL.m_micphone_index = index;
            });
            t.Start();
        }
        /// <summary>
        /// 获取语音开启状态
        /// </summary>
        /// <returns></returns>
        public static bool GetSpeakerEnable()
        {
            // Returns the last requested state from RendaLiaDAL, not a live SDK query.
            return RendaLiaDAL.m_speaker_enable;
        }
        /// <summary>
        /// 获取麦克风开启状态
        /// </summary>
        /// <returns></returns>
        public static bool GetMicaroPhoneEnable()
        {
            return RendaLiaDAL.m_micphone_enabel;
        }
        /// <summary>
        /// 获取摄像头开启状态
        /// </summary>
        /// <returns></returns>
        public static bool GetCameraEnable()
        {
            return RendaLiaDAL.m_camera_enable;
        }
        /// <summary>
        /// 获取当前摄像头通道
        /// </summary>
        /// <returns></returns>
        public static int GetCurCameraIndex()
        {
            // Can lag a pending SetCurVideoDevice, because the index is stored only after the
            // switch completes.
            return RendaLiaDAL.m_camera_index;
        }
        /// <summary>
        /// 获取当前语音输出通道
        /// </summary>
        /// <returns></returns>
        public static int GetCurSpeakerIndex()
        {
            return RendaLiaDAL.m_speaker_index;
        }
        /// <summary>
        /// 获取当前语音输入通道
        /// </summary>
        /// <returns></returns>
        public static int GetMicaroPhoneindex()
        {
            return RendaLiaDAL.m_micphone_index;
        }
        #endregion

        /// <summary>
        /// 获取当前摄像头列表
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetCameras()
        {
            // Returns whatever list RendaLiaDAL currently holds. Dev_GetDeviceInfo does not fill
            // it directly.
            return RendaLiaDAL.m_cameras;
        }
        /// <summary>
        /// 获取当前语音输入设备列表
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetMicPhones()
        {
            return RendaLiaDAL.m_micphones;
        }
        /// <summary>
        /// 获取语音输出设备列表
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetSpeakers()
        {
            return RendaLiaDAL.m_speakers;
        }

        /// <summary>
        /// 设置控制
        /// </summary>
        /// <param name="type"></param>
        /// <param name="number"></param>
        public static void RoomControls(ROOM_CONTROL_TYPE type, string number)
        {
            // A one-element array, because the SDK call takes an array plus a count. A null or
            // empty number is sent as "".
            RoomControlInfo[] roomControls = new RoomControlInfo[1];
            roomControls[0].type = (int)type;  // 设置参数
            roomControls[0].numbers = string.IsNullOrEmpty(number) ? "" : number;  // 设置参数
            // The count argument is 1, matching the single entry filled above.
            IxvoVoSDKHelper.RoomControl(roomControls, 1);

        }
        /// <summary>
        /// 请求一个新的令牌
        /// </summary>
        public static void GetWebToken()//请求
        { 
            // Only issues the request and returns nothing. The wrappers above call this after the
            // expired-token message, wait 500 ms, and then read Vwt again.
            IxvoVoSDKHelper.GetWebTroken();
        }
    }
}
