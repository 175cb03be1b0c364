/*
 * Builds the label for an audio device entry from two bound values, the device name and a
 * default-device type, putting a localized default marker in front of the name when the type is 0.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NorriNor.Helpers;

namespace NorriNor.Converters
{
    class GetShowDefaultDeviceTextConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var deviceName = values[0].ToString() ?? "";
                var defaultDeviceType = values[1];
                string defaultText = ResourceHelper.LoadLanFromKey("AudioSettingView_DefaultDevice");
                // Type 0 marks the default device. A type that is not a number also leaves type at
                // 0 after TryParse, so it gets the marker too. The no-device placeholder never
                // gets it. Example: name "Mic" with type 0 gives the default text + " (Mic)  ".
                if (defaultDeviceType != null && !string.IsNullOrEmpty(deviceName))
                {
                    int.TryParse(defaultDeviceType.ToString(), out var type);
                    if (type == 0 && deviceName != ResourceHelper.LoadLanFromKey("SettingView_NoDevice"))
                        deviceName = defaultText + " (" + deviceName.Trim() + ")  ";
                }
                else
                    deviceName += "  ";

                // A non-zero type returns the name as bound, without the two trailing spaces that
                // the other paths add.
                return deviceName;
            }
            catch (Exception)
            {
                // Any exception, such as a null first value whose ToString call throws, yields an
                // empty label.
                return "";
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
