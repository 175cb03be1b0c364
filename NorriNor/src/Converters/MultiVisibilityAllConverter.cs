/*
 * Multi-binding converter that shows an element only when every bound value counts as met. It
 * doubles as a markup extension, so XAML can create it inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NorriNor.Converters
{
    public class MultiVisibilityAllConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 多个条件下，全部满足才 显示
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding with no values at all counts as not met.
            if (values == null || values.Length == 0)
                return Visibility.Collapsed;
            foreach (object value in values)
            {
                // A value counts as met when it is true, Visibility.Visible, a non-zero int, a
                // non-empty string or any other non-null object. Null never counts.
                // DependencyProperty.UnsetValue is a non-null object, so an unset binding counts
                // as met.
                bool condition = false;
                if (value is bool boolValue)
                {
                    condition = boolValue;
                }
                else if (value is Visibility visibilityValue)
                {
                    condition = visibilityValue == Visibility.Visible;
                }
                else if (value is int intValue)
                {
                    condition = intValue != 0;
                }
                else if (value is string stringValue)
                {
                    condition = !string.IsNullOrEmpty(stringValue);
                }
                else if (value != null)
                {
                    condition = true;
                }

                // The first unmet value ends the loop. For example, [true, 3, Collapsed] gives
                // Collapsed at the third value.
                if (!condition)
                {
                    return Visibility.Collapsed;
                }
            }

            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning this instance lets the converter be written as a markup extension inside the
        /// binding.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
