using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using NorriNor.Extensions;
using NorriNor.Helpers;
using NorriNor.Models.Conference;

namespace NorriNor.Converters
{
    /// <summary>
    /// 会议管理参会者转单位
    /// </summary>
    public class ConfManageMemberToCountUnit : IValueConverter
    {
        /// <summary>
        ///  会议管理参会者转单位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return 0;

            // A value of any other type makes this null and the Where call throws.
            var conferece = value as SynchronizedObservableCollection<MemberInfoModel>;

            // Members whose number starts with "109" are left out of the count; the localized unit
            // is appended directly, e.g. "5" plus the unit text.
            var count = conferece.Where(x => !x.Number.StartsWith("109")).Count() + ResourceHelper.LoadLanFromKey("Conference_Person");
            // Trim removes any surrounding spaces from the localized unit text.
            return count.Trim();

        }

        /// <summary>
        /// 反转
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
