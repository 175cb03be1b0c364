/*
 * Maps a SpeedType to the matching share-screen image resource, so a view can show which transfer
 * path is in use. It is also a markup extension that returns itself.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using NorriNor.ViewModels;

namespace NorriNor.Converters
{
    public  class SpeedTypeToImageConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not a SpeedType give null, so no image is shown.
            if (value is SpeedType speedType)
            {
                // Each case looks up its key through Application.Current.FindResource, which
                // throws if the key is not in the application's resources. The as-cast yields null
                // if the resource is not an ImageSource.
                switch (speedType)
                {
                    case SpeedType.UDP:
                        return Application.Current.FindResource("ShareScreen_udp") as ImageSource;
                    case SpeedType.LAN_WiFi_Direct:
                        return Application.Current.FindResource("ShareScreen_lan_wifi") as ImageSource;
                    case SpeedType.Ultrasonic:
                        return Application.Current.FindResource("ShareScreen_ultrasonic") as ImageSource;
                    case SpeedType.Bluetooth:
                        return Application.Current.FindResource("ShareScreen_bluetooth") as ImageSource;
                    // Any other SpeedType value falls back to the UDP image.
                    default:
                        return Application.Current.FindResource("ShareScreen_udp") as ImageSource;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
