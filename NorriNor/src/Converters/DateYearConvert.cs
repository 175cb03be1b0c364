/*
 * Reformats year-month text from the current UI culture's YearMonthPattern into the
 * YearMonthPattern of the application language. Text that does not parse exactly, or a target
 * culture equal to the current UI culture, is returned as it was given.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using NorriNor.ViewModels;
using NorriNor.Models;

namespace NorriNor.Converters
{
    public class DateYearConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string date = value.ToString();

            CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
            string format = cultureInfo.DateTimeFormat.YearMonthPattern;

            // Parsing must match the pattern exactly; any extra or missing characters make it
            // fail, and the text is returned unchanged.
            bool boolean = DateTime.TryParseExact(date, format, cultureInfo, DateTimeStyles.None, out DateTime shortDate);
            if (boolean) {
                CultureInfo info = new CultureInfo(SoftwareInfoModel.Instance.Language);
                if (cultureInfo == info)
                    return date;
                // The output uses the target culture's own pattern and month names, so both the
                // order of the parts and their wording can change.
                string proc = shortDate.ToString(info.DateTimeFormat.YearMonthPattern, info);
                return proc;
            }
            return date;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
