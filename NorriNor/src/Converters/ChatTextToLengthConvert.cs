/*
 * Estimates a pixel width for the newest chat message bubble. The bound value only picks the kind,
 * "text" or "emoji", while the words come from the last entry of the video view model's
 * ChatRecordList, so that list must hold at least one entry when this runs. CalculatedLength sums
 * a weight per character and scales the sum, and every long input ends at the fixed width of 185.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Data;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Converters
{
    /// <summary>
    /// 聊天记录文本宽度转换器
    /// </summary>
    public class ChatTextToLengthConvert : IValueConverter
    {
        /// <summary>
        /// 转换器
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }
            else if (string.IsNullOrEmpty(value.ToString()))
            {
                return 0;
            }
            var videoVM = ViewModelLocator.GetInstance().VideoVM;
            if (value.ToString() == "text")
            {
                // The nickname and content are joined with a colon.
                string str = videoVM.ChatRecordList[videoVM.ChatRecordList.Count - 1].NickName + ":" + videoVM.ChatRecordList[videoVM.ChatRecordList.Count - 1].Content;
                return CalculatedLength(str);
            }
            else if (value.ToString() == "emoji")
            {
                string str = videoVM.ChatRecordList[videoVM.ChatRecordList.Count - 1].NickName + ":";
                // The emoji case measures only the name and colon, then adds a fixed 30.
                return CalculatedLength(str) + 30;
            }
            else
            {
                // Any other kind gets 185, which is the same width as the cap.
                return 185;
            }

        }

        /// <summary>
        /// 计算长度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private double CalculatedLength(string str)
        {
            // Strings of 28 bytes or more in the system default encoding skip the per-character
            // pass and go straight to 185.
            int byteCount = Encoding.Default.GetByteCount(str);

            if (byteCount < 28)
            {
                double len = 0;
                double count = 0; //计算字符原始数
                foreach (char item in str)
                {
                    count += 1.0;
                    // Characters in the common CJK ideograph range weigh the most.
                    if (Regex.IsMatch(item.ToString(), "[\\u4e00-\\u9fa5]"))
                    {
                        len += 2.3;   //汉字
                    }
                    else if (Regex.IsMatch(item.ToString(), "[ijl]"))
                    {
                        len += 0.7;
                    }
                    else if (Regex.IsMatch(item.ToString(), "[wmA-Z]"))
                    {
                        len += 1.7;  //w、m、大写字母
                    }
                    else if (Regex.IsMatch(item.ToString(), "[q\\d]"))
                    {
                        len += 1.4;   //数字、小写q
                    }
                    else
                    {
                        len += 1.1;   //小写字母
                    }

                    // The loop stops early once the weight reaches 29, which keeps the result at
                    // or below about 184.
                    if (len >= 29)
                    {
                        return 185;
                    }
                }
                // Worked example: "Bo:hi" weighs 1.7 + 1.1 + 1.1 + 1.1 + 0.7 = 5.7, so the width
                // is 10 + 5.7 × 6 = 44.2.
                return 10 + len * 6;
            }
            else
            {
                return 185;


            }

        }

        /// <summary>
        /// 回转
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
