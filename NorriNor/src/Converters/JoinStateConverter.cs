/*
 * Turns a room member's join state into a WPF visibility for bindings: only JOINED shows the
 * element, while null or any other state collapses it. ConvertBack reverses the mapping for
 * Visible.
 */
using System;
using System.Windows.Data;
using System.Windows;
using RendaLia.Models;

namespace NorriNor.Converters
{
    /// <summary>
    /// Shows an element only for members whose state is JOINED.
    /// </summary>
    public class JoinStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;
            // A non-null value that is not a JoinStateEnum makes this unboxing cast throw
            // InvalidCastException.
            RoomMemberInfoModel.JoinStateEnum state = (RoomMemberInfoModel.JoinStateEnum)value;
            if (state == RoomMemberInfoModel.JoinStateEnum.JOINED)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any state other than Visible maps back to JOINNING.
            Visibility visibility = (Visibility)value;
            // The cast above throws for null or any value that is not a Visibility, since
            // Visibility is a value type.
            if (visibility == Visibility.Visible)
                return RoomMemberInfoModel.JoinStateEnum.JOINED;
            else
                return RoomMemberInfoModel.JoinStateEnum.JOINNING;
        }
    }
}
