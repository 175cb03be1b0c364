/*
 * Computes a single scale factor from four bound values: grid width, grid height, video width and
 * video height. Each value is parsed to double, and one of several width and height ratios is
 * returned so the video is resized relative to the grid.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace NorriNor.Converters
{
    /// <summary>
    /// 视频占用的格子数
    /// </summary>
    public class ImgCvToScaleConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            /*输入参数：
             * values[0]:表格宽度（X格）
             * values[1]:表格高度（Y格）
             * values[2]:视频宽度
             * values[3]:视频高度
             * 输出值：两个数字倍数(只需要横向的倍数即可)
             */

            /*假设只有一种情况：视频区的宽度（M）一定，高度（N）一定
            ，如果某个通道的视频宽度（Ma)小于M，则宽度放大
            如果宽度（Ma)大于M，则宽度缩小
            高度的处理也参考上述过程
            视频分辨率均为4:3
            */

            double x = double.Parse(values[0].ToString());
            // Each value is parsed from its ToString text with double.Parse. A null entry, or
            // fewer than four values, throws.
            double y = double.Parse(values[1].ToString());
            double w = double.Parse(values[2].ToString());
            double h = double.Parse(values[3].ToString());

            // A zero video size returns 1, which also avoids dividing by zero below.
            if (w == 0 || h == 0)
            {
                return 1;
            }

            //比较视频的宽高和表格的宽高
            //视频宽高大于表格宽高
            if (w > x && h > y)
            {
                //视频长宽高比大于表格长宽高比  按高度缩小
                if (h / y > w / x) 
                {
                    // The height overflows more, so the smaller factor is used. For a 400x300 grid
                    // and an 800x900 video, h/y=3 and w/x=2, so the result is 300/900, about 0.33.
                    return y / h;
                }
                //视频长宽高比小于表格长宽高比  按宽度缩小
                else
                {
                    return x / w;
                }
            }
            //否则 视频宽高小于表格宽高
            else
            {
                //按照高度放大
                if (h >= y && w < x)
                {
                    // Scales by width. For a 400x300 grid and a 200x300 video, the result is 2.
                    return x / w;
                }
                else if (h > y && w == x)
                {
                    return 1;
                }
                //按照宽度放大
                else if (w >= x && h < y)
                {
                    // Scales by height. For a 400x300 grid and a 400x150 video, the result is 2.
                    return y / h;
                }
                else if (w > x && h == y)
                {
                    return 1;
                }
                //按照宽高比例放大(高度放大倍数和宽度放大倍数取最小进行放大)
                else if (y > h && x > w)
                {
                    //按照高度放大
                    if (x / w > y / h)  //表示在宽度放大前提下，高度大于表格高度
                    {
                        // The smaller ratio wins. For a 400x300 grid and a 100x150 video, x/w=4
                        // and y/h=2, so the result is 2.
                        return y / h;
                    }
                    //按照宽度放大
                    else  //表示在高度放大的前提下，宽度大于表格宽度
                    {
                        return x / w;
                    }
                }
                else
                {
                    // Remaining cases, such as an exact size match, keep scale 1.
                    return 1;
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
