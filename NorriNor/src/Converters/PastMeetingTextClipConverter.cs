/*
 * Formats a meeting start time string into one of three display parts, chosen by the converter
 * parameter. It uses the application language from SoftwareInfoModel for the month and weekday
 * names and to decide on the Chinese suffixes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NorriNor.Models;

namespace NorriNor.Converters
{
    /// <summary>
    /// 会议开始时间 文字裁剪
    /// </summary>
    public class PastMeetingTextClipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            if (value == DependencyProperty.UnsetValue)
                return null;
            string str = value.ToString();
            // The value must be exactly in yyyy-MM-dd HH:mm:ss form. ParseExact throws on anything
            // else, and nothing here catches it.
            DateTime date = DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            // The parameter must be non-null. "0" gives month, day and weekday; "1" gives the
            // year; "2" gives the time, such as 14:30 from 14:30:00. Any other parameter returns
            // the value as bound.
            switch (parameter.ToString())
            {
                case "0":
                    return DatePlusWeek(date);
                case "1":
                    var year = date.Year.ToString();
                    // For zh-cn and zh-tw the year gets a year suffix character, and DatePlusWeek
                    // adds a day suffix in the same way.
                    if (SoftwareInfoModel.Instance.Language.Equals("zh-cn") || SoftwareInfoModel.Instance.Language.Equals("zh-tw"))
                        year += "年";
                    return year;
                case "2":
                    return date.ToString("HH:mm");
                default:
                    return value;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the value back unchanged.
            return value;
        }

        /// <summary>
        /// Joins the month name, the day and the weekday name with single spaces. For day 5 in a
        /// non-Chinese language this gives the month name, " 5 ", then the weekday name.
        /// </summary>
        private string DatePlusWeek(DateTime dt)
        {
            string mouth = GetLocalizedMouthAbbreviation(dt);
            mouth += " ";
            string day = dt.Day.ToString();
            if (SoftwareInfoModel.Instance.Language.Equals("zh-cn") || SoftwareInfoModel.Instance.Language.Equals("zh-tw"))
            {
                day += "日";
            }
            day += " ";
            string week = GetLocalizedDayAbbreviation(dt);
            return mouth + day + week;
        }
        /// <summary>
        /// Returns the full month name (GetMonthName, not an abbreviated form) in the culture of
        /// the application language. A new CultureInfo is created on each call, and the constructor
        /// throws for an unknown language code.
        /// </summary>
        public string GetLocalizedMouthAbbreviation(DateTime date)
        {
            var kexinfo = new CultureInfo(SoftwareInfoModel.Instance.Language);
            return kexinfo.DateTimeFormat.GetMonthName(date.Month);
        }

        /// <summary>
        /// Works the same way for the full weekday name, through GetDayName.
        /// </summary>
        public string GetLocalizedDayAbbreviation(DateTime date)
        {
            var kexinfo = new CultureInfo(SoftwareInfoModel.Instance.Language);
            return kexinfo.DateTimeFormat.GetDayName(date.DayOfWeek);
        }
    }
}
