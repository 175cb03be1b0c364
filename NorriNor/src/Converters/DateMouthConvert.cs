/*
 * Translates a month name shown in the current UI culture into the language held in
 * SoftwareInfoModel.Instance.Language. It tries full month names first and abbreviated genitive
 * names second. A match gives a month number, which is placed in a date of the current year and
 * formatted with the target culture. Text that matches neither list passes through unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using NorriNor.ViewModels;
using NorriNor.Models;

namespace NorriNor.Converters
{
    public class DateMouthConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null input, or input that prints as empty, gives an empty string, so the lookups
            // below never run on blank text.
            if (value == null || value.ToString().Length == 0) {
                return "";
            }
           
            string month = value.ToString();

            CultureInfo currentCulture = CultureInfo.CurrentUICulture;
            string[] monthNames = currentCulture.DateTimeFormat.MonthNames;
            string[] monthAbbreviated = currentCulture.DateTimeFormat.AbbreviatedMonthGenitiveNames;

            // IndexOf returns -1 when nothing matches, so adding 1 yields 0 for no match or the
            // 1-based month number for a match; for example, the third name in the list gives 3.
            int index = Array.IndexOf<string>(monthNames, month) + 1;
            if (index > 0) {
                CultureInfo cultureInfo = new CultureInfo(SoftwareInfoModel.Instance.Language);
                if (currentCulture == cultureInfo)
                    return month;
                // Only the month and the format matter here; the current year and day 1 just make
                // a valid DateTime.
                int year = DateTime.Now.Year;
                DateTime date = new DateTime(year, index, 1);
                string shortMonth = date.ToString("MMMM", cultureInfo);
                return shortMonth;
            }

            // Abbreviated genitive names are tried only after full names fail, and a match is
            // rendered back in the short MMM form.
            int mIndex = Array.IndexOf<string>(monthAbbreviated, month) + 1;
            if (mIndex > 0) {
                CultureInfo cultureInfo = new CultureInfo(SoftwareInfoModel.Instance.Language);
                if (currentCulture == cultureInfo)
                    return month;
                int year = DateTime.Now.Year;
                DateTime date = new DateTime(year, mIndex, 1);
                string shortMonth = date.ToString("MMM", cultureInfo);
                return shortMonth;
            }
            return month;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
