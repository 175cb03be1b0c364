/*
 * Three multi-value converters decide button visibility for a meeting member identified by the
 * number bound at values[0]. Each looks that number up in ViewModelLocator's
 * VideoVM.MemberShowInfo with FirstOrDefault and collapses the button when no member matches.
 * LeaveRoomToVisibilityConvert and PresentToNoVisibilityConvert also require RoomInfo.IsHostAccess
 * for the local user. The first then decides by the member's IdType and the second by sharing and
 * presenting state. CohostToNoVisibilityConvert shows the button only for cohost members who are
 * not wireless sharing.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using NorriNor.ViewModels;
using System.Linq;

namespace NorriNor.Converters
{
    #region 离会按钮在指定人员身份隐藏、显示
    /// <summary>
    /// 继续离会按钮、断开视频按钮在指定人员身份隐藏、显示
    /// </summary>
    public class LeaveRoomToVisibilityConvert : IMultiValueConverter
    {
        /// <summary>
        /// Host access is checked first, so for a non-host the member list is never searched.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //自己不是主持人隐藏离会按钮
            if (!ViewModelLocator.GetInstance().VideoVM.RoomInfo.IsHostAccess)
                return System.Windows.Visibility.Collapsed;
            if (values[0] == null || string.IsNullOrEmpty(values[0].ToString()))
            {
                return System.Windows.Visibility.Collapsed;
            }
            //根据number获取memberInfo模型
            var member = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number == values[0].ToString());
            // Matching is exact string equality on Number, and the first matching member decides
            // the result.
            if (member == null)
                return System.Windows.Visibility.Collapsed;
            //根据memberInfo模型的身份进行隐藏显示
            switch (member.IdType)
            {
                //发布者或者其他显示
                case "":
                case "publisher":
                    return System.Windows.Visibility.Visible;
                // Host and cohost members never get this button, while publishers and members with
                // an empty IdType do.
                case "host":
                case "cohost":
                    return System.Windows.Visibility.Collapsed;
            }
            return "";

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 共享给某个人按钮在指定人员身份隐藏、显示

    /// <summary>
    /// 共享给某个人按钮在指定人员身份隐藏、显示
    /// </summary>
    public class PresentToNoVisibilityConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least five values are required; with fewer, the button is collapsed instead of
            // indexing out of range.
            if (values == null || values.Length < 5) return System.Windows.Visibility.Collapsed;
            var isletsee = false;
            // values[4] is a flag that hides the button when true; a non-bool value counts as
            // false.
            if (values[4] is bool) isletsee = (bool)values[4];
            if (isletsee) return System.Windows.Visibility.Collapsed;

            //自己不是主持人隐藏授予演示权限按钮
            ViewModels.ViewModelLocator vm = ViewModels.ViewModelLocator.GetInstance();
            // Each link in the view-model chain is checked for null before IsHostAccess is read,
            // so a partly built view model collapses the button instead of throwing.
            if (vm == null || vm.VideoVM == null || vm.VideoVM.RoomInfo == null) return System.Windows.Visibility.Collapsed;
            if (!vm.VideoVM.RoomInfo.IsHostAccess)
                return System.Windows.Visibility.Collapsed;
            // values[1] is checked only for null; its value plays no further part.
            if (values[0] == null || values[1] == null)
                return System.Windows.Visibility.Collapsed;
            string number = values[0].ToString();
            // Empty numbers and numbers that begin with 109 are collapsed before the member list
            // is searched.
            if (string.IsNullOrEmpty(number)||number.StartsWith("109"))
            {
                return System.Windows.Visibility.Collapsed;
            }
            var memberShowInfo = vm.VideoVM.MemberShowInfo;
            if (memberShowInfo == null)
                return System.Windows.Visibility.Collapsed;
            var member = memberShowInfo.FirstOrDefault(x => x.Number == number);
            if (member == null) return System.Windows.Visibility.Collapsed;
            // Wireless sharing is checked before IsPresent, so the button shows only for a found
            // member who is neither wireless sharing nor presenting.
            if (member.ShareType == "WirelessShare")
            {
                return System.Windows.Visibility.Collapsed;
            }
            if (member.IsPresent)
            {
                return System.Windows.Visibility.Collapsed;
            }
            //根据memberInfo模型的身份进行隐藏显示
            else
            {
                return System.Windows.Visibility.Visible;
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 拒绝 共享演示权限按钮在指定人员身份隐藏、显示

    /// <summary>
    /// 共享演示权限按钮在指定人员身份隐藏、显示
    /// </summary>
    public class CohostToNoVisibilityConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike the two converters above, this one does not check the local user's host
            // access; the result depends only on the bound number and the member found for it.
            if (values[0] == null || string.IsNullOrEmpty(values[0].ToString()))
            {
                return System.Windows.Visibility.Collapsed;
            }
            if (values[0].ToString().StartsWith("109"))
            {
                return System.Windows.Visibility.Collapsed;
            }
            var member = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number == values[0].ToString());
            if (member == null)
            {
                return System.Windows.Visibility.Collapsed;
            }
            if (member.ShareType == "WirelessShare")
            {
                return System.Windows.Visibility.Collapsed;
            }
            // Worked cases: a cohost who is not wireless sharing gives Visible, while host,
            // publisher or an empty IdType gives Collapsed.
            switch (member.IdType)
            {
                case "":
                case "publisher":
                    return System.Windows.Visibility.Collapsed;
                case "host":
                    return System.Windows.Visibility.Collapsed;
                case "cohost":
                    return System.Windows.Visibility.Visible;
            }
            return "";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
