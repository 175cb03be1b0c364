/*
 * Supports the video settings window. Most handlers here have empty bodies. CloseDev stops the
 * preview element when one is set, unsubscribes the device-change handler, and copies the view
 * model's mirror option into the current user's info. BitmapToBitmapImage turns a GDI+ bitmap into
 * a frozen WPF image.
 */
using CallService;
using CallService.EventArgs;
using CallService.Model;
using MToolKit.MVVM;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using WPFMediaKit.DirectShow.Controls;
using XmppService.EventAggregator;

namespace NorriNor.ViewModels.Services
{
    public class VideoSettingViewModelService
    {
        /// <summary>
        /// Imports the GDI call that releases a GDI object handle, such as one returned by
        /// Bitmap.GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        private static int CurrentIndex = 0;

        private static readonly object obj = new object();

        private static VideoCaptureElement video;

        public static void Loaded()
        {
        }

        private static void VideoDeviceChanged(object arg1, DeviceChangedEventArg arg2)
        {
        }

        public static void InitCapture(object j)
        {
        }


        public static void CamSelectedChanged(int index)
        {
        }


        private static void Capture_ImageGrabbed(object sender, EventArgs e)
        {
            // The static lock makes frame callbacks run one at a time.
            lock (obj)
            {
                try
                {
                    VideoSettingViewModel vm = ViewModelLocator.GetInstance().VideoSettingVM;
                }
                catch (Exception)
                {
                }
            }
        }

        public static void CloseDev(int index)
        {

            if (video != null)
            {
                video.Stop();
            }

            EventAggregator<DeviceChangedEventArg>.Instance.Unsubscribe(VideoDeviceChanged);
            //选项-影像-镜像影像(预览界面)
            UserInfoDPLService.GetCurrentInfoModel().IsVideoMirror = ViewModelLocator.GetInstance().VideoSettingVM.IsVideoMirror;
        }

        private static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            BitmapImage bitmapimage = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                // The bitmap is encoded to PNG in memory and read back. OnLoad makes EndInit read
                // the whole stream, so the image stays valid after the stream is disposed. Freeze
                // makes it usable from other threads.
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = stream;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                bitmapimage.Freeze();
            }
            return bitmapimage;
        }
    }
}
