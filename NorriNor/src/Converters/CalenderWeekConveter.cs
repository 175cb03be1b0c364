/*
 * Maps a shortest weekday name written in the current UI culture to the same weekday's shortest
 * name in the software language, by finding its index in one culture's ShortestDayNames and
 * reading that index from the other. Text that is not found is returned as it came in.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using NorriNor.Models;

namespace NorriNor.Converters
{
    /// <summary>
    /// 将当前界面文化的星期简称转换为软件语言的星期简称
    /// </summary>
    public class CalenderWeekConveter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string dayWeekName = value.ToString();
            var currentCulture = CultureInfo.CurrentUICulture;
            var targetCulture = new CultureInfo(SoftwareInfoModel.Instance.Language);

            if (currentCulture == targetCulture) return dayWeekName;

            var currentCultureWeek = currentCulture.DateTimeFormat.ShortestDayNames;
            var cultureWeek = targetCulture.DateTimeFormat.ShortestDayNames;
            // Both arrays are ordered by DayOfWeek starting at Sunday, so the same index names the
            // same day in either culture.
            var index = Array.IndexOf(currentCultureWeek, dayWeekName);
            if (index >= 0)
            {
                string result = cultureWeek[index];
                return result;
            }

            return dayWeekName;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
