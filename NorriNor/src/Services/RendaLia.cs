/*
 * Static facade over one shared IxbeTorEntry connection. InitTCP resolves a host:port string,
 * starts the library and hooks its completion events, and most other methods forward to the
 * library together with the static Vwt token. Avatar images are turned into base64 data URIs
 * before upload, and downloaded icons become frozen BitmapImages. GetWebToken drives a timer that
 * calls XmppService.OptionalService.GetWebToken, and the library's success events are republished
 * through EventAggregator so other code can react without holding the library.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using NorriNor.Helpers;
using System.Collections.Generic;
using IxbeTor;
using System.Windows.Media;
using IxbeTor.EventArg;

using IxbeTor.Models.WeChat;
using NorriNor.Models;
using IxbeTor.Models;
using System.Linq;

namespace NorriNor.Services
{
    public class RendaLia
    {
        /// <summary>
        /// Token passed with every server request below; nothing in this class assigns it, so
        /// whatever value it holds at call time is what gets sent.
        /// </summary>
        public static string Vwt;
        /// <summary>
        /// The single library instance shared by all static methods; because it is readonly,
        /// RestorySocket and UninitSocket reset it in place rather than replacing it.
        /// </summary>
        static readonly IxbeTorEntry libary = new IxbeTorEntry();
        /// <summary>
        /// Holds the web-token timer; GetWebToken stops and replaces any previous one, so at most
        /// one timer started here is running.
        /// </summary>
        private static GeneralTaskTimerService _timeService;



        #region 初始化

        /// <summary>
        /// 初始化TCP通讯
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <returns></returns>
        public static bool InitTCP(string IpAddress)
        {
            try
            {
                LogHelper.LogInfo("Start Init Tcp");
				string ip = "";
				if (!IPAddress.TryParse(IpAddress.Split(':')[0], out var address))//非IP地址，域名地址，需要解析
				{
					IPHostEntry hostEntry = Dns.GetHostEntry(IpAddress.Split(':')[0]);
					// Each resolved address overwrites ip, so the last entry of the address list
					// is used; an empty list leaves ip empty, IPAddress.Parse throws, and the
					// catch returns false.
					foreach (IPAddress tempAddress in hostEntry.AddressList)
					{
						ip = tempAddress.ToString();
					}
					address = IPAddress.Parse(ip);
                }
                // Parsing as ushort limits the port to 0-65535, so "host:70000" throws
                // OverflowException; a string without a colon fails on index [1]. Both cases
                // return false.
                int port = ushort.Parse(IpAddress.Split(':')[1]);
                libary.Init(new IPEndPoint(address, port));
                // Removing the handler before adding it keeps a repeated InitTCP from attaching
                // the same handler twice, which would publish each completion twice.
                libary.EditUserSettingComplate -= Libary_EditUserSettingComplate;
                libary.EditUserSettingComplate += Libary_EditUserSettingComplate;
                libary.BookMeettingComplate -= Libary_BookMeettingComplate;
                libary.BookMeettingComplate += Libary_BookMeettingComplate;
                return true;
            }
            catch(Exception e)
            {
                LogHelper.LogError("InitTcpErr:--" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 返回Tcp状态
        /// </summary>
        /// <returns></returns>

        public static bool TcpIsConnect()
        {
            return libary.TcpIsConnect();
        }

        #endregion

        #region 获取个人设置
        /// <summary>
        /// 将image转换成流数据，并保存为byte[]格式
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string ConvertImageToBase64(Image file)
        {
            // The bytes are written in the image's RawFormat, the format it was loaded from.
            using (MemoryStream ms = new MemoryStream())
            {
                file.Save(ms, file.RawFormat);
                byte[] arr = ms.ToArray();
                return Convert.ToBase64String(arr);
            }
        }


        /// <summary>
        /// bitmap转换成byte[]数组单位是字节
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private static byte[] BitMapToBytearr(BitmapImage bmp)
        {
            byte[] imageByteData = null;
            try
            {
                // Reads the whole source stream from its start; a missing or empty stream, or any
                // exception, yields null. Disposing the BinaryReader also closes StreamSource.
                Stream sss = bmp.StreamSource;
                if (sss != null && sss.Length > 0)
                {
                    sss.Position = 0;
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(sss))
                    {
                        imageByteData = br.ReadBytes((int)sss.Length);
                    }
                }
            }
            catch
            {
                return null;
            }
            return imageByteData;
        }
        /// <summary>
        /// 编辑个人设置(全部)
        /// 
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <param name="iconPath"></param>
        /// <param name="nickName"></param>
        /// <param name="joinPsw"></param>
        /// <param name="hostPsw"></param>
        /// <param name="jid"></param>
        /// <returns></returns>
        public static Task<bool> EditUserSettingAsync(string IpAddress, string iconPath, string nickName, string joinPsw, string hostPsw, string jid)
        {
            // This is not an async method, so only errors raised while building the request, such
            // as an unreadable image file, reach this catch and become a false task; faults inside
            // the task returned by SetPersonalInfo reach whoever awaits it.
            try
            {
                LogHelper.LogInfo("EditUserSetting");
                string avatar = null;
                // A missing file leaves avatar null, so the request carries only the nickname and
                // passwords.
                if (File.Exists(iconPath))
                {
                    // temp and temp2 are the same Bitmap, which is disposed after it has been
                    // base64-encoded.
                    Image temp = new Bitmap(iconPath);

                    //进行二次保存缓存成byte[] base64

                    Image temp2 = temp;
                    string result = "";
                    using (MemoryStream ms = new MemoryStream())
                    {
                        temp2.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.None;
                        bitmapImage.StreamSource = ms;
                        bitmapImage.DecodePixelHeight = 70;
                        bitmapImage.EndInit();
                        result = ConvertImageToBase64(temp2);
                        temp2.Dispose();
                    }
                    // The avatar travels as a data URI: the fixed prefix followed by the base64
                    // text.
                    avatar = "data:image/png;base64," + result;
                }

                PersonalInfo personalInfo = new PersonalInfo
                {
                    info = new UserInfo()
                    {
                        nickName = nickName,
                        avatar = avatar
                    },
                    room = new RoomInfo()
                    {
                        joinPsw = joinPsw,
                        hostPsw = hostPsw
                    }
                };

                // Vwt is read at call time, so a token refreshed later is not seen by this
                // request.
                return libary.SetPersonalInfo(IpAddress, jid, Vwt, personalInfo);
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
                return Task.FromResult(false);
            }
        }
        /// <summary>
        /// 编辑个人设置(设置同步会议列表)
        /// 
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <param name="iconPath"></param>
        /// <param name="nickName"></param>
        /// <param name="joinPsw"></param>
        /// <param name="hostPsw"></param>
        /// <param name="jid"></param>
        /// <returns></returns>
        public static Task<bool> EditUserSettingAsync(string IpAddress, string jid, string iconPath = null, string nickName = null, string joinPsw = null, string hostPsw = null, bool? syncHistoryConference = null)
        {
            // Six positional strings bind to the first overload, where the second string is
            // iconPath. This overload is chosen when fewer arguments, named arguments or
            // syncHistoryConference are given; for example, EditUserSettingAsync(ip, jid) sends
            // null for every other field.
            try
            {
                LogHelper.LogInfo("EditUserSetting");
                string avatar = null;
                // A null or empty iconPath skips the avatar, leaving it null in the request.
                if (!string.IsNullOrEmpty(iconPath))
                {
                    if (File.Exists(iconPath))
                    {
                        Image temp = new Bitmap(iconPath);


                        //进行二次保存缓存成byte[] base64

                        Image temp2 = temp;
                        string result = "";
                        using (MemoryStream ms = new MemoryStream())
                        {
                            temp2.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.None;
                            bitmapImage.StreamSource = ms;
                            bitmapImage.DecodePixelHeight = 70;
                            bitmapImage.EndInit();
                            result = ConvertImageToBase64(temp2);
                            temp2.Dispose();
                        }
                        avatar = "data:image/png;base64," + result;
                    }
                }

                PersonalInfo personalInfo = new PersonalInfo
                {
                    info = new UserInfo()
                    {
                        nickName = nickName,
                        avatar = avatar
                    },
                    room = new RoomInfo()
                    {
                        joinPsw = joinPsw,
                        hostPsw = hostPsw,
                        syncHistoryConference = syncHistoryConference
                    }
                };

                return libary.SetPersonalInfo(IpAddress, jid, Vwt, personalInfo);
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
                return Task.FromResult(false);
            }
        }
        #endregion

        #region 获取常规会议列表
        /// <summary>
        /// 获取会议列表
        /// </summary>
        /// <param name="address"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static Task<System.Collections.Generic.List<BookMeeting>> GetBookMeetingsAsync(string address, string number, string jid)
        {
            // Forwards with the static Vwt; the literal 1 is passed through to the library
            // unchanged.
            return libary.GetBookMeeting(address, number, 1, jid, Vwt);
        }

        /// <summary>
        /// Like the other forwards, this class appends Vwt, so callers pass only address, number
        /// and jid.
        /// </summary>
        public static Task<List<RecvBookRoomInfo.Child>> GetRoomBookInfo(string address, string number, string jid)
        {
            return libary.GetRoomBookInfo(address, number, jid, Vwt);
        }

        #endregion

        /// <summary>
        /// 获取小图标
        /// </summary>
        /// <param name="address"></param>
        /// <param name="avatarId"></param>
        /// <returns></returns>
        public static async Task<ImageSource> GetIcon(string address, string avatarId)
        {
            byte[] icon = await libary.GetIconAsync(address, avatarId);
            // A null or zero-length download is logged and returns null, so callers must handle a
            // missing icon.
            if (icon == null || icon.Length == 0)
            {
                LogHelper.LogInfo("LoadIcon Err");
                return null;
            }
            return ConvertToBitmapImage(icon);
        }

        /// <summary>
        /// Returns null for null or empty data instead of throwing.
        /// </summary>
        public static BitmapImage ConvertToBitmapImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0)
                return null;

            // OnLoad makes EndInit read the entire stream, which allows the using block to dispose
            // it before the image is ever displayed.
            using (MemoryStream stream = new MemoryStream(imageData))
            {
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad; // 加载完成后立即释放资源
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
                bitmapImage.Freeze(); // 冻结以提高跨线程使用的安全性
                return bitmapImage;
            }
        }

        /// <summary>
        /// 编辑会议
        /// </summary>
        /// <param name="roomName"></param>
        /// <param name="roomSubject"></param>
        /// <param name="startT"></param>
        /// <param name="endT"></param>
        /// <param name="roomId"></param>
        /// <param name="joinPsw"></param>
        /// <param name="hostPsw"></param>
        /// <param name="bookId"></param>
        /// <returns></returns>
        public static Task<bool> UploadBookMeetingAsync(string type, string roomName, string roomSubject, string startT, string endT, string roomId, string joinPsw, string hostPsw, string bookId, string jid, string address,string timeZone,string timeZoneId,string deviceNumber = null)
        {
            // Spaces are removed from the room id, so "123 456 789" becomes "123456789"; a null id
            // is passed on as null.
            if (roomId != null)
                roomId = roomId.Replace(" ", "");
            var meeting = new BookMeeting
            {
                roomName = roomName,
                roomSubject = roomSubject,
                startT = startT,
                endT = endT,
                roomId = roomId,
                joinPsw = joinPsw,
                hostPsw = hostPsw,
                bookId = bookId,
                type = type,
                timeZone = timeZone,
                timeZoneId = timeZoneId,
                deviceNumbers = deviceNumber,
            };
            // The optional deviceNumber defaults to null and is stored as deviceNumbers.
            return libary.UploadBookMeeting(meeting, address, jid, Vwt);
        }

        public static Task<UserSetting> GetUserSetting(string address,string jid)
        {
            return libary.GetUserSetting(address, jid, Vwt);
        }
        public static Task<string> GetOtherInfoBatch(string address, string jid,string[]numbers)
        {
            return libary.GetOtherInfoBatch(address, jid, Vwt,numbers);
        }
        public static Task<bool> DeleteBookmeetingAsync(string address, string bookId, string jid)
        {
			return libary.DeleteBookmeeting(address, bookId, jid, Vwt);
        }
        public static Task<bool> ExitBookmeetingAsync(string address,string bookId, string number, string jid)
        {
            return libary.ExitBookmeeting(address, bookId, number, jid, Vwt);
        }


        public static string GetShareLink(string address, string roomSubject, string roomid, string roompwd, string startTime, string endTime, string inviteSlogan, string tzid)
        {
            ShareRoomInfo shareRoomInfo = new ShareRoomInfo
            {
                roomSubject = roomSubject,
                roomId = roomid,
                roomPwd = roompwd,
                startTime = startTime,
                endTime = endTime,
                inviteSlogan = inviteSlogan,
                timeZoneId = tzid
            };
            // The share code is fetched synchronously, so this call blocks until the library
            // returns.
            string sharecode = libary.GetShareCode(address, shareRoomInfo);
            // A null or empty share code becomes string.Empty; otherwise the code itself is
            // returned, and the interpolation adds nothing.
            if (string.IsNullOrEmpty(sharecode))
            {
                return string.Empty;
            }
            return $"{sharecode}";
        }

        public static Task<GetScanQRLoginPCResult.LoginData> GetScanQRLoginPCAsync(string address,string content)
        {
            return libary.GetScanQRLoginPCAsync(address, content);
        }

        public static void RestorySocket()
        {
            // UnInit tears down the shared instance, and ReStoreReg is then called on that same
            // object.
            libary?.UnInit();
            libary.ReStoreReg();
        }
        public static void UninitSocket()
        {
            // Unlike RestorySocket, no ReStoreReg follows.
            libary?.UnInit();
        }
        public static bool Report12358(string number, string roomId, string info, string sid)
        {
            return libary.Send12358Info(number, roomId, info, sid);
        }



        #region WeChat

        /// <summary>
        /// Blocking counterpart of GetCodeAsync.
        /// </summary>
        public static WeChatLoginModel GetCode(string address)
        {
            return libary.GetCode(address);
        }

        /// <summary>
        /// 获取微信Code
        /// </summary>
        /// <param name="address"></param>
        /// <param name="ctk"></param>
        /// <returns></returns>
        public static Task<WeChatLoginModel> GetCodeAsync(string address,CancellationToken ctk=default)
        {
            // The token defaults to none, so without one the call cannot be cancelled from here.
            return libary.GetCodeAsync(address, ctk);
        }

        public static WeChatUserModel GetUserInfo(string address, string sessionKey)
        {
            return libary.GetUserInfo(address, sessionKey);
        }


        /// <summary>
        ///校验微信用户信息
        /// </summary>
        /// <param name="address">微信服务器地址</param>
        /// <param name="openid">openid</param>
        /// <param name="token">微信验证的Token</param>
        /// <returns></returns>
        public static WeChatAccountModel PostCheckUserInfo(string address, string openid, string token)
        {
            // Returns whatever the library reports for the openid and token pair; no local check
            // happens here.
            return libary.PostCheckUserInfo(address, openid, token);
        }

        public static WeChatAccountModel PostWeChatRegisterUserInfo(string address, WeChatRegisterInfoModel model)
        {
            return libary.PostWeChatRegister(address, model);
        }

        #endregion


        /// <summary>
        /// 获得WebToken
        /// </summary>
        /// <returns></returns>
        public static void GetWebToken()
        {
            // Stopping and dropping the old timer first means repeated calls restart token
            // fetching instead of stacking timers.
            if (_timeService != null)
            {
                _timeService.StopTimer();
                _timeService = null;
            }
            _timeService = new GeneralTaskTimerService(20, 3, 700, "获取Vwt");

            // The timer's job is the synchronous call to XmppService.OptionalService.GetWebToken,
            // whose return value goes back to the timer service.
            _timeService.SetSyncMethod(() =>
            {
                return XmppService.OptionalService.GetWebToken();
            });

            _timeService.StartTimer();
        }

        public static void StopGetWebToken()
        {
            // The stopped timer stays referenced, so a later GetWebToken stops it again before
            // creating a new one.
            if (_timeService != null)
            {
                _timeService.StopTimer();
            }
        }

        /// <summary>
        /// 字符串转Unicode
        /// </summary>
        /// <param name="s"></param>
        public static string StringToUnicode(string s)
        {
            char[] charbuf = s.ToCharArray();//取得每一个字符
            byte[] b;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Every UTF-16 code unit becomes six characters, so a 3-character input yields 18
            // characters; a null s throws.
            for (int i = 0; i < charbuf.Length; i++)
            {
                b = Encoding.Unicode.GetBytes(charbuf[i].ToString());//取得16进制的编码
                sb.Append(string.Format("\\u{0:X2}{1:X2}", b[1], b[0]));
            }
            return sb.ToString();
        }
        #region 事件

        private static void Libary_BookMeettingComplate(object sender, BookMeettingEventArgs e)
        {
            LogHelper.LogInfo("Libary_BookMeettingComplate:" + e.Result.ToString());
            // Only successful bookings are republished, as a fresh args object with a null sender;
            // failures are only logged.
            if (e.Result)
                EventAggregator<BookMeettingEventArgs>.Instance.Publish(null, new BookMeettingEventArgs 
                { 
                Result = e.Result,
                roomId = e.roomId
                });
        }

        private static void Libary_EditUserSettingComplate(object sender, EditUserSettingEventArgs e)
        {
            // Failed edits are dropped silently; a success is republished together with its icon.
            if (e.Result)
                EventAggregator<EditUserSettingEventArgs>.Instance.Publish(null, new EditUserSettingEventArgs { Result = e.Result, Icon = e.Icon });
        }

    #endregion


}
}
