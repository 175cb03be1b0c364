/*
 * Shows a live preview from a chosen camera in the video settings view. On load, Win_Loaded lists
 * the DirectShow video input devices into deviceComb, selects the saved device or falls back to
 * the first entry, and subscribes to device-change events. Capture is started in this code only by
 * cbx_SelectionChanged. It opens the device, and VideoDevice_NewFrame then turns each frame into a
 * frozen BitmapImage and posts it to the UI thread for frameHolder. The chosen device name and the
 * mirror flag are written back to UserInfoDPLService, and Win_Unloaded stops capture and drops the
 * subscription.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AForge.Video;
using AForge.Video.DirectShow;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using System.Collections.Generic;
using CallService.EventArgs;
using MToolkit.Log;
using XmppService.EventAggregator;
using Application = System.Windows.Application;


namespace NorriNor.Views
{
    /// <summary>
    /// 视频设置UC
    /// </summary>
    public partial class VideoSettingView : UserControl
    {
        public VideoSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Guards cbx_SelectionChanged so that stopping one device and starting another cannot
        /// overlap.
        /// </summary>
        private readonly object Lock = new object();
        private FilterInfoCollection videoDevices;
        private VideoCaptureDevice videoDevice;
        private bool Rotate = false;
        /// <summary>
        /// Index of the last camera picked. It stays -1 until a real device is selected, and
        /// VideoDeviceChanged resets it to -1 when no devices remain. While it is not -1,
        /// VideoDeviceChanged leaves the list alone.
        /// </summary>
        private int PrevSelectedIndex = -1;

        /// <summary>
        /// 选择设备
        /// </summary>
        private void cbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (Lock)
            {
                // The second check matters when no camera exists. The list then holds only the
                // no-device notice at index 0, and this return stops a capture device from being
                // built from an empty collection.
                if (deviceComb.SelectedIndex == -1) return;
                if (videoDevices.Count == 0) return;
                if (videoDevice != null) if (videoDevice.IsRunning) { videoDevice.Stop(); videoDevice = null; }
                // The old frame is cleared through the dispatcher. Without this, the last image
                // from the previous camera would stay on screen until the new one delivers a
                // frame.
                this.Dispatcher.BeginInvoke(new ThreadStart(() => { frameHolder.Source = null; }));
                PrevSelectedIndex = deviceComb.SelectedIndex;
                // The name is saved so that Win_Loaded and VideoDeviceChanged can reselect this
                // camera later.
                UserInfoDPLService.GetCurrentInfoModel().VideoDeviceName = deviceComb.SelectedItem.ToString();
                videoDevice = new VideoCaptureDevice(videoDevices[deviceComb.SelectedIndex].MonikerString);

                // The loop keeps the capability with the smallest frame width, and on a tie it
                // keeps the earlier entry. For example, widths 1280, 640 and 1920 select index 1
                // (640). It needs at least one capability, because index 0 is read before the
                // loop.
                int maxInd = 0;
                int maxWidth = videoDevice.VideoCapabilities[0].FrameSize.Width;
                for (int i = 1; i < videoDevice.VideoCapabilities.Length; i++)
                {
                    if (videoDevice.VideoCapabilities[i].FrameSize.Width < maxWidth)
                    {
                        maxInd = i;
                        maxWidth = videoDevice.VideoCapabilities[i].FrameSize.Width;
                        continue;
                    }
                }

                videoDevice.VideoResolution = videoDevice.VideoCapabilities[maxInd];
                LogHelper.LogInfo("Video Device Changed:" + deviceComb.SelectedItem.ToString() + " and Video Frame Size:" + videoDevice.VideoCapabilities[maxInd].FrameSize.ToString());
                videoDevice.NewFrame += new NewFrameEventHandler(VideoDevice_NewFrame);
                videoDevice.Start();

            }

        }

        /// <summary>
        /// 新视频帧 更新照片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void VideoDevice_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // The frame is copied so that it can be flipped and encoded after the handler returns.
            System.Drawing.Image image = (Bitmap)eventArgs.Frame.Clone();

            if (image != null)
            {
                // When the mirror option is on, the copy is flipped horizontally before it is
                // encoded.
                if (Rotate)
                {
                    var type = RotateFlipType.RotateNoneFlipX;
                    image.RotateFlip(type);
                }
            }
            // The frame goes through a BMP stream into a BitmapImage. Freezing it lets the capture
            // thread hand it to the UI thread, where frameHolder is set.
            var ms = new MemoryStream();
            image.Save(ms, ImageFormat.Bmp);
            image.Dispose();
            ms.Seek(0, System.IO.SeekOrigin.Begin);

            System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
            bi.BeginInit();
            bi.StreamSource = ms;
            bi.EndInit();
            bi.Freeze();

            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                frameHolder.Source = bi;

            }));
        }
        /// <summary>
        /// 视图加载
        /// </summary>
        private void Win_Loaded(object sender, RoutedEventArgs e)
        {
            videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            List<string> filters = new List<string>();
            foreach (FilterInfo device in videoDevices)
            {
                filters.Add(device.Name);
            }
            // ItemsSource is cleared before the list is assigned again. When no camera is found,
            // the notice text becomes the only entry and IsNoneVideo is set to false; it is true
            // when cameras exist.
            deviceComb.ItemsSource = null;
            if (filters.Count == 0)
            {
                filters.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                ViewModelLocator.GetInstance().VideoSettingVM.IsNoneVideo = false;
            }
            else
            {
                ViewModelLocator.GetInstance().VideoSettingVM.IsNoneVideo = true;
            }

            string configDevice = UserInfoDPLService.GetCurrentInfoModel().VideoDeviceName;
            deviceComb.ItemsSource = filters;
            // A saved name that is not in the list falls back to index 0, which is the first
            // camera or the notice.
            if (filters.IndexOf(configDevice) < 0) deviceComb.SelectedIndex = 0;
            else
            {
                deviceComb.SelectedIndex = filters.IndexOf(configDevice);
                deviceComb.SelectedValue = configDevice;
            }
            this.Rotate = UserInfoDPLService.GetCurrentInfoModel().IsVideoMirror;
            CK.IsChecked = this.Rotate;

            // Device hot-swap notifications are handled here. The subscription is removed again in
            // Win_Unloaded.
            EventAggregator<DeviceChangedEventArg>.Instance.Subscribe(VideoDeviceChanged, null);

        }

        private void VideoDeviceChanged(object arg1, DeviceChangedEventArg arg2)
        {
            // The work is marshalled to the UI dispatcher because deviceComb and frameHolder are
            // touched below.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

                // With no devices left, the index is reset so the check below does not return
                // early and the list is rebuilt with the notice.
                if (videoDevices.Count == 0) PrevSelectedIndex = -1;

                List<string> filters = new List<string>();

                foreach (FilterInfo device in videoDevices)
                {
                    ViewModelLocator.GetInstance().VideoSettingVM.IsNoneVideo = true;
                    filters.Add(device.Name);
                }

                // When a camera was already chosen and the list is not showing the no-device notice
                // text, the current list and preview are kept unchanged.
                if (PrevSelectedIndex != -1 && deviceComb?.Items?.CurrentItem?.ToString() != ResourceHelper.LoadLanFromKey("SettingView_NoDevice"))
                {

                    return;
                }

                deviceComb.ItemsSource = null;
                // When every camera is gone, the preview is cleared, the notice is shown and
                // capture stops.
                if (filters.Count == 0)
                {
                    frameHolder.Source = null;
                    filters.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                    ViewModelLocator.GetInstance().VideoSettingVM.IsNoneVideo = false;
                    if (videoDevice != null) if (videoDevice.IsRunning) { videoDevice.Stop(); videoDevice = null; }
                }
                deviceComb.ItemsSource = filters;

                // The saved camera is reselected when it is present, and otherwise index 0 is
                // used. Changing the selection is how cbx_SelectionChanged gets to restart the
                // preview.
                int ind = filters.IndexOf(UserInfoDPLService.GetCurrentInfoModel().VideoDeviceName);
                if (ind < 0) deviceComb.SelectedIndex = 0;
                else
                {
                    deviceComb.SelectedIndex = ind;
                }


                LogHelper.LogInfo("Video Device Hot Swap:" + deviceComb.SelectedItem.ToString());
            }));
        }

        /// <summary>
        /// 关闭摄像头
        /// </summary>
        private void Win_Unloaded(object sender, RoutedEventArgs e)
        {
            // Capture is stopped only when the device is running. The frame handler is removed
            // first so that no frame reaches frameHolder after unload.
            if (videoDevice != null)
            {
                if (videoDevice.IsRunning)
                {
                    videoDevice.NewFrame -= new NewFrameEventHandler(VideoDevice_NewFrame);
                    videoDevice.Stop();
                    LogHelper.LogInfo("Video Device Unloaded:" + deviceComb.SelectedItem?.ToString() + " and Video Frame Size:" + videoDevice.VideoResolution.FrameSize.ToString());
                    videoDevice = null;
                }
            }
            EventAggregator<DeviceChangedEventArg>.Instance.Unsubscribe(VideoDeviceChanged, null);
        }

        private void CK_Click(object sender, RoutedEventArgs e)
        {
            // The flag is read on every new frame, so the mirror change shows at once. It is also
            // saved for the next load.
            this.Rotate = (sender as CheckBox).IsChecked.Value;
            UserInfoDPLService.GetCurrentInfoModel().IsVideoMirror = this.Rotate;
        }
    }
}
