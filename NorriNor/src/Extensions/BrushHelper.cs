/*
 * Builds SolidColorBrush values from colour strings, derives copies with a new alpha, and formats
 * a brush as an #AARRGGBB string.
 */
using System;
using System.Windows.Media;

namespace NorriNor.Extensions
{
    /// <summary>
    /// 颜色转换
    /// </summary>
    public static class BrushHelper
    {
        // 将字符串（颜色名称、十六进制或RGB）转换为SolidColorBrush
        public static SolidColorBrush CreateBrush(string colorInput, double opacity = 1.0)
        {
            try
            {
                Color color = (Color)ColorConverter.ConvertFromString(colorInput);
                // Opacity below 1 overwrites the parsed alpha, e.g. 0.5 gives 127; at 1 or above
                // the string's own alpha, as in #80FF0000, is kept.
                if (opacity < 1.0)
                {
                    color.A = (byte)(opacity * 255);
                }
                return new SolidColorBrush(color);
            }
            catch
            {
                // Any parse failure surfaces as this ArgumentException.
                throw new ArgumentException("无效的颜色输入！");
            }
        }

        /// <summary>
        /// 设置颜色透明度
        /// </summary>
        /// <param name="originalBrush"></param>
        /// <param name="opacity"></param>
        /// <returns></returns>
        public static SolidColorBrush WithOpacity(this SolidColorBrush originalBrush, double opacity)
        {
            if (originalBrush == null)
                return Brushes.Transparent;

            // Clamped to 0..1, then it replaces the original alpha; the source brush is left
            // unchanged.
            opacity = opacity < 0 ? 0 : (opacity > 1 ? 1 : opacity);

            byte alpha = (byte)(opacity * 255);

            Color newColor = Color.FromArgb(alpha, originalBrush.Color.R, originalBrush.Color.G, originalBrush.Color.B);

            return new SolidColorBrush(newColor);
        }

        /// <summary>
        /// 转换HEX码为需要的HEX码格式
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        public static string ToHex(this SolidColorBrush brush)
        {
            Color color = brush.Color;
            // Alpha comes first: opaque red gives #FFFF0000.
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }
    }
}
