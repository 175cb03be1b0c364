/*
 * Receives decoded video frames from the native side, one callback per frame and sender number,
 * and draws each into a WriteableBitmap kept per number before announcing the frame. The callback
 * hands its work to the WPF dispatcher with a blocking Invoke, so the native frame buffer is
 * copied while the callback is still running. StopDrawing lets callers suspend drawing and
 * announcing without unhooking the delegate.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnARGBFrame_CallBack
    {
        private static bool IsSelfVideo = false;
        public static bool StopDrawing = false;

        private static List<FrameModel> frames;

        [DllImport("kernel32.dll", EntryPoint = "CopyMemory")]
        public static extern void CopyMemory(IntPtr Destination, IntPtr Source, int Length);

        /// <summary>
        /// Save BitmapImage to a png file
        /// </summary>
        /// <param name="bitmapImage"></param>
        /// <param name="filePath"></param>
        public static void SaveBitmapImageIntoFile(BitmapImage bitmapImage, string filePath)
        {
            // Encodes one frame as PNG; FileMode.Create replaces any existing file at the path.
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(fileStream);
            }
        }
    

        /// <summary>
        /// Keeping the delegate in a static field keeps it reachable for as long as the native side
        /// may call it.
        /// </summary>
        public static OnArgbFrame _fun_ONARGBFRAME_CALLBACK = new OnArgbFrame((number, data_argb, size_argb, width, height, remote) =>
        {
            var Number = Marshal.PtrToStringAnsi(number);
            // Logs the first frame for the user's own number once; IsSelfVideo stays set
            // afterwards.
            if (Number == RendaLiaDAL.m_number && !IsSelfVideo)
            {
                LogHelper.LogInfo("Get Self Video");
                IsSelfVideo = true;
            }

            if (frames == null)
            {
                frames = new List<FrameModel>();
            }

            // Each sender number gets one FrameModel, created on its first frame and kept
            // afterwards.
            if (!frames.Any(x => x.Number == Number))
            {
                frames.Add(new FrameModel
                {
                    Number = Number,
                });
            }
            var fr = frames.FirstOrDefault(x => x.Number == Number);

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // A new Bgra32 bitmap at 96 DPI is made on the first frame or whenever the size
                // changes, for example from 640x480 to 1280x720; the stride passed below is
                // width*4, four bytes per pixel.
                if (fr.Image == null || fr.Width != width || fr.Height != height)
                {
                    fr.Image = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
                    fr.Width = width;
                    fr.Height = height;
                }
                // The size check runs first, so a resized bitmap is still prepared while drawing
                // is stopped, but nothing is written or published then.
                if (StopDrawing) return;
                (fr.Image as WriteableBitmap).WritePixels(new Int32Rect(0, 0, width, height), data_argb, size_argb, width * 4);

                EventAggregator<VideoPreviewARGBEventArg>.Instance.Publish(null, new VideoPreviewARGBEventArg()
                {
                    Data_argb = data_argb,
                    Size_argb = size_argb,
                    Width = width,
                    Height = height,
                    Number = Number
                });
            }));
        });

    }
}
