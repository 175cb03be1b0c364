/*
 * Loads a locally stored head image for a bound URL or path. The text after the last '/' is used
 * as a file name inside the ixvoVoPic folder under the roaming ApplicationData folder. If that
 * file exists, it is decoded at 50 pixels wide into a frozen BitmapImage. A missing file, empty
 * input or any error gives null, and errors are logged.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;
using System.IO;
using MToolkit.Log;

namespace NorriNor.Converters
{
    public class IconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return null;
            }   
            string appPath= Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string ixvoVoAppData = appPath + "\\ixvoVoPic\\";
            // For example, a value ending in /head.png maps to ixvoVoPic\head.png; with no '/',
            // LastIndexOf returns -1, so the whole text becomes the file name.
            string headFile = ixvoVoAppData +value.ToString().Substring(value.ToString().LastIndexOf("/") + 1);
            try
            {
                //判断文件是否存在
                if (File.Exists(headFile))
                {
                    BitmapImage headImage = new BitmapImage();
                    // The bytes are read first and decoded from memory with OnLoad, so the file is
                    // not held open and the stream can be disposed as soon as EndInit returns.
                    byte[] imageBytes = File.ReadAllBytes(headFile);
                    using (MemoryStream ms = new MemoryStream(imageBytes))
                    {
                        headImage.BeginInit();
                        headImage.CacheOption = BitmapCacheOption.OnLoad;
                        headImage.StreamSource = ms;
                        // Only the width is set, so the decoder scales the height to keep the
                        // aspect ratio.
                        headImage.DecodePixelWidth = 50;
                        headImage.EndInit();
                        // Freezing makes the image read-only, so it can be used from threads other
                        // than the one that created it.
                        headImage.Freeze();
                    }
                    return headImage;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("Convert HeadImage Error: " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
