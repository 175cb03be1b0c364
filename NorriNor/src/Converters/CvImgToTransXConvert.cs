/*
 * Computes a horizontal offset for an image fitted in a container from four values parsed as
 * numbers. c is weighed against a, and d against b. A scale k is taken from the pair with the
 * larger gap. When d × k is larger than b, half of the excess is returned; otherwise the result is
 * -50 if the image was larger on both sides and 0 if not.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace NorriNor.Converters
{
    /// <summary>
    /// 将cv的cvimg填充位置模式转换为x坐标
    /// </summary>
    public class CvImgToTransXConvert : IMultiValueConverter
    {
        /// <summary>
        /// 将cv的cvimg填充位置模式转换为x坐标
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // double.Parse uses the current culture, and text that is not a number throws a
            // FormatException.
            double a = double.Parse(values[0].ToString());//外层高
            double b = double.Parse(values[1].ToString());//外层宽
            double c = double.Parse(values[2].ToString());//原图宽
            double d = double.Parse(values[3].ToString());//原图高

            // A zero image size returns 0 before any division by c or d.
            if (c == 0 || d == 0)
            { return 0; }

            if (c > a && d > b)
            {

                double  k;
                // Example: a = 100, b = 100, c = 200, d = 400 gives 300 > 100, so k = 0.5, d × k =
                // 200, and the result is (200 − 100) / 2 = 50.
                if ((d - b) > (c - a))
                {
                    k = a / c;
                }
                else
                {
                    k = b / d;
                }


                if ((d * k) > b)
                {
                    return (d * k - b) / 2;
                }
                else
                    return -50;
            }
            else
            {

                double k;
                if (d > b && c < a)
                {
                    k = a / c;
                }
                if (c > a && d < b)
                {
                    k = b / d;
                }

                // Example: a = 100, b = 100, c = 50, d = 80 gives 20 < 50, so k = b / d = 1.25, d
                // × k = 100 is not above b, and the result is 0.
                if (Math.Abs(b - d) > Math.Abs(a - c))
                {
                    k = a / c;
                }
                else
                {
                    k = b / d;
                }
                if ((d * k) > b)
                {
                    return (d * k - b) / 2;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// 将cv的cvimg填充位置模式转换为x坐标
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
