/*
 * Multi-binding converter that shows an element only when none of the bound values counts as
 * active, the inverse of the per-value test in MultiVisibilityAllConverter. It can also be used
 * inline as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NorriNor.Converters
{
    public class MultiVisibilityNotAnyConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 多个条件下，没有任何激活才 显示
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With nothing bound, nothing is active, so the element shows.
            if (values == null || values.Length == 0)
                return Visibility.Visible;
            foreach (object value in values)
            {
                // Active means true, Visibility.Visible, a non-zero int, a non-empty string or any
                // other non-null object, so an unset binding value also counts as active. Null is
                // never active.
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

                // The first active value collapses the element. For example, [false, 0, "", null]
                // gives Visible, while [false, Hidden, 1] gives Collapsed at the 1.
                if (condition)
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
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
