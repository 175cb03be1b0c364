/*
 * Reports whether the first two values of a multi-binding are equal, comparing them with the
 * static object.Equals and returning the result as a boxed bool. Converting back produces
 * DependencyProperty.UnsetValue for every target type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace NorriNor.Converters
{
    public class ColorEqualityMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With fewer than two values there is nothing to compare, so false is returned and no
            // index is read.
            if (values.Length < 2) return false;

            // 获取两个值
            var value1 = values[0];
            var value2 = values[1];

            // 处理各种颜色类型比较
            return Equals(value1, value2);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return targetTypes.Select(t => System.Windows.DependencyProperty.UnsetValue).ToArray();
        }

        // 实现MarkupExtension以便在XAML中直接使用
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
