/*
 * Decides whether a meeting-room list item is shown from three bound values: the room item, a
 * search text and a selected group name. The item must pass both the text check and the group
 * check to stay Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.Converters
{
    class MeetingRoomFilterConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var info = values[0] as BookRoomDetailInfoModel;
                string filter = values[1]?.ToString();
                string group = values[2]?.ToString();
                // The search text must appear, case-sensitively, in the device name or the device
                // number. Empty text skips this check.
                if (!string.IsNullOrEmpty(filter))
                    if (!info.DeviceName.Contains(filter) && !info.DeviceNumber.Contains(filter))
                        return Visibility.Collapsed;
                // An empty group, or the localized all-groups label, skips the group check.
                if (!string.IsNullOrEmpty(group))
                    if (group != ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups"))
                        if (info.GroupName != group)
                            return Visibility.Collapsed;
                return Visibility.Visible;
            }
            catch (Exception)
            {
                // Any exception, such as an item that is not a BookRoomDetailInfoModel, leaves the
                // item Visible.
                return Visibility.Visible;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
