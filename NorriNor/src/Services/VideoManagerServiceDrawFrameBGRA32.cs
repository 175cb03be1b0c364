/*
 * Manages the buffers of a FrameModel. InitFrame creates a Bgra32 WriteableBitmap and an unmanaged
 * staging buffer, and DrawFrame copies that buffer into the bitmap, so InitFrame must run for the
 * current size first. The other methods encode bitmaps as PNG, either to a file or to a frozen
 * BitmapImage.
 */
using System;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows;
using NorriNor.Models.VideoManager;


namespace NorriNor.Services
{
    public class VideoManagerServiceDrawFrameBGRA32
    {
        static int i;

        public static bool InitFrame(int width,int height,int size,FrameModel model)
        {
            if (model != null)
            {
                if (!(model._data == null || model._data.Length == 0))
                {
                    Array.Clear(model._data, 0, model._data.Length);
                }
                // The previous buffer is freed before a new one is allocated, so repeated size
                // changes do not accumulate unmanaged memory.
                if (model._tempImageMemory != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(model._tempImageMemory);
                }
            }
            model._videoFrame = new WriteableBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null);
            model._rect = new System.Windows.Int32Rect(0, 0, width, height);
            // Each Bgra32 pixel takes four bytes, so width 1280 gives a stride of 5120, and a full
            // 720-row frame needs a size of at least 3,686,400 bytes for WritePixels.
            model._widthStep = (int)width * 4;
            Console.WriteLine("init---size--" + size);
            model._tempImageMemory = Marshal.AllocHGlobal(size);
            return true;
        }

        /// <summary>
        /// Pixels come from the model's staging buffer, not from src; size is passed as the buffer
        /// length that WritePixels checks against stride times height.
        /// </summary>
        public static void DrawFrame(IntPtr src, int width, int height,int size, FrameModel model)
        {
            ((model._videoFrame) as WriteableBitmap).WritePixels(model._rect, model._tempImageMemory, size, model._widthStep);
        }

        public static void SaveBitmapImageIntoFile(BitmapImage bitmapImage, string filePath)
        {
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));

            // FileMode.Create overwrites an existing file.
            using (var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
            {
                encoder.Save(fileStream);
            }
        }

        public static BitmapImage ConvertWriteableBitmapToBitmapImage(WriteableBitmap wbm)
        {
            BitmapImage bmImage = new BitmapImage();
            using (var stream = new System.IO.MemoryStream())
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(wbm));
                encoder.Save(stream);
                // Rewinding lets the decoder read from the start, and OnLoad plus Freeze let the
                // stream be disposed and the image be used on other threads.
                stream.Position = 0;
                bmImage.BeginInit();
                bmImage.CacheOption = BitmapCacheOption.OnLoad;
                bmImage.StreamSource = stream;
                bmImage.EndInit();
                bmImage.Freeze();
            }
            return bmImage;
        }
    }
}
