/*
 * Turns a meeting date string of the form yyyy-MM-dd into one display piece picked by the
 * converter parameter: the localized month name, the day part, "today", "tomorrow" or a localized
 * weekday name, the middle part spaced into groups, or the whole string with spaced dashes. Month
 * and weekday names use a culture built from SoftwareInfoModel.Instance.Language. The today and
 * tomorrow words come from language resources whose keys carry the MainView_ prefix. ConvertBack
 * returns the value unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Enums.MainView;

namespace NorriNor.Converters
{
    class AppointMeetingTextClipConverter : IValueConverter
    {
        /// <summary>
        /// 转换预约日历展示
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // For a yyyy-MM-dd value, index 1 holds the month digits and index 2 the day digits; a
            // value with fewer parts throws when a missing index is read.
            var meetingDate = value.ToString().Split('-');
            // The parameter must be set, because a null parameter throws on ToString here.
            switch (parameter.ToString())
            {
                case "0":
                    {

                        DateTime date = DateTime.Parse(value.ToString());
                        return TranstMonth(date);
                    }
                case "1":
                    return meetingDate[2];
                case "2":
                    // ParseExact accepts only the exact yyyy-MM-dd shape, and any other text
                    // throws a FormatException.
                    return TransWeekType(DateTime.ParseExact(value.ToString(), "yyyy-MM-dd", CultureInfo.CurrentCulture));
                case "3":
                    return SubNumber(meetingDate[1]);
                case "4":
                    return value.ToString().Replace("-", " - ");
            }
            // An unknown parameter leaves the value untouched.
            return value;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        private string TranstMonth(DateTime dateTime)
        {
            //拿到本地化格式化对象
            CultureInfo culture = new CultureInfo(SoftwareInfoModel.Instance.Language);

            if (culture == null) return dateTime.Month.ToString();

            // "MMMM" gives the full month name in the software language, and a language name the
            // runtime does not know makes the CultureInfo constructor throw.
            return dateTime.ToString("MMMM", culture);
        }

        /// <summary>
        /// 将日期转换为今天、明天或本地化的星期名称
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private string TransWeekType(DateTime date)
        {
            //拿到今天
            if (date.Date.Equals(DateTime.Now.Date))
            {
                string ss = WeekType.Today.ToString();
                // The resource key is "MainView_" plus the enum member name, so renaming a
                // WeekType member changes the key looked up.
                string result = ResourceHelper.LoadLanFromKey("MainView_" + ss);
                return result;
            }
            //拿到明天
            if (DateTime.Now.Date.AddDays(1).Date.Equals(date.Date))
            {
                string ss = WeekType.Tomorrow.ToString();
                string result = ResourceHelper.LoadLanFromKey("MainView_" + ss);
                return result;
            }
            //拿到周几类型

            //拿到本地化格式化对象
            CultureInfo culture = new CultureInfo(SoftwareInfoModel.Instance.Language);

            if (culture == null) return ResourceHelper.LoadLanFromKey("MainView_" + date.DayOfWeek.ToString());

            return date.ToString("dddd", culture);

        }



        /// <summary>
        /// Groups digits with spaces: a 10-character "1234567890" becomes "123 4567 890", and an
        /// 11-character "12345678901" becomes "123 4567 8901", while input shorter than seven
        /// characters makes the second Insert throw.
        /// </summary>
        private string SubNumber(string str)
        {
            if (str.Length == 9 || str.Length == 10)
            {
                str = str.Insert(3, " ");
                str = str.Insert(7, " ");
            }
            else
            {
                str = str.Insert(3, " ");
                str = str.Insert(8, " ");
            }
            return str;
        }
    }
}
