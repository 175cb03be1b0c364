/*
 * Formats a DateTime for display as yyyy-MM-dd, then three spaces, then a weekday name chosen by
 * the application language. For zh-cn the weekday comes from the weekofCN table. For any other
 * language it is the culture's abbreviated day name, and the weekofEN table is used when that
 * language string cannot build a CultureInfo. Input that is not a DateTime yields an empty string.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using NorriNor.ViewModels;
using NorriNor.Models;
using System.Collections.Generic;

namespace NorriNor.Converters
{
    public class DateTimeToStringConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try {
                if (value == null || !(value is DateTime)) {
                    return string.Empty;
                }
                DateTime date = (DateTime)value;
                // Without the settings singleton no language is known, so only the date part is
                // returned.
                if (SoftwareInfoModel.Instance == null) {
                    return date.ToString("yyyy-MM-dd");
                }
                string week;
                if (SoftwareInfoModel.Instance.Language == "zh-cn") {
                    week = weekofCN.ContainsKey(date.DayOfWeek) ? weekofCN[date.DayOfWeek] : string.Empty;
                }
                else {
                    try {
                        CultureInfo cultureInfo = new CultureInfo(SoftwareInfoModel.Instance.Language);
                        // For example, a language of en-US and a Monday give the date text, three
                        // spaces, then the culture's short name Mon.
                        return date.ToString("yyyy-MM-dd") + "   " + date.ToString("ddd", cultureInfo);
                    }
                    catch {
                        // Reached when CultureInfo rejects the language name; the fixed English
                        // abbreviations keep a weekday in the output.
                        week = weekofEN.ContainsKey(date.DayOfWeek) ? weekofEN[date.DayOfWeek] : string.Empty;
                    }
                }
                return date.ToString("yyyy-MM-dd") + "   " + week;
            }
            catch (Exception) {
                // Any other failure falls back to the value's own text rather than throwing into
                // the binding.
                return value?.ToString() ?? string.Empty;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Has a key for every DayOfWeek value, so the ContainsKey checks above always find an
        /// entry; weekofEN below is built the same way.
        /// </summary>
        Dictionary<DayOfWeek, string> weekofCN = new Dictionary<DayOfWeek, string> { 
            { DayOfWeek.Monday, "周一" },
            { DayOfWeek.Tuesday, "周二" },
            { DayOfWeek.Wednesday, "周三" },
            { DayOfWeek.Thursday, "周四" },
            { DayOfWeek.Friday, "周五" },
            { DayOfWeek.Saturday, "周六" },
            { DayOfWeek.Sunday, "周日" }  
        };
        Dictionary<DayOfWeek, string> weekofEN = new Dictionary<DayOfWeek, string> {
            { DayOfWeek.Monday, "Mon" },
            { DayOfWeek.Tuesday, "Tue" },
            { DayOfWeek.Wednesday, "Wed" },
            { DayOfWeek.Thursday, "Thu" },
            { DayOfWeek.Friday, "Fri" },
            { DayOfWeek.Saturday, "Sat" },
            { DayOfWeek.Sunday, "Sun" }
        };
    }
}
