/*
 * Shows a page-down control for the conference screen only when three things hold. The number in
 * values[0] must exceed a page size of at most six, taken from the CONFFramModelManger count. The
 * Visibility in values[1] must not be Collapsed. values[0] divided by one less than that page
 * size, rounded to two places, must be above values[2] plus one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NorriNor.Models;

namespace NorriNor.Converters
{
    /// <summary>
    /// 会议屏幕
    /// </summary>
    public class ConfModeShowPageDown : IMultiValueConverter
    {
        /// <summary>
        ///  会议屏幕
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (!int.TryParse(values[0].ToString(), out int number))
            {
                return Visibility.Collapsed;
            }

            var count = CONFFramModelManger.Instance.Count();
            int maxNumber;

            if (count > 6)
            {
                maxNumber = 6;
            }
            else
            {
                maxNumber = count;
            }

            // values[1] must be a boxed Visibility, and values[0] and values[2] must be boxed
            // ints, or these casts throw.
            var use = (Visibility)values[1];
            // Example: with values[0] = 12 and a count of 10, the page size is 6, so 12 / 5 = 2.4;
            // with values[2] = 1, 2.4 > 2, so the control is visible.
            var value = Math.Round(((int)values[0] * 1.0) / (maxNumber - 1), 2);

            if (number <= maxNumber || use == Visibility.Collapsed || value <= (int)values[2] + 1)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// 反转会议屏幕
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
