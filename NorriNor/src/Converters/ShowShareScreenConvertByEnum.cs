/*
 * Converts a MeetingOperation into whether the user may look at the shared screen. The result is a
 * bool or a Visibility, depending on the binding target or the ReturnBool switch. It is also a
 * markup extension that returns itself.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using NorriNor.Enums;
using NorriNor.Services;

namespace NorriNor.Converters
{
    class ShowShareScreenConvertByEnum : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Forces a bool result even when the target type is not bool.
        /// </summary>
        public bool ReturnBool { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unset binding gives the negative default: false or Collapsed.
            if (value == DependencyProperty.UnsetValue)
                return GetDefaultValue(targetType);
            // Any value that is not a MeetingOperation leaves this false.
            bool canLookScreen = false;
            if (value is MeetingOperation meetingOperation)
            {
                // In presenter mode the screen is viewable only by the presenter, as a bool or
                // Visibility depending on the target.
                if (meetingOperation.HasSpeaker)
                {
                    canLookScreen = meetingOperation.IsSpeaker(UserInfoDPLService.UserAccount.Number);
                    return ShouldReturnBool(targetType) ? canLookScreen : (canLookScreen ? Visibility.Visible : Visibility.Collapsed);
                }
                // Outside presenter mode, the screen can be looked at only while nothing is being
                // shared.
                canLookScreen = !meetingOperation.IsSharing;
            }

            return ShouldReturnBool(targetType) ? canLookScreen : (canLookScreen ? Visibility.Visible : Visibility.Collapsed);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


        /// <summary>
        /// Bool is chosen either by the switch or by a bool or nullable bool target. Any other
        /// target, such as Visibility or object, gets a Visibility.
        /// </summary>
        private bool ShouldReturnBool(Type targetType)
        {
            if (ReturnBool) return true;
            return targetType == typeof(bool) || targetType == typeof(bool?);
        }

        private object GetDefaultValue(Type targetType)
        {
            if (ShouldReturnBool(targetType))
                return false;
            return Visibility.Collapsed;
        }
    }
}
