/*
 * Handles the updater's HTTP work. A blocking GET turns any failure into an empty string. An
 * asynchronous download saves the received bytes to disk and reports through two static events.
 * DownLoadFile stores the target path in a static field and connects WebClient callbacks: the
 * progress callback turns byte counts into a percentage, and the completion callback writes the
 * file and raises DownloadComplate. Both events are raised with a null sender.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UpdateLib
{
    public static class HttpHelper
    {
        /// <summary>
        /// 更新进度发生变化时
        /// </summary>
        public static event OnProgressChanged ProgressChanged;

        /// <summary>
        /// 更新包下载完成时
        /// </summary>
        public static event OnDownloadComplate DownloadComplate;

        public delegate void OnDownloadComplate(object sender, DownloadComplateEventArgs e);
        public delegate void OnProgressChanged(object sender, DownloadProgressChangedEventArgs e);
        /// <summary>
        /// Http-GET请求-同步方法
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string Get(string url)
        {
            try
            {
                // .Result blocks until the body arrives. A five-second timeout, a network error or
                // a non-success status shows up as an exception, which is caught below.
                return new HttpClient { Timeout = new TimeSpan(0, 0, 5) }.GetStringAsync(url).Result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Shared by DownLoadFile and the completion callback, so starting a new download before
        /// the previous one finishes changes where the earlier data is written.
        /// </summary>
        private static string SavePath = string.Empty;

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="savePath"></param>
        public static void DownLoadFile(string url, string savePath)
        {
            // A relative savePath is placed under the application's base folder. An absolute
            // savePath is used as it is, because Path.Combine keeps the later rooted path.
            SavePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, savePath);
            WebClient DownClient = new WebClient();
            DownClient.DownloadProgressChanged += DownClient_DownloadProgressChanged;
            DownClient.DownloadDataCompleted += DownClient_DownloadDataCompleted;
            DownClient.DownloadDataAsync(new Uri(url));
        }

        private static void DownClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                try
                {
                    // Multiplying by 100f before dividing keeps the fraction: 512 of 2048 bytes
                    // gives 512*100/2048 = 25.
                    int current = (int)((e.BytesReceived * 100f / e.TotalBytesToReceive));
                    ProgressChanged.Invoke(null, new UpdateLib.DownloadProgressChangedEventArgs { CurrentValue = current });
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        private static void DownClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                byte[] bytes = e.Result;
                // FileMode.Create replaces any existing file at the path.
                BinaryWriter fastReadFile = new BinaryWriter(new FileStream(SavePath, FileMode.Create));
                fastReadFile.Write(bytes);
                fastReadFile.Flush();
                fastReadFile.Close();
                if (DownloadComplate != null)
                {
                    DownloadComplate.Invoke(null, new UpdateLib.DownloadComplateEventArgs { UpdatePackPath = SavePath });
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                // A failed or cancelled download, or a file that could not be written, is reported
                // with no path.
                DownloadComplate?.Invoke(null, new UpdateLib.DownloadComplateEventArgs { UpdatePackPath = null });
            }
        }
    }
}
