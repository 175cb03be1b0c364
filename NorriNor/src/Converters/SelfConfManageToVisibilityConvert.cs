/*
 * Decides whether an admin-management action is shown on a participant row. It uses whether the
 * current user is an admin, whether the row's member is an admin and the row's target role, and an
 * optional sharing flag can hide it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace NorriNor.Converters
{
    public class SelfConfManageToVisibilityConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least two values must be bound. A null or unset first or second value hides the
            // action.
            if (values[0] == null || values[1] == null)
                return Visibility.Collapsed;
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return Visibility.Collapsed;
            if (values.Length < 3)
                return Visibility.Collapsed;

            // Only the text "1" sets targetRole. A fourth value of true hides the action whatever
            // the other values are.
            bool targetRole = values[2].ToString() == "1";
            if (values.Length == 4)
            {
                if (values[3] != null)
                {
                    if (values[3] is bool isShare)
                        if (isShare)
                            return Visibility.Collapsed;
                }
            }

            // Both leading values must be bools. The action shows when the user is an admin and
            // the row's admin state is the opposite of targetRole: an admin row with role "1" is
            // hidden, and a non-admin row with role "1" is shown.
            if ((bool)values[0])
            {
                //自己是管理员
                if ((bool)values[1])
                {
                    //当前项是管理员
                    if (targetRole) return Visibility.Collapsed;
                    return Visibility.Visible;
                }
                else
                {
                    //当前项不是管理员
                    if (targetRole) return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }
            // A user who is not an admin never sees the action.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
