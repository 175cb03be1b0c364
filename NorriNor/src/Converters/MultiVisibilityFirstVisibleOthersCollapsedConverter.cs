/*
 * Multi-binding converter that shows an element only when the first bound value is on and every
 * other value is off. It lets one main flag win only when it stands alone, and it is also a markup
 * extension that returns itself.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NorriNor.Converters
{
    public class MultiVisibilityFirstVisibleOthersCollapsedConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 主参数展示，其他属性全部隐藏
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With no values, nothing is on, so the result is Collapsed.
            if (values == null || values.Length == 0)
                return Visibility.Collapsed;
            object value = values[0];
            // The first value is on when it is Visibility.Visible, true, or any other non-null
            // object that is neither a Visibility nor a bool. Hidden, Collapsed, false and null
            // hide the element. Unlike MultiVisibilityAllConverter, strings and ints are not
            // inspected, so 0 or an empty string still count as on.
            if (value is Visibility visibility)
            {
                if (visibility != Visibility.Visible)
                    return Visibility.Collapsed;
            }
            else
            {
                var condition = false;
                value = values[0];
                if (value is bool boolValue)
                {
                    condition = boolValue;
                }
                else if (values[0] != null)
                {
                    condition = true;
                }

                if (!condition)
                {
                    return Visibility.Collapsed;
                }
            }

            // Each later value is judged by the same rules, and any value that is on collapses the
            // element. Example: [Visible, false, null, Collapsed] gives Visible, while [true,
            // false, "x"] gives Collapsed because "x" is non-null.
            for (int i = 1; i < values.Length; i++)
            {
                value = values[i];
                if (value is Visibility visibilityValue)
                {
                    if (visibilityValue == Visibility.Visible)
                        return Visibility.Collapsed;
                }
                else
                {
                    value = values[i];
                    if (value is bool boolValue)
                    {
                        if (boolValue)
                            return Visibility.Collapsed;
                    }
                    else if (values[i] != null)
                    {
                        return Visibility.Collapsed;
                    }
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
