using System;
using System.Globalization;
using System.Windows.Data;

namespace MToolKit.MVVM.Converter
{
    /// <summary>
    /// Base of the value converters that bindings use.
    /// </summary>
    public abstract class BaseValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
