/*
 * Runs the QR-code login flow. Loaded fetches a QR page through the server, extracts its uuid and
 * image, shows the image and starts two background polling loops, one against the QR service and
 * one against the application server. A 60-second timer reloads the code unless a scan was seen. A
 * scan leads either to Login with returned credentials or to GetUserInfo and CheckUser, which log
 * in a bound account or publish an event for an unbound one. Static flags shared by all loops
 * coordinate them, and Cancel stops them and closes the window.
 */
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NorriNor.Consts;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using IxbeTor.Models.WeChat;
using XmppService;

namespace NorriNor.ViewModels.Services
{
    public static class WeChatLoginViewModelService
    {
        /// <summary>
        /// Encodes the image as PNG and writes it to filePath; FileMode.Create replaces any
        /// existing file.
        /// </summary>
        public static void SaveBitmapImageIntoFile(BitmapImage bitmapImage, string filePath)
        {
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(fileStream);
            }
        }

        /// <summary>
        /// Number of GetUserInfo attempts; with a 100 ms sleep after each, the wait is bounded to
        /// about six seconds plus request time.
        /// </summary>
        static int OutTime = 60;
        /// <summary>
        /// Shared client used to download the avatar in CheckUser; Cancel and the end of Loaded's
        /// task dispose it.
        /// </summary>
        static WebClient webClient = new WebClient();
        /// <summary>
        /// Set once a poll reports a scan; Timer_Tick skips the QR reload while it is true.
        /// </summary>
        static bool isScan = false;
        /// <summary>
        /// Both polling loops exit when this becomes true; Loaded clears it before starting a new
        /// round.
        /// </summary>
        static bool stopGetScanResult = false;
        /// <summary>
        /// True while a polling round is active; Loaded uses it to stop the previous round first.
        /// </summary>
        static bool isStartingScan = false;
        /// <summary>
        /// Holds the "uuid=..." fragment of the current QR page; each loop compares its captured
        /// copy with it after a request and exits once Loaded has replaced it.
        /// </summary>
        static string hadScanUrl = string.Empty;
        public static string GetTimeStamp()
        {
            // Whole seconds from the Unix epoch to DateTime.Now, rounded by Convert.ToInt64; sent
            // as the "_" query value of the QR poll.
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        /// <summary>
        /// Starts a fresh QR round. It is also called by Timer_Tick and by GetUserInfo, so it may
        /// run on a background thread.
        /// </summary>
        public static void Loaded()
        {
            WeChatLoginViewModel Model = ViewModelLocator.GetInstance().WeChatLoginVm;

            // The timer is created and its Tick handler attached only once per view model, so
            // repeated Loaded calls reuse it.
            if(Model.timer == null)
            {
                Model.timer = new DispatcherTimer();
                Model.timer.Interval = TimeSpan.FromSeconds(60);
                Model.timer.Tick += Timer_Tick; ;
            }

            IxbeTor.Models.WeChat.WeChatLoginModel QRCode = null;
            // A running round is told to stop, and the 2-second sleep gives its loops time to see
            // the flag before it is cleared again below; the sleep blocks the calling thread.
            if (isStartingScan)
            {
                stopGetScanResult = true;
                Thread.Sleep(2000);
            }


            // Both flags are reset before the new task starts so the new loops run, and an isScan
            // left from an earlier round no longer blocks the timer's reload.
            isScan = false;
            stopGetScanResult = false;

            // All network work runs on a background task; the outer catch turns any failure into
            // the QR error tip on LoginVM.
            Task.Factory.StartNew(() =>
            {
                LoginViewModel LoginVM = ViewModelLocator.GetInstance().LoginVM;
                try
                {                    
                    #region 拿到的Html页面是改页面微信服务器地址，网页内容是下面链接的二维码网页内容
                    QRCode = NorriNor.Services.RendaLia.GetCode(CommonKey.ServerCommonByHttps);
                    // Only a response whose code equals 200 proceeds; otherwise the QR is hidden
                    // and the error tip shown.
                    if (QRCode != null && QRCode.code.Equals(200))
                    {
                        #region 下载二维码网页

                        string generateQRCode = HtmlHelper.DownloadHtml(QRCode.data.url);
                        // The fragment runs from "uuid=" up to the next double quote, so
                        // hadScanUrl keeps the "uuid=" prefix; e.g. a page containing uuid=abc"
                        // gives "uuid=abc". A page without "uuid=" makes IndexOf return -1, and
                        // the next call throws into the outer catch.
                        int index = generateQRCode.IndexOf("uuid=");
                        int endIndex = generateQRCode.IndexOf("\"", index);
                        hadScanUrl = generateQRCode.Substring(index, endIndex - index);
                        // The timestamp is read once per round; the poll loop then adds one to it
                        // after each request instead of reading the clock again.
                        string time = GetTimeStamp();
                        if (!string.IsNullOrWhiteSpace(generateQRCode))
                        {
                            //下载二维码
                            string imgUrl = HtmlHelper.GetHtmlImageUrlList(generateQRCode).FirstOrDefault();

                            #region 下载二维码 加载到界面
                            if (!string.IsNullOrWhiteSpace(imgUrl))
                            {
                                try
                                {
                                    using (WebClient webClient = new WebClient())
                                    {
                                        // The first image URL from the page is appended to
                                        // CommonKey.WeChatOpenServer to form the download address.
                                        using (MemoryStream ms = new MemoryStream(webClient.DownloadData(CommonKey.WeChatOpenServer + imgUrl)))
                                        {
                                            // OnLoad reads the whole stream during EndInit, so the
                                            // MemoryStream can be disposed right after. Freeze
                                            // makes the image usable on the UI thread although it
                                            // was built on this background task.
                                            var bitmap = new BitmapImage();
                                            bitmap.BeginInit();
                                            bitmap.StreamSource = ms;
                                            bitmap.CacheOption = BitmapCacheOption.OnLoad; //防止文件被锁定
                                            bitmap.EndInit();
                                            bitmap.Freeze(); //防止内存泄漏
                                            Model.Frame = bitmap;
                                            Model.IsShowQR = true;
                                        }
                                    }
                                    // The 60-second refresh timer starts only once an image has
                                    // been shown.
                                    Model.timer.Start();
                                    #region 检测二维码扫描情况
                                    // Marks the round as active so the next Loaded call stops
                                    // these loops before starting new ones.
                                    isStartingScan = true;
                                    /*未扫描时，轮训访问连接，直到扫描成功或者二维码连接过期，才会跳转页面*/
                                    Task.Factory.StartNew(() =>
                                    {
                                        // First loop: each iteration makes one blocking request to
                                        // the QR service with the uuid and timestamp; only a reply
                                        // containing wx_errcode=404 adds a one-second pause.
                                        while (!stopGetScanResult)
                                        {
                                            LogHelper.LogInfo("Start check QRCode States");
                                            // The uuid is captured before the request, so if
                                            // Loaded replaces hadScanUrl during the request, this
                                            // loop exits instead of acting on an old code.
                                            string ScanUrl = hadScanUrl;

                                            Console.WriteLine("Start check QRCode States ScanUrl:" + ScanUrl);

                                            HttpWebRequest requests = (HttpWebRequest)WebRequest.Create("https://lp.open.weixin.qq.com/connect/l/qrconnect?" + ScanUrl + "&_=" + time);
                                            requests.Method = "Get";
                                            HttpWebResponse response = (HttpWebResponse)requests.GetResponse();
                                            Stream stream = response.GetResponseStream();
                                            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                                            string content = reader.ReadToEnd();
                                            response.Close();

                                            if (ScanUrl != hadScanUrl) return;
                                            if (stopGetScanResult) return;

                                            LogHelper.LogInfo("QRCode=========" + content);
                                            time = (Convert.ToInt64(time) + 1).ToString();
                                            // A reply containing wx_errcode=404 sets isScan, which
                                            // keeps Timer_Tick from reloading the code while
                                            // polling goes on.
                                            if (content.Contains("wx_errcode=404"))
                                            {
                                                isScan = true;
                                                Thread.Sleep(1000);
                                            }
                                            #region 轮训到已过期(重新刷新二维码)
                                            if (content.Contains("wx_errcode=403"))
                                            {
                                                isScan = false;

                                                // Stopping the timer and calling Timer_Tick directly
                                                // reloads at once; isScan was just cleared, so
                                                // Timer_Tick calls Loaded, and return ends this
                                                // loop.
                                                Model.timer.Stop();
                                                Timer_Tick(null, null);

                                                return;
                                            }
                                            #endregion

                                            if (content.Contains("wx_errcode=405"))
                                            {
                                                // The text between the first two single quotes is
                                                // taken as the code; e.g. a reply of x='ABC'; gives
                                                // "ABC". It is sent with the session key as state
                                                // before user info is requested for that session.
                                                string[] str = content.Split('\'');
                                                string code = str[1];
                                                HttpWebRequest codes = (HttpWebRequest)WebRequest.Create("https://notify.example/viinotify/wx/login?code=" + code + "&state=" + QRCode.data.sessionkey);
                                                codes.Method = "Get";
                                                HttpWebResponse response1 = (HttpWebResponse)codes.GetResponse();
                                                Stream stream1 = response1.GetResponseStream();
                                                StreamReader reader1 = new StreamReader(stream1, Encoding.UTF8);
                                                string content1 = reader1.ReadToEnd();
                                                response1.Close();

                                                // GetUserInfo runs on its own task, so setting the
                                                // flags right after ends both loops while user-info
                                                // polling continues.
                                                GetUserInfo(QRCode.data.sessionkey, Model);
                                                stopGetScanResult = true;
                                                isStartingScan = false;
                                            }
                                        }
                                    });
                                    #endregion

                                    // Second loop: every second it posts the uuid without its
                                    // prefix as JSON to the server, e.g. "uuid=abc" is sent as
                                    // {"uuid":"abc"}. A non-null result carries a number and token
                                    // that go straight to Login.
                                    Task.Run(async () => 
                                    {
                                        while (!stopGetScanResult)
                                        {
                                            string ScanUrl = hadScanUrl;

                                            #region 扫描成功
                                            string content = "{\"uuid\":\"" + ScanUrl.Replace("uuid=", "") + "\"}";

                                            Console.WriteLine(content);

                                            var res = await NorriNor.Services.RendaLia.GetScanQRLoginPCAsync(SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/myinf/getScanQRLoginPC", content);

                                            if (ScanUrl != hadScanUrl) break;
                                            if (stopGetScanResult) break;
                                            if(res != null)
                                            {
                                                /*
                                                扫描登录成功
                                                 */
                                                isScan = true;
                                                stopGetScanResult = true;
                                                isStartingScan = false;
                                                Login(res.Number, res.Token);
                                                // Cancel after Login stops the timer, keeps the stop
                                                // flag set and closes the QR window on the
                                                // dispatcher.
                                                Cancel();
                                            }
                                            #endregion

                                            await Task.Delay(1000);
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    // Only the error text is set here; ErrtipVisibility is left as
                                    // it was.
                                    Model.IsShowQR = false;
                                    LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("WeChatLoginView_Error_GetQRcodeFaild");
                                    LogHelper.LogError("获取二维码失败：" + ex.Message);
                                    return;
                                }
                            }
                            #endregion
                        }
                        #endregion
                        // Runs on the UI thread after the loops have started: it disposes the
                        // shared webClient and keeps IsShowQR true.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            webClient.Dispose();
                            Model.IsShowQR = true;
                        });
                    }
                    else
                    {
                        Model.IsShowQR = false;
                        LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("WeChatLoginView_Error_GetQRcodeFaild");
                        LoginVM.ErrtipVisibility = Visibility.Visible;
                        LogHelper.LogError("获取二维码网址失败");
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    Model.IsShowQR = false;
                    LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("WeChatLoginView_Error_GetQRcodeFaild");
                    LoginVM.ErrtipVisibility = Visibility.Visible;
                    LogHelper.LogError("获取二维码失败（catch）:" + ex.Message);
                }
            });
        }


        /// <summary>
        /// 隔60秒，没扫描成功，则刷新二维码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Timer_Tick(object sender, EventArgs e)
        {
            // Runs on timer ticks and also when the QR poll calls it directly on expiry, so sender
            // and e may be null. The timer is stopped first, and Loaded restarts it only once a
            // new image is shown.
            Console.WriteLine("Time Tick");
            WeChatLoginViewModel Model = ViewModelLocator.GetInstance().WeChatLoginVm;

            if (Model.timer!=null)
            {
                Model.timer.Stop();
                Console.WriteLine("Time Stop");
            }

            // Once isScan is set, the current code stays in place and the timer stays stopped.
            if (!isScan)
            {
                LogHelper.LogInfo("OverTimeOut  ReLoadQRCode");
                Console.WriteLine("OverTimeOut  ReLoadQRCode");
                Loaded();
            }
        }

        /// <summary>
        /// 扫描成后请求用户信息
        /// </summary>
        /// <param name="sessionKey"></param>
        /// <param name="viewModel"></param>
        static void GetUserInfo(string sessionKey, WeChatLoginViewModel viewModel)
        {
            // Polls the server for the user info of sessionKey, up to OutTime tries 100 ms apart.
            // The first response with code 200 and data goes to CheckUser. If every try fails,
            // Loaded shows a fresh code; exceptions are only logged.
            Task.Factory.StartNew(() =>
            {
                WeChatUserModel userInfo = null;
                int i = 0;
                try
                {
                    while (i < OutTime)
                    {
                        WeChatLoginViewModel Model = ViewModelLocator.GetInstance().WeChatLoginVm;

                        userInfo = NorriNor.Services.RendaLia.GetUserInfo(CommonKey.ServerCommonByHttps, sessionKey);
                        Console.WriteLine(userInfo?.time.ToString()+ "\t" + sessionKey);
                        if (userInfo != null && userInfo.code.Equals(200) && userInfo.data != null)
                        {
                            LogHelper.LogInfo("Get Userinfo Success");
                            CheckUser(userInfo.data.openid, userInfo.data.token, userInfo.data.nickname, userInfo.data.headimgurl);
                            break;
                        }

                        Thread.Sleep(100);

                        // The last try is at i = OutTime - 1 = 59, so the 60th failure triggers
                        // the reload instead of moving past the limit.
                        if (i >= OutTime - 1)
                        {
                            LogHelper.LogInfo("WechatLogin GetUserInfo OverTime,Reload QRCode");
                            Loaded();
                            break;
                        }
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogError("获取用户微信登录信息失败:" + ex.Message);
                }
            });
        }

        /// <summary>
        /// 检查用户
        /// </summary>
       static void CheckUser(string openId, string token, string nickname, string avatar)
        {
            // Asks the server whether openId is tied to an account. If result.data is present,
            // Login runs with the returned number and password. If not, the avatar is downloaded
            // and published with the profile fields. Every path, error or not, ends in Cancel.
            LoginViewModel LoginVM = ViewModelLocator.GetInstance().LoginVM;
            try
            {
                LogHelper.LogInfo("CheckUser PostCheckUserInfo Begin...");
                var result = NorriNor.Services.RendaLia.PostCheckUserInfo(SoftwareInfoModel.Instance.GetSysConfigUrl, openId, token);
                if (result != null && result.code.Equals(200))
                {
                    if (result.data != null)
                    {
#region 微信账号已绑定
                        LogHelper.LogInfo("account already register");

                        LogHelper.LogInfo("CheckUser PostCheckUserInfo end ...msg " + result.msg + " data nickname:" + result.data.nickname + " data number:" + result.data.number + " data avatar:" + result.data.avatar);

                        // The password from the response goes through DesEncryptHelper.UnEncrypt
                        // before Login, and the number becomes the user name.
                        var pass = DesEncryptHelper.UnEncrypt(result.data.password);
                        var userName = result.data.number.ToString();

                        Login(userName, pass);
#endregion
                    }
                    else
                    {
#region 微信账号未绑定
                        LogHelper.LogInfo("account is  unregister");

                        var imgBase64 = string.Empty;

                        if (!string.IsNullOrEmpty(avatar))
                        {

                            // The avatar is decoded with System.Drawing and saved as JPEG whatever
                            // its source format, then base64-encoded for the data URI below.
                            // Without an avatar, imgBase64 stays empty.
                            using (MemoryStream ms = new MemoryStream(webClient.DownloadData(avatar)))
                            {
                                MemoryStream filePicStrean = new MemoryStream();
                                Bitmap bit = new Bitmap(ms);
                                bit.Save(filePicStrean, ImageFormat.Jpeg);
                                filePicStrean.Position = 0;
                                byte[] b = new byte[filePicStrean.Length];
                                filePicStrean.Read(b, 0, (int)filePicStrean.Length);
                                imgBase64 = Convert.ToBase64String(b);
                                filePicStrean.Close();
                            }
                        }
                        EventAggregator<WeChat_UnRegisteredUserLoginEventHander>.Instance.Publish(null, new WeChat_UnRegisteredUserLoginEventHander()
                        {
                            openid = openId,
                            token = token,
                            nickname = nickname,
                            avatar = "data:image/jpg;base64," + imgBase64
                        });
#endregion
                    }
                }
                else
                {
                    LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("WeChatLoginView_Error_GetLoginInfoFaild");
                    LoginVM.ErrtipVisibility = Visibility.Visible;
                    LogHelper.LogError("微信用户注册验证失败:" + (result == null ? "验证用户信息失败" : result.msg));
                }

                Cancel();
            }
            catch (Exception ex)
            {
                LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("WeChatLoginView_Error_GetLoginInfoFaild");
                LoginVM.ErrtipVisibility = Visibility.Visible;
                LogHelper.LogError("微信用户注册验证失败(Catch):" + ex.Message);
                Cancel();
            }
        }

        /// <summary>
        /// 微信登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public static void Login(string userName, string password)
        {
            // Sets the login type, runs DoLogin on the caller's thread, and only on success opens
            // LoginInView on the UI thread. A failed login returns without setting an error tip
            // here.
            LogHelper.LogInfo("login begin");
            AccountLoginViewModel viewModel = ViewModelLocator.GetInstance().AccountLoginVm;
            LoginViewModel LoginVM = ViewModelLocator.GetInstance().LoginVM;
            LoginVM.Type = Enums.LoginType.WeChatLogin;
            if (!DoLogin(viewModel, userName, password))
                return;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                IntoLogining();
            }));
            LogHelper.LogInfo("login end");
        }

        static void IntoLogining()
        {
            WindowOprHelper.CreateWindow("LoginInView");
        }

        /// <summary>
        /// do login
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static bool DoLogin(AccountLoginViewModel vm, string userName, string password)
        {
            // vm is only checked for null; the login itself uses the configured server, port and
            // version.
            if (vm != null)
            {
                LogHelper.LogInfo("LoadFun begin...");
                string port = string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? "5222" : SoftwareInfoModel.Instance.Port;
                string url = SoftwareInfoModel.Instance.GetSysConfigUrl;
                if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
                {
                    url = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
                }

                LogHelper.LogInfo("LoadFun Base_Login begin...");
                // Only the version text before the first "(" is sent, e.g. "1.2.3(45)" gives
                // "1.2.3". int.Parse throws if the configured port is not numeric.
                bool loginResult = BaiscService.Login(url, userName, password, GlobalModel.SoftWareVer.Split('(')[0], int.Parse(port));
                LogHelper.LogInfo("LoadFun Base_Login end ..." + loginResult);
                if (loginResult)
                {
                    // The number is saved as the last login only after a successful login.
                    LastLoginModel.Instance.Number = userName;
                    ViewModelLocator.GetInstance().LoginVM.Type = Enums.LoginType.WeChatLogin;
                }

                return loginResult;
            }
            else
            {
                LogHelper.LogInfo("AccountLoginViewModel vm is null...");
                return false;
            }
        }

        /// <summary>
        /// 取消微信登录
        /// </summary>
        public static void Cancel()
        {
            // Stops the refresh timer and both polling loops and disposes the shared webClient. It
            // closes the window through the dispatcher, so background tasks can call it as well as
            // the UI thread.
            WeChatLoginViewModel Model = ViewModelLocator.GetInstance().WeChatLoginVm;

            if (Model.timer != null)
            {                
                Model.timer.Stop();
            }

            LogHelper.LogInfo("Cancel Begin...");
            stopGetScanResult = true;//停止轮训二维码信息
            isStartingScan = false;

            webClient.Dispose();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WindowOprHelper.CloseWindow("WeChatLoginView");
            }));
            LogHelper.LogInfo("Cancel end...");
        }

        public static void WindowMove()
        {
            WindowOprHelper.MoveWindow("WeChatLoginView");
        }
    }
}
