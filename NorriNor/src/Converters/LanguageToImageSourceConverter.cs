/*
 * Maps a language code to a login image packed in the VELSANIXResource assembly: one image for the
 * two Chinese codes, another for any other non-empty code, and null when no language is bound.
 */
using MToolKit.MVVM.Converter;
using System;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace NorriNor.Converters
{
    class LanguageToImageSourceConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string language = value as string;
            if(string.IsNullOrEmpty(language))
                return null;
            // The match is exact and case-sensitive. A new BitmapImage is built on every
            // conversion.
            if (language == "zh-cn" || language == "zh-tw")
            {
                return new BitmapImage(new Uri("pack://application:,,,/VELSANIXResource;component/Login/WeChat.png"));
            }
            return new BitmapImage(new Uri("pack://application:,,,/VELSANIXResource;component/Login/QRCode.png"));

        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
