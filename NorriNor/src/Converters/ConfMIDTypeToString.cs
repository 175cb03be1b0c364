/*
 * Builds the role suffix shown after a meeting member's name. values[0] is matched against Number
 * in the video view model's MemberShowInfo, and that member's IdType and IsPresent choose a
 * parenthesized, localized label: host, co-host or presenter, or host or co-host followed by
 * presenter. A null value, a member that is not found or an unrecognized IdType all yield an empty
 * string. values[1] is only checked for null and is not read otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Converters
{
    /// <summary>
    /// 会议的IdType转字符串
    /// </summary>
    public class ConfMIDTypeToString : IMultiValueConverter
    {
        /// <summary>
        /// 会议的IdType转字符串
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least two values must be bound, and a null in either one gives empty text.
            if (values[0] == null || values[1] == null)
            {
                return "";
            }

            // The match is plain string equality, and if two members share a number, the first one
            // wins.
            var memberModel = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number == values[0].ToString());
            if (memberModel == null) return "";

            StringBuilder str = new StringBuilder();
            switch (memberModel.IdType)
            {
                // An empty IdType is treated like a publisher, which gets a label only while
                // presenting.
                case "":
                case "publisher":
                    if (memberModel.IsPresent)
                    {
                        str.Append("(" + ResourceHelper.LoadLanFromKey("VideoView_Presenter") + ")");
                        return str.ToString();
                    }
                    else
                    {
                        return "";
                    }
                case "host":
                    if (memberModel.IsPresent)
                    {
                        // A host who is also presenting gets both labels, joined by a comma, host
                        // first.
                        str.Append("(" + ResourceHelper.LoadLanFromKey("VideoView_Host") + "," + ResourceHelper.LoadLanFromKey("VideoView_Presenter") + ")");
                        return str.ToString();
                    }
                    else
                    {
                        str.Append("(" + ResourceHelper.LoadLanFromKey("VideoView_Host") + ")");
                        return str.ToString();
                    }
                case "cohost":
                    if (memberModel.IsPresent)
                    {
                        str.Append("(" + ResourceHelper.LoadLanFromKey("VideoView_CoHost") + "," + ResourceHelper.LoadLanFromKey("VideoView_Presenter") + ")");
                        return str.ToString();
                    }
                    else
                    {
                        str.Append("(" + ResourceHelper.LoadLanFromKey("VideoView_CoHost") + ")");
                        return str.ToString();
                    }
                // Any other IdType shows nothing.
                default:
                    str.Append("");
                    return str.ToString();
            }
        }

        /// <summary>
        /// 反转会议的IdType转字符串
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
