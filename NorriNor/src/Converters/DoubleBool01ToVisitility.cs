/*
 * Combines four bound values into a Visibility: index 3 is a USB-mode flag, index 2 a share type,
 * and indexes 0 and 1 two booleans. Each hiding rule is checked in that order and the first that
 * applies wins. Visible results only when the first boolean is false and the second is true.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace NorriNor.Converters
{
    /// <summary>
    /// 判断是否为无线共享，无线共享不显示举手按钮
    /// </summary>
    public class DoubleBool01ToVisitility : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool isUsbMode = false;
            // The binding must supply at least four values; a non-bool at index 3 counts as false,
            // so that value alone does not hide the control.
            if (values[3] is bool) isUsbMode = (bool)values[3];
            if (isUsbMode) return Visibility.Collapsed;

            if (values[2] != null)
            {
                /* 隐藏举手*/
                if (values[2].ToString() == "WirelessShare")
                    return Visibility.Collapsed;
            }
            if (values[0]  ==null || values[1] == null)
            {
                return Visibility.Collapsed;
            }
            // UnsetValue appears while a binding has not resolved yet; testing for it before the
            // bool casts below keeps those casts from throwing.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return Visibility.Collapsed;
            //出席状态等于false且管理员状态等于true时可见
            if (!((bool)values[0] )&& (bool)values[1])
            {
                // For example, values[0]=false with values[1]=true gives Visible, while true/true
                // or false/false fall through to Collapsed.
                return Visibility.Visible;
            }
            return Visibility.Collapsed;   
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
