/*
 * Decides whether a member's management control is visible by testing in order. A fourth value of
 * true hides it, and so does a third value equal to the WirelessShare member type name. A null in
 * either of the first two values hides it. The current user's own number in values[1] shows it,
 * and otherwise values[0] read as true shows it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NorriNor.Models.Conference;
using NorriNor.Services;

namespace NorriNor.Converters
{
    /// <summary>
    /// 会议管理
    /// </summary>
    public class ConfMShowSelfConverter : IMultiValueConverter
    {
        /// <summary>
        /// 会议管理
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first two checks apply only when exactly four values are bound, and UnsetValue
            // is what WPF passes for a binding that has no value.
            if (values.Length == 4 && values[3] != null && values[3] != DependencyProperty.UnsetValue)
            {
                var takeRecord = values[3];
                if (takeRecord is bool use)
                {
                    if (use) return Visibility.Collapsed;
                }
            }

            // The member type is compared by its enum name text.
            if (values.Length == 4 && values[2] != null && !string.IsNullOrEmpty(values[2].ToString()) && values[2].ToString() == MemberTypeEnum.WirelessShare.ToString())
            {
                return Visibility.Collapsed;
            }

            if (values[0] == null || values[1] == null)
            {
                return Visibility.Collapsed;
            }

            // The current user's own row is shown whatever values[0] holds.
            if (values[1].ToString() == UserInfoDPLService.GetCurrentInfoModel().Number)
            {
                return Visibility.Visible;
            }

            bool value = false;
            // bool.TryParse accepts "True" or "False" in any letter case, and text it cannot parse
            // leaves the control hidden.
            if (bool.TryParse(values[0].ToString(), out value))
            {
                if (value)
                {
                    return Visibility.Visible;
                }
            }


            return Visibility.Collapsed;
        }

        /// <summary>
        /// 会议管理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
